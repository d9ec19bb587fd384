/*
 * Two members, _2D as 0 and _3D as 1; the underscore lets the names start with a digit.
 */
using UnityEngine;

public enum Dimensionality
{
    _2D,
    _3D
}
