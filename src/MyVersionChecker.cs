/*
 * Reads the app's current version from Apple's iTunes lookup service for
 * MyConst.MyGameId.platformID and stores it in the save data, then destroys its own GameObject.
 * CheckVersion destroys the GameObject at once; GetVersion is the coroutine that makes the
 * request.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class MyVersionChecker : MonoSingleton<MyVersionChecker>
{
	public void CheckVersion()
	{
		Destroy(gameObject);
	}

	private IEnumerator GetVersion()
	{
		UnityWebRequest request = UnityWebRequest.Get("https://itunes.apple.com/lookup?id=" + MyConst.MyGameId.platformID);
		yield return request.SendWebRequest();
		string data = request.downloadHandler.text;
		string pattern = "\"version\":\"([^\"]+)\"";
		// The group takes the text between quotes after the first "version": key, e.g.
		// "version":"2.3.1" gives 2.3.1; with no match Groups[1].Value is empty and nothing is
		// saved.
		string appStoreVersion = new System.Text.RegularExpressions.Regex(pattern).Match(data).Groups[1].Value;
		print("store version-----" + appStoreVersion);
		if (!string.IsNullOrEmpty(appStoreVersion))
		{
			MonoSingleton<SaveReadInfo>.Instance.DataInfo.storeVersion_ios = appStoreVersion;
			MonoSingleton<SaveReadInfo>.Instance.CreateJson();
		}
		Destroy(gameObject);
	}
}
