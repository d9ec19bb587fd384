/*
 * Runs the furniture editing side panel: one button opens or closes editing, another folds the
 * open panel to a narrow strip and back, and tab contents swap inside a scroll view. Opening hides
 * the scene's characters, slides the back button away, sets the editing flag and raises the open
 * event. Closing reverses this and, during the beginner lead, finishes the lead. Both slide
 * helpers clear a click flag until their tween ends, and both button handlers return early while
 * either flag is clear, so clicks during an animation are ignored. Start also locks furniture
 * items by coin or payment and keeps the coin display current.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

public class Banshi_Furniture : MonoSingleton<Banshi_Furniture>
{
    /// <summary>
    /// 成功建造家具时显示的图片
    /// </summary>
    public Sprite furnitureSpr;

    /// <summary>
    /// 建造家具的按钮
    /// </summary>
    public Button furniture_Btn;

    /// <summary>
    /// 开关板栏的按钮
    /// </summary>
    public Button banOpenClose_Btn;

    /// <summary>
    /// 家具title面板
    /// </summary>
    public RectTransform furnitureTitlePanel_RectTf;

    /// <summary>
    /// 家具版面
    /// </summary>
    public RectTransform furnitureBanshiPanel_RectTf;

    /// <summary>
    /// 版面内的ScrollRect
    /// </summary>
    public ScrollRect banScrollRect;

    public FurnitureDel furnitureDel;

    //确认和取消按钮是不是可以被点击
    private bool furniture_Btn_CanClick = true;
    private bool banOpenClose_Btn_CanClick = true;
    /// <summary>
    /// The button's own sprite, captured in Start before furnitureSpr replaces it; shown while
    /// editing is open.
    /// </summary>
    private Sprite confirmSpr;

    /// <summary>
    /// 建造家具图片
    /// </summary>
    private Image furniture_Img;

    /// <summary>
    /// 标题面板是否可见
    /// </summary>
    private bool titlePanel_isShow;

    /// <summary>
    /// 板栏可见的枚举
    /// </summary>
    private BanshiPanelShowType banshiPanel_showType;

    /// <summary>
    /// 建造家具的按钮点击事件
    /// </summary>
    private void Furniture_BtnClick()
    {
        if (!furniture_Btn_CanClick || !banOpenClose_Btn_CanClick) return;
        // Both show and halfShow count as open, so either one closes the editor; hide opens it.
        switch (banshiPanel_showType)
        {
            case BanshiPanelShowType.show:
            case BanshiPanelShowType.halfShow:
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi, true);
                ChangeFurnitureImg(furnitureSpr);
                // The close event is raised only in the completion callback, after the 0.1 s delay
                // and the 0.5 s slide, whereas opening raises it at once.
                ShowHideTitlePanel(false, 0.5f, 0.1f, () =>
                {
                    MonoSingleton<FurnitureGlobal>.Instance.onOpenCloseFurnitureBanshi?.Invoke(false);
                });
                ShowSceneChara();
                MonoSingleton<MyUI>.Instance.backBtn.backBtn.interactable = true;
                // Moves the back button to y -78 with InBack easing; opening moves it to 110 and
                // disables it.
                MonoSingleton<MyUI>.Instance.backBtn.GetComponent<RectTransform>().DOAnchorPosY(-78, 0.5f).SetEase(Ease.InBack);
                ShowHideBanshiPanel(BanshiPanelShowType.hide, 0.5f);
                MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture = false;
                MonoSingleton<FurnitureGlobal>.Instance.onCloseFurnitureBanshiClick?.Invoke();
                // Refreshes the floor thumbnail for the active scene 1.5 s later, after the 0.5 s
                // close slides have ended.
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    MonoSingleton<ClinicOutGlobal>.Instance._OnUpdateFloorThumb(MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum);
                }, 1.5f));
                MonoSingleton<FurnitureHintPanel>.Instance.HideFurnitureHintBtn(0.2f);
                buyBtn_RectTf.DOAnchorPosY(-78, 0.2f);
                // During the beginner lead, closing the editor hides and stops the hint hand and
                // completes the lead.
                if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
                {
                    MonoSingleton<BeginnerLead>.Instance.hintHand.transform.localScale = Vector3.one;
                    MonoSingleton<BeginnerLead>.Instance.hintHand.gameObject.SetActive(false);
                    MonoSingleton<BeginnerLead>.Instance.hintHand.StopClickHint();
                    MonoSingleton<BeginnerLead>.Instance.DoneLead();
                }
                break;
            case BanshiPanelShowType.hide:
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openBanshi, true);
                //新手引导时滚动到引导的家具
                if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
                {
                    // Keeps the last active content. ChangeFurnitureTitle leaves exactly one
                    // active, and this branch expects one to be active.
                    RectTransform activeContent = null;
                    for (int i = 0; i < furnitureContent.Count; i++)
                    {
                        if (furnitureContent[i].activeSelf)
                        {
                            activeContent = furnitureContent[i].GetComponent<RectTransform>();
                        }
                    }
                    MonoSingleton<BeginnerLead>.Instance.hintHand.transform.localScale = Vector3.one;
                    MonoSingleton<BeginnerLead>.Instance.hintHand.gameObject.SetActive(false);
                    MonoSingleton<BeginnerLead>.Instance.hintHand.StopClickHint();

                    // The lead item is found by the child name electrical_1_1 and stays
                    // unclickable until the scroll finishes.
                    Transform eleTf = FindHelper.FindChild(transform, "electrical_1_1");
                    Lead_BanshiFurniture leadFurniture = eleTf.GetComponent<Lead_BanshiFurniture>();
                    leadFurniture.SetCanClick(false);
                    // Jumps the content to y 310, then after 0.5 s scrolls it over 1 s to y -1540.
                    // On completion the item becomes clickable, the lead mask shows, and a drag
                    // hint runs from the item to a point 6 units left of it.
                    activeContent.anchoredPosition = new Vector2(activeContent.anchoredPosition.x, 310);
                    activeContent.DOAnchorPosY(-1540, 1f).SetDelay(0.5f).OnComplete(() =>
                    {
                        leadFurniture.SetCanClick(true);
                        MonoSingleton<BeginnerLead>.Instance.furnitureLeadMask.SetActive(true);
                        MonoSingleton<BeginnerLead>.Instance.StartDragHint(eleTf.position, eleTf.position + new Vector3(-6, 0, 0));
                    });
                }
                // Opening swaps in the confirm sprite saved in Start; the title panel waits 0.3 s
                // before sliding in.
                ChangeFurnitureImg(confirmSpr);
                ShowHideTitlePanel(true, 0.5f, 0.3f);
                ShowHideBanshiPanel(BanshiPanelShowType.show, 0.5f);
                HideSceneChara();
                MonoSingleton<MyUI>.Instance.backBtn.backBtn.interactable = false;
                MonoSingleton<MyUI>.Instance.backBtn.GetComponent<RectTransform>().DOAnchorPosY(110, 0.4f).SetEase(Ease.InBack);
                MonoSingleton<FurnitureGlobal>.Instance.onOpenCloseFurnitureBanshi?.Invoke(true);
                MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture = true;
                MonoSingleton<FurnitureHintPanel>.Instance.ShowFurnitureHintBtn(0.2f);
                buyBtn_RectTf.DOAnchorPosY(78, 0.2f);
                break;
        }
    }

    /// <summary>
    /// 隐藏场景的人物
    /// </summary>
    private void HideSceneChara()
    {
        MonoSingleton<BanShi>.Instance.CloseBanShi(0.2f);
        // A character held by a touch is released first: touchOn is cleared, FingerID is set to -1
        // and MyOnTouchUp is raised, so its touch state is reset before the object is deactivated.
        for (int i = 0; i < MonoSingleton<BanShi>.Instance.outBanshiChara.Count; i++)
        {
            var chara = MonoSingleton<BanShi>.Instance.outBanshiChara[i];

            if(chara.touchOn)
            {
                chara.touchOn = false;
                chara.FingerID = -1;
                chara.MyOnTouchUp?.Invoke();
            }

            chara.gameObject.SetActive(false);
            // A smoke effect is taken from the pool at each character's position, both when hiding
            // and when showing.
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.SmokeChara_Effect, chara.transform.position);
        }
        // The BanShi open button stays disabled until ShowSceneChara enables it again.
        MonoSingleton<BanShi>.Instance.open_Btn.interactable = false;
    }

    /// <summary>
    /// 显示场景的人物
    /// </summary>
    private void ShowSceneChara()
    {
        MonoSingleton<BanShi>.Instance.open_Btn.interactable = true;
        for (int i = 0; i < MonoSingleton<BanShi>.Instance.outBanshiChara.Count; i++)
        {
            var chara = MonoSingleton<BanShi>.Instance.outBanshiChara[i];
            chara.gameObject.SetActive(true);
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.SmokeChara_Effect, chara.transform.position);
        }
    }

    /// <summary>
    /// 开关版栏的按钮点击事件
    /// </summary>
    private void OpenClose_BtnClick()
    {
        if (!furniture_Btn_CanClick || !banOpenClose_Btn_CanClick) return;
        // Only toggles between show and halfShow; in hide nothing happens, so folding works only
        // while editing is open.
        switch (banshiPanel_showType)
        {
            case BanshiPanelShowType.show:
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi, true);
                // Folding swaps in the left arrow sprite and hides the title panel after a 0.1 s
                // delay; unfolding uses the right arrow and a 0.3 s delay.
                banshiBgImg.sprite = leftArrowBgSpr;
                ShowHideTitlePanel(false, 0.5f, 0.1f);
                ShowHideBanshiPanel(BanshiPanelShowType.halfShow, 0.5f);
                break;
            case BanshiPanelShowType.halfShow:
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.openBanshi, true);
                banshiBgImg.sprite = rightArrowBgSpr;
                ShowHideTitlePanel(true, 0.5f, 0.3f);
                ShowHideBanshiPanel(BanshiPanelShowType.show, 0.5f);
                break;
        }
    }

    /// <summary>
    /// 改變家具的圖片
    /// </summary>
    /// <param name="spr"></param>
    public void ChangeFurnitureImg(Sprite spr)
    {
        // Shrinks the image to 0 in 0.1 s and swaps the sprite while it is invisible. It then
        // grows the image back to 1 over 0.3 s with OutBack overshoot.
        furniture_Img.transform.DOScale(0, 0.1f).OnComplete(() =>
        {
            furniture_Img.sprite = spr;
            furniture_Img.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
        });
    }

    /// <summary>
    /// 版面左侧显示或者隐藏切换
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowHideTitlePanel(bool isShow, float duration = 0.5f, float delay = 0.3f, CallBack onPlayFinished = null)
    {
        // The flag stays false for duration plus delay, for example 0.5 + 0.3 = 0.8 s when
        // opening. The timer ignores Time.timeScale, and onPlayFinished runs at the same moment
        // the flag is set back to true.
        furniture_Btn_CanClick = false;
        DOVirtual.DelayedCall(duration + delay, () =>
        {
            furniture_Btn_CanClick = true;
            onPlayFinished?.Invoke();
        }, true);

        titlePanel_isShow = isShow;
        if (isShow)
        {
            // Anchored x 0 is the shown position and 640 the hidden one.
            furnitureTitlePanel_RectTf.DOAnchorPosX(0, duration).SetDelay(delay);
        }
        else
        {
            furnitureTitlePanel_RectTf.DOAnchorPosX(640, duration).SetDelay(delay);
        }
    }

    /// <summary>
    /// 板面显示或者隐藏切换
    /// </summary>
    /// <param name="showType"></param>
    public void ShowHideBanshiPanel(BanshiPanelShowType showType, float duration = 0.5f, CallBack onPlayFinished = null)
    {
        // Works like the title panel lock, but lasts only for duration, with no extra delay.
        banOpenClose_Btn_CanClick = false;
        DOVirtual.DelayedCall(duration, () =>
        {
            banOpenClose_Btn_CanClick = true;
            onPlayFinished?.Invoke();
        }, true);

        banshiPanel_showType = showType;
        // Target anchored x for each state: show -223, halfShow 147, hide 250.
        switch (showType)
        {
            case BanshiPanelShowType.show:
                furnitureBanshiPanel_RectTf.DOAnchorPosX(-223, duration);
                break;
            case BanshiPanelShowType.halfShow:
                furnitureBanshiPanel_RectTf.DOAnchorPosX(147, duration);
                break;
            case BanshiPanelShowType.hide:
                furnitureBanshiPanel_RectTf.DOAnchorPosX(250, duration);
                break;
        }
    }

    /// <summary>
    /// 板栏里面的scrollrect是不是可用
    /// </summary>
    /// <param name="canUse"></param>
    public void SetScrollCanUse(bool canUse)
    {
        // Called with false when an item copy is dragged out of the list; while disabled, the
        // ScrollRect does not react to that drag.
        banScrollRect.enabled = canUse;
    }

    /// <summary>
    /// 切换板栏的标题
    /// </summary>
    /// <param name="titleIndex"></param>
    public void ChangeFurnitureTitle(int titleIndex)
    {
        // Hides every content, then points banshiScrollRect at the chosen one before activating
        // it. titleIndex must be a valid index into furnitureContent.
        for (int i = 0; i < furnitureContent.Count; i++)
        {
            furnitureContent[i].SetActive(false);
        }
        banshiScrollRect.content = furnitureContent[titleIndex].GetComponent<RectTransform>();
        furnitureContent[titleIndex].SetActive(true);
    }

    /// <summary>
    /// 板栏的背景以及按钮的图片
    /// </summary>
    public Image banshiBgImg;
    public Sprite leftArrowBgSpr;
    public Sprite rightArrowBgSpr;

    /// <summary>
    /// One content object for each title tab, indexed like the buttons of BanshiTitle_Furniture.
    /// </summary>
    public List<GameObject> furnitureContent = new List<GameObject>();
    public ScrollRect banshiScrollRect;

    /// <summary>
    /// 显示金币数量变化动画
    /// </summary>
    /// <param name="coinText"></param>
    /// <param name="coinValue"></param>
    /// <param name="changeCount"></param>
    /// <param name="spaceTime"></param>
    /// <param name="delayTime"></param>
    public IEnumerator ShowCoinAni(Text coinText, int coinValue, int changeCount, float spaceTime, float delayTime = 0)
    {
        // Starts from the number currently shown; empty text counts as 0, and unparsable text is
        // logged and also counts as 0.
        yield return new WaitForSeconds(delayTime);
        float lastGoldCount = 0;
        if (!string.IsNullOrEmpty(coinText.text))
        {
            try
            {
                lastGoldCount = Convert.ToInt32(coinText.text);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        // Splits the difference into changeCount equal float steps. For example, with 100 shown,
        // coinValue 160 and changeCount 30, each step adds 2 and the text reads 102, 104, and so
        // on up to 160, at spaceTime intervals.
        float onceAddCount = 1.0f / changeCount * (coinValue - lastGoldCount);
        for (int i = 0; i < changeCount; i++)
        {
            lastGoldCount += onceAddCount;
            coinText.text = ((int)lastGoldCount).ToString();
            yield return new WaitForSeconds(spaceTime);
        }
        // Writes the exact target at the end, since truncating the running float total can leave
        // the last step short.
        coinText.text = coinValue.ToString();
    }

    public Sprite lock_ByPay_Spr;
    public GameObject lock_ByCoin_Obj;
    public GameObject unlockStar_Effect;

    public RectTransform buyBtn_RectTf;
    public Text allCoin_Text;

    public GameObject roomFullPanel;

    /// <summary>
    /// Counts editor button clicks outside the beginner lead; every fourth counted click is routed
    /// through an interstitial ad.
    /// </summary>
    private int furniture_BtnClickCount = 0;

    public void UpdateCoin(bool showAnim = false)
    {
        if (showAnim)
        {
            // Animates to the saved coin total in 30 steps 0.02 s apart after a 0.5 s wait, about
            // 1.1 s in all.
            StartCoroutine(ShowCoinAni(allCoin_Text, MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin, 30, 0.02f, 0.5f));
        }
        else
        {
            allCoin_Text.text = MonoSingleton<SaveReadInfo>.Instance.DataInfo.coin.ToString();
        }
    }

    private void Start()
    {
        furniture_Img = furniture_Btn.GetComponent<Image>();
        // Saved before furnitureSpr replaces it below, so the original button sprite can be shown
        // again when editing opens.
        confirmSpr = furniture_Img.sprite;

        furniture_Btn.onClick.AddListener(() =>
        {
            if (!MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
            {
                furniture_BtnClickCount++;
            }
            if (furniture_BtnClickCount >= 4)
            {
                // The click handler runs only from the ad's callback, while the counter resets to
                // 0 at once. Clicks 1 to 3 act immediately and the 4th waits on the ad.
                MonoSingleton<AdPay>.Instance.ShowInterstitial(() =>
                {
                    Furniture_BtnClick();
                });
                furniture_BtnClickCount = 0;
            }
            else
            {
                Furniture_BtnClick();
            }
        });
        banOpenClose_Btn.onClick.AddListener(OpenClose_BtnClick);

        furniture_Img.sprite = furnitureSpr;

        // Zero duration and delay send both panels toward their closed positions at startup and
        // set banshiPanel_showType to hide.
        ShowHideTitlePanel(false, 0, 0);
        ShowHideBanshiPanel(BanshiPanelShowType.hide, 0);

        #region 加载有价格锁，金币锁的家具
        var viewport = FindHelper.FindChild(transform, "Viewport");
        // Each locked entry is matched to the child under Viewport whose name equals the enum
        // value's text. Coin locks always load; payment locks load only while isPayed is false.
        foreach (furnitureType lockItem in MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByCoin_Dic.Keys)
        {
            FindHelper.FindChild<BanshiItem_Furniture>(viewport, lockItem.ToString()).LockThis(LockType_Furniture.byCoin);
        }
        //未购买完整版时加载内购锁的家具
        if (!MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed)
        {
            foreach (furnitureType lockItem in MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByPay_List)
            {
                FindHelper.FindChild<BanshiItem_Furniture>(viewport, lockItem.ToString()).LockThis(LockType_Furniture.byPay);
            }
        }
        // Payment locks are lifted when InitPayed reports true or when the full version is bought.
        MonoSingleton<MyEvent>.Instance.InitPayed += (isPayed) =>
        {
            if (isPayed)
            {
                UnlockPayedFurniture();
            }
        };
        MonoSingleton<MyEvent>.Instance.BuyFullVersion += () =>
        {
            //解锁内购的家具
            UnlockPayedFurniture();
        };
        #endregion

        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (sceneType) =>
        {
            // Shown only in the rooms that carry a FurnitureSceneGlobal.
            furniture_Btn.gameObject.SetActive(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf.GetComponent<FurnitureSceneGlobal>() != null);

            if (!MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
            {
                // During the beginner lead the coin display's visibility is left unchanged;
                // otherwise it is hidden only in ClinicGame.
                allCoin_Text.transform.parent.gameObject.SetActive(sceneType != SceneNameType.ClinicGame);
            }

            // Every scene load refreshes the coin text without animation.
            UpdateCoin();
        };
    }

    /// <summary>
    /// 解锁内购的家具
    /// </summary>
    private void UnlockPayedFurniture()
    {
        // Unlocks every item in lock_ByPay_List under Viewport, finding each one by name the same
        // way Start locked them.
        var viewport = FindHelper.FindChild(transform, "Viewport");
        foreach (furnitureType lockItem in MonoSingleton<SaveReadInfo>.Instance.DataInfo.lock_ByPay_List)
        {
            FindHelper.FindChild<BanshiItem_Furniture>(viewport, lockItem.ToString()).UnlockThis();
        }
    }
}
