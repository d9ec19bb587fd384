using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_5_3_OR_NEWER
using UnityEngine.UI;
#endif

public class GarteviaAds : AndroidJavaProxy
{
	public System.Action OnPrivacyClosedCallback;
	public System.Action onSplashCompleteCallback;
	public System.Action onInterstitialShowCallback;
	public System.Action onInterstitialClosedCallback;
	public System.Action onVideoShowCallback;
	public System.Action onVideoClosedCallback;
	public System.Action onRewardCallback;
	public System.Action<string> onErrorCallback;
	public System.Action<string> adLoadedCallback;

	AndroidJavaObject ads = null;
	GarteviaAdObject adsObject = null;
	private static GarteviaAds instance;
	public static GarteviaAds Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GarteviaAds();
			}
			return instance;
		}
	}
	bool autoRotation;
	ScreenOrientation srcOrientation;
	bool orientationChanged;
	bool[] autoRotations;

	public GarteviaAds()
	 : base("com.syvobex.unity.ads.AdsManager$IAdsClient")
	{
		inited = false;
		GameObject obj = new GameObject("GarteviaAds");
		UnityEngine.Object.DontDestroyOnLoad(obj);
		obj.hideFlags = HideFlags.HideInHierarchy;
		adsObject = obj.AddComponent<GarteviaAdObject>();
	}
	public void Init(bool traceable, bool vip, string platform)
	{
		Init(traceable, vip, platform, false);
	}
	public void Init(bool traceable, bool vip,  string platform, bool test)
	{
		Init(traceable, vip, platform, test, "");
	}
	public void Init(bool traceable, bool vip, string platform, bool test, string localServer)
	{
		autoRotation = Screen.orientation == ScreenOrientation.AutoRotation || Screen.orientation == ScreenOrientation.Unknown;
		if (autoRotation)
		{
			autoRotations = new bool[] { Screen.autorotateToLandscapeLeft, Screen.autorotateToLandscapeRight, Screen.autorotateToPortrait, Screen.autorotateToPortraitUpsideDown };
		}

		orientationChanged = false;
		srcOrientation = Screen.orientation;
		// 不考虑自动旋转是否唯一性
		if (autoRotation || srcOrientation != ScreenOrientation.Portrait)
		{
			Debug.Log("Unity change oritation to portrait");
			Screen.orientation = ScreenOrientation.Portrait;
			orientationChanged = true;
		}
        
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
            // 初始化ads客户端
            ads = new AndroidJavaObject("com.syvobex.unity.ads.AdsManager",new object[0]);
            ads.Call("init", activity, this, traceable, vip, platform, test, Convert.ToInt32(srcOrientation), localServer);
            }
        }
        inited = true;
	}
    bool inited;
	// 延迟调用Action
	private void HandleDelayAction(string action)
	{
		// An action with an argument comes as "name|argument".
		string[] parts = action.Split(new[] { '|' }, 2);
		switch (parts[0])
		{
			case "PrivacyClosed":
				OnPrivacyClosedCallback?.Invoke();
				break;
			case "SplashComplete":
				OnSplashCompleteInternal();
				break;
			case "InterstitialShow":
				onInterstitialShowCallback?.Invoke();
				break;
			case "Error":
				onErrorCallback?.Invoke(parts[1]);
				break;
			case "InterstitialClosed":
				onInterstitialClosedCallback?.Invoke();
				break;
			case "RewardedShow":
				onVideoShowCallback?.Invoke();
				break;
			case "VideoClosed":
				onVideoClosedCallback?.Invoke();
				break;
			case "Rewarded":
				onRewardCallback?.Invoke();
				break;
			case "AdLoaded":
				adLoadedCallback?.Invoke(parts[1]);
				break;
		}
	}
	#region 平台回调

	void OnPrivacyClosed()
	{
		adsObject.actions.Enqueue("PrivacyClosed");
	}

	void OnSplashComplete()
	{
		adsObject.actions.Enqueue("SplashComplete");
	}

	void OnSplashCompleteInternal()
	{
		if (orientationChanged)
		{
			// 兼容永久横屏情况
			if(srcOrientation == ScreenOrientation.AutoRotation && !autoRotations[2] && !autoRotations[3])
            {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
			Screen.orientation = srcOrientation;
			if (autoRotation)
			{
				Screen.autorotateToLandscapeLeft = autoRotations[0];
				Screen.autorotateToLandscapeRight = autoRotations[1];
				Screen.autorotateToPortrait = autoRotations[2];
				Screen.autorotateToPortraitUpsideDown = autoRotations[3];
			}
		}
		// 缓存插屏和视频
		ads.Call("cacheAds");
		onSplashCompleteCallback?.Invoke();
	}

	void OnInterstitialShow()
	{
		adsObject.actions.Enqueue("InterstitialShow");
	}

	void OnError(string errorMessage)
	{
		adsObject.actions.Enqueue("Error|" + errorMessage);
	}

	void OnInterstitialClosed()
	{
		adsObject.actions.Enqueue("InterstitialClosed");
	}

	void OnRewardedShow()
	{
		adsObject.actions.Enqueue("RewardedShow");
	}

	void OnRewardedClosed()
	{
		adsObject.actions.Enqueue("VideoClosed");
	}

	void OnRewarded()
	{
		adsObject.actions.Enqueue("Rewarded");
	}

	void OnAdLoaded(string adType)
	{
		adsObject.actions.Enqueue("AdLoaded|" + adType);
	}
	#endregion
	// 显示隐私政策
	public void ShowPrivacy()
	{
		ads.Call("ShowProtocol");
	}

	// 是否在后台
	public bool IsInBackground()
	{
        if (!inited)
            return true;
		return ads.Call<bool>("isAppBackground");
	}

	// 插屏广告是否准备好
	public bool IsIntersititalReady()
	{
        if (!inited)
            return false;
		return ads.Call<bool>("isInterstitialReady");
	}
	// 激励视频广告是否准备好
	public bool IsVideoReady()
	{
		return ads.Call<bool>("isRewardVideoReady");
	}
	// 展示插屏
	public void ShowInterstitial()
	{
		ads.Call("showInterstitial");
	}
	// 展示激励视频
	public void ShowVideo()
	{
		ads.Call("showRewardVideo");
	}
	// 移除Banner
	public void RemoveBanner()
	{
		ads.Call("removeBanner");
	}
	public void HideBanner(bool hidden)
	{
		ads.Call("hideBanner",hidden);
	}
	// 移除游戏所有广告
	public void RemoveAds()
	{
		ads.Call("removeAds");
	}
	// 展示Banner
	public void ShowBanner(BannerPosition position, float widthPercent)
	{
		ads.Call("showBanner", Convert.ToInt32(position), widthPercent);
	}
	public void SetBannerPosition(BannerPosition position)
	{
		ads.Call("setBannerPosition", Convert.ToInt32(position));
	}

	public enum BannerPosition
	{
		TOP = 0,
		BOTTOM = 1
	}

	class GarteviaAdObject : MonoBehaviour
	{
		// Filled on the plugin's Java thread, drained here on the main thread.
		public ConcurrentQueue<string> actions = new ConcurrentQueue<string>();
		// 主线程更新frame
		void Update()
		{
			while (actions.TryDequeue(out string action))
			{
				GarteviaAds.Instance?.HandleDelayAction(action);
			}
		}

	}

}
