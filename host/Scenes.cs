using StandIn;

/// <summary>The game's three Unity scenes, built as their scene files hold them, and the prefabs it loads by path.</summary>
public static class Scenes
{
    public static void Register(HostOptions options)
    {
        Engine.RegisterScene("Start", StartScene.Build);
        Engine.RegisterScene("Loading", LoadingScreen.Build);
        Engine.RegisterScene("Main", MainScene.Build);
        Prefabs.Register();
    }
}
