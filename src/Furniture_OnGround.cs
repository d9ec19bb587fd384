/*
 * Links an on-ground furniture piece to the Vessel on its ground-space collider. That vessel is
 * disabled when the piece leaves the "Banshi" placement and re-enabled by PutOnFloor.
 */
using UnityEngine;


public class Furniture_OnGround : Furniture
{
    private Vessel ground_Vessel;

    protected override void Start()
    {
        base.Start();
        ground_Vessel = groundSpace_Coll2D.GetComponent<Vessel>();
    }

    public override void OnFurnitureOutBanshi()
    {
        base.OnFurnitureOutBanshi();

        // While disabled, this vessel is skipped by Toys_F.HitVessel, so nothing can be dropped
        // onto the piece.
        ground_Vessel.enabled = false;
    }

    public void PutOnFloor()
    {
        ground_Vessel.enabled = true;
    }

}
