/*
 * Runs a towel tool that plays a sound while dragged. Each frame it fades the hurt hand's dirt
 * sprites that overlap its collider. A sprite whose alpha reaches 0.3 is cleared, marked with a
 * star effect, deactivated and reported to the hurt hand.
 */
using DG.Tweening;
using UnityEngine;

public class Ci_Towel : DragStuff
{
    private Transform startPar;
    private AudioSourceItem sourceItem;

    protected override void Init()
    {
        startPar = transform.parent;
    }

    protected override void StartDrag()
    {
        transform.SetParent(CiGlobal.Instance.transform);
        CiGlobal.Instance.hand.HideHand();
        // Stops any sound kept from an earlier drag so only one plays.
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }

        sourceItem = AudioManager.Instance.PlaySound(SoundType.towel, false, true);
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
        DOVirtual.DelayedCall(1, () => { CiGlobal.Instance.hand.ShowHand(); });
    }

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < CiGlobal.Instance.hurtHand.dirtys_SR.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(CiGlobal.Instance.hurtHand.dirtys_SR[i].bounds, hitColl.bounds))
            {
                SpriteRenderer SR = CiGlobal.Instance.hurtHand.dirtys_SR[i];
                Color c = SR.color;
                // Fades 0.5 alpha per second of overlap, so a sprite at alpha 1 reaches 0.3 after
                // about 1.4 s.
                MyUtil.SetColorA(SR, c.a - 0.5f * Time.deltaTime);
                // The check reads the alpha from before this frame's fade.
                if (c.a <= 0.3f)
                {
                    SR.color = Color.clear;
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(ClinicGameGlobal.Instance.StarColor_Effect,
                        SR.transform.position);
                    AudioManager.Instance.PlaySound(SoundType.starEffect);
                    SR.gameObject.SetActive(false);
                    CiGlobal.Instance.hurtHand.CleanADirty(SR,this);
                    // Ends this frame's scan once one sprite is finished.
                    return;
                }
            }
        }
    }
}
