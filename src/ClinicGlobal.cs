/*
 * Drives the clinic lobby: InitGame hooks up the helper's animations and the canvas camera, then
 * InitCoinLevel shows coin, level and experience, counting up any coins gained since the last
 * snapshot. AddExpAndLevelAnim then takes one of two paths. If the saved experience reaches the
 * level's need, it hands a level-up step to DelayToInvokeWhile, guarded by the coin particles and
 * the bar tween. That step saves the new level and opens the upgrade panel, whose close calls
 * AddCoinAnim and AddExpAndLevelAnim again. Otherwise it fills the bar, creates a hidden patient
 * and walks it in two seconds later.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClinicGlobal : MonoSingleton<ClinicGlobal>, IClinicGame
{
    public ClinicDoor clinicDoor;

    public Transform creatPoint, walkEndPoint;
    public Clinic_UpgradePanel upgradePanel;

    /// <summary>
    /// The patient for this visit, set by InitChara; RenWalkIn uses it, so InitChara has to run
    /// first.
    /// </summary>
    private Clinic_Chara createChara;

    public GameObject clickEffect;

    public Text level_Text;//当前等级
    public Image expProgress;
    public Text allCoin_Text;//总金币
    public ParticleSystem coinMove_Par;
    public DragonBones.UnityArmatureComponent ppt_UAC;

    /// <summary>
    /// Cached from coinMove_Par in InitGame; AddCoinAnim rewrites its burst, so InitGame must run
    /// before any coin animation.
    /// </summary>
    ParticleSystem.EmissionModule emission;

    public void InitGame()
    {
        // Once the one-shot talking animation "hd_shuohua" completes, the helper goes back to
        // "hd"; completions of other animations change nothing.
        ppt_UAC.AddEventListener(DragonBones.EventObject.COMPLETE, (string type, DragonBones.EventObject eventObject) =>
        {
            var animName = eventObject.animationState.name;
            switch (animName)
            {
                case "hd_shuohua":
                    ppt_UAC.animation.Play("hd");
                    break;
            }

        });

        //UI
        FindHelper.FindChild<Canvas>(transform, "Canvas").worldCamera = ClinicGameGlobal.Instance.gameCam;
        emission = coinMove_Par.emission;
        InitCoinLevel();
    }

    public void SayHelpPatient()
    {
        // The talking animation plays once, then one voice line: the _z sound when
        // DontDestory.Iszh is true, else the _e sound; the return keeps both from playing.
        ppt_UAC.animation.Play("hd_shuohua", 1);
        if (DontDestory.Iszh)
        {
            AudioManager.Instance.PlaySound(SoundType.helpPatient_z);
            return;
        }

        AudioManager.Instance.PlaySound(SoundType.helpPatient_e);
    }

    public void RenWalkIn()
    {
        AudioManager.Instance.PlaySound(SoundType.openDoor);
        // The door opens and the patient is shown before the walk starts; the door closes one
        // second later, while the three-second walk is still running.
        clinicDoor.ChangeDoorStates(true);
        createChara.gameObject.SetActive(true);
        createChara.WalkInClinic(walkEndPoint);

        //关门
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            AudioManager.Instance.PlaySound(SoundType.openDoor);
            clinicDoor.ChangeDoorStates(false);
            // Waits for a loop of an animation whose name ends in "hd", the idle after the walk.
            // It then enables clicks and spawns the click effect at the collider centre. Removing
            // all loop listeners makes this run only once.
            createChara.onAnimLoopComplate.AddListener((string lastAnimName) =>
            {
                if (lastAnimName.EndsWith("hd"))
                {
                    createChara.canClick = true;
                    GameObjectPool.Instance.CreateObject(clickEffect, createChara.GetComponent<Collider2D>().bounds.center, creatPoint);
                    createChara.onAnimLoopComplate.RemoveAllListeners();
                }
            });
        }, 1));
    }

    private void InitChara()
    {
        // The reset is called before CreateSickRen, and the new patient stays inactive until
        // RenWalkIn shows it.
        ClinicGameGlobal.Instance.ResetToCanCreateRen();
        createChara = ClinicGameGlobal.Instance.CreateSickRen(creatPoint.transform.position, creatPoint, true);
        createChara.gameObject.SetActive(false);

        // Clicking the patient moves the whole game on to the CheckSick step.
        createChara.OnMouseClick.AddListener(() =>
        {
            ClinicGameGlobal.Instance.NextStep(ClinicGameGlobal.ClinicGameType.CheckSick);
        });
    }

    public void InitCoinLevel()
    {
        // A lastCoin of 0 means there is no snapshot, so the saved values are shown directly.
        // Otherwise the snapshot is shown and the difference is animated. With lastCoin 50 and
        // saved coin 80, the burst is 1 particle repeated 30 times, and the text counts from 50 to
        // 80.
        if (ClinicGameGlobal.Instance.lastCoin == 0)
        {
            UpdateCoin(SaveReadInfo.Instance.DataInfo.coin, SaveReadInfo.Instance.DataInfo.level, SaveReadInfo.Instance.DataInfo.exp);

        }
        else
        {
            int addCount = SaveReadInfo.Instance.DataInfo.coin - ClinicGameGlobal.Instance.lastCoin;
            UpdateCoin(ClinicGameGlobal.Instance.lastCoin, ClinicGameGlobal.Instance.lastLevel, ClinicGameGlobal.Instance.lastExp);
            AddCoinAnim(1, addCount);
        }

        AddExpAndLevelAnim();
        // The snapshot is reset once it has been read.
        ClinicGameGlobal.Instance.ResetLastCoinLevel();
    }

    public void AddExpAndLevelAnim()
    {
        // needExp is the experience the current level requires, and level-up only runs while the
        // level is at most 20. With exp 120 and needExp 100, the level goes up by one and exp
        // becomes 20.
        int needExp = ClinicGameGlobal.Instance.GetLevelProgress(SaveReadInfo.Instance.DataInfo.level);
        if (SaveReadInfo.Instance.DataInfo.exp >= needExp && SaveReadInfo.Instance.DataInfo.level <= 20)
        {
            var fillAmountTween = expProgress.DOFillAmount(1f, 1f).SetDelay(1f);

            StartCoroutine(DelayToInvoke.DelayToInvokeWhile(() =>
            {
                MyFlurry.LogEvent("达到" + SaveReadInfo.Instance.DataInfo.level + "级");
                // The level rises before the unlock lookup and the reward, so both use the new
                // level.
                ++(SaveReadInfo.Instance.DataInfo.level);

                //解锁角色
                // Only levels 1 to 7 unlock an illness; a level past them keeps the next patient random.
                var unlockSickTypes = ClinicGameGlobal.Instance.LevelUnlockSickType(SaveReadInfo.Instance.DataInfo.level);
                if (unlockSickTypes.Count > 0)
                    SaveReadInfo.Instance.DataInfo.justUnlockSickType = unlockSickTypes[0];
                // Leftover experience carries over; the panel's close calls this method again, so
                // several levels can follow one another.
                SaveReadInfo.Instance.DataInfo.exp = SaveReadInfo.Instance.DataInfo.exp - needExp;
                SaveReadInfo.Instance.CreateJson();
                int getCoin = SaveReadInfo.Instance.DataInfo.level;
                upgradePanel.ShowUpgradePanel(ClinicGameGlobal.Instance.GetUpgradeGetCoin(getCoin));
                expProgress.fillAmount = 0;
                level_Text.text = getCoin.ToString();
            }, () => coinMove_Par.gameObject.activeSelf || fillAmountTween.IsPlaying()));
        }
        else
        {
            // The bar fills to exp over need, so 30 of 100 gives 0.3, after a one-second delay.
            expProgress.DOFillAmount((float)SaveReadInfo.Instance.DataInfo.exp / needExp, 1f).SetDelay(1f);
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                RenWalkIn();
            }, 2f));

            // InitChara runs now while the walk-in waits two seconds, so the patient exists before
            // RenWalkIn touches it.
            InitChara();
        }
    }

    public void AddCoinAnim(int count, int cycleCount)
    {
        // The burst fires count particles per cycle for cycleCount cycles, 0.05 s apart; the coin
        // text then counts to the saved coin in 60 steps of 0.02 s after 1 s.
        emission.SetBurst(0, new ParticleSystem.Burst(0, count, cycleCount, 0.05f));
        coinMove_Par.gameObject.SetActive(true);
        AudioManager.Instance.PlaySound(SoundType.getCoin);

        CoroutineUtils.StartCoroutine_z(ShowCoinAni(allCoin_Text, SaveReadInfo.Instance.DataInfo.coin, 60, 0.02f, 1));
    }

    private void UpdateCoin(int coinTemp, int levelTemp, int expTemp)
    {
        level_Text.text = levelTemp.ToString();
        allCoin_Text.text = coinTemp.ToString();
        // The fill is the experience as a fraction of what levelTemp needs.
        expProgress.fillAmount = (float)expTemp / ClinicGameGlobal.Instance.GetLevelProgress(levelTemp);
    }

    public IEnumerator ShowCoinAni(Text coinText, int coinValue, int changeCount, float spaceTime, float delayTime = 0)
    {
        yield return new WaitForSeconds(delayTime);

        float lastGoldCount = 0;
        // Counting starts from the number now shown; text that isn't an integer is logged and
        // counting starts from 0.
        if (!string.IsNullOrEmpty(coinText.text))
        {
            try
            {
                lastGoldCount = System.Convert.ToInt32(coinText.text);
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }

        // From 50 to 80 in 60 steps adds 0.5 per step; shown values are truncated, so the final
        // line sets the exact total.
        float onceAddCount = (1.0f / changeCount) * (coinValue - lastGoldCount);
        for (int i = 0; i < changeCount; i++)
        {
            lastGoldCount += onceAddCount;
            coinText.text = ((int)lastGoldCount).ToString();

            yield return new WaitForSeconds(spaceTime);
        }
        coinText.text = coinValue.ToString();
    }
}
