/*
 * Runs the wound game through three stages in order: brush, then medicine, then laser pen. Each
 * stage activates only its own tool, and the tool reports every cleaned sprite. When the stage's
 * list on hurtHand is empty, the next stage starts after a delay of 1 and the current tool is
 * forced to drop. The last stage ends in FinishedAll, which hides the hand, plays the voice line
 * and moves to the reward step. PiaoLuo adds a looping drift to a transform.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.Events;

public class WoundGlobal : MonoSingleton<WoundGlobal>,IClinicGame
{
    public enum WoundProgress
    {
        shuaZi,
        medic,
        laserPen
    }

    public List<Sprite> handSprs = new List<Sprite>();

    public Stomach_Hand hand;
    public Wound_HurtHand hurtHand;
    public GameObject shuaZi_Obj;
    public GameObject medic_Obj;
    public GameObject laserPen_Obj;

    public void InitGame()
    {
        hand.InitHand();
        hurtHand.Init();
        NextStep(WoundProgress.shuaZi);
    }

    public void NextStep(WoundProgress nextProgress)
    {
        // All three tools are hidden first, so only the chosen one is active after the switch.
        shuaZi_Obj.SetActive(false);
        medic_Obj.SetActive(false);
        laserPen_Obj.SetActive(false);

        switch (nextProgress)
        {
            case WoundProgress.shuaZi:
                shuaZi_Obj.SetActive(true);
                break;
            case WoundProgress.medic:
                medic_Obj.SetActive(true);
                break;
            case WoundProgress.laserPen:
                laserPen_Obj.SetActive(true);
                break;
        }
    }

    public void CleanAYezi(Wound_ShuaZi wound_ShuaZi)
    {
        // Unlike the other two report methods, this one removes nothing itself. The caller must
        // take the sprite out of yiezi_SRs before calling.
        if (hurtHand.yiezi_SRs.Count <= 0)
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=> 
            {
                NextStep(WoundProgress.medic);
                wound_ShuaZi.ForceDropDown();
            }, 1));
        }
    }
    public void FinishedADirty(SpriteRenderer dirtySR,Wound_Medic wound_Medic)
    {
        // List.Remove returns false for a sprite that is not in the list, so reporting the same
        // sprite twice does not shrink the count again.
        hurtHand.dirty_SRs.Remove(dirtySR);
        if (hurtHand.dirty_SRs.Count <= 0)
        {
            MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                NextStep(WoundProgress.laserPen);
                wound_Medic.ForceDropDown();
            }, 1));
        }
    }
    public void FinishedAHong(SpriteRenderer hongSR, Wound_LaserPen wound_LaserPen)
    {
        hurtHand.hong_SRs.Remove(hongSR);
        if (hurtHand.hong_SRs.Count <= 0)
        {
            MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                FinishedAll();
                wound_LaserPen.ForceDropDown();
            }, 1));
        }
    }

    public void FinishedAll()
    {
        hand.gameObject.SetActive(false);


        AudioSourceItem sourceItem;
        if (DontDestory.Iszh)
        {
            // Integer Random.Range excludes 3, so this plays wound_z1 or wound_z2.
            sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "wound_z" + UnityEngine.Random.Range(1, 3)));
        }
        else
        {
            sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.wound_e);
        }
        // The reward step waits for the voice line to end.
        sourceItem.OnComplete.AddListener(() =>
        {

            MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
        });
    }

    public void PiaoLuo(Transform tran,CallBack onUpdate = null)
    {
        float time = 1.5f;
        // All five tweens loop forever (-1 loops), so the motion stops only when they are killed
        // or the transform is destroyed.
        tran.DORotate(Vector3.forward * 45, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        // Blendable moves add together instead of overriding each other. The two yoyo bobs and the
        // 5-unit sideways sway cancel out over each cycle. The incremental tween keeps adding 1.3
        // units of fall every 1.5 s, about 0.87 units per second.
        tran.DOBlendableMoveBy(-Vector3.up, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        tran.DOBlendableMoveBy(-Vector3.up * 0.5f, time/2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        // onUpdate is attached to the steady fall tween, so it runs on every update of that tween
        // as the transform drifts down.
        tran.DOBlendableMoveBy(-Vector3.up * 1.3f, time).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear).OnUpdate(()=> 
        {
            onUpdate?.Invoke();
        });
        tran.DOBlendableMoveBy(Vector3.right * 5, time).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }
}
