using UnityEngine;

/// <summary>The shop, ads, play chances, rating and more games: the panels under Game (issue "Shop").</summary>
public static class ShopPart
{
    public static void Build(Transform game)
    {
    }
}
