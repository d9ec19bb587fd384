/*
 * Tracks the injured hand's remaining targets for three stages: items to pull out, dirt to wipe
 * and swellings to treat. Each tool reports a target it has cleared, and the matching method
 * removes that target from its list. The call that empties a list waits one second, advances
 * CiGlobal to the next stage and forces the reporting tool to drop. The cleaning and medicine
 * stages also play buLingEffect as soon as their list empties.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class Ci_HurtHand : MonoBehaviour
{
    public List<Ci_CiItem> ci_CiItems = new List<Ci_CiItem>();
    public List<SpriteRenderer> dirtys_SR = new List<SpriteRenderer>();
    public List<SpriteRenderer> zhong_SR = new List<SpriteRenderer>();
    
    public void Init()
    {
        // Casts sickRen to int to pick the sprite, so hand_Sprs needs one entry per SickRen value.
        GetComponent<SpriteRenderer>().sprite = MonoSingleton<CiGlobal>.Instance.hand_Sprs[(int) MonoSingleton<ClinicGameGlobal>.Instance.sickRen];
    }
    
    public void RemoveCiItem(Ci_CiItem ciItem,Ci_Niezi ci_Niezi)
    {
        ci_CiItems.Remove(ciItem);
        // Only the call that brings the count to zero schedules the one-second delayed advance.
        if (ci_CiItems.Count <= 0)
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo((() =>
            {
                MonoSingleton<CiGlobal>.Instance.NextStep(CiGlobal.CiProgress.towel);
                ci_Niezi.ForceDropDown();
            }), 1));
        }
    }


    public void ShakeHand()
    {
        // The yoyo loop moves 0.2 left and 0.2 up, then back again, so the hand ends where it
        // started after 0.4 seconds.
        transform.DOLocalMove(transform.localPosition + new Vector3(-0.2f, 0.2f, 0),0.2f).SetLoops(2,LoopType.Yoyo);
    }

    public void CleanADirty(SpriteRenderer sr, Ci_Towel ci_Towel)
    {
        dirtys_SR.Remove(sr);
        if (dirtys_SR.Count <= 0)
        {
            MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo((() =>
            {
                MonoSingleton<CiGlobal>.Instance.NextStep(CiGlobal.CiProgress.medic);
                ci_Towel.ForceDropDown();
            }), 1));
        }
    }
    
    public void FinishedAZhong(SpriteRenderer sr, Ci_Medic ci_Medic)
    {
        zhong_SR.Remove(sr);
        if (zhong_SR.Count <= 0)
        {
            MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo((() =>
            {
                MonoSingleton<CiGlobal>.Instance.NextStep(CiGlobal.CiProgress.chuangketie);
                ci_Medic.ForceDropDown();
            }), 1));
        }
    }
}
