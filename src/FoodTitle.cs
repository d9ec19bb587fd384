/*
 * Keeps the static DontDestory.AllFoodTitleColl registry, keyed by food type, in step with which
 * food colliders are enabled. OnEnable creates the list for the type if needed and adds each
 * collider on this object once. OnDisable takes them out again, so disabled objects drop out of
 * lookups by food type.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodTitle : MonoBehaviour {
    public FoodEnum foodType;
    public bool canComplate = true;

    private void Awake() {
        
    }
    private void OnEnable() {
        if (!DontDestory.AllFoodTitleColl.ContainsKey(foodType)) {
            DontDestory.AllFoodTitleColl.Add(foodType, new List<Collider>());
        }
        foreach (var item in GetComponents<Collider>()) {
            if (!DontDestory.AllFoodTitleColl[foodType].Contains(item)) {
                DontDestory.AllFoodTitleColl[foodType].Add(item);
            }
        }
    }
    private void OnDisable() {
        foreach (var item in GetComponents<Collider>()) {
            // The list for this type was created by the earlier OnEnable, so it is indexed
            // directly.
            if (DontDestory.AllFoodTitleColl[foodType].Contains(item)) {
                DontDestory.AllFoodTitleColl[foodType].Remove(item);
            }
        }
    }
}
