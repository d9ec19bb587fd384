/*
 * On click, opens the store entry for itemName from MyGameAdress: the huawei entry through
 * DontDestory.OpenMarket when the app identifier ends in "huawei", otherwise the android URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreApp_Btn : MonoBehaviour
{
    public string itemName;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (Application.identifier.EndsWith("huawei"))
            {
                DontDestory.OpenMarket(MyGameAdress.MyAdress[itemName].huawei);
            }
            else
            {
                Application.OpenURL(MyGameAdress.MyAdress[itemName].android);
            }
        });
    }
}
