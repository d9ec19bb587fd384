/// <summary>
/// 静态变量
/// </summary>
public class MyConst
{
    /// <summary>
    /// The reference is readonly, but MyID's fields are public and stay writable.
    /// </summary>
    public static readonly MyID MyGameId = new MyID()
    {
        products_FullVersion_ID = "YOUR_FULLVERSION_PRODUCT_ID",

        platformID = "",

        //管理ID账号
        Ad_appId = "YOUR_ADMOB_APP_ID",
        //广告位ID
        Ad_banner = "",
        //插屏广告位
        Ad_interstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID",
        //视频广告位
        Ad_video = "",
        //原生广告
        Ad_native = "",
        Ad_splash = "YOUR_SPLASH_AD_UNIT_ID",
        //开屏AD
        Ad_open = "YOUR_APP_OPEN_AD_UNIT_ID",
    };
    /// <summary>
    /// Only this value is readonly; the settings below can be changed by any code at run time.
    /// </summary>
    public static readonly int playChance = 3;

    public static int DragAddSorting = 500;

    public static float inGroundMoveUp = 0.1f;
    public static float dragScale = 1.2f;


}

/// <summary>
/// Plain holder of the product, platform and ad unit identifiers, all strings with no checks.
/// </summary>
public class MyID
{
    public string products_FullVersion_ID;
    public string platformID;
    public string Ad_appId;
    public string Ad_banner;
    public string Ad_interstitial;
    public string Ad_video;
    public string Ad_native;
    public string Ad_splash;
    //开屏AD
    public string Ad_open;
}
public class MyEnum
{
}
