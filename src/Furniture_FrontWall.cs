/*
 * Places front-wall furniture. It finds the first front-wall collider that contains the center of
 * the furniture's ground-space bounds. The piece attaches to that wall only if the wall is at
 * least as wide and as tall as the bounds. Otherwise, or if no wall contains it, the piece goes to
 * the floating list.
 */
using System.Collections.Generic;
using UnityEngine;


public class Furniture_FrontWall : Furniture
{
    public override void HitVessel(Vector2 rayOrigin)
    {
        for (int i = 0; i < MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.frontWall_Coll2Ds.Count; i++)
        {
            Collider2D hitCol = MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.frontWall_Coll2Ds[i];
            // Only the first wall containing the center is considered, because every branch inside
            // returns.
            if (MyUtil.Contains_IgnoreZ(hitCol.bounds, groundSpace_Coll2D.bounds.center))
            {
                List<Transform> wallPointTf = new List<Transform>();
                for (int j = 0; j < hitCol.transform.childCount; j++)
                {
                    wallPointTf.Add(hitCol.transform.GetChild(j));
                }
                // The wall's children act as corner points: children 0 and 1 give the width along
                // x, and children 1 and 2 give the height along y. At least three children are
                // needed.
                if (Mathf.Abs(wallPointTf[0].position.x - wallPointTf[1].position.x) < groundSpace_Coll2D.bounds.size.x)
                {
                    MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
                }
                else if (Mathf.Abs(wallPointTf[1].position.y - wallPointTf[2].position.y) < groundSpace_Coll2D.bounds.size.y)
                {
                    MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
                }
                else
                {
                    MonoSingleton<FurnitureHitSth>.Instance.HitFrontWall(this, hitCol.GetComponent<Vessel>());
                }
                return;
            }
        }
        MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
    }
}
