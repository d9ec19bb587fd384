using UnityEngine;

/// <summary>Tools, toys and sound (issue "Tools, toys and sound").</summary>
public static class ToysPart
{
    public static void Build(GameObject floor2, GameObject floor3)
    {
    }
}
