/*
 * Six placement members: none is 0 and the default, and toy is last at 5.
 */
using UnityEngine;

public enum FurnitureSiteType
{
    none,
    InGround,
    OnGround,
    FrontWall,
    Ceiling,
    toy
}
