/*
 * Adds a click handler that opens a store page listing other apps; which page opens depends on the
 * app identifier's suffix.
 */
using UnityEngine;

public class MoreApp_All : MyCollButton
{
    void Start()
    {
        OnMouseClick.AddListener(() =>
        {
            // Builds whose identifier ends in ".huawei" open the first page and stop there.
            if (Application.identifier.EndsWith(".huawei"))
            {

                Application.OpenURL("https://appgallery.cloud.huawei.com/uowap/index.html#/classifyDetail/appdetailCommon%7CC000000000%7C00000000000000000000000000000000");
                return;
            }
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");

        });
    }

}
