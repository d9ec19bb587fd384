/*
 * A draggable towel that plays a sound while it is carried. Each time OnDrag_Hit runs while its
 * hit collider overlaps the character's eTou collider, it lowers Cold_Chara.han_HP by the frame
 * time, and the character's han loop ends once that value reaches zero.
 */
using DG.Tweening;
using UnityEngine;

public class Cold_Towel : DragStuff
{
    private Transform startPar;
    private AudioSourceItem sourceItem;
    protected override void Init()
    {
        startPar = transform.parent;
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
        MonoSingleton<ColdGlobal>.Instance.hand.HideHand();

        // Stops any sound left over from an earlier drag, so at most one instance is held at a
        // time.
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }

        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.mianmo, false, true);
    }

    protected override void DropThis()
    {
        base.DropThis();
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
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
        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<ColdGlobal>.Instance.chara.eTou_Coll2D.bounds, hitColl.bounds))
        {
            // At 60 frames a second, each overlapping frame removes about 0.017, so the default
            // value of 1 lasts about one second.
            MonoSingleton<ColdGlobal>.Instance.chara.han_HP -= 1 * Time.deltaTime;
        }
    }
}
