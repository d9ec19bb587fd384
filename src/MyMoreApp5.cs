/*
 * Fills recommended-app slots from a web service. Start picks the phone or pad layout, collects
 * its recommendApp children and starts a JSON request; a successful request sets data and
 * isShowApps. Update then, once, starts one icon download per filled slot and one shared "more"
 * image download, copies each link, and clears the flag. Downloads only set sprites on each
 * recommendApp, which draws them itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System;
public class MyMoreApp5 : MonoBehaviour
{

    SeverData data;
    public Transform phone;
    public Transform pad;
  
    bool IsPad;
    List<recommendApp> Apps = new List<recommendApp>();
    List<recommendApp> App_pad = new List<recommendApp>();
    bool isShowApps;

    public string CACHE;
    public string PLATFORM;
    private void Start()
    {
        
        float w = Screen.width;
        float h = Screen.height;
        string deviceModel = SystemInfo.deviceModel.ToLower().Trim();//设备模块

        
        // A model starting with "pad" or a width-to-height ratio under 1.5 counts as a pad. For
        // example, 1920x1080 gives 1.78 and counts as a phone, while 2048x1536 gives 1.33 and
        // counts as a pad; any portrait screen also falls under 1.5.
        if (deviceModel.StartsWith("pad")|| w/h < 1.5f)//是ipad
        {
            print("屏幕比"+Screen.width / Screen.height + Screen.width + "$$$" + Screen.height+ deviceModel.StartsWith("pad")+IsPad+(w/h==1f));
            IsPad = true;
            print(IsPad);
        }

        if(IsPad)
        {
            phone?.gameObject.SetActive(false);
            pad?.gameObject.SetActive(true);

            // List order follows child order, and that order is the slot index used by Update and
            // enumeratorSprte.
            for (int i = 0; i < pad.childCount; i++)
            {
                App_pad.Add(pad.GetChild(i).GetComponent<recommendApp>());
            }

           
        }
        else
        {
            pad?.gameObject.SetActive(false);
            phone?.gameObject.SetActive(true);

            for (int i = 0; i < phone.childCount; i++)
            {
                Apps.Add(phone.GetChild(i).GetComponent<recommendApp>());
            }
        }
       
        // The UTC time of day, as hour, minute and second digits, goes into the _cache query
        // parameter. For example, 9:05:07 gives "957", so the URL differs between runs.
        var n = DateTime.UtcNow;
        CACHE = $"{n.Hour}{n.Minute}{n.Second}";
        PLATFORM = "android";
        StartCoroutine(enumeratorWWW());
    }
    private void Update()
    {
        if (isShowApps&&data!=null)
        {
            StartCoroutine(moreapp());

            // Only as many slots as both the layout and the returned apps allow are filled; a
            // missing apps array fills none.
            int available = data.apps != null ? data.apps.Length : 0;
            if (IsPad)
            {
                for (int i = 0; i < Math.Min(App_pad.Count, available); i++)
                {
                    StartCoroutine(enumeratorSprte(data.baseUrl + data.apps[i].icon, i));
                    App_pad[i].Link = data.apps[i].link;
                }
            }
            else
            {
                for (int i = 0; i < Math.Min(Apps.Count, available); i++)
                {
                    StartCoroutine(enumeratorSprte(data.baseUrl + data.apps[i].icon, i));
                    Apps[i].Link = data.apps[i].link;
                }
            }
            isShowApps = false;
        }
     
    }

    string Json;
    IEnumerator enumeratorWWW()
    {
        var url = $"https://www.moreapps.example/appinfo/getUnityInfo/?app_id={Application.identifier}&platform={PLATFORM}&_cache={CACHE}";

        // Identifiers ending in "huawei" use a second host and a fixed platform value.
        if (Application.identifier.EndsWith("huawei"))
        {
            url = $"https://cn.moreapps.example/cp/getUnityInfo?app_id={Application.identifier}&platform=huawei&_cache={CACHE}";
        }

        var www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
        // Offline or an error page: no apps are shown.
        if (www.isHttpError || www.isNetworkError) yield break;

        Json = www.downloadHandler.text;
        print(Json);
        data = JsonUtility.FromJson<SeverData>(Json);

        isShowApps = true;
    }


    IEnumerator moreapp()
    {

        var www = UnityWebRequest.Get(data.baseUrl + data.more);
        DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
        www.downloadHandler = texDl;
        yield return www.SendWebRequest();
        // A failed request, or a body that is no image (LoadImage refuses it), is skipped.
        if (www.isHttpError || www.isNetworkError || !texDl.texture.LoadImage(texDl.data)) yield break;
        // One sprite from the whole texture, pivoted at its bottom-left corner, is shared by every
        // slot in the active layout.
        Sprite m = Sprite.Create(texDl.texture, new Rect(0, 0, texDl.texture.width, texDl.texture.height), Vector2.zero);

        if (IsPad)
        {
            for (int i = 0; i < App_pad.Count; i++)
            {
                App_pad[i].moreApp = m;
            }
        }
        else
        {
            for (int i = 0; i < Apps.Count; i++)
            {
                Apps[i].moreApp = m;
            }
        }

   

    }
    /// <summary>
    /// Sets the sprite of the slot at index in the active layout; a failed download leaves it null,
    /// so that slot never updates its image.
    /// </summary>
    IEnumerator enumeratorSprte(string url, int index)
    {
        var www = UnityWebRequest.Get(url);
        DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
        www.downloadHandler = texDl;
        yield return www.SendWebRequest();
        if (www.isHttpError || www.isNetworkError || !texDl.texture.LoadImage(texDl.data)) yield break;

        if (IsPad)
        {
            App_pad[index].sprite = Sprite.Create(texDl.texture, new Rect(0, 0, texDl.texture.width, texDl.texture.height), Vector2.zero);
        }
        else
        {
            Apps[index].sprite = Sprite.Create(texDl.texture, new Rect(0, 0, texDl.texture.width, texDl.texture.height), Vector2.zero);
        }
    }

}

/// <summary>
/// This is the response shape for JsonUtility, so field names must match the JSON keys; the icon
/// and more paths are appended to baseUrl.
/// </summary>
[System.Serializable]
public class SeverData
{
    public string baseUrl;
    public app[] apps;
    public string more;
  
}

[System.Serializable]

public class app
{
    public string icon;
    public string link;
}
