using UnityEngine;

/// <summary>The house: characters, clothes, food and drink, things and their containers (issue "House").</summary>
public static class HousePart
{
    public static void Build(GameObject floor2, GameObject floor3)
    {
    }
}
