/*
 * Makes a row of tab buttons select a furniture category. Each click plays a sound, stops every
 * button's tween and settles all buttons back to scale 1. It then starts an endless pulse on the
 * chosen button and tells Banshi_Furniture to show that category's content. The first tab is
 * selected on Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BanshiTitle_Furniture : MonoBehaviour
{
    public List<Button> titleButtons = new List<Button>();
    private List<Tweener> scaleTweens = new List<Tweener>();

    void Start()
    {
        for (int i = 0; i < titleButtons.Count; i++)
        {
            // Copied on each pass so each listener keeps its own tab index.
            int index = i;
            scaleTweens.Add(titleButtons[index].transform.DOScale(1, 0.1f));
            titleButtons[index].onClick.AddListener(() =>
            {
                MonoSingleton<DontDestory>.Instance.PlayClickSound();
                SwitchTitle(index);
            });
        }
        SwitchTitle(0);
    }

    /// <summary>
    /// 切换标题
    /// </summary>
    /// <param name="index"></param>
    public void SwitchTitle(int index)
    {
        for (int i = 0; i < titleButtons.Count; i++)
        {
            scaleTweens[i].Kill();
            scaleTweens[i] = titleButtons[i].transform.DOScale(1, 0.2f);
        }
        scaleTweens[index].Kill();
        scaleTweens[index] = titleButtons[index].transform.DOScale(1.25f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        MonoSingleton<Banshi_Furniture>.Instance.ChangeFurnitureTitle(index);
    }
}
