/*
 * Runs a four-stage treatment sequence for the injured hand, in the order niezi, towel, medic,
 * chuangketie. InitGame prepares the helper hand and the injured hand, then opens the first stage.
 * Ci_HurtHand calls NextStep each time a stage's targets are all cleared. NextStep hides all three
 * tool objects, then shows only the tool for the requested stage; the last stage shows no tool and
 * instead hides the helper hand and brings back tieBanshi.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using int64 = System.Int64;
using uint64 = System.UInt64;
using Object = System.Object;

public class CiGlobal : MonoSingleton<CiGlobal>, IClinicGame
{

    public Stomach_Hand hand;
    public enum CiProgress
    {
        niezi,
        towel,
        medic,
        chuangketie
    }

    public CiProgress nowCiProgress;
    public GameObject niezi_Obj;
    public GameObject towel_Obj;
    public GameObject medic_Obj;
    public Ci_HurtHand hurtHand;
    
    public Ci_TieBanshi tieBanshi;
    public List<Transform> tiePoint = new List<Transform>();

    /// <summary>
    /// Ci_HurtHand.Init indexes this list by the SickRen value cast to int, so its entries must
    /// follow that enum's order.
    /// </summary>
    public List<Sprite> hand_Sprs = new List<Sprite>();
    
    public void InitGame()
    {
        hand.InitHand();
        hurtHand.Init();
        NextStep(CiProgress.niezi);
    }
    
    /// <summary>
    /// 直接时间线流程走 只把下一步的东西派发
    /// </summary>
    /// <param name="nextProgress"></param>
    public void NextStep(CiProgress nextProgress)
    {
        // Hiding every tool first means at most one tool is ever visible.
        niezi_Obj.SetActive(false);
        towel_Obj.SetActive(false);
        medic_Obj.SetActive(false);
        switch (nextProgress)
        {
            case CiProgress.niezi:
                niezi_Obj.SetActive(true);
                break;
            case CiProgress.towel:
                towel_Obj.SetActive(true);
                break;
            case CiProgress.medic:
                medic_Obj.SetActive(true);
                break;
            case CiProgress.chuangketie:
                hand.gameObject.SetActive(false);
                tieBanshi.ReShowBanshi();
                break;
        }
    }
}
