using UnityEngine;

/// <summary>The makers' editor and debug helpers (issue "Editor and debug helpers").</summary>
public static class EditorPart
{
    public static void Build(GameObject floor2, GameObject floor3)
    {
    }
}
