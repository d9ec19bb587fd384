/*
 * Keeps one persistent object that drives navigation between scenes. Scenes exist as GameObjects
 * in MyGlobal.allSceneObj and are switched by activating them rather than by loading them.
 * LoadSceneFakeAsync records the scene being left, updates the back stack sceneNameLayer, stores
 * that scene's camera x in sceneCamPos and schedules the GetMyData event. It then shows the
 * Loading object, either at once or after an interstitial ad. EnableScene deactivates every scene
 * except Loading, activates the target and sets MyGlobal.ActiveScene_Enum, which the next
 * transition reads. The class also holds cached language and font lookups, UI raycast checks,
 * app-market launching and a random click sound.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


//定义所有的场景类型
public enum SceneNameType
{
    /// <summary>
    /// Member names are compared with GameObject names through ToString, as in the OutClinic check,
    /// so renaming a member changes that match.
    /// </summary>
    Start = 0,
    MyScene00,
    Car,
    Clinic,
    InClinic1,
    Factory,
    Home,
    ClimbingGym,
    Beauty,
    Cafe,
    MyScene01,
    ClotheShop,
    GoldMine,
    HairSalon,
    Hospital,
    OutClinic,
    Village,
    Game01,
    Game02,
    Loading,
    TitleAni,
    DayOrNight,
    Game03,
    Game04,
    Game05,
    ClinicNew,
    Equip,
    MyScene333,
    Video,
    Nothing,
    Floor2,
    Floor3,
    Floor4,
    Floor5,
    ClinicGame,
    CheckSick,
    Outside,
    Shop,
    Play,
    Room,
    GreenRoom,
    OrangeRoom,
    ClinicOut,
    HomeIn,
    HomeOut,
}


public class DontDestory : MonoSingleton<DontDestory>
{
    /// <summary>
    /// Null means the system language has not been read yet; it is read once and then reused.
    /// </summary>
    private static SystemLanguage? myLanguage;
    public static SystemLanguage MyLanguage
    {
        get
        {
            if (myLanguage == null)
                myLanguage = Application.systemLanguage;
            return myLanguage.Value;
        }
    }

    private static bool? iszh;
    public static bool Iszh
    {
        get
        {
            if (iszh == null)
            {
                // True for any of the three Chinese language values; it is computed once from
                // MyLanguage.
                iszh = MyLanguage == SystemLanguage.Chinese || MyLanguage == SystemLanguage.ChineseSimplified || MyLanguage == SystemLanguage.ChineseTraditional;
            }
            return iszh.Value;
        }
    }

    public float HalfScreenWidth_World
    {
        get
        {
            // Reading this creates a SceneProperty object if none exists, through
            // MonoSingleton.Instance.
            return MonoSingleton<SceneProperty>.Instance.HalfScreenWidth_World;
        }
    }



    //定义所有的字体
    Font huaKangYuan7;
    public Font HuaKangYuan7
    {
        get
        {
            // Loaded lazily from a Fonts folder under Resources; if the asset is missing, Load
            // returns null and every later read tries again.
            if (huaKangYuan7 == null)
                huaKangYuan7 = Resources.Load<Font>("Fonts/" + "华康圆体W7");
            return huaKangYuan7;
        }
    }

    Font bRLNSR;
    public Font BRLNSR
    {
        get
        {
            if (bRLNSR == null)
                bRLNSR = Resources.Load<Font>("Fonts/" + "BRLNSR");
            return bRLNSR;
        }
    }




    public SceneNameType lastSceneName;
    public SceneNameType nextSceneName;
    public float mainCameraPosX;
    /// <summary>
    /// Back stack of the scenes left while entering deeper with inOrOut true; sceneCamPos keeps the
    /// camera x each scene had when it was last left.
    /// </summary>
    public Stack<SceneNameType> sceneNameLayer = new Stack<SceneNameType>();
    public Dictionary<SceneNameType, float> sceneCamPos = new Dictionary<SceneNameType, float>();

    public static bool isDay = true;

    /// <summary>
    /// These are static, so the collider lists outlive this instance and scene changes; nothing
    /// here fills them.
    /// </summary>
    public static Dictionary<_MyTitleEnum, List<Collider>> AllTitleColl = new Dictionary<_MyTitleEnum, List<Collider>>();
    public static Dictionary<FoodEnum, List<Collider>> AllFoodTitleColl = new Dictionary<FoodEnum, List<Collider>>();



    private void Start()
    {
        // Keeps this object's hierarchy across Unity scene loads, so its fields and running
        // coroutines persist.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Sets nextSceneName before loading the real Loading scene, so the value is in place when that
    /// scene starts.
    /// </summary>
    public void AsyncLoad(SceneNameType nextName)
    {
        nextSceneName = nextName;
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// 假的异步加载
    /// </summary>
    public void LoadSceneFakeAsync(SceneNameType nextSceneName,bool inOrOut)
    {
        Debug.LogError("进入跳转");
        lastSceneName = MyGlobal.Instance.ActiveScene_Enum;
        MyGlobal.Instance.LoadingMask.gameObject.SetActive(true);
        // inOrOut true goes one level deeper: the current scene is pushed so it can be returned
        // to. For example, entering Clinic from Village pushes Village.
        if (inOrOut)
        {
            
            Debug.LogError("进入修改要跳转的场景");
            this.nextSceneName = nextSceneName;
            sceneNameLayer.Push(MyGlobal.Instance.ActiveScene_Enum);
        }
        else
        {
            // Start as the target with inOrOut false means go back: the top of the stack becomes
            // the target, so the stack must not be empty or Peek and Pop throw. For example, stack
            // [Village] yields Village and leaves the stack empty.
            if (nextSceneName == SceneNameType.Start)
            {
                print(sceneNameLayer.Peek());
                this.nextSceneName = sceneNameLayer.Pop();
            }
            else
            {
                // Any other target while leaving drops one level, if there is one, and goes to the
                // given scene.
                if (sceneNameLayer.Count > 0)
                    sceneNameLayer.Pop();
                this.nextSceneName = nextSceneName;
            }
        }
        //记录 返回原来场景的位置
        if (sceneCamPos.ContainsKey(MyGlobal.Instance.ActiveScene_Enum))
        {
            // Stored per scene, overwriting any value saved on an earlier visit.
            sceneCamPos[MyGlobal.Instance.ActiveScene_Enum] = Camera.main.transform.position.x;
        }
        else
        {
            sceneCamPos.Add(MyGlobal.Instance.ActiveScene_Enum, Camera.main.transform.position.x);
        }
        // The coroutine runs on this persistent object, so GetMyData fires 1.5 seconds later even
        // though the active scene changes in between.
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            MonoSingleton<MyEvent>.Instance._GetMyData();
        }, 1.5f));
        // Compares the active scene root's name with the enum name, and keeps the OutClinic camera
        // x separately in mainCameraPosX.
        if (MyGlobal.Instance.ActiveScene_Tf.name == SceneNameType.OutClinic.ToString())
        {
            mainCameraPosX = Camera.main.transform.position.x;
        }
        // First entry, the tutorial and paid users skip the ad. A pending rewarded-video flag
        // skips it once and is then cleared.
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame)
        {
            ShowLoading();
        }
        else if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
        {
            ShowLoading();
        }
        else if (MonoSingleton<AdPay>.Instance.payed == true)
        {
            ShowLoading();
            return;
        }
        else if (MonoSingleton<AdPay>.Instance.RewardedVideo == true)
        {
            MonoSingleton<AdPay>.Instance.RewardedVideo = false;
            Debug.LogError("激励视频进入跳转");
            ShowLoading();
            return;
        }
        else
        {
            Debug.LogError("进入插屏跳转");
            // ShowLoading is passed as the callback, so loading starts when AdPay invokes it.
            MonoSingleton<AdPay>.Instance.ShowInterstitial(ShowLoading);
        }
    }

    /// <summary>
    /// Same bookkeeping as LoadSceneFakeAsync but never shows an ad.
    /// </summary>
    public void LoadSceneFakeAsync1(SceneNameType nextSceneName, bool inOrOut)
    {
        lastSceneName = MyGlobal.Instance.ActiveScene_Enum;
        MyGlobal.Instance.LoadingMask.gameObject.SetActive(true);
        if (inOrOut)
        {
            this.nextSceneName = nextSceneName;
            sceneNameLayer.Push(MyGlobal.Instance.ActiveScene_Enum);
        }
        else
        {
            if (nextSceneName == SceneNameType.Start)
            {
                print(sceneNameLayer.Peek());
                this.nextSceneName = sceneNameLayer.Pop();
            }
            else
            {
                if (sceneNameLayer.Count > 0)
                    sceneNameLayer.Pop();
                this.nextSceneName = nextSceneName;
            }
        }
        if (sceneCamPos.ContainsKey(MyGlobal.Instance.ActiveScene_Enum))
        {
            sceneCamPos[MyGlobal.Instance.ActiveScene_Enum] = Camera.main.transform.position.x;
        }
        else
        {
            sceneCamPos.Add(MyGlobal.Instance.ActiveScene_Enum, Camera.main.transform.position.x);
        }
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            MonoSingleton<MyEvent>.Instance._GetMyData();
        }, 1.5f));
        if (MyGlobal.Instance.ActiveScene_Tf.name == SceneNameType.OutClinic.ToString())
        {
            mainCameraPosX = Camera.main.transform.position.x;
        }
        // Called without the first-entry, paid or rewarded checks, so the RewardedVideo flag is
        // left as it is.
        ShowLoading();
    }

    private void ShowLoading()
    {
        Debug.LogError("进入ShowLoading");
        // Activated before startLoadingScene is raised, so the Loading object is already active
        // when handlers run. Loading must be a key in allSceneObj.
        MyGlobal.Instance.allSceneObj[SceneNameType.Loading].SetActive(true);
        Debug.LogError("进入ShowLoading1");
        MonoSingleton<MyEvent>.Instance._StartLoadingScene();
        Debug.LogError("进入ShowLoading2");
    }
    /// <summary>
    /// 关闭所有场景
    /// </summary>
    public void DisableAllScene()
    {
        foreach (var item in MyGlobal.Instance.allSceneObj.Keys)
        {
            // Loading is skipped so the loading screen stays visible while scenes are swapped.
            if (item != SceneNameType.Loading)
                MyGlobal.Instance.allSceneObj[item].SetActive(false);
        }
    }
    /// <summary>
    /// 开启某一场景
    /// </summary>
    public void EnableScene(SceneNameType sceneName)
    {
        DisableAllScene();
        // ActiveScene_Enum is what the next transition records as lastSceneName and pushes onto
        // the back stack.
        MyGlobal.Instance.ActiveScene_Enum = sceneName;
        MyGlobal.Instance.allSceneObj[sceneName].SetActive(true);
    }

    /// <summary>
    /// 点击UI
    /// </summary>
    public static bool IsPointerHitUI(Vector2 mousePosition)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        // Queries every raycaster registered with the current EventSystem, so any hit at that
        // screen position returns true; EventSystem.current must exist.
        EventSystem.current.RaycastAll(eventData, results);
        if (results.Count > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 点击UI
    /// </summary>
    public static bool IsPointerHitTargetUI(Vector2 mousePosition, params string[] targetNames)
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        if (results.Count > 0)
        {
            for (int i = 0; i < results.Count; i++)
            {
                for (int p = 0; p < targetNames.Length; p++)
                {
                    // Exact GameObject name match against any hit, not only the topmost; with no
                    // names given the result is false.
                    if (results[i].gameObject.name == targetNames[p])
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }


    /// <summary>
    /// 打开应用市场
    /// </summary>
    /// <param name="marketLink"></param>
    public static void OpenMarket(string marketLink)
    {
        print(MonoSingleton<AdPay>.Instance.platform_GuoNei+"*****"+marketLink);
        switch (MonoSingleton<AdPay>.Instance.platform_GuoNei)
        {
            case Platform_GuoNei.huawei:
                // For this platform case the first 20 characters of the link are dropped and the
                // rest is passed as the app package id, opening the listing in that market app.
                // Every other platform opens the link as given.
                RateToOther(marketLink.Remove(0, 20), "com.huawei.appmarket");
                break;
            default:
                Application.OpenURL(marketLink);
                break;
        }
    }
    public static void OpenMarket_Link(string marketLink)
    {
        Application.OpenURL(marketLink);
    }
    public static void OpenMarket_BkgName(string BkgName)
    {
        Application.OpenURL("market://details?id="+ BkgName);
    }

    /// <summary>
    /// 打开第三方应用市场
    /// </summary>
    /// <param name="appPkg"></param>
    /// <param name="marketPkg"></param>
    private static void RateToOther(string appPkg, string marketPkg)
    {
        // Returns early in the Editor; the rest builds an Android Intent through the Java bridge.
        if (Application.isEditor) return;

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // An ACTION_VIEW intent with a market details URI, restricted by setPackage to marketPkg,
        // is started from Unity's current activity.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "market://details?id=" + appPkg);
        intentObject.Call<AndroidJavaObject>("setData", uriObject);
        intentObject.Call<AndroidJavaObject>("setPackage", marketPkg);
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    #region ----------全局的工具方法
    /// <summary>
    /// 点击声音
    /// </summary>
    public void PlayClickSound()
    {
        // Random.Range with ints excludes the upper bound, so the name is click1 to click4; for
        // example, 3 gives click3. Enum.Parse must find that name in SoundType or it throws.
        MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "click" + UnityEngine.Random.Range(1, 5)), true, false);
    }
    #endregion
}
