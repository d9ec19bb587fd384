/*
 * A draggable thermometer. Dropped overlapping the character's TiWenJi collider, it becomes that
 * collider's child and eases to zero local position and rotation and unit scale over 0.5 seconds.
 * It then calls Cold_Chara.UseTiWenJi, which later flies it to the display. Other drops take the
 * base path.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_TiWenJi_Drag : DragStuff
{
    private Transform startPar;
    protected override void Init()
    {
        startPar = transform.parent;
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
        MonoSingleton<ColdGlobal>.Instance.hand.HideHand();
    }

    protected override void DropThis()
    {
        Collider2D targetColl2D = MonoSingleton<ColdGlobal>.Instance.chara.targtTiWenJi_Coll2D;
        if (MyUtil.Intersects_IgnoreZ(hitColl.bounds, targetColl2D.bounds))
        {
            transform.SetParent(targetColl2D.transform);
            transform.DOLocalMove(Vector3.zero, 0.5f);
            transform.DOLocalRotate(Vector3.zero, 0.5f);
            // All three tweens last 0.5 seconds, so the scale tween's completion alone marks the
            // end of the whole snap.
            transform.DOScale(1, 0.5f).OnComplete(delegate () {

                MonoSingleton<ColdGlobal>.Instance.chara.UseTiWenJi(this);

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

        DOVirtual.DelayedCall(1, delegate ()
        {
            MonoSingleton<ColdGlobal>.Instance.hand.ShowHand();
        }, true);
    }

    protected override void OnDrag_Hit()
    {

    }
}
