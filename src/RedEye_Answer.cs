/*
 * Answer panel that slides in from the right and holds the number buttons. ShowBanshi moves it to
 * HalfScreenWidth_World. HideBanshi moves it 5 units further right, deactivates it and runs a
 * callback, and ReShowBanshi chains the two when the panel is already visible. CreateAnswer gives
 * one random button the question's answer and gives the other buttons distinct random numbers.
 * FinishedATi counts correct answers and, after the third, hides both panels and calls YanZhao.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;


public class RedEye_Answer : MonoBehaviour
{
    public List<RedEye_AnswerItem> redEye_AnswerItems = new List<RedEye_AnswerItem>();
    public Sprite[] numSprs;//答案数字的SPR组

    private bool isInit;
    private Tweener moveXTween;
    private int finishedTiCount;

    private void Init()
    {
        // Starts off-screen, at the same X that HideBanshi uses.
        transform.position = new Vector3(MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World + 5f, transform.position.y, transform.position.z);

        for (int i = 0; i < redEye_AnswerItems.Count; i++)
        {
            // Back-reference that lets each button call DecideRight and FinishedATi.
            redEye_AnswerItems[i].redEye_Answer = this;
        }

        isInit = true;
    }

    /// <summary>
    /// 重新显示一个连续滚动的下一个
    /// </summary>
    public void ReShowBanshi()
    {
        if (!isInit)
        {
            Init();
        }

        if (gameObject.activeSelf)
        {
            HideBanshi(ShowBanshi);
        }
        else
        {
            ShowBanshi();
        } 
    }

    public void ShowBanshi()
    {
        gameObject.SetActive(true);

        //动画
        moveXTween?.Kill();
        // Killing the running tween stops a show and a hide from moving the panel at the same
        // time.
        moveXTween = transform.DOMoveX(MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World, 1f).SetEase(Ease.InOutBack);
    }

    public void HideBanshi(CallBack onHideFinished = null)
    {
        moveXTween?.Kill();
        moveXTween = transform.DOMoveX(MonoSingleton<ClinicGameGlobal> .Instance.HalfScreenWidth_World + 5f, 0.5f).OnComplete(() =>
         {
             gameObject.SetActive(false);
             onHideFinished?.Invoke();
         });
    }

    /// <summary>
    /// 给所有答案选项都乱设置一个答案
    /// </summary>
    public void CreateAnswer()
    {
        List<RedEye_AnswerItem> items = new List<RedEye_AnswerItem>(redEye_AnswerItems.ToArray());//将所有备选框设置数字
        // Cloned so that nulling used sprites leaves numSprs intact.
        Sprite[] sprs = (Sprite[])numSprs.Clone();
        RedEye_AnswerItem item = items[UnityEngine.Random.Range(0,items.Count)];
        items.Remove(item);

        int ti_Answer = MonoSingleton<RedEyeGlobal>.Instance.redEye_Ti.tiAnswer;
        // tiAnswer is a 1-based index into numSprs. With four sprites and answer 3, this button
        // gets sprs[2] and the number 3, and the loop below draws the rest from indices 0, 1 and
        // 3.
        item.SetNum(sprs[ti_Answer - 1], ti_Answer);
        sprs[ti_Answer - 1] = null;

        for (int i = 0; i < items.Count; i++)
        {
            int n = 0;
            do 
            {
                // Redraws until it hits an unused sprite, so there must be at least as many
                // sprites as buttons.
                n = UnityEngine.Random.Range(0, sprs.Length);
            } while (sprs[n] == null);

            items[i].SetNum(sprs[n], n + 1);
            sprs[n] = null;
        }
    }

    public void DecideRight(int num, CallBack<bool> onIsRight)
    {
        onIsRight?.Invoke(num == MonoSingleton<RedEyeGlobal>.Instance.redEye_Ti.tiAnswer);
    }

    public void FinishedATi()
    {
        finishedTiCount++;

        if (finishedTiCount >= 3)
        {
            HideBanshi(()=>
            {
                MonoSingleton<RedEyeGlobal>.Instance.YanZhao();
            });

            MonoSingleton<RedEyeGlobal>.Instance.redEye_Ti.HideTBanshi();
        }
        else 
        {
            ReShowBanshi();
            MonoSingleton<RedEyeGlobal>.Instance.redEye_Ti.ReShowBanshi();
        }
    }
}
