/*
 * A vessel whose HowDoInVessel does nothing after an item goes in.
 */
using UnityEngine;

public class NeverIn : Vessel
{
    public bool isXFirst;
    public override void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
    }
}
