/*
 * Shows a confirmation dialog that holds one pending action. ShowConfimPanel stores the action and
 * opens the panel. Confirm closes the panel, then runs and clears the action once the hide
 * finishes; cancel clears it without running it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 购买家具时出现的确认对话框
/// </summary>
public class BuyFurniturePanel : MonoSingleton<BuyFurniturePanel>
{
    [HideInInspector]
    public Transform panel;

    [HideInInspector]
    public Button confim_Btn;

    [HideInInspector]
    public Button cancle_Btn;

    public UnityEngine.Events.UnityEvent onConfirm = new UnityEngine.Events.UnityEvent();

    private void Start()
    {
        confim_Btn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.confirm);
            MonoSingleton<Game>.Instance.ShowHideObj(panel.gameObject, false, () =>
            {
                // Runs before the listeners are cleared, so a later confirm without a new show
                // does nothing.
                onConfirm?.Invoke();
                onConfirm.RemoveAllListeners();
            });
        });

        cancle_Btn.onClick.AddListener(() =>
        {
            onConfirm.RemoveAllListeners();
            MonoSingleton<Game>.Instance.ShowHideObj(panel.gameObject, false);
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeConfirm);
        });
    }

    public void ShowConfimPanel(CallBack onConfirm)
    {
        // A show before confirm or cancel replaces the pending action, so one confirm runs only
        // the last one.
        this.onConfirm.RemoveAllListeners();
        this.onConfirm.AddListener(() =>
        {
            onConfirm?.Invoke();
        });
        MonoSingleton<Game>.Instance.ShowHideObj(panel.gameObject, true);
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openConfirm);
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it fills the hidden
    /// fields from children named Panel, confim and cancle.
    /// </summary>
    void Reset()
    {
        panel = FindHelper.FindChild(transform, "Panel");
        confim_Btn = FindHelper.FindChild<Button>(transform, "confim");
        cancle_Btn = FindHelper.FindChild<Button>(transform, "cancle");
    }
}
