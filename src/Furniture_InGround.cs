/*
 * Places in-ground furniture. A piece whose ground-space bottom is above the canOnGround marker
 * floats. Otherwise a downward ray finds the first hit carrying a furnitureVessel-titled Vessel
 * and hands the piece to it. If no such hit is found, the piece floats.
 */
using UnityEngine;


public class Furniture_InGround : Furniture
{
    public override void HitVessel(Vector2 rayOrigin)
    {
        if (MyUtil.GetDownPoint(groundSpace_Coll2D.bounds).y>MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.canOnGround_Tf.position.y)
        {
            MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
            return;
        }
        // The ray origin is first adjusted through Fit_InScreen before casting.
        rayOrigin = MonoSingleton<MyGlobal>.Instance.Fit_InScreen(Coll, rayOrigin);
        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);
        for (int i = 0; i < hits.Length; i++)
        {
            Vessel vessel = hits[i].collider.GetComponent<Vessel>();
            // Only vessels titled furnitureVessel accept this piece. Other colliders on the ray
            // are skipped.
            if (vessel != null && vessel.Mytitle == _MyTitleEnum.furnitureVessel)
            {
                MonoSingleton<FurnitureHitSth>.Instance.HitInGround(this, vessel);
                return;
            }
        }
        MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
    }
}
