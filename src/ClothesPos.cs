/*
 * Plain data for clothing offsets: a set of positions per limb, and a sprite name with its local
 * position for one piece.
 */
using UnityEngine;

public class ClothesPos {
    public Vector2 body;
    public Vector2 lArm;
    public Vector2 rArm;
    public Vector2 lLeg;
    public Vector2 rLeg;
}

public class ClothesPiese {
    public string sprName;
    public Vector2 clothesPos;
}
