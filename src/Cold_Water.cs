/*
 * A draggable water cup whose sprite is visible only while it is carried. Dropped on the water
 * collider, it snaps there in 0.3 seconds and calls Cold_Chara.DrinkWater, which hides it at 0.63
 * seconds and reports FinishedDrinkWater at 2.17 seconds. Other drops take the base path, and
 * DropFinished returns it hidden to its start slot, with the hint hand reappearing a second later.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_Water : DragStuff
{
    private Transform startPar;
    private SpriteRenderer SR;
    protected override void Init()
    {
        startPar = transform.parent;
        SR = GetComponent<SpriteRenderer>();
        SR.enabled = false;
    }

    protected override void StartDrag()
    {
        SR.enabled = true;
        transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
        MonoSingleton<ColdGlobal>.Instance.hand.HideHand();
    }

    protected override void DropThis()
    {
        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<ColdGlobal>.Instance.chara.water_Coll2D.bounds, hitColl.bounds))
        {
            transform.SetParent(MonoSingleton<ColdGlobal>.Instance.chara.water_Coll2D.transform);
            transform.DOLocalMove(Vector3.zero, 0.3f).OnComplete(delegate () {

                MonoSingleton<ColdGlobal>.Instance.chara.DrinkWater(this);

            });

            return;
        }
        base.DropThis();
    }

    protected override void DropFinished()
    {

        SetCanDrag(true);
        transform.SetParent(startPar);

        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;
        SR.enabled = false;

        DOVirtual.DelayedCall(1, delegate ()
        {
            MonoSingleton<ColdGlobal>.Instance.hand.ShowHand();
        }, true);
    }

    protected override void OnDrag_Hit()
    {
    }
}
