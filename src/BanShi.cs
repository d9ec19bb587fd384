/*
 * Drives a slide-up panel. The open button raises the bar holding the close button 223 units above
 * its start position; closing tweens it back, then parks it 2000 units lower and shows the open
 * button again. Opening starts a 10-second coroutine that closes the panel automatically, and
 * MyGlobal.MoveY is told about each open and close. Open and close clicks share one counter, and
 * from the fourth click on an interstitial is shown first and the action runs in its callback. On
 * each scene load the open button is shown unless the scene is in MyGlobal.hideBanshiScenes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BanShi : MonoSingleton<BanShi>
{
    public float characterSpacingInBanshi = .1f;
    public bool isSizeDeltaDis = true;

    public Button open_Btn;
    public Button close_Btn;

    Vector3 start_V3;

    int clickOpenBtnCount=0;

    public Coroutine closeBanshi_Corotine;

    public FitScroll fitScroll;

    public class UnityEvent_character : UnityEvent<Character>
    {

    }
    public UnityEvent_character onCharacterOutBanshi = new UnityEvent_character();
    public UnityEvent_character onCharacterInBanshi = new UnityEvent_character();

    /// <summary>
    /// Filled and emptied only through the two events registered in Start; Remove ignores
    /// characters not in the list.
    /// </summary>
    public List<Character> outBanshiChara = new List<Character>();

    bool isBanShiOpen;
    private void Start()
    {
        open_Btn = FindHelper.FindChild<Button>(transform, "Open_Btn");
        close_Btn = FindHelper.FindChild<Button>(transform, "Close_Btn");
        fitScroll = FindHelper.FindChild<FitScroll>(transform, "ScrollRange");

        // The bar's resting position is saved before the bar is moved off-screen, since OpenBanshi
        // and CloseBanShi both place it relative to this value.
        start_V3 = close_Btn.transform.parent.localPosition;//说话的横条
        close_Btn.transform.parent.localPosition = start_V3 - Vector3.up * 2000;
        onCharacterOutBanshi.AddListener(chara =>
        {
            outBanshiChara.Add(chara);
        });
        onCharacterInBanshi.AddListener(chara =>
        {
            outBanshiChara.Remove(chara);
        });

        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (sceneType) =>
        {
            ShowHideBanshi(!MonoSingleton<MyGlobal>.Instance.hideBanshiScenes.Contains(sceneType));
        };


        open_Btn.onClick.AddListener(() =>
        {
            clickOpenBtnCount++;
            // The counter resets only in the ad callback. ShowInterstitial runs that callback even
            // when no ad is ready, but while another ad is showing the click does nothing and the
            // count stays at 4 or more.
            if(clickOpenBtnCount>=4)
            {
                MonoSingleton<AdPay>.Instance.ShowInterstitial(() =>
                {
                    OpenBanshi();
                    clickOpenBtnCount = 0;
                });
            }
            else
            {
                OpenBanshi();
            }
        });

        close_Btn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi, true, false);
            clickOpenBtnCount++;
            if (clickOpenBtnCount >= 4)
            {
                MonoSingleton<AdPay>.Instance.ShowInterstitial(() =>
                {
                    CloseBanShi(0.5f,0.1f);
                    clickOpenBtnCount = 0;
                });
            }
            else
            {
                CloseBanShi(0.5f, 0.1f);
            }
        });
    }

    /// <summary>
    /// Ignored while the panel is closed. isBanShiOpen stays true until the tween ends, and the
    /// close button is disabled until then.
    /// </summary>
    public void CloseBanShi(float duration=0.5f,float delay=0.1f)
    {
        if(!isBanShiOpen)
        {
            return;
        }
        // Cancels the pending auto-close so it does not fire after a manual close.
        if (closeBanshi_Corotine != null)
        {
            StopCoroutine(closeBanshi_Corotine);
        };
        close_Btn.enabled = false;
        MonoSingleton<MyGlobal>.Instance.MoveY(false, duration);
        close_Btn.interactable = false;
        close_Btn.transform.parent.DOLocalMoveY(start_V3.y, duration, false).SetEase(Ease.OutQuad).SetDelay(delay).OnComplete
           (() =>
           {
               close_Btn.interactable = true;
               open_Btn.gameObject.SetActive(true);
               close_Btn.transform.parent.localPosition = start_V3 - Vector3.up * 2000;
               close_Btn.enabled = true;
               isBanShiOpen = false;
           });
    }

    public void OpenBanshi()
    {
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openBanshi, true, false);
        open_Btn.gameObject.SetActive(false);
        close_Btn.transform.parent.localPosition = start_V3;
        close_Btn.transform.parent.DOLocalMoveY(start_V3.y + 223, 0.5f, false);
        MonoSingleton<MyGlobal>.Instance.MoveY(true, 0.5f);
        CloseBanshi_Coro();
        isBanShiOpen = true;
    }

    /// <summary>
    /// Restarting replaces any earlier timer, so the panel closes 10 seconds after the latest open.
    /// </summary>
    public void CloseBanshi_Coro()
    {
        if(closeBanshi_Corotine != null)
        {
            StopCoroutine(closeBanshi_Corotine);
        };
        //自动收起背景版
        closeBanshi_Corotine = CoroutineUtils.StartCoroutine_z(DelayToInvoke.DelayToInvokeDo(() =>
        {
            CloseBanShi(0.5f, 0.1f);
        }, 10));
    }

    void ShowHideBanshi(bool isShow)
    {
        // Closes at once with zero duration and delay. The button state is applied 0.01 s later so
        // it comes after the close completion, which turns the open button on.
        CloseBanShi(0, 0);
        CoroutineUtils.StartCoroutine_z(DelayToInvoke.DelayToInvokeDo(() =>
        {
            open_Btn.gameObject.SetActive(isShow);
        }, 0.01f));
    }
}
