/*
 * Singleton that holds the unlock, buy and lock panels and a dark mask, found by child name in
 * Start. ShowHidePanel switches the unlock and buy panels by index. ShowHideObj shows a panel with
 * the mask and a scale-up tween, or scales it down, then runs the optional callback and hides the
 * panel and the mask.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
public class Game : MonoSingleton<Game>
{
    public GameObject unlock_Panel,
       buy_Panel,
        lock_Panel, darkMask02;
    private void Start()
    {
        // If no child has a name, ?. leaves that field null here instead of throwing.
        buy_Panel = FindHelper.FindChild(transform, "Buy_Panel")?.gameObject;
        unlock_Panel = FindHelper.FindChild(transform, "Unlock_Panel")?.gameObject;
        lock_Panel = FindHelper.FindChild(transform, "Lock_Panel")?.gameObject;
        darkMask02 = FindHelper.FindChild(transform, "Mask")?.gameObject;

    }
    /// <summary>
    /// 显示隐藏面板
    /// </summary>
    /// <param name="index">0:一个都不显示,1:显示试玩,2:显示购买</param>
    public void ShowHidePanel(int index)
    {
        switch (index)
        {
            case 0:
                unlock_Panel.SetActive(false);
                buy_Panel.SetActive(false);
                break;
            case 1:
                unlock_Panel.SetActive(true);
                buy_Panel.SetActive(false);
                break;
            case 2:
                unlock_Panel.SetActive(false);
                buy_Panel.SetActive(true);
                break;
            // Any index other than 0, 1 or 2 leaves both panels as they are.
            default:
                break;
        }
    }
    public void ShowHideObj(GameObject obj, bool isShow, CallBack finishHide = null)
    {
        // The sound plays on both show and hide.
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi, true, false);
        if (isShow)
        {
            darkMask02.SetActive(true);
            obj.SetActive(true);
            // A hide still scaling down is dropped, so it can't hide the panel shown again.
            obj.transform.DOKill();
            obj.transform.localScale = Vector3.zero;
            obj.transform.DOScale(1f, 0.3f); 
        }
        else
        {
           // Once the 0.3 s shrink ends, the callback runs first, then the mask and the panel are
           // turned off.
           obj.transform.DOScale(0f, 0.3f).OnComplete(() => {
               finishHide?.Invoke();
               darkMask02.SetActive(false);
               obj.SetActive(false);
           });
        }
    }
}
