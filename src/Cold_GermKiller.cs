/*
 * A draggable sprayer that drains the hp of any germ in ColdGlobal.germItems whose position lies
 * inside its hit collider, and returns to its start slot after each drop. Its child effect is
 * visible only while it is being dragged.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class Cold_GermKiller : DragStuff
{
    private GameObject effect;
    private Transform startPar;
    protected override void Init()
    {
        // The parent is captured here so that DropFinished can put the tool back in its original
        // slot.
        startPar = transform.parent;
        effect = transform.GetChild(0).gameObject;
        effect.SetActive(false);
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<ColdGlobal>.Instance.transform);
        MonoSingleton<ColdGlobal>.Instance.hand.HideHand();
        effect.SetActive(true);
    }

    protected override void DropThis()
    {
        base.DropThis();
        effect.SetActive(false);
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
        for (int i = 0; i < MonoSingleton<ColdGlobal>.Instance.germItems.Count; i++)
        {
            if (MyUtil.Contains_IgnoreZ(hitColl.bounds, MonoSingleton<ColdGlobal>.Instance.germItems[i].transform.position))
            {
                Cold_GermItem item = MonoSingleton<ColdGlobal>.Instance.germItems[i];
                // Scaled by frame time, so an hp of 1 lasts about one second of overlap whatever
                // the frame rate.
                item.hp -= 1 * Time.deltaTime;
                if (item.hp <= 0)
                {
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, item.transform.position);
                    // Random.Range with ints excludes the maximum, so this picks killBug1 or
                    // killBug2.
                    MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "killBug" + UnityEngine.Random.Range(1,3)));
                    MonoSingleton<ColdGlobal>.Instance.KillAGerm(item,this);
                    // Stops after the first kill, so at most one germ dies per call.
                    return;
                }
            }
        }
    }
}
