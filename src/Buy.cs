/*
 * Sets up Unity IAP with the Huawei store module for the single non-consumable full-version
 * product, and keeps the purchase state in step with the save file and MyEvent. Instance finds or
 * creates one persistent Buy object, whose Start calls Init. UnityPurchasing reports back through
 * OnInitialized, which reads the localized price and whether a receipt exists, then saves and
 * announces the result. A completed purchase arrives in ProcessPurchase, which sets the flag,
 * raises BuyFullVersion, saves and completes the transaction. Purchase and restore requests made
 * before initialisation only restart Init.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class Buy :MonoBehaviour, IStoreListener
{
    IStoreController controller;
    /// <summary>
    /// Static, and IsInitialized needs it as well as controller; it is set only in OnInitialized.
    /// </summary>
    static IExtensionProvider m_StoreExtensionProvider;
    public bool Payed
    {
        get { return _payed; }
        // Every assignment is logged at error level with the new value.
        set { Debug.LogError("Buy change value " + value); _payed = value; }
    }
    bool _payed = false;


    private static Buy _instance;

    public static Buy Instance
    {
        get
        {
            if (_instance == null)
            {
                // Prefers an existing Buy in the scene; otherwise it makes a new BuyController
                // object, whose Awake keeps it across scene loads.
                _instance = FindObjectOfType(typeof(Buy)) as Buy;

                if (_instance == null)
                {
                    var singleton = new GameObject("BuyController");
                    _instance = singleton.AddComponent<Buy>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Filled by OnInitialized; BuyContrl copies it into its price texts every frame.
    /// </summary>
    public string Price;
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }


    void Start()
    {
        print("33333333333333333");
        Init();
        MonoSingleton<MyEvent>.Instance._InitPayed(MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed);
    }
    #region 接口函数
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreExtensionProvider = extensions;
        this.controller = controller;
        Price = controller.products.WithStoreSpecificID(MyConst.MyGameId.products_FullVersion_ID).metadata.localizedPriceString;
        print("价格" + Price);
        // hasReceipt overwrites the saved flag, so after initialisation the store, not the save
        // file, decides whether the game counts as paid.
        Payed = controller.products.WithStoreSpecificID(MyConst.MyGameId.products_FullVersion_ID).hasReceipt;
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed = Payed;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();
        MonoSingleton<MyEvent>.Instance._InitPayed(Payed);
        print("是否购买" + Payed);
    }

    public string GtPrice(string buyid)
    {
        if(controller!=null)
        {
            print(controller.products.WithStoreSpecificID(buyid).metadata.localizedPriceString);
            return controller.products.WithStoreSpecificID(buyid).metadata.localizedPriceString;
        }
        // Returns an empty price before the store has initialised.
        return "";
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        print(error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // This check only decides whether to log; the steps after it run for every product the
        // store delivers.
        if (string.Equals(args.purchasedProduct.definition.id, MyConst.MyGameId.products_FullVersion_ID, StringComparison.Ordinal))
        {
            Debug.Log("购买完成" + string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        Payed = true;
        MonoSingleton<MyEvent>.Instance._BuyFullVersion();
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.isPayed = true;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();
        // Complete tells Unity IAP that the purchase is recorded and the transaction can be
        // finished.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
    }
    #endregion


    public void OnPurchaseClicked(string productId)
    {
        print(controller);
        // Before initialisation a click only starts Init and returns; the player must press again
        // after OnInitialized has run.
        if (!IsInitialized())
        {
            Init();
            return;
        }
        controller.InitiatePurchase(productId);
    }

    ConfigurationBuilder builder;
    void Init()
    {
        var HUAWEI_PUBLIC_KEY = "YOUR_HUAWEI_IAP_PUBLIC_KEY";

        builder = ConfigurationBuilder.Instance(HuaweiStoreModule.Instance());
        var c = builder.Configure<IHuaweiStoreConfiguration>();
        c.SetInfo(HUAWEI_PUBLIC_KEY);

        builder.AddProduct(MyConst.MyGameId.products_FullVersion_ID, ProductType.NonConsumable);
        // Initialisation is asynchronous and ends in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);


        print("Buy");
        print("222222222222222222222222222");
    }

    private bool IsInitialized()
    {
        return controller != null && m_StoreExtensionProvider != null;
    }

    //恢复购买函数
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Init();
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restore runs only through the Apple extension; on every other platform it only logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}

//① 非消耗品表示一次性购买项目，游戏或应用一般仅允许购买一次，比如去广告。Apple订阅服务功能为非消耗品，一些类型的一次性购买升级也是，教育游戏中武器、载具，或教育应用程序中已安装的新功能。
//② 一次性可消费品表示可以购买和重复使用的一次性购买项目。这些产品应设计为重复购买，比如金币、宝石。
//③ 可续订订阅表示提供持久性服务的项目，比如每个月访问内容数据库，或会员。
//④ 非续订订阅表示提供有限持续时间服务的项目，例如，按天 / 月方式访问内容数据库，或者购买足够玩一段时间则仅使用一次的游戏物品或积分。
