/// <summary>
/// Static fields shared between scenes: a scene name and a clone flag.
/// </summary>
public class scenename
{
    public static string SceneName;
    public static bool needClone;
}
