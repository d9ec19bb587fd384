/*
 * Acts as a ground-area vessel that passes anything dropped on it to the nearest Vessel on its
 * parent or above it. The drop height is moved to just under its own collider.
 */
using UnityEngine;

public class OnGroundFurniture_GroundVessel : Vessel
{
    private Collider2D coll2D;
    protected override void Start()
    {
        base.Start();
        coll2D = GetComponent<Collider2D>();
    }

    public override void InVessel(Transform tran, Vector3 dropPos)
    {
        HowDoInVessel(tran, dropPos);
    }

    //东西进入我的逻辑
    public override void HowDoInVessel(Transform tran, Vector3 dropPos)
    {
        // The search starts at the parent, so it skips this component. The check that follows
        // still guards against a match with itself.
        Vessel myVessel = transform.parent.GetComponentInParent<Vessel>();
        if (myVessel && myVessel != this)
        {
            // The drop point's y becomes 0.1 below this collider's bottom edge, so the item lands
            // in the enclosing vessel just under this area. With no enclosing vessel, nothing
            // happens.
            myVessel.InVessel(tran, new Vector3(dropPos.x, MyUtil.GetDownPoint(coll2D.bounds).y - 0.1f, dropPos.z));
        }
    }

    private void Reset()
    {
        // Reset runs when the component is added or reset in the editor, so new instances get the
        // groundVessel title.
        Mytitle = _MyTitleEnum.groundVessel;
    }
}
