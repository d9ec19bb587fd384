/*
 * Runs the stomach game in two phases. Bacteria in allBacteria are revealed one at a time in list
 * order as each is killed. After the last kill, the progress bar, the eye reset and the hand with
 * the medicine start the cleaning phase. Each cleaned dirt sprite updates the bar, and once all
 * are hidden the game is flagged finished and onGameFinished fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class StomachGlobal: MonoSingleton<StomachGlobal>,IClinicGame
{
    public List<GameObject> allBacteria = new List<GameObject>();
    public int killedBacteria;
    public List<Stomach_CharaEye> charaEyes = new List<Stomach_CharaEye>();

    public Stomach_Hand stomach_Hand;
    public Stomach_Progress progress;

    public List<SpriteRenderer> dirty_SRs = new List<SpriteRenderer>();

    public UnityEvent onGameFinished = new UnityEvent();
    public GameObject finishedEffect;
    public Stomach_Chara chara;

    public bool isGameFinished;

    public void InitGame()
    {
        chara.ShowChara();
    }

    public void KillABacteria()
    {
        // killedBacteria doubles as the index of the next bacterium. With three entries, the first
        // kill shows allBacteria[1], the second shows allBacteria[2], and the third brings the
        // count to 3 and ends the phase.
        killedBacteria++;
        if (killedBacteria >= allBacteria.Count)
        {
            progress.gameObject.SetActive(true);
            progress.progress_Img.fillAmount = 0;

            for (int i = 0; i < charaEyes.Count; i++)
            {
                charaEyes[i].ResetPos();
            }
            stomach_Hand.InitHand();
        }
        else
        {
            GameObject nextBacteria = allBacteria[killedBacteria];
            nextBacteria.SetActive(true);
            nextBacteria.transform.localScale = Vector3.zero;
            nextBacteria.transform.DOScale(1, 0.3f);
        }
    }

    public void CleanADirty()
    {
        // Counts hidden sprites rather than keeping a counter, so the caller must deactivate the
        // dirt before calling. For example, 3 of 4 hidden sets the bar to 0.75.
        int finishedCount = 0;
        for (int i = 0; i < dirty_SRs.Count; i++)
        {
            if (!dirty_SRs[i].gameObject.activeSelf)
            {
                finishedCount++;
            }
        }
        progress.ChangeProgressSmoth((float)finishedCount / dirty_SRs.Count);

        if (finishedCount >= dirty_SRs.Count)
        {
            isGameFinished = true;
            finishedEffect.SetActive(true);
            chara.ShowHideYanpi(false);

            onGameFinished?.Invoke();
            MonoSingleton<ClinicGameGlobal>.Instance.buLingEffect.Play();
        }
    }
}
