/*
 * Runs a spray tool that shows its effect child and plays a sound while dragged. Each frame it
 * takes 1 hp per second from every bug whose position lies inside its collider bounds. A bug that
 * reaches 0 hp is reported to LouseGlobal with a random sound and a star effect.
 */
using DG.Tweening;
using UnityEngine;

public class Louse_BugKiller : DragStuff
{
    private GameObject effect;
    private Transform startPar;
    AudioSourceItem sourceItem;
    protected override void Init()
    {
        startPar = transform.parent;
        // The effect is child index 1 and stays hidden until a drag starts.
        effect = transform.GetChild(1).gameObject;
        effect.SetActive(false);
    }

    protected override void StartDrag()
    {
        transform.SetParent(LouseGlobal.Instance.transform);
        LouseGlobal.Instance.hand.HideHand();
        effect.SetActive(true);
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }

        sourceItem = AudioManager.Instance.PlaySound(SoundType.penwu,false,true);
    }

    protected override void DropThis()
    {
        base.DropThis();
        effect.SetActive(false);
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
        DOVirtual.DelayedCall(1, () => { LouseGlobal.Instance.hand.ShowHand(); });
    }

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < LouseGlobal.Instance.bugItems.Count; i++)
        {
            // Tests the bug's pivot point against the collider bounds, ignoring z.
            if (MyUtil.Contains_IgnoreZ(hitColl.bounds, LouseGlobal.Instance.bugItems[i].transform.position))
            {
                Louse_BugItem item = LouseGlobal.Instance.bugItems[i];
                item.hp -= 1 * Time.deltaTime;
                if (item.hp <= 0)
                {
                    // Integer Random.Range excludes 3, so this picks killBug1 or killBug2.
                    AudioManager.Instance.PlaySound((SoundType)System.Enum.Parse(typeof(SoundType), "killBug" + Random.Range(1, 3)));
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(ClinicGameGlobal.Instance.StarColor_Effect,
                        item.transform.position);
                    LouseGlobal.Instance.KillABug(item, this);
                }
            }
        }
    }
}
