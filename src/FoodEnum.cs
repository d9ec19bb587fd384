/*
 * Twenty-seven food members numbered 0 to 26 in order, so appleMilk is 26; inserting one mid-list
 * renumbers every later member.
 */
using UnityEngine;

public enum FoodEnum
{
    /// <summary>
    /// other is 0, so default(FoodEnum) gives it.
    /// </summary>
    other,
    water,
    tomato,
    egg,
    apple,
    grape,
    beef,
    cheese,
    fish,
    banana,
    shrimp,
    milk,
    orange,
    butter,
    chocolate,
    chocolateJuan,
    steak,
    fishPai,
    cookie,
    cake,
    pudding,
    tomatoCheese,
    friedShrimp,
    tomatoBeef,
    grapeMilk,
    bananaMilk,
    appleMilk,
}
