/*
 * Shop-panel buttons that forward purchase and restore requests to Buy. The price labels are
 * refreshed from Buy.Price every frame, so they change once the store has initialised.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuyContrl : MonoBehaviour
{

    public List<Text> priceTexts = new List<Text>();

    bool isPalyed;
    void Awake()
    {
        // Reading Instance creates the persistent Buy object, whose Start begins store
        // initialisation.
        _=Buy.Instance;
    }

    void Start()
    {
        for (int i = 0; i < priceTexts.Count; i++)
        {
            priceTexts[i].text=Buy.Instance.Price;
        }
    }

    private void Update()
    {
        for (int i = 0; i < priceTexts.Count; i++)
        {
            priceTexts[i].text = Buy.Instance.Price;
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
    public void Pay(string productId)
    {
        Buy.Instance.OnPurchaseClicked(productId);
    }

    public void BuyFullVersion()
    {
        Buy.Instance.OnPurchaseClicked(MyConst.MyGameId.products_FullVersion_ID);
        print(priceTexts[0]);
    }

    public void RecoverPay()
    {
        Buy.Instance.RestorePurchases();
    }
}
