using System;
using System.IO;
using UnityEngine;

/// <summary>The command line: the folder for saved data, the phone's language and its screen.</summary>
public class HostOptions
{
    public string DataFolder = Path.Combine(Path.GetTempPath(), "clinic-game-data");
    public SystemLanguage Language = SystemLanguage.English;
    /// <summary>The more-games server the game's code asks (a server on this machine; none by default).</summary>
    public string MoreGamesServer;
    /// <summary>The phone's screen in pixels (held landscape), and the width of its notch (0: none).</summary>
    public int ScreenWidth = 1920, ScreenHeight = 1080, Notch;

    public static HostOptions Parse(string[] args)
    {
        var o = new HostOptions();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data": o.DataFolder = args[++i]; break;
                case "--lang": o.Language = args[++i].StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English; break;
                case "--server": o.MoreGamesServer = args[++i]; break;
                case "--screen":
                    var wh = args[++i].Split('x');
                    (o.ScreenWidth, o.ScreenHeight) = (int.Parse(wh[0]), int.Parse(wh[1]));
                    break;
                case "--notch": o.Notch = int.Parse(args[++i]); break;
                default: throw new ArgumentException("unknown option " + args[i] + " (use --data DIR, --lang zh|en, --server URL, --screen WxH, --notch PX)");
            }
        }
        return o;
    }
}
