/*
 * Runs the body-scan check mini-game as a chain driven by the armature's animation-complete
 * events. InitGame registers that listener, spawns the patient at standPoint and, after one
 * second, plays the intro animation dj1 once. When dj1 ends, the scanner screen starts changing
 * sprites every second, the blue lights and the scan bar start moving, and after checkDuration the
 * scan ends. The patient's sickness mark then appears, and the next button follows one second
 * later. When dj3 ends, the screen stops changing, the lights return home and the armature fades
 * to hd.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using Transform = UnityEngine.Transform;
using DragonBones;
using DG.Tweening;
/// <summary>
/// 检查疾病游戏Global
/// </summary>
public class CheckSickGlobal : MonoSingleton<CheckSickGlobal>,IClinicGame
{
    public Transform standPoint;

    public List<Sprite> screenSprs = new List<Sprite>();
    public int nowIndex;

    public List<CheckSick_BlueLight> blueLightList = new List<CheckSick_BlueLight>();

    public UnityArmatureComponent UAC;
    public SpriteRenderer screen_SR;
    public float checkDuration = 3;

    public Transform bodyScan_Tf;
    public Checksick_SickMark sickMark;

    Tweener bodyScan_MoveYTween;

    public void InitGame()
    {
        UAC.AddEventListener(EventObject.COMPLETE,(type,eventObject)=>
        {
            switch (eventObject.animationState.name)
            {
                case "dj1":
                    //开机
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.CT);
                    UAC.animation.FadeIn("dj2", 0.2f, 1);
                    // Started by name so the string form of StopCoroutine in the dj3 case can stop
                    // it.
                    StartCoroutine("ChangeScreen_Ienum");

                    for (int i = 0; i < blueLightList.Count; i++)
                    {
                        blueLightList[i].StartMove();
                    }
                    // The bar moves to y 3.14 over two seconds after a half-second delay, then
                    // yo-yos between 3.14 and 7.2 until EndCheckSick kills it.
                    bodyScan_MoveYTween = bodyScan_Tf.DOLocalMoveY(3.14f,2).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(() =>
                      {
                          bodyScan_MoveYTween = bodyScan_Tf.DOLocalMoveY(7.2f, 2).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);

                      });
                    // This delay starts when dj1 completes, alongside the scan tweens; with the
                    // default 3 seconds, the first bar tween (0.5 + 2 seconds) has already
                    // finished and the yo-yo loop is running.
                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        EndCheckSick();
                        sickMark.ShowSickMark(ClinicGameGlobal.Instance.sickType);
                        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                        {
                            sickMark.ShowNextBtn();
                        }, 1));
                    },checkDuration));
                    break;
                case "dj3":
                    StopCoroutine("ChangeScreen_Ienum");
                    for (int i = 0; i < blueLightList.Count; i++)
                    {
                        blueLightList[i].EndMove();
                    }
                    UAC.animation.FadeIn("hd", 0.2f);
                    break;
            }
        });
        InitChara();
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=> 
        {
            StartCheckSick ();
        },1));
    }


    /// <summary>
    /// 实例化角色
    /// </summary>
    void InitChara()
    {
        ClinicGameGlobal.Instance.CreateSickRen(standPoint.position,standPoint);
    }
    
    void StartCheckSick()
    {
        UAC.animation.FadeIn("dj1", 0.2f, 1);
    }

    void EndCheckSick ()
    {
        UAC.animation.FadeIn("dj3", 0.2f, 1);
        // Kill(false) skips OnComplete, so if the first bar tween is still running, its yo-yo
        // follow-up never starts.
        bodyScan_MoveYTween.Kill(false);
        // The duration keeps a speed of 2 units per second: from y 3.14, the bar needs (7.93 -
        // 3.14) / 2 ≈ 2.4 seconds to reach its rest position.
        bodyScan_MoveYTween = bodyScan_Tf.DOLocalMoveY(7.93f,(7.93f- bodyScan_Tf.localPosition.y)/2).SetEase(Ease.Linear);
    }

    private IEnumerator ChangeScreen_Ienum()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            ChangeScreen();
        }
    }

    void ChangeScreen()
    {
        nowIndex++;
        // Wraps to the first sprite; with three sprites the index runs 1, 2, 0, 1 and so on.
        // screenSprs needs at least one entry.
        if (nowIndex>= screenSprs.Count)
        {
            nowIndex = 0;
        }

        screen_SR.sprite = screenSprs[nowIndex];
    }

}
