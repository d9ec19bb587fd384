/*
 * Tests buying, the ad gates, the rating dialogs, the more-games lists, the chance lock and the
 * new-version hint by scripted play from the consent screen or from the map. A data folder saved
 * by a first Play can be passed to a later Play, which is how ReturningPlayer and the version test
 * start from existing data. MoreGamesServer serves the more-games JSON and icons over loopback
 * HTTP on a background thread. It records each requested path for the assertions and is closed by
 * the using block that owns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// GameHost.Find returns null for objects that are not shown, so this reports visibility.
    /// TextOf throws on an object that is not shown.
    /// </summary>
    static bool Shown(string path) => GameHost.Find(path) != null;
    static string TextOf(string path) => GameHost.Find(path).GetComponent<Text>().text;
    /// <summary>An object of the scene, shown or not yet (the title is hidden until the logo has played).</summary>
    static GameObject Built(string path) => Engine.AllLiveObjects().First(g => ("/" + Engine.PathOf(g)).EndsWith("/" + path));

    /// <summary>A player past the first run and the tutorial, so the ad gates are not skipped.</summary>
    static string ReturningPlayer()
    {
        // A first Play creates the data folder. The two flags are then cleared and written with
        // CreateJson before the folder is handed to the next Play.
        var first = new Play();
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.firstInGame = false;
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead = false;
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();
        return first.DataFolder;
    }

    [Fact]
    public void UnpaidPurchase_ShowsTheStorePrice_FailsAndUnlocksNothing()
    {
        var play = new Play().ToMap().Do("tap MyUI/Buy_Btn", "wait 0.5");
        // The price shown in the panel must be the store's own price text.
        Assert.Equal(HuaweiStoreNative.Price, TextOf("Buy_Panel/Price_Txt"));

        // Without a paid flag set by the test, the store reports a cancelled purchase, and nothing
        // is saved or hidden.
        play.Do("tap Buy_Panel/Buy_Btn", "wait 1");

        Assert.True(play.Printed("[iap] purchase failed: YOUR_FULLVERSION_PRODUCT_ID UserCancelled"));
        Assert.False(Buy.Instance.Payed);
        Assert.False(MonoSingleton<AdPay>.Instance.payed);
        Assert.False(play.Saved.isPayed);
        Assert.True(Shown("Buy_Panel") && Shown("MyUI/Buy_Btn"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PaidPurchase_SetByTheTest_SavesIt_ClosesThePanel_AndStopsTheInterstitials()
    {
        var play = new Play().ToMap().Do("tap MyUI/Buy_Btn", "wait 0.5");
        // The paid flag is set before the buy tap, so this purchase succeeds.
        HuaweiStoreNative.SetPaidForTest(true);

        play.Do("tap Buy_Panel/Buy_Btn", "wait 1");

        Assert.True(play.Printed("[iap] purchase succeeded: YOUR_FULLVERSION_PRODUCT_ID"));
        Assert.True(Buy.Instance.Payed);
        Assert.True(play.Saved.isPayed);
        Assert.True(MonoSingleton<AdPay>.Instance.payed);
        // A successful purchase removes both the panel and the map's buy button and unlocks the
        // fifth floor tile.
        Assert.False(Shown("Buy_Panel") || Shown("MyUI/Buy_Btn"));
        Assert.Equal(FloorLockType.unlock, GameHost.Find("Tile_Floor5").GetComponent<ClinicOut_FloorItem>().lockType);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InterstitialGates_WithNoAdReady_GoOnAtOnce()
    {
        // "wait 8" lets the logo play before the start button is tapped, which then loads the
        // Loading scene.
        var play = new Play(dataFolder: ReturningPlayer()).Do("tap Agree", "wait 8", "tap StartBtn");
        Assert.True(play.Printed("[scene] loaded Loading"));

        // The two waits carry play through loading onto the map. The home key is pressed there,
        // and the log line checked below must appear.
        play.Do("wait 10", "wait 11", "key home");

        Assert.True(play.Printed("[log] 11111111111"));
        Assert.Equal(SceneNameType.OutClinic, play.Host.Room);

        // The returning player's flags mean the gate is not skipped: its log line is printed and
        // the room changes, although no interstitial is shown.
        play.Do("tap Tile_Floor2", "wait 4");
        Assert.True(play.Printed("[error] 进入插屏跳转"));
        Assert.Equal(SceneNameType.Floor2, play.Host.Room);
        Assert.False(play.Printed("[ads] showInterstitial"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void InterstitialGate_WhileTheConsentDialogWaits_FindsNoAdAndThrowsNothing()
    {
        // Agree is never tapped. The gate still runs after 12 seconds and must find no ad without
        // throwing.
        var play = new Play(dataFolder: ReturningPlayer()).Do("wait 12");

        Assert.True(play.Printed("[log] 11111111111"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RatingDialog_RateOpensTheAndroidStoreLink_LaterOpensNothing()
    {
        var play = new Play().Do("tap Agree", "wait 8", "tap HaoPingBtn");
        Assert.Equal("Rate this game", TextOf("AlertDialog/Title"));

        // The tap on "Remind Me Later" opens nothing. The three rate actions that follow each add
        // one link, in the order asserted below.
        play.Do("tap Remind Me Later", "tap HaoPingBtn", "tap Rate it Now", "tap HighPraiseBtn", "tap RateUs");

        Assert.Equal(new[]
        {
            "market://details?id=com.game.clinic (com.huawei.appmarket)",
            "market://details?id=com.game.clinic (com.huawei.appmarket)",
            "market://details?id=com.game.clinic&showAllReviews=true",
        }, Device.OpenedUrls);
        Assert.False(Shown("AlertDialog") || Shown("RateUs/lang/zh"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RatingPrompt_ComesOnTheFirstOtherRoom_OnceTheMapWasEnteredTwice()
    {
        // The saved room count is preset to 1. The first entry into another room after the map
        // then brings up the rating prompt.
        var play = Play.Returning(d => d.GetInRoom = 1).Do("tap Tile_Floor2", "wait 4");

        Assert.Equal("Rate this game", TextOf("AlertDialog/Title"));
        // After "Remind Me Later", a second visit to Floor2 must not prompt again.
        play.Do("tap Remind Me Later", "tap Back_Btn", "wait 4", "tap Tile_Floor2", "wait 4");
        Assert.False(Shown("AlertDialog"));
        Assert.Equal(4, play.Saved.GetInRoom);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MoreGames_ListsFilledFromALocalServer_ATapOpensTheAppsLink_AndNoneWithoutOne()
    {
        using (var server = new MoreGamesServer(3))
        {
            // The apps are numbered from 1 by Enumerable.Range, so App_1 in the "r" list, at index
            // 1, opens app2, and App2 in the phone list opens app3.
            var play = new Play(server: server.Url).Do("tap Agree", "wait 8", "tap r/App_1/target", "tap phone/App2");

            Assert.Contains("/appinfo/getUnityInfo/", server.Requested);
            // One child of the list is not an app item, so three apps give four children.
            Assert.Equal(3, GameHost.Find("MoreApp/r").transform.childCount - 1);
            Assert.NotNull(GameHost.Find("phone/App0").GetComponent<Image>().sprite);
            Assert.Equal(new[] { "market://details?id=com.example.app2", "market://details?id=com.example.app3" }, Device.OpenedUrls);
            Assert.Empty(Engine.Exceptions);
        }

        // Without a server, neither list gets items or icons.
        new Play().Do("tap Agree", "wait 8");
        Assert.Null(GameHost.Find("r/App_0"));
        Assert.Null(GameHost.Find("phone/App0").GetComponent<Image>().sprite);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MoreGames_AnAppBoundAgainToAPooledItem_ShowsItsIcon_AndATapOpensOnlyItsLink()
    {
        using (var server = new MoreGamesServer(3))
        {
            var play = new Play(server: server.Url);
            // The adapter's fill callback is wrapped so that each bound (view, app) pair is
            // recorded while the original fill still runs.
            var list = Built("MoreApp/r").GetComponent<BaseAdapt.BaseAdapter>();
            var fill = list.callback;
            var bound = new List<(GameObject view, object app)>();
            list.callback = (view, app, pos) => { bound.Add((view, app)); fill(view, app, pos); };
            play.Do("tap Agree", "wait 8");

            // Scrolled: the list hands the first item's object to the second app, loaded before.
            fill(bound[0].view, bound[1].app, 1);
            play.Do("wait 0.5");
            Assert.True(Shown("r/App_0/target"));
            play.Do("tap r/App_0/target");

            Assert.Equal(new[] { "market://details?id=com.example.app2" }, Device.OpenedUrls);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void MoreGames_TheBadgeImageFailing_IsAskedOnce_AndTheIconsStillLoad()
    {
        // Any path containing "missing" is answered with 404, so the badge image fails to load.
        using (var server = new MoreGamesServer(3, more: "missing.png"))
        {
            var play = new Play(server: server.Url);
            // The flag is set before agreeing, so the lists ask for the badge when they are
            // filled.
            Built("MoreApp").GetComponent<MoreApp>().IfShowMoreAppIcon = true;
            play.Do("tap Agree", "wait 8");

            Assert.Equal(2, server.Requested.Count(p => p == "/missing.png")); // once by each of the two lists
            Assert.True(Shown("r/App_2/target"));
            // When the badge fails, the item shows no badge child, while the icon target is still
            // shown.
            Assert.False(Shown("r/App_2/target/moreapp"));
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void AdCallbacks_FromThePluginsThread_RunOnTheMainThread()
    {
        // Ad callbacks are registered only after agreeing, and "wait 1" lets the ads object start
        // first.
        var play = new Play().Do("tap Agree", "wait 1");
        var ads = GarteviaAds.Instance;
        int main = Environment.CurrentManagedThreadId;
        var ran = new List<string>();
        ads.onInterstitialShowCallback += () => ran.Add("shown " + (Environment.CurrentManagedThreadId == main));
        ads.onRewardCallback += () => ran.Add("rewarded " + (Environment.CurrentManagedThreadId == main));
        ads.onErrorCallback += e => ran.Add(e + " " + (Environment.CurrentManagedThreadId == main));
        ads.adLoadedCallback += t => ran.Add(t + " " + (Environment.CurrentManagedThreadId == main));

        // The plugin's messages are raised by name from another thread, in the order shown.
        var plugin = new System.Threading.Thread(() =>
        {
            ads.Invoke("OnInterstitialShow", new object[0]);
            ads.Invoke("OnRewarded", new object[0]);
            ads.Invoke("OnError", new object[] { "no fill" });
            ads.Invoke("OnAdLoaded", new object[] { "video" });
        });
        plugin.Start();
        // Join makes sure all four calls have been queued before the main loop runs. "wait 0.1"
        // then runs them, and each entry must report True for the main thread, in the same order.
        plugin.Join();
        play.Do("wait 0.1");

        Assert.Equal(new[] { "shown True", "rewarded True", "no fill True", "video True" }, ran);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UnlockPanel_OnTheNextRoom_ShowsTheChancesLeft_ItsBuyComesBackToIt()
    {
        var play = new Play().ToMap();
        // What BackScene.MinusChance leaves (its own condition is never met in play), and the lock
        // panel as Game_Buy's close shows it, whose back button changes the room.
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance = 1;
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime = DateTime.Now.AddHours(1);
        MonoSingleton<MyGlobal>.Instance.needShowLeftChance = true;
        // With one chance left and the next one an hour away, the lock panel is shown directly.
        Game.Instance.lock_Panel.SetActive(true);

        play.Do("tap Lock_Panel/back_Btn", "wait 4");

        // The unlock panel in the next room shows 1 remaining, and the first chance slot shows the
        // used sprite.
        Assert.Equal("1", TextOf("Unlock_Panel/hint_e/Num"));
        Assert.Equal("zhang_used", GameHost.Find("Unlock_Panel/Chance1").GetComponent<Image>().sprite.name);
        // Closing the buy panel that was opened from the unlock panel returns to the unlock panel,
        // and next_Btn then closes it.
        play.Do("tap Unlock_Panel/buy_Btn", "wait 0.5", "tap Buy_Panel/Close_Btn", "wait 0.5");
        Assert.True(Shown("Unlock_Panel") && !Shown("Buy_Panel"));
        play.Do("tap next_Btn", "wait 0.5");
        Assert.False(Shown("Unlock_Panel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LockPanel_CountsDownToTheNextChance_ThenRefillsAndCloses()
    {
        var play = new Play().ToMap();
        // No chances are left and the next one is due 3.5 seconds ahead.
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance = 0;
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime = DateTime.Now.AddSeconds(3.5);
        Game.Instance.lock_Panel.SetActive(true);

        play.Do("wait 0.1");
        // The countdown starts under ten seconds, so its text begins with "00:00:0".
        Assert.StartsWith("00:00:0", TextOf("Lock_Panel/Time_Txt"));
        // Five seconds is past the due time. The panel must close and the chances must refill to
        // MyConst.playChance.
        play.Do("wait 5");

        Assert.False(Shown("Lock_Panel"));
        Assert.Equal(MyConst.playChance, MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LockPanel_ReopenedFromTheBuyPanelAfterTheChanceTime_RefillsAndClosesOnce()
    {
        var play = new Play().ToMap();
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance = 0;
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime = DateTime.Now.AddHours(1);
        Game.Instance.lock_Panel.SetActive(true);
        // lock_Btn opens the buy panel over the lock panel.
        play.Do("tap Lock_Panel/lock_Btn", "wait 0.5");

        // The due time is moved into the past while the buy panel is open, so closing it must
        // refill the chances and close the lock panel.
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.nextChanceTime = DateTime.Now.AddSeconds(-1);
        play.Do("tap Buy_Panel/Close_Btn", "wait 1.5");

        Assert.False(Shown("Lock_Panel"));
        Assert.Equal(MyConst.playChance, MonoSingleton<SaveReadInfo>.Instance.DataInfo.leftChance);
        // Unity prints "couldn't be started" when a coroutine is started on an inactive object.
        // Its absence shows that nothing was started after the panel closed.
        Assert.False(play.Printed("couldn't be started"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NewVersionHint_WhenTheStoreHasANewerOne_IsShown_AndUpdateOpensNoiOSLinkOnAndroid()
    {
        var first = new Play();
        // An iOS store version of "2.0" is saved, and the second start reads it back.
        MonoSingleton<SaveReadInfo>.Instance.DataInfo.storeVersion_ios = "2.0";
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();

        var play = new Play(dataFolder: first.DataFolder).Do("tap Agree", "wait 8");
        Assert.Equal("New Version Available", TextOf("AlertDialog/Title"));
        // On Android, Update closes the dialog without opening any link.
        play.Do("tap Update");

        Assert.False(Shown("AlertDialog"));
        Assert.Empty(Device.OpenedUrls);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>A more-games server on this machine: the app list as JSON, of the shape MoreApp and MyMoreApp5 read, and PNG icons.</summary>
    sealed class MoreGamesServer : IDisposable
    {
        /// <summary>
        /// Set by the constructor to a loopback address on a free port, ending in "/".
        /// </summary>
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public readonly List<string> Requested = new List<string>();

        /// <summary>more: the badge image's name; one named "missing..." is answered 404.</summary>
        public MoreGamesServer(int apps, string more = "more.png")
        {
            // Binding to port 0 makes the system pick a free port, which is read back and then
            // released for the HTTP listener to use.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // A single 200 by 200 PNG is served for every path that ends in ".png".
            var icon = new Texture2D(200, 200).EncodeToPNG();
            // baseUrl points back at this server, so the icon and badge names in the JSON are
            // fetched from here.
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new
            {
                baseUrl = Url,
                more,
                apps = Enumerable.Range(1, apps).Select(i => new { icon = "icon" + i + ".png", link = "market://details?id=com.example.app" + i }),
            }));
            // Handles one request at a time on a background thread until the listener stops.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var c = listener.GetContext();
                        string path = c.Request.Url.AbsolutePath;
                        // The test reads Requested from its own thread, so additions are locked.
                        lock (Requested) Requested.Add(path);
                        if (path.Contains("missing")) c.Response.StatusCode = 404;
                        else c.Response.OutputStream.Write(path.EndsWith(".png") ? icon : json);
                        // Closing the response sends it. When the listener is closed, GetContext
                        // throws, the catch ends that pass and IsListening ends the loop.
                        c.Response.Close();
                    }
                    catch (Exception) { }
                }
            });
        }

        /// <summary>
        /// Closing the listener stops the background loop and frees the port.
        /// </summary>
        public void Dispose() => listener.Close();
    }
}
