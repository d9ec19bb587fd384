/*
 * The static properties pass through to DontDestory's collider tables, keyed by title and by food
 * type, and Awake does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollOfMyTitle : MonoSingleton<CollOfMyTitle>
{
    public static Dictionary<_MyTitleEnum, List<Collider>> AllTitleColl => DontDestory.AllTitleColl;
    public static Dictionary<FoodEnum, List<Collider>> AllFoodTitleColl => DontDestory.AllFoodTitleColl;

    private void Awake()
    {
        
    }
}
