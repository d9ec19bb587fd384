/*
 * Runs the acne minigame as four stages in a fixed order: douTool, gao, faceMask, then yanTie.
 * InitGame has the character fill in the spot, mask and tie-point references before it copies the
 * tie points into the hint list and opens the first stage. Each tool reports back through its
 * Finished method, which plays the character's reaction. Once that stage's work is used up, it
 * waits one second, switches stages with NextStep and forces the tool to drop. After the last tie
 * point, a clock runs, the mask fades, the strips fall away and a voice line leads on to the
 * reward step.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class AcneGlobal : MonoSingleton<AcneGlobal>, IClinicGame {
    public enum AcneProgress {
        douTool,
        gao,
        faceMask,
        yanTie,//黄瓜卷
    }

    public Stomach_Hand hand;

    public List<SpriteRenderer> doudou_SRs = new List<SpriteRenderer>();

    public SpriteRenderer faceMask;
    public List<Transform> tiePoints = new List<Transform>();
    [HideInInspector]
    public List<Transform> tiePoints_Hint = new List<Transform>();

    public Clock clock;

    public Acne_Chara chara;

    public GameObject douTool_Obj, gao_Obj, faceMaskPen_Obj, yanTie_Obj;

    public void InitGame() {
        chara.Init();
        // chara.Init must run first, because it replaces tiePoints with the character's own two
        // points. The hint list then starts as a copy of them, which FinishedAYanTie empties one
        // by one.
        tiePoints_Hint.AddRange(tiePoints.ToArray());
        // The mask starts fully transparent.
        MyUtil.SetColorA(faceMask, 0);
        hand.InitHand();

        NextStep(AcneProgress.douTool);
    }

    public void NextStep(AcneProgress nextProgress) {
        // All four tool objects are hidden first, so only the matched stage's tool is left active.
        // An unmatched value leaves every tool hidden.
        douTool_Obj.SetActive(false);
        gao_Obj.SetActive(false);
        faceMaskPen_Obj.SetActive(false);
        yanTie_Obj.SetActive(false);

        switch(nextProgress) {
            case AcneProgress.douTool:
                douTool_Obj.SetActive(true);
                break;
            case AcneProgress.gao:
                gao_Obj.SetActive(true);
                break;
            case AcneProgress.faceMask:
                faceMaskPen_Obj.SetActive(true);
                break;
            case AcneProgress.yanTie:
                yanTie_Obj.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void FinishedADouTool(Acne_DouTool acne_DouTool) {
        chara.PlayAnim();

        //如果剩余豆豆>0  return

        for(int i = 0; i < doudou_SRs.Count; i++) {
            if(doudou_SRs[i].transform.childCount > 0) {
                return;
            }
        }

        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
            NextStep(AcneProgress.gao);
            acne_DouTool.ForceDropDown();
        }, 1f));
    }

    public void FinishedAGao(SpriteRenderer spr, Acne_Gao acne_Gao) {
        chara.PlayAnim();
        // doudou_SRs is the same list Acne_Chara built. Each finished spot is removed from it, and
        // the stage ends when the list is empty.
        doudou_SRs.Remove(spr);
        if(doudou_SRs.Count > 0) {
            return;
        }

        MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();

        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
            NextStep(AcneProgress.faceMask);
            acne_Gao.ForceDropDown();
        }, 1f));
    }

    public void FinishedFaceMask(Acne_FaceMaskPen acne_FaceMaskPen) {
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
            NextStep(AcneProgress.yanTie);
            acne_FaceMaskPen.ForceDropDown();
        }, 1f));

       
    }

    public void FinishedAYanTie(Transform hitTiePoint) {
        // Remove on a point that is already gone returns false and leaves the count unchanged, so
        // hitting a point twice does not advance the finish.
        tiePoints_Hint.Remove(hitTiePoint);
        if(tiePoints_Hint.Count <= 0) {

            hand.HideHand();
            clock.ShowAndCountTime(4f, () => {
                faceMask.DOFade(0f, 2).SetDelay(0.5f);
                //触发结束 等4分钟结束
                for(int i = 0; i < tiePoints.Count; i++) {
                    Transform huangGua_Tf = tiePoints[i].GetComponentInChildren<Acne_HuangGua>().transform;
                    // The fall time comes from this manager's y, not the strip's. For example, y =
                    // 0 gives (0 + 10) * 0.05 = 0.5 seconds to reach y = -10.
                    huangGua_Tf.DOMoveY(-10, (transform.position.y + 10) * 0.05f).SetEase(Ease.InCubic).OnComplete(() => {
                        huangGua_Tf.gameObject.SetActive(false);
                    });
                }

                DOVirtual.DelayedCall(1, () => {
                    AudioSourceItem sj;
                    if(DontDestory.Iszh) {
                        // Random.Range with ints 1 and 3 returns 1 or 2, so this parses acne_z1 or
                        // acne_z2. Enum.Parse throws if the name is not a SoundType member.
                        sj = MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "acne_z" + UnityEngine.Random.Range(1, 3)));
                    }
                    else {
                        sj = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.acne_e);
                    }

                    // The reward step starts only when the chosen voice line finishes playing.
                    sj.OnComplete.AddListener(()=> {
                        MonoSingleton<ClinicGameGlobal>.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
                    });
                });
            });
        }
    }
}
