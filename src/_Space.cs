/*
 * Chooses between two-dimensional and three-dimensional space, with _2D as the default value.
 */
using UnityEngine;

public enum _Space
{
    _2D,
    _3D
}
