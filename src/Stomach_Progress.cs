/*
 * Animates the progress bar's fill to a new value over 0.5 s, killing any earlier fill tween so
 * the latest value wins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Stomach_Progress : MonoBehaviour
{
    public Image progress_Img;

    DG.Tweening.Tweener fillAmountTween;

    public void ChangeProgressSmoth(float endValue)
    {
        fillAmountTween.Kill();
        fillAmountTween = progress_Img.DOFillAmount(endValue, 0.5f);
    }
}
