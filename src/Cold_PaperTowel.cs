/*
 * A draggable paper towel whose sprite is shown only while it is carried. Dropped on the bizi
 * collider, which sits under the head node moved in Cold_Chara.InitChara, it slides onto it in 0.3
 * seconds, starts the character's "ganmao4" animation and deactivates itself. The end of that
 * animation reports FinishedPAperTowel.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_PaperTowel : DragStuff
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
        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<ColdGlobal>.Instance.chara.bizi_Coll2D.bounds, hitColl.bounds))
        {

            transform.SetParent(MonoSingleton<ColdGlobal>.Instance.chara.bizi_Coll2D.transform);
            transform.DOLocalMove(Vector3.zero, 0.3f).OnComplete(delegate () {

                MonoSingleton<ColdGlobal>.Instance.chara.UsePaperTowel();
                // Deactivation happens right after the animation starts, not when it ends.
                gameObject.SetActive(false);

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
        // Hidden again so the idle slot stays empty after a missed drop.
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
