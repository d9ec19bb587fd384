/*
 * Drives the louse level through the stages bugKiller, towel, medic and perfume, showing one tool
 * object at a time. Tools report each finished target here, and this class removes it from its
 * list. When a list empties, the class waits 1 s, switches to the next stage and forces the tool
 * that finished down. InitGame sets up the hand and character and opens the first stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class LouseGlobal : MonoSingleton<LouseGlobal>, IClinicGame
{
    public enum LouseProgress
    {
        bugKiller,
        towel,
        medic,
        perfume
    }

    public Stomach_Hand hand;
    public Louse_Chara chara;
    /// <summary>
    /// Remaining targets; tools scan these lists each frame.
    /// </summary>
    public List<Louse_BugItem> bugItems = new List<Louse_BugItem>();
    public List<SpriteRenderer> dirtys_SR = new List<SpriteRenderer>();
    public List<SpriteRenderer> zhong_SR = new List<SpriteRenderer>();
    public GameObject bugKiller_Obj;
    public GameObject towel_Obj;
    public GameObject medic_Obj;
    public GameObject perfume_Obj;

    public void InitGame()
    {
        hand.InitHand();
        chara.InitChara();
        NextStep(LouseProgress.bugKiller);
    }

    public void NextStep(LouseProgress nextProgress)
    {
        // All four tools are hidden first, so at most one is active after the switch.
        bugKiller_Obj.SetActive(false);
        towel_Obj.SetActive(false);
        medic_Obj.SetActive(false);
        perfume_Obj.SetActive(false);
        switch (nextProgress)
        {
            case LouseProgress.bugKiller:
                bugKiller_Obj.SetActive(true);
                break;
            case LouseProgress.towel:
                towel_Obj.SetActive(true);
                break;
            case LouseProgress.medic:
                medic_Obj.SetActive(true);
                break;
            case LouseProgress.perfume:
                perfume_Obj.SetActive(true);
                break;
        }
    }

    public void KillABug(Louse_BugItem bugItem, Louse_BugKiller louse_BugKiller)
    {
        bugItem.KillBug();
        bugItems.Remove(bugItem);
        // On the last bug, the towel stage begins 1 s later and the killer is forced down.
        if (bugItems.Count <= 0)
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                NextStep(LouseProgress.towel);
                louse_BugKiller.ForceDropDown();
            }, 1.0f));
        }
    }

    public void CleanADirty(SpriteRenderer SR, Louse_Tower louse_Tower)
    {
        dirtys_SR.Remove(SR);
        if (dirtys_SR.Count <= 0)
        {
            // The effect plays at once; the stage change waits 1 s.
            ClinicGameGlobal.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                NextStep(LouseProgress.medic);
                louse_Tower.ForceDropDown();
            }, 1.0f));
        }
    }
    /// <summary>
    /// Same pattern for the zhong sprites, leading to the perfume stage.
    /// </summary>
    public void FinishedAZhong(SpriteRenderer SR, Louse_Medic louse_Medic)
    {
        zhong_SR.Remove(SR);
        if (zhong_SR.Count <= 0)
        {
            ClinicGameGlobal.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                NextStep(LouseProgress.perfume);
                louse_Medic.ForceDropDown();
            }, 1.0f));
        }
    }
}
