using System;
using System.IO;
using UnityEngine;

/// <summary>The command line: the folder for saved data and the phone's language.</summary>
public class HostOptions
{
    public string DataFolder = Path.Combine(Path.GetTempPath(), "clinic-game-data");
    public SystemLanguage Language = SystemLanguage.English;
    /// <summary>The more-games server the game's code asks (a server on this machine; none by default).</summary>
    public string MoreGamesServer;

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
                default: throw new ArgumentException("unknown option " + args[i] + " (use --data DIR, --lang zh|en, --server URL)");
            }
        }
        return o;
    }
}
