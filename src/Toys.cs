/*
 * A draggable item that records its start parent, position, scale and sort order, and lifts out to
 * the scene root while dragged. On release it goes to a hand it was over, else onto a head, else
 * to HitVessel.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(DragMoveCam))]
public class Toys : Goods
{
    public float DragRotateZ;

    private Transform hand_Tf;

    protected override void Start()
    {
        base.Start();

        startPos = transform.localPosition;
        startParent = transform.parent;
        startScale = transform.localScale;
        startSortingOrder = ThisSortingOrder;
    }


    internal override void MouseDown()
    {
        canMove = true;
        // Detached to the scene root for the drag; RebuildThis restores startParent.
        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        transform.DORotate(Vector3.forward * DragRotateZ, 0.2f);
        ThisSortingOrder = MyConst.DragAddSorting;
        transform.DOScale(MyConst.dragScale, 0.1f);
        transform.position = new Vector3(transform.position.x, transform.position.y, MonoSingleton<MyGlobal>.Instance.ondragZPos);
        dragMoveCam.canMove = true;

        KillTweens();
    }
    public override void OnTouchDrag()
    {
        if (canHitCharacter)
        {
            // hand_Tf is overwritten on each drag frame, so MouseUp acts on the hand that was
            // under the item at the last drag.
            hitSth._HitHand_OnDrag(this_Coll, out hand_Tf);
        }
        if (hand_Tf == null && canInTrash)
        {
            hitSth._HitVessel_OnDrag(this_Coll, _MyTitleEnum.trash);
        }

    }
    internal override void MouseUp()
    {
        canMove = false;
        // Scales back to 1, not to startScale.
        transform.DOScale(1, 0.1f);
        ThisSortingOrder = 0;

        if (hand_Tf != null)
        {
            hitSth._HitHand(hand_Tf, gameObject);
        }
        else if (!hitSth._HitTou(this_Coll, out moveY_Tween, out moveX_Tween))
        {
            HitVessel();

        }

        dragMoveCam.canMove = false;
    }

    public override void RebuildAndInVessel()
    {
        RebuildThis();

        base.RebuildAndInVessel();
    }
    public void RebuildThis()
    {
        transform.parent = startParent;
        transform.localPosition = startPos;
        transform.localScale = startScale;
        ThisSortingOrder = startSortingOrder;
    }


    public override void Reset()
    {
        base.Reset();
        hitTitles = new System.Collections.Generic.List<_MyTitleEnum>() { _MyTitleEnum.ground, _MyTitleEnum.groundVessel, _MyTitleEnum.rock, _MyTitleEnum.chair, _MyTitleEnum.shelf };
        canHitCharacter = true;
        canRebuild = true;
        canInTrash = true;
    }
}
