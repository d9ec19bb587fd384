/*
 * Keeps one persistent controller for ads and the full-version purchase. It hooks the GarteviaAds
 * callbacks and starts the ad SDK only after the player accepts the privacy dialog, then serves
 * the game's interstitial and rewarded-video requests. Each show call mutes sound and music, sets
 * haveAds so no second ad can start, and queues close actions that restore volume, clear haveAds
 * and then run the caller's callback. Interstitial close actions run inside the SDK callback,
 * while rewarded-video close actions are only flagged there and run later in Update. Update also
 * shows an interstitial after CountDownTime seconds of play without mouse input.
 */
using GarteviaPlugin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdPay : MonoSingleton<AdPay>
{
    [Tooltip("隐私类型，一般平台用Normal，阿里分发、应用宝用SPECIAL")]
    public PrivacyManager.PrivacyType privacyType = PrivacyManager.PrivacyType.NORMAL;

    public string appid;
    /// <summary>
    /// Turning this off stops the idle-timer interstitials in Update, but the rewarded close queue
    /// above that check is still drained.
    /// </summary>
    public bool can8ShowAd=true;

    [Tooltip("跟所用签名一致")]
    public Platform_GuoNei platform_GuoNei;

    [Space(30)]
    public string fullVersionPrice;

    [HideInInspector]
    public string adPlatform;

    /// <summary>
    /// Read from the save in Start, set true by the BuyFullVersion event or OnBought, and passed to
    /// the ad SDK's Init.
    /// </summary>
    public bool payed;

    #region 广告逻辑
    public bool RewardedVideo = false;
    /// <summary>
    /// Set by the SDK's reward callback and handed to every queued rewarded close action, then
    /// cleared so the next video starts without a reward.
    /// </summary>
    bool gotReward = false;
    /// <summary>
    /// Seconds left before an idle interstitial. Any mouse press, hold or release refills it to
    /// CountDownTime, and so does each expiry, so with 10 a player who stops touching for ten
    /// seconds of play gets one.
    /// </summary>
    public float Timer;
    public float CountDownTime = 10;
    /// <summary>
    /// Close actions run in FIFO order, and the volume and haveAds reset is always enqueued before
    /// the caller's action, so the caller already sees sound restored and haveAds false.
    /// </summary>
    Queue<System.Action<bool>> closeRewardAdsCall = new Queue<System.Action<bool>>();
    Queue<System.Action> closeInterstitialAdsCall = new Queue<System.Action>();

    /// <summary>
    /// True from a successful show call until its close actions run; while it is set every show
    /// method returns at once without calling its callback.
    /// </summary>
    private bool haveAds;
    private bool isPaused;
    private bool inBackground;
    public bool isLandscape = true;
    #endregion
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        payed = MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed;
        MonoSingleton<MyEvent>.Instance._InitPayed(payed);
        // OnBought's part for a purchase the store announces (Buy.ProcessPurchase has saved it):
        // the interstitials stop at once.
        MonoSingleton<MyEvent>.Instance.BuyFullVersion += () => payed = true;
    }

    /// <summary>
    /// isVideoClosed is raised by the SDK's video-closed callback and consumed in Update, and
    /// isPrivacyClosed is raised by OnPrivacyComplete and awaited by CheckPrivacy; this is how work
    /// moves onto the main thread.
    /// </summary>
    bool isVideoClosed;
    bool isPrivacyClosed;
    private void Update()
    {
        //GarteviaAds回调中改变Unity相关接口是不安全的，主线程调用
        if (isVideoClosed)
        {
            isVideoClosed = false;
            while (closeRewardAdsCall.Count > 0)
            {
                closeRewardAdsCall.Dequeue()(gotReward);
            }
            // Cleared only after every queued action has received the result.
            gotReward = false;
        }

        if (!can8ShowAd) return;
        if(Input.GetMouseButton(0)||Input.GetMouseButtonDown(0)|| Input.GetMouseButtonUp(0))
        {
            Timer = CountDownTime;
        }
        //处于游戏时间进行插屏广告
        //pause: 游戏界面暂停不算游戏时间，背景会Pause（折叠）
        //background： 手机home到后台，事件不算游戏时间
        if (!MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame&&!isPaused)
            Timer -= Time.deltaTime;
        // Expiry resets the timer whether or not an ad was shown, so an interstitial blocked by
        // haveAds or not ready waits another full CountDownTime.
        if (Timer <= 0)
        {
            if(!haveAds)
            {
                print(11111111111L);
                ShowInterstitial();
            }
            Timer = CountDownTime;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        Debug.Log("focus " + focus + " background ?" + GarteviaAds.Instance.IsInBackground());
        // Losing focus pauses the idle timer and records whether the app went to the background;
        // regaining focus from the background shows an interstitial unless one is already up.
        if (!focus)
        {
            isPaused = true;
            inBackground = GarteviaAds.Instance.IsInBackground();
        }
        else
        {
            isPaused = false;
            //支持背景唤出游戏弹出插屏
            if (inBackground && !haveAds)
                ShowInterstitial();
        }
    }

    /// <summary>
    /// The ad SDK is initialised only through this path: it maps platform_GuoNei to the adPlatform
    /// string, starts CheckPrivacy waiting, and then opens the privacy dialog, whose answer arrives
    /// in OnPrivacyComplete.
    /// </summary>
    public void InitPrivacy()
    {
        // An enum value with no case leaves adPlatform unchanged.
        switch (platform_GuoNei)
        {
            case Platform_GuoNei.bbk: adPlatform = "bbk"; break;
            case Platform_GuoNei.huawei: adPlatform = "huawei"; break;
            case Platform_GuoNei.oppo: adPlatform = "oppo"; break;
            case Platform_GuoNei.vivo: adPlatform = "vivo"; break;
            case Platform_GuoNei.xiaomi: adPlatform = "xiaomi"; break;
            case Platform_GuoNei.qihu: adPlatform = "360"; break;
            case Platform_GuoNei.ali: adPlatform = "ali"; break;
            case Platform_GuoNei.qq: adPlatform = "qq"; break;
        }

        string uri = "privacy.html";
        {
            ///Android包
            {
                uri = "privacy_huawei.html";
            }
        }

        // Reset before the coroutine starts, so the coroutine waits for this dialog's answer.
        isPrivacyClosed = false;
        StartCoroutine(CheckPrivacy());

        PrivacyManager.Instance.Init(uri, "protocol.html", OnPrivacyComplete);
    }

    IEnumerator CheckPrivacy()
    {
        // Continues only after the player accepts; a refusal calls Application.Quit instead of
        // setting the flag.
        yield return new WaitUntil(() => isPrivacyClosed);
        bool debug = false;
        // Reading Buy.Instance creates the store object if none exists, so purchase setup begins
        // once privacy is accepted.
        _=Buy.Instance;
        // All four SDK handlers are attached before Init is called with the accepted flag, the
        // stored payed value and the platform string.
        GarteviaAds.Instance.onSplashCompleteCallback += () =>
        {
            // After the splash the screen auto-rotates, but only between the two landscape
            // orientations or the two portrait ones, as chosen by isLandscape.
            Screen.orientation = ScreenOrientation.AutoRotation;
            if (isLandscape)
            {
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
            }
            else
            {
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = true;
            }
            Debug.Log("开屏结束，可以进入游戏");
        };

        GarteviaAds.Instance.onInterstitialClosedCallback += () =>
        {
            Debug.Log("Interstitial closed\n");
            while (closeInterstitialAdsCall.Count > 0)
            {
                closeInterstitialAdsCall.Dequeue()();
            }
        };
        
        GarteviaAds.Instance.onRewardCallback += () =>
        {
            Debug.Log("获得激励视频奖励");
            gotReward = true;
        };
        
        // Only sets a flag; the queued rewarded actions run in the next Update on the main thread.
        GarteviaAds.Instance.onVideoClosedCallback += () =>
        {
            Debug.Log("激励视频关闭了，获得奖励了吗？" + (gotReward ? "Yes" : "No"));
            isVideoClosed = true;
        };
        GarteviaAds.Instance.Init(isPrivacyClosed, payed, adPlatform, debug);
    }

    private void OnPrivacyComplete(bool traceable)
    {
        if (!traceable)
        {
            //用户不同意内容，建议退出
            Application.Quit();
            return;
        }
        isPrivacyClosed = true;
    }

    #region 游戏接口
    public void OnSplashCallback(CallBack call)
    {
        // Each call adds another handler to the splash-complete event, and nothing here removes
        // them.
        GarteviaAds.Instance.onSplashCompleteCallback += () => { call?.Invoke(); };
    }
    void OnBought(string productID)
    {
        Debug.Log(productID + ",bought");

        // Only the full-version product marks the game as bought, raises BuyFullVersion and writes
        // the save through CreateJson.
        if (productID == MyConst.MyGameId.products_FullVersion_ID)
        {
            payed = true;
            MonoSingleton<MyEvent>.Instance._BuyFullVersion();
            MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed = payed;
            MonoSingleton<SaveReadInfo>.Instance.CreateJson();
        }
    }

    public void ShowPrivacy()
    {
        PrivacyManager.Instance.ShowPrivacy();
    }

    /// <summary>
    /// When no interstitial is ready the callback runs at once, so callers such as the panel
    /// buttons still go ahead; while another ad is showing the callback is dropped.
    /// </summary>
    public void ShowInterstitial(CallBack call=null)
    {
        if (haveAds) return;
        if (GarteviaAds.Instance.IsIntersititalReady())
        {
            haveAds = true;
            ChangeAudioVolume(0);
            closeInterstitialAdsCall.Enqueue(() =>
            {
                ChangeAudioVolume(1);
                haveAds = false;
            });
            closeInterstitialAdsCall.Enqueue(() => { call?.Invoke(); });
            GarteviaAds.Instance.ShowInterstitial();
        }
        else call?.Invoke();
    }


    /// <summary>
    /// 若插屏广告加载失败会发送假反馈
    /// </summary>
    /// <param name="call"></param>
    public void ShowInterstitialAd_FakeReward(CallBack<bool> call)
    {
        // Reports true after an interstitial closes, and false with the no-ads alert when none is
        // ready; while another ad is showing nothing is reported.
        if (haveAds) return;
        if (GarteviaAds.Instance.IsIntersititalReady())
        {
            haveAds = true;
            ChangeAudioVolume(0);
            closeInterstitialAdsCall.Enqueue(() =>
            {
                ChangeAudioVolume(1);
                haveAds = false;
            });
            closeInterstitialAdsCall.Enqueue(() => { call?.Invoke(true); });
            GarteviaAds.Instance.ShowInterstitial();
        }
        else
        {
            HintNoAds();
            call?.Invoke(false);
        }
    }

    /// <summary>
    /// Unlike the interstitial path, when no video is ready only the alert is shown and onAdClose
    /// is not called.
    /// </summary>
    public void ShowRewardedVideo(CallBack<bool> onAdClose)
    {
        if (haveAds) return;

        //此处注意下，当主线程广告回调时，最好重进进队，借助Upates方法，来主线程调用
        // 否则Unity相关功能主线程调不到。
        if (GarteviaAds.Instance.IsVideoReady())
        {
            haveAds = true;
            ChangeAudioVolume(0);
            // Both close actions receive the reward flag; the first one ignores it.
            closeRewardAdsCall.Enqueue((isReward) =>
            {
                ChangeAudioVolume(1);
                haveAds = false;
            });
            closeRewardAdsCall.Enqueue((isReward) => { onAdClose?.Invoke(isReward); });
            GarteviaAds.Instance.ShowVideo();
        }
        else
        {
            ///广告播放失败
            HintNoAds();
        }
    }

    public void ShowAbout()
    {
        PrivacyManager.Instance.ShowAbout();
    }
    #endregion

    /// <summary>
    /// Applies the same level to sound and music: 0 while an ad shows, 1 when it closes.
    /// </summary>
    void ChangeAudioVolume(int volume)
    {
        MonoSingleton<AudioManager>.Instance.ChangeSoundVolume( volume);
        MonoSingleton<AudioManager>.Instance.ChangeMusicVolume( volume);
    }

    void HintNoAds()
    {
        // A three-entry array for MyAlert, with the text language chosen by DontDestory.Iszh.
        string[] info = null;
        if(DontDestory.Iszh)
        {
            info = new string[] { "", "啊哦！当前无可用广告，稍等再试试吧！", "确定" };
        }
        else
        {
            info = new string[] { "", "Ah-oh! No ads available for now. Please try again later.", "OK" };
        }
        MonoSingleton<MyAlert>.Instance.ShowAlertDialog(info);
    }
}
