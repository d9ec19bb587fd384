/// <summary>The game's three Unity scenes, built as their scene files hold them.</summary>
public static class Scenes
{
    public static void Register(HostOptions options)
    {
    }
}
