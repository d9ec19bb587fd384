/*
 * A draggable tool that knocks the hurt hand's yiezi sprites loose one at a time. Drag start and
 * drop work like the other wound tools, with the shuye sound. While dragging, the first yiezi it
 * overlaps is handed to WoundGlobal.PiaoLuo, removed from the list and reported through
 * CleanAYezi.
 */
using DG.Tweening;
using UnityEngine;

public class Wound_ShuaZi : DragStuff
{
    private Transform startPar;

    private AudioSourceItem sourceItem;

    protected override void Init()
    {
        startPar = base.transform.parent;
    }

    protected override void StartDrag()
    {
        base.transform.SetParent(MonoSingleton<WoundGlobal>.Instance.transform);
        MonoSingleton<WoundGlobal>.Instance.hand.HideHand();
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.shuye, false, true);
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
        base.transform.SetParent(startPar);
        base.transform.localRotation = Quaternion.identity;
        base.transform.localPosition = startLocalPos;
        DOVirtual.DelayedCall(1f, delegate
        {
            MonoSingleton<WoundGlobal>.Instance.hand.ShowHand();
        });
    }

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < MonoSingleton<WoundGlobal>.Instance.hurtHand.yiezi_SRs.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(MonoSingleton<WoundGlobal>.Instance.hurtHand.yiezi_SRs[i].bounds, hitColl.bounds))
            {
                // The transform is copied into a local so the delegate keeps pointing at this
                // yiezi after its list entry is removed.
                Transform yeziTfTemp = MonoSingleton<WoundGlobal>.Instance.hurtHand.yiezi_SRs[i].transform;
                MonoSingleton<WoundGlobal>.Instance.PiaoLuo(yeziTfTemp, delegate
                {
                    // The delegate passed to PiaoLuo destroys the object only if it has ended up
                    // below y = -10 in world space.
                    if (yeziTfTemp.position.y < -10f)
                    {
                        UnityEngine.Object.Destroy(yeziTfTemp.gameObject);
                    }
                });
                // Removing before the break keeps the index valid. The break means at most one
                // yiezi per frame, so two overlapping ones take two frames.
                MonoSingleton<WoundGlobal>.Instance.hurtHand.yiezi_SRs.RemoveAt(i);
                MonoSingleton<WoundGlobal>.Instance.CleanAYezi(this);
                break;
            }
        }
    }
}
