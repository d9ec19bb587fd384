/*
 * Slides a panel in from the left screen edge showing one of three question sprites keyed 3, 6 and
 * 9, and stores the drawn key in tiAnswer. ReShowBanshi does the one-time setup, then either hides
 * a visible panel and shows it again or shows a hidden one directly. Each show draws a new
 * question and then calls redEye_Answer.CreateAnswer.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RedEye_Ti : MonoBehaviour
{
    /// <summary>
    /// Filled once in Init. CreateTi removes each key it draws, so the three keys are drawn without
    /// repeats.
    /// </summary>
    public Dictionary<int, Sprite> ti_Dic = new Dictionary<int, Sprite>();
    public Sprite ti_3;
    public Sprite ti_6;
    public Sprite ti_9;

    public int tiAnswer;

    bool isInit;
    SpriteRenderer ti_SR;
    Tweener moveXTween;
    private void Init()
    {
        ti_Dic.Add(3, ti_3);
        ti_Dic.Add(6, ti_6);
        ti_Dic.Add(9, ti_9);

        ti_SR = FindHelper.FindChild<SpriteRenderer>(transform, "ti");

        // Parks the panel 5 world units past the left screen edge. ShowBanshi slides it to the
        // edge and HideTBanshi slides it back here.
        transform.position = new Vector3(-MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World - 5, transform.position.y, transform.position.z);
        isInit = true;
    }

    public void ReShowBanshi()
    {
        if (!isInit)
        {
            Init();
        }
        if (gameObject.activeSelf)
        {
            HideTBanshi(ShowBanshi);
        }
        else
        {
            ShowBanshi();
        }
    }
    public void ShowBanshi()
    {
        gameObject.SetActive(true);
        CreateTi();

        moveXTween.Kill();
        moveXTween = transform.DOMoveX(-MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World, 1).SetEase(Ease.InOutBack);
    }
    public void HideTBanshi(CallBack onHideFinished = null)
    {
        moveXTween.Kill();
        moveXTween = transform.DOMoveX(-MonoSingleton<ClinicGameGlobal>.Instance.HalfScreenWidth_World - 5, 0.5f).OnComplete(() =>
        {
            gameObject.SetActive(false);
            onHideFinished?.Invoke();
        });
    }

    public void CreateTi()
    {
        // Integer Random.Range excludes the upper bound, so with three keys left rangInt is 0, 1
        // or 2, the position of the key to pick. Once the dictionary is empty the loop body never
        // runs, and the sprite and tiAnswer keep their last values.
        int rangInt = Random.Range(0, ti_Dic.Keys.Count);
        int index = 0;
        foreach (int key in ti_Dic.Keys)
        {
            if (index == rangInt)
            {
                ti_SR.sprite = ti_Dic[key];
                tiAnswer = key;
                // Removing during enumeration works here only because the loop breaks straight
                // after.
                ti_Dic.Remove(key);
                break;
            }
            index++;
        }
        MonoSingleton<RedEyeGlobal>.Instance.redEye_Answer.CreateAnswer();
    }
}
