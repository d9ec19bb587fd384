/*
 * Opens a one-button notice panel with the wrongNum sound, and the button closes it again with the
 * closeConfirm sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币不足时出现的对话框
/// </summary>
public class CoinNotEnoughPanel : MonoSingleton<CoinNotEnoughPanel>
{
    [HideInInspector]
    public Transform panel;

    [HideInInspector]
    public Button confim_Btn;

    private void Start()
    {
        confim_Btn.onClick.AddListener(() =>
        {
            MonoSingleton<Game>.Instance.ShowHideObj(panel.gameObject, false);
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeConfirm);
        });
    }

    public void ShowConfimPanel()
    {
        MonoSingleton<Game>.Instance.ShowHideObj(panel.gameObject, true);
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.wrongNum);
    }

    /// <summary>
    /// Filled in the editor from children named Panel and confim, since both fields are hidden from
    /// the Inspector.
    /// </summary>
    void Reset()
    {
        panel = FindHelper.FindChild(transform, "Panel");
        confim_Btn = FindHelper.FindChild<Button>(transform, "confim");
    }
}
