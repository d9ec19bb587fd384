/*
 * A draggable cup that is either full or empty. Start records its local position, parent, scale
 * and sorting order so that RebuildThis can restore them. While it is dragged, a full cup over a
 * mouth empties, fires that mouth's onEatFood and spawns smoke. Dragging also tracks a hand under
 * the cup and, when there is no hand and canInTrash is set, checks for the trash. On release the
 * cup goes to that hand, or else to the character through _HitTou, or else to a vessel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;



[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(FoodTitle))]
[RequireComponent(typeof(DragMoveCam))]
public class Cup : Goods
{


    protected Transform hand_Tf;


    public bool isEmpty;
    protected override void Start()
    {
        base.Start();
        startPos = transform.localPosition;
        startParent = transform.parent;
        startScale = transform.localScale;
        startSortingOrder = ThisSortingOrder;

        // An isEmpty value set in the Inspector hides the water and coffee children at startup.
        // ChangeCupState then receives the same value, so overrides see the initial state.
        if (isEmpty) SetEmpty();

        ChangeCupState(isEmpty);
    }

    internal override void MouseDown()
    {
        canMove = true;

        KillTweens();

        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);

        transform.DORotate(Vector3.zero, .2f);
        ThisSortingOrder = MyConst.DragAddSorting;
        transform.DOScale(MyConst.dragScale, 0.1f);

        // Z is set to MyGlobal.ondragZPos, the depth used while dragging, and x and y are kept.
        transform.position = new Vector3(transform.position.x, transform.position.y, MonoSingleton<MyGlobal>.Instance.ondragZPos);

        dragMoveCam.canMove = true;
    }

    public override void OnTouchDrag()
    {


        hitSth._HitHand_OnDrag(this_Coll,out hand_Tf);

        if (!isEmpty && hitSth._HitMouth_OnDrag(this_Coll, out var mouth_Tf))
        {
            ChangeCupState(true);
            SetEmpty();
            mouth_Tf.GetComponent<MyTitle>().onEatFood.Invoke();
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.Smoke_Food.name, MonoSingleton<MyGlobal>.Instance.Smoke_Food, mouth_Tf.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        }

        if (hand_Tf==null && canInTrash)
        {
            hitSth._HitVessel_OnDrag(this_Coll, _MyTitleEnum.trash);
        }

    }
    
    internal override void MouseUp()
    {
        canMove = false;

        transform.DOScale(1, 0.1f);

        ThisSortingOrder = 0;

        // A hand found during the last drag wins. Only without one is _HitTou tried, and a vessel
        // is searched only if that also fails.
        if (hand_Tf!=null)
        {
            hitSth._HitHand(hand_Tf, gameObject, .7f);
        }else
        if (!hitSth._HitTou(this_Coll, out moveY_Tween, out moveX_Tween))
        {
            HitVessel();
        }

        dragMoveCam.canMove = false;
    }
    
    /// <summary>
    /// 用于改变杯子状态
    /// </summary>
    /// <param name="isEmpty"></param>
    public virtual void ChangeCupState(bool isEmpty)
    {
        this.isEmpty = isEmpty;
    }

    /// <summary>
    /// Puts the cup back to its recorded start transform before the base class handles the return
    /// into a vessel.
    /// </summary>
    public override void RebuildAndInVessel()
    {
        RebuildThis();

        base.RebuildAndInVessel();
    }

    protected virtual void SetEmpty()
    {
        FindHelper.FindChild(transform, "water")?.gameObject.SetActive(false);
        FindHelper.FindChild(transform, "coffee")?.gameObject.SetActive(false);
    }

    /// <summary>
    /// 将自己置于初始状态
    /// </summary>
    public virtual void RebuildThis()
    {
        transform.parent = startParent;
        transform.localPosition = startPos;
        transform.localScale = startScale;
        ThisSortingOrder = startSortingOrder;
    }

    public override void Reset()
    {
        base.Reset();
        // Editor defaults: the titles it may land on, plus flags that allow character hits,
        // rebuilding and the trash.
        hitTitles = new List<_MyTitleEnum>()
        {
            _MyTitleEnum.ground,_MyTitleEnum.groundVessel,_MyTitleEnum.rock,_MyTitleEnum.chair,_MyTitleEnum.shelf,_MyTitleEnum.cup
        };
        canHitCharacter = true;
        canRebuild = true;
        canInTrash = true;
    }
}
