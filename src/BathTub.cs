/*
 * Each click on the pentou button toggles the Waterdrops object, and a huasa sound is started or
 * stopped to match. If no object is assigned, Start looks up a child named Waterdrops.
 */
using UnityEngine;

public class BathTub : MonoBehaviour {
    public GameObject water_Part;
    private AudioSourceItem sourceItem;
    public MyCollButton pentou;

    void Start() {
        if(!water_Part) {
            water_Part = FindHelper.FindChild(transform, "Waterdrops").gameObject;
        }

        pentou.OnMouseClick.AddListener(() => {
            OpenCloseWater(!water_Part.activeSelf);
        });
    }

    private void OpenCloseWater(bool isOpen) {
        water_Part.SetActive(isOpen);
        if(isOpen) {
            // The sound only starts if the water is actually visible in the hierarchy and no sound
            // is already held, so repeated opens do not stack sounds.
            if(water_Part.activeInHierarchy && sourceItem == null) {
                sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.huasa, false, true);
            }
        }
        else {
            // The handle is cleared after stopping, so the next open can start a fresh sound.
            if(sourceItem != null) {
                MonoSingleton<AudioManager>.Instance.StopSound(sourceItem);
                sourceItem = null;
            }
        }
    }

   
}
