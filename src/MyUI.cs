/*
 * Finds its back and buy buttons among its children. After each scene load reported by MyEvent, it
 * hides the back button if MyGlobal lists that scene.
 */
using DG.Tweening;
using Newtonsoft.Json.Converters;
using UnityEngine;
using UnityEngine.UI;

public class MyUI : MonoSingleton<MyUI>
{
	public Back_Btn backBtn;
	public Button buyBtn;

	void Start()
	{
		backBtn = FindHelper.FindChild<Back_Btn>(transform, "Back_Btn");
		buyBtn = FindHelper.FindChild<Button>(transform, "Buy_Btn");

		MyEvent.Instance.LoadSceneDone += delegate (SceneNameType sceneType)
		{
			ShowHideBackBtn(!MyGlobal.Instance.hideBackBtnScenes.Contains(sceneType));
		};
	}

	void ShowHideBackBtn(bool isShow)
	{
		backBtn.gameObject.SetActive(isShow);
	}
}
