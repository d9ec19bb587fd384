/*
 * Static table from a game key to its store addresses, one per platform, built the first time
 * MyAdress is read and reused after that. MapItem looks entries up by its itemName, so each item
 * name must match a key exactly; an unknown name makes the indexer throw KeyNotFoundException.
 * MySystem holds the three address strings for one game.
 */
using System.Collections.Generic;
/// <summary>
/// 各个游戏的商店地址
/// </summary>
public class MyGameAdress {
    /// <summary>
    /// Shared by every caller and empty until MyAdress is first read.
    /// </summary>
    private static Dictionary<string, MySystem> myAdress = new Dictionary<string, MySystem>();
    public static Dictionary<string, MySystem> MyAdress
    {
        get
        {
            // Fills only when empty, so on the first read the Add calls run once and can't meet
            // duplicate keys. If callers emptied the shared table, the full set would be added
            // again on the next read.
            if (myAdress.Count <= 0)
            {
                // The keys are exact strings; a new game needs another Add here and a MapItem
                // whose itemName is the same string.
                myAdress.Add("家庭", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_01?mt=8", android = "market://details?id=com.example.apps.home", huawei = "com.example.apps.home.huawei" });
                myAdress.Add("学校", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_02?mt=8", android = "market://details?id=com.example.apps.school", huawei = "com.example.apps.school.huawei" });
                myAdress.Add("商场", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_03?mt=8", android = "market://details?id=com.example.apps.mall", huawei = "com.example.apps.mall.huawei" });
                myAdress.Add("游乐场", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_04?mt=8", android = "market://details?id=com.example.apps.amusement", huawei = "com.example.apps.amusement.huawei" });
                myAdress.Add("海洋", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_05?mt=8", android = "market://details?id=com.example.apps.ocean", huawei = "com.example.apps.ocean.huawei" });
                myAdress.Add("医院", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_06?mt=8", android = "market://details?id=com.example.apps.cityhospital", huawei = "com.example.apps.hospital.huawei" });
                myAdress.Add("度假", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_07?mt=8", android = "market://details?id=com.example.apps.travel", huawei = "com.example.apps.travel.huawei" });
                myAdress.Add("幼儿园", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_08?mt=8", android = "market://details?id=com.example.apps.preschool", huawei = "com.example.apps.space.huawei" });
                myAdress.Add("宇宙", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_09?mt=8", android = "market://details?id=com.example.apps.space", huawei = "com.example.apps.museum.huawei" });
                myAdress.Add("博物馆", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_10?mt=8", android = "market://details?id=com.example.apps.museum", huawei = "com.example.apps.dinosaur.huawei" });
                myAdress.Add("恐龙岛", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_11?mt=8", android = "market://details?id=com.example.apps.dinosaur", huawei = "com.example.apps.farm.huawei" });
                myAdress.Add("农场", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_12?mt=8", android = "market://details?id=com.example.apps.farm", huawei = "com.example.apps.preschool.huawei" });
                myAdress.Add("儿童乐园", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_13?mt=8", android = "market://details?id=com.example.apps.playground", huawei = "com.example.apps.playground.huawei" });
                myAdress.Add("城堡", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_14?mt=8", android = "market://details?id=com.example.apps.castle", huawei = "com.example.apps.castle.huawei" });
                myAdress.Add("公寓", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_15?mt=8", android = "market://details?id=com.example.apps.apartment", huawei = "com.example.apps.apartment.huawei" });
                myAdress.Add("婚礼", new MySystem() { ios = "itms-apps://itunes.apple.com/us/app/idYOUR_APP_ID_16?mt=8", android = "market://details?id=com.example.apps.wedding", huawei = "com.example.apps.wedding.huawei" });
            }
            // Returns the live dictionary, not a copy, so a change by one caller is seen by all.
            return myAdress;
        }
    }
}
/// <summary>
/// Plain holder for one game's addresses, one public field per store platform; a field left out of
/// an initializer stays null.
/// </summary>
public class MySystem {
    public string ios;
    public string android;
    public string huawei;
}
