/*
 * Drives a hint pop-up. A button slides into view and opens a panel that scales up from zero
 * behind a mask, and left/right buttons cycle through hint sprites with wraparound. Closing
 * through the mask or the close button scales the panel to zero, and the panel and mask are
 * deactivated only when that tween completes. Start wires every button and then hides the hint
 * button, so it appears only after ShowFurnitureHintBtn is called.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FurnitureHintPanel : MonoSingleton<FurnitureHintPanel>
{
    public List<Sprite> hintSprs=new List<Sprite>();
    public int nowIndex = 0;

    public Button furnitureHintBtn;
    public Button maskBtn;
    public Button leftBtn;
    public Button rightBtn;
    public Transform panel;
    public Image hintImg;
    public Button closeBtn;

    private Tweener scaleTween;
    private Tweener furnitureHintBtnMoveYTween;
    private void Start()
    {
        // hintSprs must hold at least one sprite, or indexing it here throws.
        hintImg.sprite=hintSprs[nowIndex];

        leftBtn.onClick.AddListener(() =>
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            nowIndex--;
            // The index wraps around: with 3 sprites, stepping left from 0 lands on 2.
            if(nowIndex<0)nowIndex=hintSprs.Count-1;
            hintImg.sprite=hintSprs[nowIndex];
        });
        rightBtn.onClick.AddListener(() =>
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            nowIndex++;
            if(nowIndex>=hintSprs.Count)nowIndex=0;
            hintImg.sprite=hintSprs[nowIndex];
        });
        maskBtn.onClick.AddListener(() =>
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi);
            HidePanel();
        });
        furnitureHintBtn.onClick.AddListener(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi);
            ShowPanel();
        });
        closeBtn.onClick.AddListener(() =>
        {
            MonoSingleton<DontDestory>.Instance.PlayClickSound();
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.closeBanshi);
            HidePanel();
        });

        // The near-zero duration parks the button at Y 78 and deactivates it almost at once.
        HideFurnitureHintBtn(0.01f);
    }

    public void ShowFurnitureHintBtn(float duration = 0.2f)
    {
        furnitureHintBtnMoveYTween?.Kill();
        // A pending hide tween would deactivate the button in its OnComplete. Killing that tween
        // (without completing it) keeps it from firing, and activating before the move keeps the
        // slide-in visible.
        furnitureHintBtn.gameObject.SetActive(true);
        furnitureHintBtnMoveYTween=furnitureHintBtn.GetComponent<RectTransform>().DOAnchorPosY(-78, duration);
    }
    public void HideFurnitureHintBtn(float duration = 0.2f)
    {
        furnitureHintBtnMoveYTween?.Kill();
        furnitureHintBtnMoveYTween=furnitureHintBtn.GetComponent<RectTransform>().DOAnchorPosY(78, duration).OnComplete(() =>
        {
            furnitureHintBtn.gameObject.SetActive(false);
        });
    }

    public void ShowPanel()
    {
        scaleTween?.Kill();
        maskBtn.gameObject.SetActive(true);
        panel.gameObject.SetActive(true);
        panel.localScale=Vector3.zero;
        scaleTween=panel.DOScale(1, 0.3f);
    }
    public void HidePanel()
    {
        scaleTween?.Kill();
        // If ShowPanel kills this tween midway, OnComplete never runs, so the panel and mask stay
        // active.
        scaleTween=panel.DOScale(0, 0.3f).OnComplete(() =>
        {
            maskBtn.gameObject.SetActive(false);
            panel.gameObject.SetActive(false);
        });
    }


    /// <summary>
    /// Reset is the editor callback for adding or resetting the component; it fills references by
    /// child name, but furnitureHintBtn and closeBtn are not assigned here.
    /// </summary>
    private void Reset ()
    {
        maskBtn=FindHelper.FindChild<Button>(transform,"MaskButton");
        panel=FindHelper.FindChild(transform,"Panel");
        hintImg=FindHelper.FindChild<Image>(panel,"HintImage");
        leftBtn=FindHelper.FindChild<Button>(panel,"lBtn");
        rightBtn=FindHelper.FindChild<Button>(panel,"rBtn");
    }
}
