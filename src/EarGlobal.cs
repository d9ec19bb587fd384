/*
 * Runs the ear treatment as a fixed sequence of tool steps: scissor, nieZi, mianQian, inhaleWater,
 * medic, then the reward screen. NextStep keeps only one tool object active at a time. The tool
 * scripts report progress here by removing entries from moguItems and dirtys_SR. Once a list is
 * empty, a delayed callback advances the step and forces the current tool to drop. The last step
 * waits for a voice clip to finish before handing control to ClinicGameGlobal.
 */
using System.Collections.Generic;
using UnityEngine;

public class EarGlobal : MonoSingleton<EarGlobal>,IClinicGame
{
    public enum EarProgress
    {
        scissor,
        nieZi,
        mianQian,
        inhaleWater,
        medic
    }

    public Stomach_Hand hand;
    public Ear_Chara chara;

    public Ear_BengDai bengDai;

    public Collider2D water_Coll2D;
    public Transform water_Tf;
    public SpriteRenderer red_SR;

    public GameObject scissor_Obj;
    public GameObject nieZi_Obj;
    public GameObject mianQin_Obj;
    public GameObject inhaleWater_Obj;
    public GameObject medic_Obj;


    public List<Ear_MoGuItem> moguItems = new List<Ear_MoGuItem>();

    public List<SpriteRenderer> dirtys_SR = new List<SpriteRenderer>();
    public void InitGame()
    {
        hand.InitHand();
        chara.InitChara();
        NextStep(EarProgress.scissor);
    }

    public void NextStep(EarProgress nextProgress)
    {
        // All tools are hidden first, so switching steps never leaves two of them active.
        scissor_Obj.SetActive(false);
        nieZi_Obj.SetActive(false);
        mianQin_Obj.SetActive(false);
        inhaleWater_Obj.SetActive(false);
        medic_Obj.SetActive(false);

        switch (nextProgress)
        {
            case EarProgress.scissor:
                scissor_Obj.SetActive(true);
                break;
            case EarProgress.nieZi:
                nieZi_Obj.SetActive(true);
                // Only items not yet removed are still in the list, so each remaining one is set
                // back to Idle.
                for (int i = 0; i < moguItems.Count; i++)
                {
                    moguItems[i].Idle();
                }
                break;
            case EarProgress.mianQian:
                mianQin_Obj.SetActive(true);
                break;
            case EarProgress.inhaleWater:
                inhaleWater_Obj.SetActive(true);
                break;
            case EarProgress.medic:
                medic_Obj.SetActive(true);
                break;

        }
    }

    public void FinishedScissor()
    {
        NextStep(EarProgress.nieZi);
    }

    public void RemoveMoGuItem(Ear_MoGuItem moguItem,Ear_NieZi ear_NieZi)
    {
        moguItems.Remove(moguItem);
        // Any call made while the list is empty, including a repeat for an item already removed,
        // schedules the transition again.
        if (moguItems.Count <= 0)
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(()=> {

                NextStep(EarProgress.mianQian);
                ear_NieZi.ForceDropDown();

            },1));
        }
    }

    //清理耳屎
    public void CleanADirty(SpriteRenderer sr,Ear_MianQian ear_MianQian)
    {
        dirtys_SR.Remove(sr);
        // The buLing effect plays at once, while the step change and the forced drop wait for the
        // DelayToInvoke delay of 1.
        if (dirtys_SR.Count <= 0)
        {
            MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                NextStep(EarProgress.inhaleWater);
                ear_MianQian.ForceDropDown();

            }, 1));
        }
    }

    //完成吸耳水
    public void FinishedEarWater(Ear_InhaleWater ear_InhaleWater)
    {
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            NextStep(EarProgress.medic);
            ear_InhaleWater.ForceDropDown();

        }, 1));
    }

    /// <summary>
    /// 吃药后完成
    /// </summary>
    public void FinishedMedic()
    {
        AudioSourceItem item;
        if (DontDestory.Iszh)
        {
            // Random.Range(1,3) on ints yields 1 or 2, so the clip is ear_z1 or ear_z2.
            item = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "ear_z" + Random.Range(1,3)));
        }
        else
        {
            item = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.ear_e);
        }

        // The reward step is entered only when the chosen clip finishes playing.
        item.OnComplete.AddListener(delegate () {

            MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
        });
        
    }
}
