/*
 * Wires a UI Button to the inherited back navigation and adds click and back sounds before the
 * shared GoBack logic.
 */
using UnityEngine;
using UnityEngine.UI;
public class Back_Btn : BackScene
{


    public Button backBtn = null;
    protected override void Start()
    {

        base.Start();
        this.backBtn = GetComponent<Button>();
        // Any scene load that starts re-enables the button, even after SetBtnCanUse(false) turned
        // it off.
        MonoSingleton<MyEvent>.Instance.startLoadingScene += () =>
        {
            backBtn.interactable = true;
        };


        GetComponent<Button>().onClick.AddListener(() =>
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            GoBack();
        });
    }

    public void SetBtnCanUse(bool canUse)
    {
        this.backBtn.interactable = canUse;
    }
    protected override void GoBack()
    {
        // This back sound plays in addition to the click sound from the listener.
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.BackBtn, true, false);
        base.GoBack();
    }


}
