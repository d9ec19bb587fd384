using GarteviaPlugin;
using UnityEngine;
#if UNITY_5_3_OR_NEWER
using UnityEngine.UI;
#endif
public class GarteviaExample : MonoBehaviour
{

	private Text productTxt;
	private bool gotReward = false;
	void Start()
	{
		productTxt = transform.Find("productInfo").GetComponent<Text>();
		string prvacyViewPath = "privacy.html";
        prvacyViewPath = "privacy_huawei.html";
		PrivacyManager.Instance.Init(prvacyViewPath, "protocol.html", OnPrivacyComplete);
	}
	private void OnPrivacyComplete(bool traceable)
	{
		if (!traceable)
		{
			Application.Quit();
			return;
		}
		Platform.Init("huawei");
		GarteviaAds.Instance.onSplashCompleteCallback += OnSplashCallback;
		GarteviaAds.Instance.onInterstitialClosedCallback += () => {
			productTxt.text += "Interstitial closed\n";
		};
		GarteviaAds.Instance.onRewardCallback += () => {
			Debug.Log("获得激励视频奖励");
			gotReward = true;
		};
		GarteviaAds.Instance.onInterstitialShowCallback += () =>
		{
			productTxt.text += "插屏广告开始\n";
		};
		GarteviaAds.Instance.onVideoClosedCallback += () =>
		{
			productTxt.text += "激励视频关闭了，获得奖励了吗？" + (gotReward ? "Yes" : "No");
		};
		GarteviaAds.Instance.Init(traceable, false, Platform.Current, true);
	}
	void OnSplashCallback()
	{
		productTxt.text += "开屏结束，可以进入游戏\n";
	}
	public void ShowPrivacy()
	{
		PrivacyManager.Instance.ShowPrivacy();
	}

	public void ShowInterstitial()
	{
		GarteviaAds.Instance.ShowInterstitial();
	}

    public void ShowRewardedVideo()
    {
		gotReward = false;
		GarteviaAds.Instance.ShowVideo();
    }

	public void ShowAbout()
	{
		PrivacyManager.Instance.ShowAbout();
	}
}
