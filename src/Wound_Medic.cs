/*
 * A draggable tool that fades the hurt hand's dirty sprites while qianDirtySR on the tool gains
 * opacity. It overrides the press to work out the pointer offset with the clinic game camera.
 * Starting a drag moves it under WoundGlobal, tweens it to scale 1 and zero rotation, hides the
 * hand and starts the towel sound. When the drop finishes it returns to its saved parent,
 * rotation, scale and position, clears qianDirtySR, and shows the hand again a second later.
 */
using DG.Tweening;
using UnityEngine;

public class Wound_Medic : DragStuff
{
    public SpriteRenderer qianDirtySR;

    private Transform startPar;

    private Quaternion startRotate;

    private Vector3 startScale;

    private AudioSourceItem sourceItem;

    protected override void Init()
    {
        startPar = base.transform.parent;
        startRotate = base.transform.localRotation;
        startScale = base.transform.localScale;
        // The tool's own dirt layer starts invisible and is made invisible again at every
        // DropFinished.
        MyUtil.SetColorA(qianDirtySR, 0f);
    }

    protected override void OnMouseDown()
    {
        if (!canDrag)
        {
            return;
        }
        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        // The offset keeps the grab point, so the tool stays at the distance from the pointer it
        // had at the press.
        offset = base.transform.position - mousePos_W;
        StartDrag();
        sortingGroup.sortingOrder = dragSortingOrder;
        canPlayDropDownSound = true;
    }

    protected override void StartDrag()
    {
        base.transform.SetParent(MonoSingleton<WoundGlobal>.Instance.transform);
        // Scale and rotation tween over 0.2 seconds; DropFinished puts back the values saved in
        // Init.
        base.transform.DOScale(1f, 0.2f);
        base.transform.DOLocalRotate(Vector3.zero, 0.2f);
        MonoSingleton<WoundGlobal>.Instance.hand.HideHand();
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.towel, false, true);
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
        base.transform.localRotation = startRotate;
        base.transform.localScale = startScale;
        base.transform.localPosition = startLocalPos;
        MyUtil.SetColorA(qianDirtySR, 0f);
        DOVirtual.DelayedCall(1f, delegate
        {
            MonoSingleton<WoundGlobal>.Instance.hand.ShowHand();
        });
    }

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < MonoSingleton<WoundGlobal>.Instance.hurtHand.dirty_SRs.Count; i++)
        {
            if (!MyUtil.Intersects_IgnoreZ(MonoSingleton<WoundGlobal>.Instance.hurtHand.dirty_SRs[i].bounds, hitColl.bounds))
            {
                continue;
            }
            SpriteRenderer dirtySR = MonoSingleton<WoundGlobal>.Instance.hurtHand.dirty_SRs[i];
            float a = dirtySR.color.a;
            MyUtil.SetColorA(dirtySR, a - 0.5f * Time.deltaTime);
            // qianDirtySR gains 0.2 alpha per second for each overlapping dirty sprite, so two
            // overlaps give 0.4 per second.
            MyUtil.SetColorA(qianDirtySR, qianDirtySR.color.a + 0.2f * Time.deltaTime);
            // The check uses the alpha from before the fade, so a dirty sprite starting at 1 needs
            // about 1.4 seconds of contact to reach 0.3.
            if (!(a <= 0.3f))
            {
                continue;
            }
            dirtySR.color = Color.clear;
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect, dirtySR.transform.position);
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);
            dirtySR.gameObject.SetActive(false);
            MonoSingleton<WoundGlobal>.Instance.FinishedADirty(dirtySR, this);
        }
    }
}
