using System;
using StandIn;
using UnityEngine;

/// <summary>The prefabs the game loads by Resources path, registered with the Resources stand-in.</summary>
public static class Prefabs
{
    public static void Register()
    {
        Assets.Register("Effect/Smoke_Food", ClinicPart.EffectPrefab("Smoke_Food"));
    }

    /// <summary>Builds a prefab (not live: no messages reach it) and registers it at its Resources path.</summary>
    public static GameObject Add(string path, Func<GameObject> build)
    {
        var go = Engine.BuildPrefab(build);
        Assets.Register(path, go);
        return go;
    }
}
