/*
 * Runs the cold treatment as a chain of steps. NextStep hides every tool and then shows the one
 * for the step. Each finishing callback sets the thermometer display and moves on: ice bag, paper
 * towel, germ killer, medic, water, then the happy character. The germ step ends when germItems is
 * empty. FinishedAll plays a voice line and moves the game to the reward step.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ColdGlobal : MonoSingleton<ColdGlobal>, IClinicGame
{
    public Stomach_Hand hand;
    public Cold_Chara chara;
    public GameObject killGermGame;
    public Cold_TiWenJi_Show tiWenJi_Show;
    public List<Cold_GermItem> germItems = new List<Cold_GermItem>();

    public GameObject tiWenJi_Drag, towel, iceBag, paperTowel, germKiller, medic, water;

    public void InitGame()
    {
        hand.InitHand();
        chara.InitChara();

        Transform bg = FindHelper.FindChild(killGermGame.transform, "bg");
        // The background is scaled to twice the camera's half-extent plus one so it covers the
        // screen.
        Vector2 worldSize = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)) - ClinicGameGlobal.Instance.gameCam.transform.position;
        bg.localScale = new Vector3(Mathf.Abs(worldSize.x) * 2 + 1, Mathf.Abs(worldSize.y) * 2 + 1, 1);

        NextStep(ColdProgress.tiWenJi);
    }

    public enum ColdProgress
    {
        tiWenJi, towel, iceBag, paperTowel, germKiller, medic, water
    }

    public void NextStep(ColdProgress nextProgress)
    {
        // Every tool is hidden first, so only the one for the new step stays active.
        tiWenJi_Drag.SetActive(false);
        towel.SetActive(false);
        iceBag.SetActive(false);
        paperTowel.SetActive(false);
        germKiller.SetActive(false);
        medic.SetActive(false);
        water.SetActive(false);

        switch (nextProgress)
        {
            case ColdProgress.tiWenJi:
                tiWenJi_Drag.SetActive(true);
                break;
            case ColdProgress.towel:
                towel.SetActive(true);
                hand.ShowHand();
                break;
            case ColdProgress.iceBag:
                iceBag.SetActive(true);
                break;
            case ColdProgress.paperTowel:
                paperTowel.SetActive(true);
                break;
            case ColdProgress.germKiller:
                // The germs pop in from zero scale over 0.3 s as the germ game opens.
                Transform germs = FindHelper.FindChild(killGermGame.transform, "Germs");
                germs.localScale = Vector3.zero;
                germs.DOScale(1, 0.3f);

                killGermGame.SetActive(true);
                germKiller.SetActive(true);
                break;
            case ColdProgress.medic:
                medic.SetActive(true);
                break;
            case ColdProgress.water:
                water.SetActive(true);
                break;
        }
    }

    public void HanFinished()
    {
        // Each finishing step calls SetWen with the same 0.335f.
        tiWenJi_Show.SetWen(0.335f);

        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            NextStep(ColdProgress.iceBag);
            // After one second the ice bag step starts and the towel, found even when inactive, is
            // forced down.
            GetComponentInChildren<Cold_Towel>(true)?.ForceDropDown();
        }, 1));
    }

    public void FinishedIceBag()
    {
        tiWenJi_Show.SetWen(0.335f);
        NextStep(ColdProgress.paperTowel);
    }

    public void FinishedPAperTowel()
    {
        tiWenJi_Show.SetWen(0.335f);
        hand.ShowHand();
        NextStep(ColdProgress.germKiller);
    }

    public void KillAGerm(Cold_GermItem germItem, Cold_GermKiller cold_GermKiller)
    {
        germItem.transform.DOScale(0, 0.3f);

        // The germ is removed from the list; once the list is empty, the game closes after 0.5 s
        // and the medic step starts 0.5 s after that.
        germItems.Remove(germItem);
        if (germItems.Count <= 0)
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                killGermGame.SetActive(false);
                tiWenJi_Show.SetWen(0.335f);
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    NextStep(ColdProgress.medic);
                    cold_GermKiller.ForceDropDown();
                }, 0.5f));
            }, 0.5f));
        }
    }

    public void FinishedEatMedic()
    {
        tiWenJi_Show.SetWen(0.335f);

        hand.ShowHand();
        NextStep(ColdProgress.water);
    }

    public void FinishedDrinkWater()
    {
        tiWenJi_Show.SetWen(0.335f);
        chara.KaiXin();
    }

    public void FinishedAll()
    {
        AudioSourceItem audioSourceItem = null;
        if (DontDestory.Iszh)
        {
            // In this branch the line is cold_z1 or cold_z2; the reward step waits until the
            // chosen line finishes playing.
            audioSourceItem = AudioManager.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "cold_z" + Random.Range(1, 3)));
        }
        else
        {
            audioSourceItem = AudioManager.Instance.PlaySound(SoundType.cold_e);
        }

        audioSourceItem.OnComplete.AddListener(() =>
        {
            ClinicGameGlobal.Instance.NextStep(ClinicGameGlobal.ClinicGameType.GameReward);
        });

    }
}
