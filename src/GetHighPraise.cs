/*
 * Shows a localized rating prompt through MyAlert and, from the button chosen, opens the Android
 * market page or the App Store review page for this app.
 */
using UnityEngine;

public class GetHighPraise : MonoBehaviour
{
    /// <summary>
    /// The values are cast from the dialog's answer for its second button (iOS: its index, Android: BUTTON_NEGATIVE); any other answer opens nothing.
    /// </summary>
    public enum Paltform
    {
        ios = 1,
        android = -2
    }

    public static void HighPraise()
    {
        print("求好评");
        string[] strs;
        // Each set holds a title, a message and two button labels; Chinese and Simplified Chinese
        // share one set.
        if (DontDestory.MyLanguage == SystemLanguage.Chinese || DontDestory.MyLanguage == SystemLanguage.ChineseSimplified)
        {
            strs = new string[] { "请给个好评吧", "有了大家的支持我们会更加努力的做出更多的精品游戏，动动小手给个好评吧，谢谢", "稍后提醒", "给好评" };
        }
        else if (DontDestory.MyLanguage == SystemLanguage.ChineseTraditional)
        {
            strs = new string[] { "請給個好評吧", "有了大家的支持我們會更加努力的做出更多的精品遊戲，動動小手給個好評吧，謝謝", "稍後提醒", "給好評" };
        }
        else
        {
            strs = new string[] { "Rate this game", "Rate this game please! We appreciate your comments as they means a lot to us!", "Remind Me Later", "Rate it Now" };
        }
        // MyAlert.CallBack is one static slot, so setting it here replaces any handler left by
        // another dialog, such as the update prompt.
        MyAlert.CallBack = (index) =>
           {
               OpenAppStore((Paltform)index);
           };
        MonoSingleton<MyAlert>.Instance.ShowAlertDialog(strs);

    }

    private static void OpenAppStore(Paltform paltform)
    {
        switch (paltform)
        {
            case Paltform.android:
                // The market link is built from Application.identifier.
                DontDestory.OpenMarket("market://details?id=" + Application.identifier);
                break;
            case Paltform.ios:
                Application.OpenURL("itms-apps://itunes.apple.com/us/app/id" + MyConst.MyGameId.platformID + "?mt=8&action=write-review");
                break;
        }
    }
    /// <summary>
    /// Always takes the Android market path, whatever the running platform.
    /// </summary>
    public static void OpenHighPraise()
    {
        OpenAppStore(Paltform.android);
    }

}
