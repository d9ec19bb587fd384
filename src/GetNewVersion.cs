/*
 * At Start, compares the App Store version saved in SaveReadInfo with the running app's version.
 * If the saved one is higher, it shows a localized update dialog whose second button opens the App
 * Store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetNewVersion : MonoBehaviour
{
    void Start()
    {
        HintNewVersion();
    }

    public static void HintNewVersion()
    {
        string[] storeBundle = MonoSingleton<SaveReadInfo>.Instance.DataInfo.storeVersion_ios.Split('.');

        string[] nowBundle = Application.version.Split('.');


        // Each dotted part is weighted by a power of ten counted from the right: "1.2.3" gives
        // 1*100+2*10+3 = 123. A non-numeric part makes int.Parse throw.
        float storeBundleFloat = 0;
        for (int i = 0; i < storeBundle.Length; i++)
        {
            storeBundleFloat += int.Parse(storeBundle[i]) * Mathf.Pow(10, storeBundle.Length - i - 1);
        }
        float nowBundleFloat = 0;
        for (int i = 0; i < nowBundle.Length; i++)
        {
            nowBundleFloat += int.Parse(nowBundle[i]) * Mathf.Pow(10, nowBundle.Length - i - 1);
        }
        print(storeBundleFloat + "****" + nowBundleFloat);
        if (storeBundleFloat > nowBundleFloat)
        {
            RemindUpdate();
        }

    }

    static void RemindUpdate()
    {
        string[] strs;
        if (DontDestory.Iszh)
        {
            strs = new string[] { "新版本发布啦", "新功能，快去体验吧!", "稍后", "去更新" };
        }
        else
        {
            strs = new string[] { "New Version Available", "A new version is available.Please update now.", "Later", "Update" };
        }
        // Replaces the shared static MyAlert.CallBack; answer 1 opens the store, and any other
        // answer does nothing.
        MyAlert.CallBack = (index) =>
        {
            if (index == 1)
            {
                Application.OpenURL("itms-apps://itunes.apple.com/us/app/id" + MyConst.MyGameId.platformID);
            }
        };
        MonoSingleton<MyAlert>.Instance.ShowAlertDialog(strs);
    }

}
