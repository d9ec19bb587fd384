/*
 * Three stages: nothing is pinned to 0 and is the default, then growing is 1 and grown is 2.
 */
using UnityEngine;
public enum FlowerStates
{
    nothing = 0,
    growing,
    grown
}
