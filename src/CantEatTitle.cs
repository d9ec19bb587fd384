/*
 * A list of FoodEnum values, filled in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class CantEatTitle : MonoBehaviour
{
    public List<FoodEnum> CantEat = new List<FoodEnum>();





}
