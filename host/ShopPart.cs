using BaseAdapt;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The shop, ads, play chances, rating and more games: the panels under Game, and the title's more-games lists and rating buttons (issue "Shop").</summary>
public static class ShopPart
{
    /// <summary>Fills the Game canvas's Buy_Panel, Unlock_Panel and Lock_Panel (built by MainScene).</summary>
    public static void Build(Transform game)
    {
        // Game_Buy reaches BuyContrl in its parents; BuyContrl shows the store's price.
        var buy = game.Find("Buy_Panel");
        buy.gameObject.AddComponent<BuyContrl>().priceTexts.Add(B.Text("Price_Txt", buy, 200, -130));

        var unlock = game.Find("Unlock_Panel");
        var chances = unlock.gameObject.AddComponent<Game_Unlock>();
        chances.myChanceIcon = new[] { B.UI("Chance0", unlock, -100, 80, 150, 150).GetComponent<Image>(), B.UI("Chance1", unlock, 100, 80, 150, 150).GetComponent<Image>() };
        chances.usedChanceIcon = new[] { B.Blank("ju_used", 1.5f, 1.5f), B.Blank("zhang_used", 1.5f, 1.5f) };
        chances.unUsedChanceIcon = new[] { B.Blank("ju", 1.5f, 1.5f), B.Blank("zhang", 1.5f, 1.5f) };
        chances.close_Btn = B.Button("Close_Btn", unlock, 540, 340);
        B.Button("buy_Btn", unlock, -200, -250);
        B.Button("next_Btn", unlock, 200, -250);
        B.Text("Num", B.UI("hint_z", unlock, 0, 250, 800, 100, false).transform, 0, 0);
        B.Text("Num", B.UI("hint_e", unlock, 0, 250, 800, 100, false).transform, 0, 0);

        var lockPanel = game.Find("Lock_Panel");
        var countDown = lockPanel.gameObject.AddComponent<CountDown>();
        countDown.onSetTextValue = new UnityEvent();
        countDown.onCountDownFinished = new UnityEvent();
        var locked = lockPanel.gameObject.AddComponent<Game_Lock>();
        locked.time_Text = B.Text("Time_Txt", lockPanel, 0, 100);
        locked.back_Btn = B.Button("back_Btn", lockPanel, -200, -250);
        locked.lock_Btn = B.Button("lock_Btn", lockPanel, 200, -250);
    }

    /// <summary>The Start scene's title: rating and all-games buttons, the new-version hint and the two more-games lists.</summary>
    public static void BuildTitle(Transform title)
    {
        var haoPing = B.Go("HaoPingBtn", title, -6, -3.5f);
        haoPing.Sprite("haoping", 1.5f, 1.5f).gameObject.Box(1.5f, 1.5f);
        haoPing.AddComponent<HaoPingBtn>();
        var all = B.Go("MoreApp_All", title, 6, -3.5f);
        all.Sprite("more_all", 1.5f, 1.5f).gameObject.Box(1.5f, 1.5f);
        all.AddComponent<MoreApp_All>();

        var ui = B.Canvas("MoreGames", title, 5).transform;
        ui.gameObject.AddComponent<GetNewVersion>();
        var rate = B.Button("RateUs", ui, -840, 440);
        var lang = B.UI("lang", rate.transform, 0, 0, 160, 120, false).transform;
        B.Text("en", lang, 0, 0, "Rate us");
        B.Text("zh", lang, 0, 0, "好评");
        rate.gameObject.AddComponent<RateUs>();
        B.Button("HighPraiseBtn", ui, -660, 440).gameObject.AddComponent<HighPraiseBtn>();
        B.Button("MoreApp_Btn", ui, -480, 440).gameObject.AddComponent<MoreApp_Btn>().itemName = "医院";

        // MoreApp: the lists "l" and "r" (the server's apps, one icon each) and the Christmas-style list.
        var moreApp = B.UI("MoreApp", ui, 850, 0, 215, 1080, false).transform;
        AppList(B.UI("l", moreApp, 0, 0, 215, 860, false));
        AppList(B.UI("r", moreApp, 0, 0, 215, 860, false));
        var christmas = B.UI("ChristmasSV", moreApp, 0, 0, 207, 1061, false, active: false);
        christmas.AddComponent<ScrollRect>();
        AppList(B.UI("Content", B.UI("Viewport", christmas.transform, 0, 0, 207, 1061, false).transform, 0, 0, 207, 1061, false));
        B.Text("ad", christmas.transform, 0, -500, "AD");
        moreApp.gameObject.AddComponent<MoreApp>();

        // MyMoreApp5: a row of recommendApp slots for a phone, another for a pad (an Image, and its badge child).
        var five = B.UI("MyMoreApp5", ui, 0, -440, 1200, 150, false).AddComponent<MyMoreApp5>();
        five.phone = Slots("phone", five.transform);
        five.pad = Slots("pad", five.transform);
    }

    /// <summary>A BaseAdapter column whose item template holds "target" (icon Image and Button) and "target/moreapp" (badge).</summary>
    static void AppList(GameObject list)
    {
        list.AddComponent<VerticalLayoutGroup>();
        list.AddComponent<BaseAdapter>();
        var target = B.UI("target", B.UI("App", list.transform, 0, 0, 215, 215, false, active: false).transform, 0, 0, 215, 215);
        target.AddComponent<Button>();
        B.UI("moreapp", target.transform, 60, 60, 80, 40);
    }

    static Transform Slots(string name, Transform parent)
    {
        var row = B.UI(name, parent, 0, 0, 1200, 150, false).transform;
        for (int i = 0; i < 5; i++)
        {
            var slot = B.UI("App" + i, row, (i - 2) * 220, 0, 150, 150);
            B.UI("more", slot.transform, 50, 50, 60, 30, active: false);
            slot.AddComponent<recommendApp>();
        }
        return row;
    }
}
