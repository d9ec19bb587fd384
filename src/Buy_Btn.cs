/*
 * Shows the buy button only while the full version is unpaid. It hides at once if
 * Buy.Instance.Payed is set; otherwise it listens to the pay-status and purchase events and hides
 * itself later. A click opens the buy panel through Game.ShowHideObj.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 控制UnLockPanel上的buy按钮(打开购买界面)
/// </summary>
public class Buy_Btn : MonoBehaviour
{
    private void Awake()
    {
        Debug.LogError("Start " + Buy.Instance.Payed);
        if (!Buy.Instance.Payed)
        {
            MonoSingleton<MyEvent>.Instance.InitPayed += InitPayed;
        }
        gameObject.SetActive(!Buy.Instance.Payed);
    }
    // Use this for initialization
    void Start ()
    {
        if (!Buy.Instance.Payed)
        {
            MonoSingleton<MyEvent>.Instance.BuyFullVersion += Buyed;
        }

        GetComponent<Button>().onClick.AddListener(() =>
        {
            MonoSingleton<Game>.Instance.ShowHideObj(MonoSingleton<Game>.Instance.buy_Panel, true);
        });
    }
	
	private void InitPayed(bool isPayed)
    {
        Debug.LogError("start event "+isPayed);
        gameObject.SetActive(!isPayed);
    }

    private void Buyed()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Removes both handlers even if they were never added, which removing from a C# event allows.
    /// </summary>
    private void OnDestroy()
    {
        MonoSingleton<MyEvent>.Instance.InitPayed -= InitPayed;
        MonoSingleton<MyEvent>.Instance.BuyFullVersion -= Buyed;
}
}
