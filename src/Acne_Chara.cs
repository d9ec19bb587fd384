/*
 * Prepares the patient character for the acne minigame and passes its parts to AcneGlobal. It
 * picks the child named after the clinic's current patient and reparents its Lian node under
 * 1bizi. It shrinks each spot under Doudou and gives it a white overlay child. It then hands the
 * spot list, faceMask and the two yanTie points to AcneGlobal. The armature found at the end is
 * what PlayAnim drives, so Init must run before PlayAnim.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class Acne_Chara : MonoBehaviour {
    private GameObject selectChara;
    private UnityArmatureComponent UAC;
    public Sprite acne_White;
    public void Init() {
        selectChara = FindHelper.FindChild(transform, MonoSingleton<ClinicGameGlobal>.Instance.sickRen.ToString()).gameObject;

        Transform lian_Tf = FindHelper.FindChild(selectChara.transform, "Lian");
        Transform bizi_Tf = FindHelper.FindChild(selectChara.transform, "1bizi");

        lian_Tf.SetParent(bizi_Tf);

        Transform doudou_Tf = FindHelper.FindChild(lian_Tf, "Doudou");

        List<SpriteRenderer> doudou_SRs = new List<SpriteRenderer>();
        for(int i = 0; i < doudou_Tf.childCount; i++) {
            // Only the spot is scaled to 0.7. The overlay below is set to local scale one, so it
            // inherits the spot's 0.7 size.
            doudou_Tf.GetChild(i).localScale = new Vector3(0.7f, 0.7f, 1);
            doudou_SRs.Add(doudou_Tf.GetChild(i).GetComponent<SpriteRenderer>());

            //添加白色底
            GameObject white = new GameObject("Baidoudou");
            white.transform.SetParent(doudou_Tf.GetChild(i));
            white.transform.localPosition = Vector3.zero;
            white.AddComponent<SpriteRenderer>().sprite = acne_White;
            // One sorting step above its spot, so the overlay draws on top until it is destroyed.
            white.GetComponent<SpriteRenderer>().sortingOrder = doudou_Tf.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder + 1;
            white.transform.localScale = Vector3.one;
        }
        MonoSingleton<AcneGlobal>.Instance.doudou_SRs = doudou_SRs;
        MonoSingleton<AcneGlobal>.Instance.faceMask = FindHelper.FindChild<SpriteRenderer>(lian_Tf, "faceMask");

        List<Transform> tiePoints = new List<Transform>();
        tiePoints.Add(FindHelper.FindChild(lian_Tf, "yanTie_L"));
        tiePoints.Add(FindHelper.FindChild(lian_Tf, "yanTie_R"));
        // The order is left point, then right point. AcneGlobal copies this list into its hint
        // list.
        MonoSingleton<AcneGlobal>.Instance.tiePoints = tiePoints;

        selectChara.SetActive(true);

        UAC = selectChara.GetComponentInChildren<UnityArmatureComponent>();
    }

    public void PlayAnim(string animName = "doudou") {
        // The animation plays once per call, so each finished spot triggers one reaction.
        UAC.animation.Play(animName, 1);
    }
}
