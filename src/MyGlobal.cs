/*
 * Holds shared scene-wide state and runs the setup that every scene change goes through. Awake
 * builds lookup tables from inspector arrays and Resources folders: tool sprites, scene roots,
 * clothing sprites grouped by name prefix, food prefabs and per-scene character point lists. Awake
 * also subscribes a handler to the scene-loaded event, and Start raises that event for the
 * starting scene one frame later. The handler refreshes the Left/Right range markers, music,
 * camera placement, a visit counter and analytics. Other code calls Fit_InScreen, which uses those
 * markers to keep dropped objects inside the scene, and calls MoveY to slide the camera
 * vertically.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.SceneManagement;
using System.Linq;

public class MyGlobal : MonoSingleton<MyGlobal> {

    [HideInInspector]
    public Transform ondragParent;
    public int ondragZPos = -10;
    /// <summary>
    /// Re-read from the active scene's "Left" child on every scene load. Its x is the left limit in
    /// Fit_InScreen and the anchor for the default camera position.
    /// </summary>
    public Transform leftRange;
	/// <summary>
	/// Taken from the active scene's "Right" child. Its x is the right limit in Fit_InScreen and
	/// its y is the lowest y that Fit_InScreen allows.
	/// </summary>
	public Transform rightDownRange;
    /// <summary>
    /// Kept so MoveY can kill a running vertical camera tween before it starts another.
    /// </summary>
    Tweener camMoveYTween;
    /// <summary>
    /// Outer key is the part of a sprite name before its first underscore; inner key is the full
    /// sprite name.
    /// </summary>
    public Dictionary<string,Dictionary<string,Sprite>> allClothes_Spr = new Dictionary<string, Dictionary<string, Sprite>>();
    public GameObject dragedClothes_Obj;

    public Camera referenceCamera;
    [HideInInspector]
    public GameObject floorClothes = null;

    public GameObject justMask;

    public GameObject mask;
    [HideInInspector]
    public Collider colliderMask;
    [HideInInspector]
    public Collider LoadingMask;
    [HideInInspector]
    public Image darkMask_Img;

    /// <summary>
    /// Set in Awake from whichever scene root is active. ActiveScene_Tf finds the root whose name
    /// equals this value's name.
    /// </summary>
    public SceneNameType ActiveScene_Enum;

    [HideInInspector]
    public Transform ActiveScene_Tf
    {
        // Linear search of sceneObj by name. Returns null when no root's name matches the enum
        // value.
        get
        {
            foreach (var item in sceneObj)
            {
                if (item.name == ActiveScene_Enum.ToString())
                {
                    return item.transform;
                }
            }
            return null;
        }
    }
    public GameObject[] sceneObj = new GameObject[] { };

    /// <summary>
    /// Filled in Awake from sceneObj. Each root's name must parse as a SceneNameType and appear
    /// only once, or Enum.Parse or Add throws.
    /// </summary>
    public Dictionary<SceneNameType, GameObject> allSceneObj = new Dictionary<SceneNameType, GameObject> { };

    public Dictionary<FoodEnum, GameObject> myFood = new Dictionary<FoodEnum, GameObject>();

    /// <summary>
    /// 收集合成
    /// </summary>
    public readonly Dictionary<List<FoodEnum>, FoodEnum> compoundTarget = new Dictionary<List<FoodEnum>, FoodEnum>
    {
        {new List<FoodEnum>{FoodEnum.butter, FoodEnum.chocolate}, FoodEnum.chocolateJuan},
        {new List<FoodEnum>{FoodEnum.beef, FoodEnum.butter }, FoodEnum.steak},
        {new List<FoodEnum>{FoodEnum.fish, FoodEnum.butter }, FoodEnum.fishPai},
        {new List<FoodEnum>{FoodEnum.banana, FoodEnum.butter }, FoodEnum.cookie},
        {new List<FoodEnum>{FoodEnum.milk, FoodEnum.cheese  }, FoodEnum.cake},
        {new List<FoodEnum>{FoodEnum.milk, FoodEnum.egg }, FoodEnum.pudding},
        {new List<FoodEnum>{FoodEnum.cheese, FoodEnum.tomato }, FoodEnum.tomatoCheese},
        {new List<FoodEnum>{FoodEnum.tomato, FoodEnum.shrimp }, FoodEnum.friedShrimp},
        {new List<FoodEnum>{FoodEnum.beef, FoodEnum.tomato }, FoodEnum.tomatoBeef},
        {new List<FoodEnum>{FoodEnum.milk, FoodEnum.grape }, FoodEnum.grapeMilk},
        {new List<FoodEnum>{FoodEnum.milk, FoodEnum.banana }, FoodEnum.bananaMilk},
        {new List<FoodEnum>{FoodEnum.milk, FoodEnum.apple }, FoodEnum.appleMilk},
        };

    /// <summary>
    /// When true, the next scene load shows the unlock panel and clears the flag, so the panel
    /// appears once each time the flag is set.
    /// </summary>
    public bool needShowLeftChance = false;

    /// <summary>
    /// Awake pre-fills this with an empty list for every SceneNameType, so callers can index any
    /// scene without checking the key first.
    /// </summary>
    public Dictionary<SceneNameType, List<CharacterPoint>> characterPoints = new Dictionary<SceneNameType, List<CharacterPoint>>();
    GameObject smoke_Food;
    /// <summary>
    /// This and the effect properties below load their prefab from Resources on first read and
    /// cache it. A failed load leaves the field null, so the next read tries again.
    /// </summary>
    public GameObject Smoke_Food
    {
        get
        {
            if (smoke_Food == null)
            {
                smoke_Food = Resources.Load<GameObject>("Effect/Smoke_Food");
            }
            return smoke_Food;
        }
    }

    GameObject uiSmoke_Effect;
    public GameObject UISmoke_Effect
    {
        get
        {
            if (uiSmoke_Effect == null)
            {
                uiSmoke_Effect = Resources.Load<GameObject>("Effect/Smoke_UI");
            }
            return uiSmoke_Effect;
        }
    }

    GameObject changeClothes_Effect;
    public GameObject ChangeClothes_Effect
    {
        get
        {
            if (changeClothes_Effect == null)
            {
                changeClothes_Effect = Resources.Load<GameObject>("Effect/ChangeClothes");
            }
            return changeClothes_Effect;
        }
    }

    GameObject showSpecial_Effect;
    public GameObject ShowSpecial_Effect
    {
        get
        {
            if (showSpecial_Effect == null)
            {
                showSpecial_Effect = Resources.Load<GameObject>("Effect/ShowSpecial");
            }
            return showSpecial_Effect;
        }
    }

    GameObject hotSmoke_Effect;
    public GameObject HotSmoke_Effect
    {
        get
        {
            if (hotSmoke_Effect == null)
            {
                hotSmoke_Effect = Resources.Load<GameObject>("Effect/HotSmoke");
            }
            return hotSmoke_Effect;
        }
    }

    GameObject starColor_Effect;
    public GameObject StarColor_Effect
    {
        get
        {
            if (starColor_Effect == null)
            {
                starColor_Effect = Resources.Load<GameObject>("Effect/StarColor_");
            }
            return starColor_Effect;
        }
    }


    GameObject smokeChara_Effect;
    public GameObject SmokeChara_Effect
    {
        get
        {
            if (smokeChara_Effect == null)
            {
                smokeChara_Effect = Resources.Load<GameObject>("Effect/Smoke_Chara");
            }
            return smokeChara_Effect;
        }
    }

    public List<Sprite> tSprs = new List<Sprite>();

    public Dictionary<LToolsEnum, Sprite> lTool_Sprs = new Dictionary<LToolsEnum, Sprite>();

    [Header("隐藏版式的场景")]
    public List<SceneNameType> hideBanshiScenes = new List<SceneNameType>();

    [Header("隐藏左边工具栏的场景")]
    public List<SceneNameType> hideLToolBanScenes = new List<SceneNameType>();

    [Header("隐藏返回按钮的场景")]
    public List<SceneNameType> hideBackBtnScenes = new List<SceneNameType>();

    private void Awake()
    {
        // Requires tSprs to hold one sprite per LToolsEnum name, in enum order. Casting the index
        // assumes the enum values run 0..count-1.
        for (int i = 0; i < Enum.GetNames(typeof(LToolsEnum)).Length; i++)
        {
            lTool_Sprs.Add((LToolsEnum)i, tSprs[i]);
        }

        // ActiveScene_Tf reads this value, and Start raises the first scene-loaded event with it.
        ActiveScene_Enum = InitSceneEnum();
        ondragParent = Camera.main.transform;
        floorClothes = Resources.Load<GameObject>("FloorClothes");
        //主要是全局的数据初始化，同时填充
        for (int i = 0; i < sceneObj.Length; i++)
        {
            allSceneObj.Add((SceneNameType)Enum.Parse(typeof(SceneNameType), sceneObj[i].name), sceneObj[i]);
        }
        var allclothes = Resources.LoadAll<Sprite>("yifu");
        foreach (var item in allclothes)
        {
            //主要分成三种
            //服装+特殊，有些只有服装，有些只有特殊
            //特殊，会是一个大装饰品，也有些是几个
            var prefix= item.name.Split('_')[0];
            if (!allClothes_Spr.ContainsKey(prefix))
            {
                allClothes_Spr.Add(prefix, new Dictionary<string, Sprite>());
            }
            allClothes_Spr[prefix].Add(item.name, item);
        }
        dragedClothes_Obj = Resources.Load("DragedClothes") as GameObject;

        var allFood = Resources.LoadAll<GameObject>("Food");
        foreach (var item in allFood)
        {
            // Every Food prefab needs a FoodTitle component, and no two prefabs may share a
            // foodType, or Add throws.
            myFood.Add( item.GetComponent<FoodTitle>().foodType, item);
        }

        // Casting i assumes the SceneNameType values are contiguous from 0.
        for (int i = 0; i < Enum.GetValues(typeof(SceneNameType)).Length; i++)
        {
            characterPoints.Add((SceneNameType)i, new List<CharacterPoint>());
        }

        MyEvent.Instance.LoadSceneDone += (SceneNameType nameType) =>
        {
            // Scenes not listed in the switch keep SoundType.none.
            SoundType soundType = SoundType.none;
            switch (nameType)
            {
                case SceneNameType.Floor2:
                case SceneNameType.Floor3:
                case SceneNameType.Outside:
                case SceneNameType.Shop:
                case SceneNameType.Play:
                    soundType = SoundType.OutClinic_Bg;
                    break;
                case SceneNameType.ClinicGame:
                    soundType = SoundType.ClinicGame_Bg;
                    break;
                default:
                    break;
            }
            // Comparing against the clip already playing lets music continue uninterrupted between
            // scenes that share a track.
            if (AudioManager.Instance.GetNowMusicClipName() != soundType.ToString())
            {
                AudioManager.Instance.PlayMusic(soundType, true); 
            }
           
            // Re-reading the markers makes Fit_InScreen use the new scene's bounds. This step
            // needs ActiveScene_Tf to find a matching root.
            Transform activeScene = ActiveScene_Tf;
			leftRange = activeScene.Find("Left");
			rightDownRange = activeScene.Find("Right");

			//场景初始化之后再进行处理
            CoroutineUtils.StartCoroutine_z(DelayToInvoke.DelayToInvokeDoEndFrame(() =>
            {
                // Runs at end of frame, after the scene's objects have initialised. With no saved
                // camera x for this scene, the camera is placed so the left edge of the view lines
                // up with the Left marker.
                if (!DontDestory.Instance.sceneCamPos.ContainsKey(nameType))
                {
                    switch (nameType)
                    {
                        default:
                            if (leftRange)
                            {
                                // The two ScreenToWorldPoint x values differ by half the visible
                                // width. For example, Left at x = -10 with a half width of 8.9
                                // gives camera x = -1.1.
                                Camera.main.transform.position = new Vector3(leftRange.position.x +
                            Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).x - Camera.main.ScreenToWorldPoint(Vector3.zero).x
                            , Camera.main.transform.position.y, Camera.main.transform.position.z);
                            }
                            else
                            {
                                // Without a Left marker the camera falls back to x = 0.
                                Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, Camera.main.transform.position.z);
                            }
                            break;
                    }
                }
                else
                {
                    switch (nameType)
                    {
                        default:
                            // Restores the camera x stored in DontDestory.sceneCamPos.
                            Camera.main.transform.position = new Vector3(DontDestory.Instance.sceneCamPos[ActiveScene_Enum],
                                Camera.main.transform.position.y, Camera.main.transform.position.z);
                            break;
                    }
                }

                // Whichever x branch ran, y is taken from MoveCam's line.
                Camera.main.transform.SetY(MoveCam.Instance.GetYPosInLine());
            }));


            // Each entry to OutClinic increments and saves GetInRoom. Entering any scene other
            // than OutClinic or ClinicGame while the counter equals 2 shows the praise prompt and
            // moves the counter to 3, past the trigger value. For example, entering OutClinic
            // twice gives 2, and the next Floor2 entry shows the prompt.
            if (nameType == SceneNameType.OutClinic)
                {
                    SaveReadInfo.Instance.DataInfo.GetInRoom++;
                    SaveReadInfo.Instance.CreateJson();
                }
                else if (nameType != SceneNameType.OutClinic
                    && nameType !=SceneNameType.ClinicGame)
                {
                    if ( SaveReadInfo.Instance.DataInfo.GetInRoom == 2)
                    {
                        GetHighPraise.HighPraise();
                        SaveReadInfo.Instance.DataInfo.GetInRoom++;
                        SaveReadInfo.Instance.CreateJson();
                    }
                }

                //如果需要显示解封提示
                if (needShowLeftChance)
                {
                    //reset之后再显示
                    needShowLeftChance = false;
                    Game.Instance.ShowHideObj(Game.Instance.unlock_Panel, true);
                }

                // Closes the timed session of the scene being left before opening one for the
                // scene entered. A move from Floor2 to Floor3 therefore ends one timer and starts
                // the other.
                switch (DontDestory.Instance.lastSceneName)
                {
                    case SceneNameType.Floor2:
                        MyFlurry.LogEvent("过家家一楼退出");
                        MyFlurry.EndTime("过家家一楼时长");
                        break;
                    case SceneNameType.Floor3:
                        MyFlurry.LogEvent("过家家二楼退出");
                        MyFlurry.EndTime("过家家二楼时长");
                        break;
                }

                switch (nameType)
                {
                    case SceneNameType.Floor2:
                        MyFlurry.LogEvent("过家家一楼进入");
                        MyFlurry.StartTime("过家家一楼时长");
                        break;
                    case SceneNameType.Floor3:
                        MyFlurry.LogEvent("过家家二楼进入");
                        MyFlurry.StartTime("过家家二楼时长");
                        break;
                }
        };
    }

    IEnumerator Start()
    {
        colliderMask = FindHelper.FindChild<Collider>(Camera.main.transform, "ColliderMask");
		LoadingMask = FindHelper.FindChild<Collider>(Camera.main.transform, "LoadingMask");
		darkMask_Img = FindHelper.FindChild<Image>(Camera.main.transform, "DarkMask");
        // Waiting one frame lets other components finish Awake and Start, and so subscribe, before
        // the first scene-loaded event for the starting scene is raised.
        yield return null;
		
        MyEvent.Instance._LoadSceneDone(ActiveScene_Enum);
        // The loading overlay closes half a second after the scene-loaded work. After that, the
        // separate Loading scene is unloaded if it is currently loaded.
        yield return new WaitForSeconds(0.5f);
		MyEvent.Instance._CloseLoading(ActiveScene_Enum);
        if (SceneManager.GetSceneByName("Loading").IsValid())
        {
            SceneManager.UnloadSceneAsync("Loading");
        }
        
    }

    /// <summary>
    /// Slides the view vertically. When positive is true, the target is y = -1.3 with an ease-in;
    /// otherwise it is y = 0 with an ease-out. When MoveCam has a path transform, that parent is
    /// tweened and the camera's y is re-sampled from GetYPosInLine on every update; otherwise the
    /// camera itself is tweened.
    /// </summary>
    public void MoveY(bool positive, float duration = 0.5f)
    {
        // Stops the previous vertical tween so two tweens started here don't drive the same
        // transform at once.
        camMoveYTween.Kill();
        var camParent_Tf = MoveCam.Instance.camPath_Tf;
        if (camParent_Tf)
        {
            if (positive)
            {
                camMoveYTween = camParent_Tf.DOMoveY(-1.3f, duration).SetEase(Ease.InQuad)
                    .OnUpdate(() =>
                    {
                        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,
                            MoveCam.Instance.GetYPosInLine(),
                            Camera.main.transform.position.z);
                    });
            }
            else
            {
                camMoveYTween = camParent_Tf.DOMoveY(0, duration).SetEase(Ease.OutQuart)
                    .OnUpdate(() =>
                    {
                        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,
                            MoveCam.Instance.GetYPosInLine(),
                            Camera.main.transform.position.z);
                    });
            }
        }
        else
        {
            if (positive)
            {
                camMoveYTween = Camera.main.transform.DOMoveY(-1.3f, duration).SetEase(Ease.InQuad);
            }
            else
            {
                camMoveYTween = Camera.main.transform.DOMoveY(0, duration).SetEase(Ease.OutQuart);
            }
        }

    }

    /// <summary>
    /// 自动找到当前激活的场景名
    /// </summary>
    /// <returns></returns>
    private SceneNameType InitSceneEnum()
    {
        // Returns the first active root whose name parses as a SceneNameType. Inactive roots and
        // unparsable names are skipped, and Nothing is returned when no root qualifies.
        foreach (var item in sceneObj)
        {
            if (item.activeSelf)
            {
                if (Enum.TryParse<SceneNameType>(item.name, out var sceneType))
                {
                    return sceneType;
                }
            }
        }
        return SceneNameType.Nothing;
    }

    /// <summary>
    /// 适配屏幕移动,调用的时候在拖拽物体的OnEndDrag中调用
    /// </summary>
    /// <param name="coll">移动物体的collider</param>
    /// <param name="dropPos">移动物体的终点坐标</param>
    /// <returns></returns>
    public Vector2 Fit_InScreen(Collider coll, Vector3 dropPos)
    {
        // Clamps x so the collider's half width stays between the Left and Right marker x values,
        // testing the left edge first. It raises y to at least the Right marker's y, sets no upper
        // limit on y, and drops z in the Vector2 result. Example: Left at x = -5, half width 1,
        // drop at x = -5.5 gives -6.5 < -5, so x becomes -4.
        Vector2 fitvec = dropPos;//最后的终点坐标
        if (dropPos.x - coll.bounds.extents.x < leftRange.position.x)
        {
            fitvec.x = leftRange.position.x + coll.bounds.extents.x;
        }
        else if (dropPos.x + coll.bounds.extents.x > rightDownRange.position.x)
        {
            fitvec.x = rightDownRange.position.x - coll.bounds.extents.x;
        }

        if (dropPos.y < rightDownRange.position.y)
        {
            fitvec.y = rightDownRange.position.y;
        }
        return fitvec;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. It assigns the Camera
    /// of the first root object named ReferenceCamera in the active scene.
    /// </summary>
    private void Reset()
    {
        //获取场上的摄像机
        referenceCamera = SceneManager.GetActiveScene().GetRootGameObjects().Where(go => go.name == "ReferenceCamera")
            .ToArray()[0].GetComponent<Camera>();
    }
}
