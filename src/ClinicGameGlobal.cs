/*
 * Coordinates the clinic's game flow: it maps each game prefab to a ClinicGameType and keeps one
 * mini-game instance at a time in creatClinicGames. It also holds the current patient and sickness
 * that the games share. NextStep switches games; scene events start the clinic at Clinic and clear
 * spawned games when leaving for OutClinic. The patient chosen by CreatSickRenObj persists in
 * sickRenObj until FinishedGameAndAccount or ResetToCanCreateRen clears it, so successive games
 * show the same patient. FinishedGameAndAccount snapshots the previous coin, level and exp before
 * awarding exp and coins and saving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// 诊所游戏流程全局
/// </summary>
public class ClinicGameGlobal : MonoSingleton<ClinicGameGlobal>
{
    public enum ClinicGameType
    {
        Clinic,
        GameReward,
        CheckSick,
        upsetStomach,
        redEyes,
        handCi,
        wound,
        acne,
        sprain,
        louse,
        ear,
        teeth,
        cold
    }

    public List<GameObject> ren_Objs = new List<GameObject>();
    public List<GameObject> clinicGamesPrefabs = new List<GameObject>();
    /// <summary>
    /// Filled in Awake from clinicGamesPrefabs, keyed by prefab name; NextStep looks games up here.
    /// </summary>
    public Dictionary<ClinicGameType,GameObject> allClinicGames = new Dictionary<ClinicGameType, GameObject>();
    /// <summary>
    /// Instances spawned by NextStep, destroyed on the next switch or when leaving the clinic.
    /// </summary>
    public List<GameObject> creatClinicGames = new List<GameObject> ();


    [HideInInspector]
    public GameObject sickRenObj;
    public RenSickType sickType;
    public SickRen sickRen;

    public GameObject StarColor_Effect;
    public ParticleSystem buLingEffect;

    public Camera gameCam;

    public ClinicGameType nowGameType;

    /// <summary>
    /// Coin, level and exp as they were before the last reward, captured by FinishedGameAndAccount
    /// and zeroed by ResetLastCoinLevel.
    /// </summary>
    public int lastCoin;
    public int lastLevel;
    public int lastExp;

    float halfScreenWidth_World;
    public float HalfScreenWidth_World
    {
        get
        {
            // Cached on first read and recalculated while still 0. It is the distance from the
            // camera centre to the left viewport edge; an orthographic size of 5 on a 16:9
            // landscape screen gives about 8.89.
            if (halfScreenWidth_World <= 0)
            {
                halfScreenWidth_World = Mathf.Abs(gameCam.ViewportToWorldPoint(Vector3.zero).x-gameCam.transform.position.x);
            }
            return halfScreenWidth_World;
        }
    }

    void Awake()
    {
        MyEvent.Instance.LoadSceneDone += (nextSceneType) =>
        {
            if (nextSceneType == SceneNameType.ClinicGame)
            {
                NextStep(ClinicGameType.Clinic);
            }
            else if (nextSceneType == SceneNameType.OutClinic)
            {
                ClearCreatClinicGames();
            }
        };
        
        for (int i = 0; i < clinicGamesPrefabs.Count; i++)
        {
            // Each prefab name must equal a ClinicGameType member, or Enum.Parse throws; two
            // prefabs with the same name make Dictionary.Add throw.
            allClinicGames.Add((ClinicGameType)Enum.Parse (typeof (ClinicGameType), clinicGamesPrefabs [i].name), clinicGamesPrefabs[i]);
        }

        FitScreen();
    }

    void Start ()
    {
        MyEvent.Instance.CloseLoading += (sceneType) =>
        {
            if (sceneType == SceneNameType.ClinicGame)
            {
                MonoSingleton<ClinicGlobal>.Instance.ppt_UAC.animation.Play("hd_shuohua", 1);
                if (DontDestory.Iszh)
                {
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.welcome_z);
                }
                else
                {
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.welcome_e);
                }
            }
        };
        //加载场景时检测是否需要清除当前游戏
        MyEvent.Instance.startLoadingScene += () =>
        {
            // Clears only when going from ClinicGame to OutClinic; the LoadSceneDone handler in
            // Awake also clears on arriving at OutClinic.
            if (MonoSingleton<DontDestory>.Instance.lastSceneName ==SceneNameType.ClinicGame&& MonoSingleton<DontDestory>.Instance.nextSceneName == SceneNameType.OutClinic)
            {
                ClearCreatClinicGames();
            }
        };
    }

    public void FitScreen()
    {
        // Aspect is height over width, compared with 9 / 16. A 4:3 screen gives 0.75, so the size
        // grows by 0.75 / 0.5625 ≈ 1.33 (5 becomes about 6.67), keeping the width a 16:9 screen
        // would show; wider screens are left unchanged.
        float screenAspect = (float)Screen.height / Screen.width;
        float targetAspect = 9.0f / 16.0f;
        if (screenAspect > targetAspect)
        {
            float tempSize = gameCam.orthographicSize;
            tempSize *= screenAspect / targetAspect;
            gameCam.orthographicSize = tempSize;
        }
    }



    /// <summary>
    /// 治疗生病角色
    /// </summary>
    public void CureSick ()
    {
        // Each RenSickType name must also be a ClinicGameType name; none has no match and makes
        // Enum.Parse throw.
        NextStep((ClinicGameType)Enum.Parse(typeof(ClinicGameType), sickType.ToString()));
    }

    /// <summary>
    /// 清除当前已经创建的诊所游戏
    /// </summary>
    public void ClearCreatClinicGames ()
    {
        if (creatClinicGames.Count > 0)
        {
            for (int i = 0; i < creatClinicGames.Count; i++)
            {
                // Destroy takes effect at the end of the frame, so during NextStep the old game
                // still exists while the new one is instantiated.
                Destroy(creatClinicGames[i]);
            }
            creatClinicGames.Clear();
        }
    }

    /// <summary>
    /// 下个步骤游戏
    /// </summary>
    public void NextStep(ClinicGameType nextGameType)
    {
        MonoSingleton<AudioManager>.Instance.StopAllSound();
        ClearCreatClinicGames();

        // The prefab root must carry an IClinicGame component; a type with no registered prefab
        // makes the dictionary lookup throw KeyNotFoundException.
        GameObject tempObj = GameObject.Instantiate(allClinicGames[nextGameType], transform.position, Quaternion.identity, transform);
        creatClinicGames.Add(tempObj);
        tempObj.GetComponent<IClinicGame>().InitGame();
    }
    /// <summary>
    /// isRandomSickType 是否随机类型
    /// </summary>
    /// <param name="isRandomSickType"></param>
    public void CreatSickRenObj(bool isRandomSickType = true)
    {
        if (isRandomSickType)
        {
            // A newly unlocked sickness takes priority and is consumed, so it is shown once before
            // random picking resumes.
            if (SaveReadInfo.Instance.DataInfo.justUnlockSickType != RenSickType.none)
            {
                sickType = SaveReadInfo.Instance.DataInfo.justUnlockSickType;
                SaveReadInfo.Instance.DataInfo.justUnlockSickType = RenSickType.none;
            }
            else
            {
                List<RenSickType> tempUnlock = new List<RenSickType>();
                int levelTemp = SaveReadInfo.Instance.DataInfo.level;
                // Builds a pool of every sickness unlocked at levels 1 up to the current level. At
                // level 3 it holds upsetStomach, redEyes, wound and handCi, each picked with
                // chance 1/4. Levels above 7 add nothing, and level 0 leaves the pool empty, so
                // the index below is out of range.
                for (int i = 1; i <= levelTemp; i++)
                {
                    tempUnlock.AddRange(LevelUnlockSickType(i));
                }
                sickType = tempUnlock[Random.Range(0, tempUnlock.Count)];                
            }
        }
        // Picks a patient uniformly by enum member count, which relies on SickRen values running
        // 0, 1, 2 and so on without gaps.
        sickRen = (SickRen)Random.Range(0, Enum.GetNames(typeof(SickRen)).Length);
        // Takes the last ren_Objs entry named after the patient; with no match, sickRenObj keeps
        // its previous value.
        for (int i = 0; i < ren_Objs.Count; i++)
        {
            if (ren_Objs[i].name == sickRen.ToString())
            {
                sickRenObj = ren_Objs[i];
            }
        }
    }

    /// <summary>
    /// 创建生病的角色
    /// </summary>
    /// <param name="pos_W"></param>
    public Clinic_Chara CreateSickRen(Vector3 pos_W,Transform parent, bool isRandomSickType = true)
    {
        // Reuses an already chosen patient, so every game in one visit shows the same character
        // until sickRenObj is cleared.
        if (sickRenObj == null)
        {
            CreatSickRenObj(isRandomSickType);
        }
        return InstantiateSickRen(pos_W,parent);
    }

    /// <summary>
    /// 根据玩家等级返回已解锁的病症
    /// </summary>
    /// <param name="levelTemp"></param>
    /// <returns></returns>
    public List<RenSickType> LevelUnlockSickType(int levelTemp)
    {
        // Returns only the sicknesses new at that exact level, not all earlier ones; levels
        // outside 1 to 7 yield an empty list.
        List<RenSickType> tempUnlock = new List<RenSickType>();
        switch (levelTemp)
        {
            case 1:
                tempUnlock.Add(RenSickType.upsetStomach);
                tempUnlock.Add(RenSickType.redEyes);
                break;
            case 2:
                tempUnlock.Add(RenSickType.wound);
                break;
            case 3:
                tempUnlock.Add(RenSickType.handCi);
                break;
            case 4:
                tempUnlock.Add(RenSickType.acne);
                break;
            case 5:
                tempUnlock.Add(RenSickType.louse);
                break;
            case 6:
                tempUnlock.Add(RenSickType.ear);
                break;
            case 7:
                tempUnlock.Add(RenSickType.cold);
                break; 
        }
        return tempUnlock;
    }

    public Clinic_Chara CreateSickRen (SickRen sickRen,RenSickType sickType,Vector3 pos_W, Transform parent)
    {
        // Skips random choice and overwrites the shared patient and sickness that later calls will
        // read.
        this.sickRen = sickRen;
        this.sickType = sickType;
        for (int i = 0; i < ren_Objs.Count; i++)
        {
            if (ren_Objs[i].name == sickRen.ToString())
            {
                sickRenObj = ren_Objs[i];
            }
        }
        return InstantiateSickRen(pos_W, parent);

    }

    private Clinic_Chara InstantiateSickRen (Vector3 pos_W, Transform parent)
    {
        // The patient prefab must carry Clinic_Chara; it is initialised with the current sickType.
        Clinic_Chara tempClinichara = GameObject.Instantiate(sickRenObj, pos_W, Quaternion.identity, parent).GetComponent<Clinic_Chara>();
        tempClinichara.Init(sickType);
        return tempClinichara;
    }

    public int GetLevelProgress (int level)
    {
        // Integer result of (level² - level + 2) / 2; level squared minus level is always even, so
        // the division is exact. Levels 1, 2, 3 and 4 give 1, 2, 4 and 7.
        return (int)(Mathf.Pow(level, 2) -level+2)/2;
    }

    public void FinishedGameAndAccount()
    {
        // Clearing the patient lets the next CreateSickRen pick a new one; sickType is kept so the
        // reward switch below can still read it.
        sickRenObj = null;
        lastCoin = SaveReadInfo.Instance.DataInfo.coin;
        lastLevel = SaveReadInfo.Instance.DataInfo.level;
        lastExp = SaveReadInfo.Instance.DataInfo.exp;
        int coin = 0;
        // Pays from 4 coins up to 20 for cold; any value not listed, such as none, pays 0.
        switch (sickType)
        {
            case RenSickType.upsetStomach:
                coin = 4;
                break;
            case RenSickType.redEyes:
                coin = 4;
                break;
            case RenSickType.handCi:
                coin = 8;
                break;
            case RenSickType.wound:
                coin = 6;
                break;
            case RenSickType.acne:
                coin = 10;
                break;
            case RenSickType.louse:
                coin = 12;
                break;
            case RenSickType.ear:
                coin = 15;
                break;
            case RenSickType.cold:
                coin = 20;
                break;
        }
        // Only exp rises here; this method does not change level.
        SaveReadInfo.Instance.DataInfo.exp++;
        SaveReadInfo.Instance.DataInfo.coin += coin;
        SaveReadInfo.Instance.CreateJson(null);
    }

    public void ResetToCanCreateRen()
    {
        // Resets both patient and sickness, so the next random CreateSickRen makes a fresh choice.
        sickRenObj = null;
        sickType = RenSickType.none;
    }

    /// <summary>
    /// 获得该等级升级完成获得的金币数
    /// </summary>
    /// <param name="upgradeLevel"></param>
    /// <returns></returns>
    public int GetUpgradeGetCoin(int upgradeLevel)
    {
        // Linear reward: reaching level 3 pays 150 coins.
        return 50 * upgradeLevel;
    }

    public void ResetLastCoinLevel()
    {
        lastCoin = 0;
        lastLevel = 0;
        lastExp = 0;
    }
}
