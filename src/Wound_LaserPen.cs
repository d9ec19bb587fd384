/*
 * A draggable tool that fades out each hong sprite on the hurt hand while it is held over it.
 * Starting a drag moves it under WoundGlobal, hides the hand and starts the laserPen sound, and
 * dropping stops the sound. When the drop finishes it goes back to its first parent and position,
 * and the hand returns a second later.
 */
using DG.Tweening;
using UnityEngine;

public class Wound_LaserPen : DragStuff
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
        // Any earlier sound is stopped before a new one starts, so only one plays per pen.
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.laserPen, false, true);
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
        // The parent is restored before the local position so that startLocalPos applies relative
        // to the original parent.
        base.transform.SetParent(startPar);
        base.transform.localRotation = Quaternion.identity;
        base.transform.localPosition = startLocalPos;
        DOVirtual.DelayedCall(1f, delegate
        {
            MonoSingleton<WoundGlobal>.Instance.hand?.ShowHand();
        });
    }

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < MonoSingleton<WoundGlobal>.Instance.hurtHand.hong_SRs.Count; i++)
        {
            if (!MyUtil.Intersects_IgnoreZ(MonoSingleton<WoundGlobal>.Instance.hurtHand.hong_SRs[i].bounds, hitColl.bounds))
            {
                continue;
            }
            SpriteRenderer hongSR = MonoSingleton<WoundGlobal>.Instance.hurtHand.hong_SRs[i];
            // Alpha drops by 0.5 per second while the pen overlaps the sprite. The check uses the
            // value from before this frame's fade, so a sprite starting at alpha 1 needs a little
            // over 1.4 seconds before a frame sees 0.3 or less.
            float a = hongSR.color.a;
            MyUtil.SetColorA(hongSR, a - 0.5f * Time.deltaTime);
            if (!(a <= 0.3f))
            {
                continue;
            }
            // On completion the sprite is cleared, the star effect and sound play, it is hidden
            // and reported to WoundGlobal, and it stays in hong_SRs.
            hongSR.color = Color.clear;
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, hongSR.transform.position);
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);
            hongSR.gameObject.SetActive(false);
            MonoSingleton<WoundGlobal>.Instance.FinishedAHong(hongSR, this);
        }
    }
}
