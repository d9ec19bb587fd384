using UnityEngine;

/// <summary>Furniture: edit mode, the furniture panel, placing and saving furniture (issue "Furniture").</summary>
public static class FurniturePart
{
    public static void Build(GameObject floor2, GameObject floor3)
    {
    }
}
