/*
 * A draggable medicine whose children stay hidden except while it is carried or being eaten.
 * Dropped on the medic collider, it snaps there in 0.3 seconds and hands itself to
 * Cold_Chara.EatMedic, which hides it and reports the step. Other drops use the base behaviour,
 * and DropFinished puts it back hidden.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_Medic : DragStuff
{
    private Transform startPar;
    protected override void Init()
    {
        startPar = transform.parent;
        ShowMedic(false);
    }

    protected override void StartDrag()
    {
        ShowMedic(true);
        transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
        MonoSingleton<ColdGlobal>.Instance.hand.HideHand();
    }

    protected override void DropThis()
    {
        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<ColdGlobal>.Instance.chara.medic_Coll2D.bounds, hitColl.bounds))
        {
            transform.SetParent(MonoSingleton<ColdGlobal>.Instance.chara.medic_Coll2D.transform);
            transform.DOLocalMove(Vector3.zero, 0.3f).OnComplete(delegate () {

                MonoSingleton<ColdGlobal>.Instance.chara.EatMedic(this);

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

        // Hidden again so the idle slot shows nothing.
        ShowMedic(false);

        DOVirtual.DelayedCall(1, delegate ()
        {
            MonoSingleton<ColdGlobal>.Instance.hand.ShowHand();
        }, true);
    }

    protected override void OnDrag_Hit()
    {
    }

    /// <summary>
    /// Toggles every child but not the root, so the object itself stays active while invisible.
    /// </summary>
    void ShowMedic(bool isShow)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(isShow);
        }
    }
}
