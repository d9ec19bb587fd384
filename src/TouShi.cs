/*
 * A hat toy with two looks and two colliders. Worn on a Character, it shows its Head child sprite
 * and uses its second collider; held, it shows its own sprite and uses its first. EnableColl
 * switches colliders and look together, and Reset sets up a hat placed under a Character.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class TouShi : Toys
{
    /// <summary>
    /// 'new' hides the inherited coll member. These two fields stay null unless the object has at
    /// least two colliders.
    /// </summary>
    private new Collider coll;
    private Collider tou_Coll;

    private SpriteRenderer head_SR;
    private SpriteRenderer hold_SR;

    protected override void Awake()
    {
        base.Awake();

        Collider[] colliders = GetComponents<Collider>();
        if (colliders.Length >= 2)
        {
            coll = colliders[0];
            tou_Coll = colliders[1];
        }

        // In Awake head_SR is not yet set, so ChangeHatType returns early and only the collider
        // switch takes effect here.
        EnableColl(GetComponentInParent<Character>() ? true : false);
    }
    protected override void Start()
    {
        base.Start();

        head_SR = FindHelper.FindChild<SpriteRenderer>(transform, "Head");
        hold_SR = GetComponent<SpriteRenderer>();
    }

    public void EnableColl(bool isInTou)
    {
        if (tou_Coll)
        {
            coll.enabled = !isInTou;
            tou_Coll.enabled = isInTou;
        }

        ChangeHatType(isInTou ? HatTypeEnum.InTou : HatTypeEnum.Hold);

    }
    /// <summary>
    /// Overrides without calling base: false disables both colliders, and true changes nothing.
    /// </summary>
    public override void SetCanDrag(bool canDrag)
    {
        if (!canDrag && tou_Coll)
        {
            coll.enabled = false;
            tou_Coll.enabled = false;
        }

    }

    /// <summary>
    /// 改变帽子的样式
    /// </summary>
    /// <param name="hatType"></param>
    public void ChangeHatType(HatTypeEnum hatType)
    {
        if (!head_SR)
        {
            return;
        }
        switch (hatType)
        {
            case HatTypeEnum.InTou:
                head_SR.enabled = true;
                hold_SR.enabled = false;
                break;
            case HatTypeEnum.Hold:
                head_SR.enabled = false;
                hold_SR.enabled = true;
                break;
        }

    }

    public override void Reset()
    {
        base.Reset();
        canInTrash = false;
        canRebuild = false;

        if (GetComponentInParent<Character>())
        {
            // Snaps to the parent's origin, 0.01 in front on z, and draws at sorting order 30.
            transform.localPosition = new Vector3(0, 0, -0.01f);
            if (GetComponent<SortingGroup>())
            {
                GetComponent<SortingGroup>().sortingOrder = 30;
            }
            else
            {
                GetComponent<SpriteRenderer>().sortingOrder = 30;
            }
            // Sets the parent MyTitle's itemCount to 1 for this hat.
            GetComponentInParent<MyTitle>().itemCount = 1;
            offset = Vector3.zero;

            if (FindHelper.FindChild<SpriteRenderer>(transform, "Head"))
            {
                FindHelper.FindChild<SpriteRenderer>(transform, "Head").enabled = true;
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
}
