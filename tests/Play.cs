using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>A game started through host/ in this process, played by typed commands, with what it printed.</summary>
public sealed class Play
{
    public readonly List<string> Log = new List<string>();
    public readonly GameHost Host;
    public readonly string DataFolder;

    /// <summary>server: a more-games server on this machine that the game's web requests go to (none: they fail as offline); phone: its screen.</summary>
    public Play(string language = "en", string dataFolder = null, string server = null, Action<HostOptions> phone = null)
    {
        DataFolder = dataFolder ?? NewFolder();
        var options = new HostOptions
        {
            DataFolder = DataFolder,
            Language = language == "zh" ? SystemLanguage.ChineseSimplified : SystemLanguage.English,
            MoreGamesServer = server,
        };
        phone?.Invoke(options);
        Host = new GameHost(options, Log.Add);
        Host.Start();
    }

    public Play Do(params string[] commands)
    {
        foreach (var c in commands) Host.Execute(c);
        return this;
    }

    /// <summary>Agree, watch the splash and the logo, tap the start button, wait for the map.</summary>
    public Play ToMap() => Do("tap Agree", "wait 8", "tap StartBtn", "wait 10");

    /// <summary>A player past the tutorial (and the rating prompt): the first run's data, as the game writes it, then set, then the game started.</summary>
    public static Play Returning(Action<MyDataInfo> set = null, string server = null, string language = "en", Action<HostOptions> phone = null)
    {
        string folder = NewFolder();
        StandIn.Engine.Reset();
        StandIn.Device.DataFolder = folder;
        var data = MonoSingleton<SaveReadInfo>.Instance.DataInfo;
        data.beginnerLead = false;
        data.GetInRoom = 3;
        set?.Invoke(data);
        MonoSingleton<SaveReadInfo>.Instance.CreateJson();
        return new Play(language, folder, server, phone).ToMap();
    }

    static string NewFolder() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public bool Printed(string text) => Log.Any(l => l.Contains(text));

    /// <summary>The saved game data, as the game reads it back.</summary>
    public MyDataInfo Saved => JsonConvert.DeserializeObject<MyDataInfo>(PlayerPrefs.GetString("data"));
}
