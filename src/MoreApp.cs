/*
 * Downloads a JSON list of other apps from a server and shows their icons in scrolling lists built
 * by BaseAdapter: a left and a right column, or a single Christmas-style scroll view. Start sets
 * the device and request flags, waits for the config, optionally waits for the shared badge
 * sprite, and then LoadIcons fills the adapters. Each adapter calls AppInfoDVCallback when it
 * binds a pooled object to an AppItem, which then downloads its own icon in a coroutine run on
 * this component. Awake must run first, because it sets the coroutine host and the bind callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BaseAdapt;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 应用内更多游戏prefab管理
/// </summary>
public class MoreApp : MonoBehaviour
{
    #region 管理类
    /// <summary>
    /// Computed once, on first read, from the screen size at that moment; a later change in
    /// resolution does not update it.
    /// </summary>
    private Vector2? curAdaptedScreenSize;
    public static Vector2 StandardScreenResolution = new Vector2(1920,1080);
    public Vector2 CurAdaptedScreenSize{get{
        if(!curAdaptedScreenSize.HasValue){
            // 1.7777778 is the 16:9 ratio of the standard size. A narrower screen keeps width 1920
            // and grows the height, so 2048x1536 gives (1920, 1440); a wider one keeps height
            // 1080, so 2400x1080 gives (2400, 1080).
            if((Screen.width*1f/Screen.height)<1.7777778f){
                curAdaptedScreenSize = new Vector2(StandardScreenResolution.x,StandardScreenResolution.x*Screen.height/Screen.width);
            }else{
                curAdaptedScreenSize = new Vector2(StandardScreenResolution.y*Screen.width/Screen.height,StandardScreenResolution.y);
            }
        }
        return curAdaptedScreenSize.Value;
    }}

    #endregion

    #region 子类

    /// <summary>
    /// JsonUtility fills these fields by name, so ServerData and app must match the server's JSON
    /// keys; baseUrl is put in front of each icon path and of more.
    /// </summary>
    [Serializable]
    class ServerData
    {
        public string baseUrl;
        public app[] apps;
        public string more;
    }
    [Serializable]
    class app
    {
        public string icon;
        public string link;
    }
    /// <summary>
    /// Holds one app's data and the pooled view object it is bound to at the moment; the adapter
    /// callback sets Obj and index, then calls Init and LoadData, on every bind.
    /// </summary>
    class AppItem : IDisposable
    {
        static public Sprite MoreAppSprite;
        static public Vector2 ICON_SIZE = new Vector2(215, 215);
        /// <summary>
        /// Used as Euler angles: outside the Christmas style an icon is tilted 8 degrees about z,
        /// positive for an even index and negative for an odd one.
        /// </summary>
        static private Vector3 SCALE_RANGE = new Vector3(0, 0, 8);
        static public UnityEngine.MonoBehaviour routineFactory;//itempool的子物体无法启动协程，因此放在外面
        public GameObject Obj;
        public RectTransform rectTransform;
        public ServerData serverData;
        public app itemData;
        public RectTransform rtsba,rts_viewport;
        public ScrollRect sr_base;
        public int index;
        public bool ifChristmas,ifShowMoreappIcon;
        public float viewportSize;
        public bool ifIconLoaded;
        Image img_icon,img_moreapp;
        Button btn_icon;
        VerticalLayoutGroup vlg_content;
        Coroutine IconCoroutine;
        UnityWebRequest IconRequest;

        /// <summary>
        /// Returns early when no object is bound. The object needs a child named target with an
        /// Image and a Button, and target a child named moreapp, or the GetComponent calls after
        /// Find throw.
        /// </summary>
        public void Init()
        {
            if (!Obj) { return; }
            rectTransform = Obj.GetComponent<RectTransform>();
            img_icon = Obj.transform.Find("target").GetComponent<Image>();
            btn_icon = img_icon.GetComponent<Button>();
            // A pooled object keeps the listener of the item it showed before.
            btn_icon.onClick.RemoveAllListeners();
            img_moreapp = img_icon.transform.Find("moreapp").GetComponent<Image>();
            img_icon.gameObject.SetActive(false);
            img_moreapp.gameObject.SetActive(false);
            // The icon is hidden, so an item bound again loads it anew.
            ifIconLoaded = false;
            vlg_content = rectTransform.parent.GetComponent<VerticalLayoutGroup>();
        }
        public void LoadData()
        {
            if (itemData == null) { return; }
            // A rebound pooled item stops the previous item's download first, so an older icon
            // cannot land on the new binding.
            if (IconCoroutine != null)
            {
                routineFactory?.StopCoroutine(IconCoroutine);
                IconRequest?.Dispose();
            }
            // With no routineFactory set this stays null and no icon loads; Awake assigns it.
            IconCoroutine = routineFactory?.StartCoroutine(LoadIcon());
        }
        IEnumerator LoadIcon()
        {
            yield return null;
            while (!ifIconLoaded)
            {
                // Outside the Christmas style every item loads at once. In it, an item loads only
                // when it lies no further below the viewport than viewportSize plus one icon and
                // spacing, in world units; with viewport y 0, viewportSize 800, spacing 20 and
                // scales 1, loading starts once y reaches -1035. Until then this is checked each
                // frame.
                if (!ifChristmas || rectTransform.position.y >= -(ICON_SIZE.y + Mathf.Abs(vlg_content.spacing)) * rectTransform.lossyScale.y - viewportSize * rts_viewport.lossyScale.y + rts_viewport.position.y)
                {
                    if (ifShowMoreappIcon)
                    {
                        img_moreapp.sprite = MoreAppSprite;
                        img_moreapp.SetNativeSize();
                    }
                    img_moreapp.gameObject.SetActive(ifShowMoreappIcon);
                    // A failed request leaves ifIconLoaded false, so the loop sends a new request
                    // on a later frame until one succeeds.
                    UnityWebRequest res = IconRequest = UnityWebRequest.Get(serverData.baseUrl + itemData.icon);
                    DownloadHandlerTexture texhl = new DownloadHandlerTexture(true);
                    res.downloadHandler = texhl;
                    yield return res.SendWebRequest();
                    if (!res.isHttpError && !res.isNetworkError)
                    {
                        // The sprite covers the whole downloaded texture, with its pivot at the
                        // bottom-left corner.
                        img_icon.sprite = Sprite.Create(texhl.texture, new Rect(0, 0, texhl.texture.width, texhl.texture.height), Vector2.zero);
                        img_icon.SetNativeSize();
                        // For example, index 3 outside the Christmas style gives (0, 0, -8); the
                        // Christmas style always gives zero.
                        img_icon.rectTransform.localEulerAngles = SCALE_RANGE * (ifChristmas ? 0 : (index % 2 == 0 ? 1 : -1));
                        img_icon.gameObject.SetActive(true);
                        // Only reached once per binding, because ifIconLoaded then ends the loop, so
                        // the listener is not added twice by this coroutine.
                        btn_icon.onClick.AddListener(BtnClickHandle);
                        ifIconLoaded = true;
                    }
                    res?.Dispose();
                }
                yield return null;
            }
        }

        private void BtnClickHandle()
        {
            if (itemData == null) { return; }
            DontDestory.OpenMarket_Link(itemData.link);
        }

        #region 释放
        /// <summary>
        /// Stops a running download and disposes its request; the bound view object and its button
        /// listener are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (IconCoroutine != null)
            {
                routineFactory?.StopCoroutine(IconCoroutine);
                IconRequest?.Dispose();
            }
            IconCoroutine = null;
        }




        #endregion
    }
    /// <summary>
    /// Default uses a fixed size or item count; ConstraitBetweenWidgets fits the list between a top
    /// and a bottom margin taken off the screen height.
    /// </summary>
    public enum EAppIconLayout
    {
        Default,//一列，左侧或右侧
        ConstraitBetweenWidgets,//居中，不超过限制
    }
    #endregion


    /// <summary>
    /// Needs children l, r and ChristmasSV, the last holding Viewport, Viewport/Content and ad.
    /// Setting both static coroutine hosts here, before Start, lets adapters and items run
    /// coroutines; all three adapters share one bind callback.
    /// </summary>
    void Awake()
    {
        BaseAdapter.CoroutineFactory = this;
        AppItem.routineFactory = this;

        this.ba_l = transform.Find("l").GetComponent<BaseAdapter>();
        this.ba_r = transform.Find("r").GetComponent<BaseAdapter>();
        rts_chiristas = transform.Find("ChristmasSV").GetComponent<RectTransform>();
        sr_christmas = rts_chiristas.GetComponent<ScrollRect>();
        rts_viewport = rts_chiristas.Find("Viewport").GetComponent<RectTransform>();
        this.ba_christmas = (rts_ba = rts_chiristas.Find("Viewport/Content").GetComponent<RectTransform>()).GetComponent<BaseAdapter>();
        txt_ad = rts_chiristas.Find("ad").gameObject;
        this.ba_l.callback = this.ba_r.callback = this.ba_christmas.callback = AppInfoDVCallback;
    }
    /// <summary>
    /// Called by an adapter for each object it shows; t must be an AppItem, and pos becomes its
    /// index, which sets the tilt direction.
    /// </summary>
    void AppInfoDVCallback(GameObject go, object t, int pos)
    {
        (t as AppItem).Obj = go;
        (t as AppItem).index = pos;
        AppItem item = t as AppItem;
        item.Init();
        item.LoadData();
    }

    const string PAD_MATCH = "pad";
    const string TIME_FORMAT = "hhmmss";
    static public bool ifPad { get; private set; }
    private List<AppItem> l_apps = new List<AppItem>();
    private List<AppItem> r_apps = new List<AppItem>();
    // Use this for initialization
    IEnumerator Start()
    {
        // A model name starting with pad, or an aspect below 3:2, counts as a pad: 2048x1536 is
        // 1.33 and counts, 1920x1080 is 1.78 and does not. This picks 5 instead of 4 items in the
        // Default layout.
        ifPad = SystemInfo.deviceModel.ToLower().Trim().StartsWith(PAD_MATCH) || Screen.width * 1f / Screen.height < 3f / 2f;
        // The time of day, on a 12-hour clock, goes into the config request as a cache parameter;
        // CACHE and PLATFORM must be set before GetServerConfig builds its URL.
        CACHE = System.DateTime.Now.ToString(TIME_FORMAT);
        PLATFORM = "huawei";
        yield return GetServerConfig();
        if (serverData == null) yield break;
        if (m_ifShowMoreAppIcon)
        {
            yield return LoadMoreApp();
        }
        // Reads m_ifShowMoreAppIcon after LoadMoreApp, which clears it when the badge could not be
        // downloaded.
        LoadIcons();
    }
    public static string CACHE { get; private set; }
    public static string PLATFORM { get; private set; }
    IEnumerator LoadMoreApp()
    {
        string url;
        // Loops until a sprite is obtained or a request fails; Start waits on this before any
        // icons load, and after a failure they load without the badge.
        do
        {
            url = serverData.baseUrl + serverData.more;
            UnityWebRequest res = UnityWebRequest.Get(url);
            DownloadHandlerTexture texhl = new DownloadHandlerTexture(true);
            res.downloadHandler = texhl;
            yield return res.SendWebRequest();

            if (!res.isHttpError && !res.isNetworkError)
            {
                AppItem.MoreAppSprite = Sprite.Create(texhl.texture, new Rect(0, 0, texhl.texture.width, texhl.texture.height), Vector2.zero);
            }
            else
            {
                m_ifShowMoreAppIcon = false;
            }
            res?.Dispose();
        } while (AppItem.MoreAppSprite == null && m_ifShowMoreAppIcon);
    }
    ServerData serverData;
    IEnumerator GetServerConfig()
    {
        string url = "https://www.moreapps.example/appinfo/getUnityInfo/?app_id=" + Application.identifier + "&platform=" + PLATFORM + "&_cache=" + CACHE;
        UnityWebRequest req = UnityWebRequest.Get(url);
        yield return req.SendWebRequest();
        // On failure serverData stays null, and Start shows nothing.
        if (!req.isHttpError && !req.isNetworkError)
        {
            serverData = JsonUtility.FromJson<ServerData>(req.downloadHandler.text);
        }
        req?.Dispose();
    }

    BaseAdapter ba_l, ba_r, ba_christmas;
    BaseAdapter mainba, subba;
    [Tooltip("默认圣诞背景尺寸")]
    [SerializeField]
    Vector2 m_defChristSize = new Vector2(207, 1061);
    [Tooltip("x:上边距，y:下边距")]
    [SerializeField]
    Vector2 m_christborderRange = Vector2.zero;
    [Tooltip("是否优先排版右侧")]
    [SerializeField]
    public bool m_ifRightFirst = true;
    [Tooltip("根据上面参数选定主icon列表，控制是否显示副icon列表")]
    [SerializeField]
    public bool m_ifShowSubList = true;
    [Tooltip("左侧样式")]
    [SerializeField]
    public EAppIconLayout m_llayout = EAppIconLayout.ConstraitBetweenWidgets;
    [Tooltip("x:上边距，y:下边距")]
    [SerializeField]
    public Vector2 m_lborderRange = Vector2.zero;
    [Tooltip("右侧样式")]
    [SerializeField]
    public EAppIconLayout m_rlayout;
    [Tooltip("x:上边距，y:下边距")]
    [SerializeField]
    public Vector2 m_rborderRange = Vector2.zero;

    [Tooltip("是否在app图标上显示moreapp")]
    [SerializeField]
    private bool m_ifShowMoreAppIcon;
    public bool IfShowMoreAppIcon { get => m_ifShowMoreAppIcon; set => m_ifShowMoreAppIcon = value; }
    [Tooltip("是否显示ad字样")]
    [SerializeField]
    private bool m_ifShowAdTxt;
    public bool IfShowAdTxt { get => m_ifShowAdTxt; set => m_ifShowAdTxt = value; }
    [Tooltip("是否是圣诞活动样式")]
    [SerializeField]
    private bool m_ifChristmas;
    public bool IfChristmas { get => m_ifChristmas; set => m_ifChristmas = value; }
    List<AppItem> mainList, subList;
    EAppIconLayout mainLayout, subLayout;
    List<AppItem> ChristmasList;
    [Tooltip("圣诞样式")]
    [SerializeField]
    private EAppIconLayout m_christmasLayout;
    public Vector2 DefChristSize { get => m_defChristSize; set => m_defChristSize = value; }
    public EAppIconLayout ChristmasLayout { get => m_christmasLayout; set => m_christmasLayout = value; }
    public Vector2 ChristborderRange { get => m_christborderRange; set => m_christborderRange = value; }
    public bool IfRightFirst { get => m_ifRightFirst; set => m_ifRightFirst = value; }
    public bool IfShowSubList { get => m_ifShowSubList; set => m_ifShowSubList = value; }
    public EAppIconLayout Llayout { get => m_llayout; set => m_llayout = value; }
    public Vector2 LborderRange { get => m_lborderRange; set => m_lborderRange = value; }
    public EAppIconLayout Rlayout { get => m_rlayout; set => m_rlayout = value; }
    public Vector2 RborderRange { get => m_rborderRange; set => m_rborderRange = value; }
    float viewportSize;
    private void LoadIcons()
    {
        if (m_ifChristmas)
        {
            ba_l.gameObject.SetActive(false);
            ba_r.gameObject.SetActive(false);
            LoadChristmasListData();
        }
        else
        {
            // Right first makes r the main adapter with r_apps and m_rlayout, and l the secondary
            // one; otherwise the roles swap.
            mainba = this.m_ifRightFirst ? this.ba_r : this.ba_l;
            subba = mainba == ba_r ? ba_l : ba_r;
            mainList = mainba == ba_l ? l_apps : r_apps;
            subList = subba == ba_l ? l_apps : r_apps;
            mainLayout = mainba == ba_l ? m_llayout : m_rlayout;
            subLayout = mainLayout == m_llayout ? m_rlayout : m_llayout;
            // The main list must be filled first, since the secondary list's start index is read
            // from mainList.Count.
            LoadSingleListData(mainba, mainList, mainLayout);
            LoadSingleListData(subba, subList, subLayout);
        }
        rts_chiristas.gameObject.SetActive(m_ifChristmas);
        txt_ad.gameObject.SetActive(IfShowAdTxt);
    }
    RectTransform rts_chiristas;
    RectTransform rts_viewport,rts_ba;
    ScrollRect sr_christmas;
    void LoadChristmasListData()
    {
        switch (m_christmasLayout)
        {
            case EAppIconLayout.Default:
                rts_chiristas.sizeDelta = DefChristSize;
                break;
            case EAppIconLayout.ConstraitBetweenWidgets:
                // Moves the view by half the difference of the margins: top 100 and bottom 40 give
                // a y offset of -30, so it sits centred between them.
                rts_chiristas.anchoredPosition3D = new Vector3(0, Mathf.Abs(m_christborderRange.x - m_christborderRange.y) / 2 * -Mathf.Sign(m_christborderRange.x - m_christborderRange.y));
                // Height is the adapted screen height minus both margins, for example 1080 - 100 -
                // 40 = 940.
                rts_chiristas.sizeDelta = new Vector2(rts_chiristas.sizeDelta.x, CurAdaptedScreenSize.y - m_christborderRange.x - m_christborderRange.y);
                // viewportSize is set only in this layout; in Default it keeps its earlier value,
                // 0 unless set before.
                viewportSize = rts_chiristas.sizeDelta.y + rts_viewport.anchoredPosition.y + rts_viewport.sizeDelta.y;
                break;
        }
        ChristmasList = new List<AppItem>();
        for (int i = 0; i < this.serverData.apps.Length; i++)
        {
            // Every app goes into the Christmas list, with no count limit, and each item gets the
            // viewport data its load test needs.
            ChristmasList.Add(new AppItem() { serverData = this.serverData, itemData = this.serverData.apps[i], ifChristmas = m_ifChristmas,ifShowMoreappIcon = m_ifShowMoreAppIcon,viewportSize = viewportSize, rts_viewport = rts_viewport, rtsba = ba_christmas.GetComponent<RectTransform>(),sr_base = sr_christmas });
        }
        this.ba_christmas.Init<AppItem>(this.ChristmasList, AdapterReloadType.Clear);
    }
    void LoadSingleListData(BaseAdapter ba, List<AppItem> list, EAppIconLayout layout)
    {
        // A hidden secondary list gets no items and its adapter is not initialised.
        if (ba == subba && !m_ifShowSubList) { return; }
        // The secondary list starts after the items taken by the main list, and is empty when
        // the main list took them all.
        int startIndex = ba == mainba ? 0 : Mathf.Min(mainList.Count, this.serverData.apps.Length);
        int count = 0;
        var rts = ba.GetComponent<RectTransform>();
        switch (layout)
        {
            case EAppIconLayout.Default:
                rts.anchoredPosition3D = Vector3.zero;
                // A fixed count: 5 items on a pad, 4 otherwise.
                count = ifPad ? 5 : 4;
                break;
            case EAppIconLayout.ConstraitBetweenWidgets:
                Vector2 borderRange = ba == ba_l ? m_lborderRange : m_rborderRange;
                rts.anchoredPosition3D = new Vector3(0, Mathf.Abs(borderRange.x - borderRange.y) / 2 * -Mathf.Sign(borderRange.x - borderRange.y));
                // As many whole icons of height 215 as fit between the margins: height 1080 with
                // no margins gives 5, and 1440 gives 6.
                count = Mathf.FloorToInt((CurAdaptedScreenSize.y - borderRange.x - borderRange.y) / AppItem.ICON_SIZE.y);
                break;
        }
        int curCount = 0;
        // Stops at the end of the app array or after count items, whichever comes first.
        for (int i = startIndex; i < this.serverData.apps.Length && curCount < count; i++)
        {
            curCount++;
            list.Add(new AppItem() { serverData = this.serverData, itemData = this.serverData.apps[i], ifChristmas = m_ifChristmas, ifShowMoreappIcon = m_ifShowMoreAppIcon, viewportSize = viewportSize, rts_viewport = rts_viewport, rtsba = ba.GetComponent<RectTransform>() });
        }
        ba.Init<AppItem>(list, AdapterReloadType.Clear);
    }

    GameObject txt_ad;
}
