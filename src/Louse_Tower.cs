/*
 * A towel that wipes dirt spots while it is dragged. Each drag frame it fades every dirt sprite
 * whose bounds overlap its hit collider in X and Y. It clears the first spot found at low alpha
 * and reports it to LouseGlobal. A towel sound runs from grab to release, and 1 s after the fall
 * the hint hand reappears.
 */
using UnityEngine;


public class Louse_Tower : DragStuff
{
    private Transform startPar;
    private AudioSourceItem sourceItem;

    protected override void Init()
    {
        startPar = transform.parent;
    }

    protected override void StartDrag()
    {
        transform.SetParent(MonoSingleton<LouseGlobal>.Instance.transform);
        MonoSingleton<LouseGlobal>.Instance.hand.HideHand();

        //播擦脏污的音效
        if (sourceItem != null)
        {
            // Stops any earlier towel sound, so only one plays at a time.
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.towel,false,true);
    }

    protected override void DropThis()
    {
        // The base drop runs first, then the towel sound stops.
        base.DropThis();

        //停止音效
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

        //重置后投手
        DG.Tweening.DOVirtual.DelayedCall(1f, () =>
        {
            MonoSingleton<LouseGlobal>.Instance.hand.ShowHand();
        });
    }

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < MonoSingleton<LouseGlobal>.Instance.dirtys_SR.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(MonoSingleton<LouseGlobal>.Instance.dirtys_SR[i].bounds, hitColl.bounds))
            {
                var dirty = MonoSingleton<LouseGlobal>.Instance.dirtys_SR[i];
                Color newColor = dirty.color;
                // Alpha drops by 0.5 per second of contact, so going from 1 to the 0.3 threshold
                // takes (1 - 0.3) / 0.5 = 1.4 s. The check below reads newColor, which holds the
                // alpha from before this frame's decrease.
                MyUtil.SetColorA(dirty, newColor.a - 0.5f * Time.deltaTime);

                if (newColor.a <= 0.3f)
                {
                    dirty.color = Color.clear;
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, dirty.transform.position);
                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);
                    dirty.gameObject.SetActive(false);
                    MonoSingleton<LouseGlobal>.Instance.CleanADirty(dirty, this);
                    // Returning here cleans at most one spot per frame.
                    return;
                }
            }
        }
    }
}
