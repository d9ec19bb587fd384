/*
 * Drives a draggable pen that paints a face mask in by raising the mask sprite's alpha while the
 * pen's hit collider overlaps it. Picking it up swaps the resting half-pen child for the full
 * sprite, moves it under the AcneGlobal root, scales and straightens it, hides the hint hand and
 * starts a sound. Dropping swaps the sprites back and stops that sound. DropFinished restores the
 * parent, rotation, scale and position saved in Init, then shows the hand again one second later.
 * When the mask's alpha from before the frame reaches 1, the pen spawns a star effect and reports
 * completion to AcneGlobal, and paintFinished stops any further painting.
 */
using UnityEngine;
using DG.Tweening;

public class Acne_FaceMaskPen : DragStuff
{
    /// <summary>
    /// Parent, rotation and scale captured in Init so DropFinished can put the pen back exactly
    /// where it rested.
    /// </summary>
    private Transform startPar;
    private Quaternion startRotate;
    private Vector3 startScale;

    private SpriteRenderer SR;
    private GameObject halfPen_Obj;

    bool paintFinished;

    AudioSourceItem sourceItem;
    protected override void Init ()
    {
        startPar = transform.parent;
        startRotate = transform.localRotation;
        startScale = transform.localScale;
        SR = GetComponent<SpriteRenderer>();
        halfPen_Obj = FindHelper.FindChild(transform,"pen").gameObject;
        ShowPen(false);
    }

    protected override void OnMouseDown ()
    {
        if (!canDrag)
            return;
        ShowPen(true);
        mousePos_W = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        offset = transform.position - mousePos_W;
        StartDrag();
        sortingGroup.sortingOrder = dragSortingOrder;
        canPlayDropDownSound = true;
    }

    protected override void DropThis ()
    {
        ShowPen(false);
        base.DropThis ();
        if (sourceItem != null) {
            sourceItem.StopImmediately ();
            sourceItem = null;
        }
    }

    protected override void StartDrag ()
    {
        transform.SetParent(MonoSingleton<AcneGlobal>.Instance.transform);

        transform.DOScale(1,0.2f);
        transform.DOLocalRotate(Vector3.zero,0.2f);

        MonoSingleton<AcneGlobal>.Instance.hand.HideHand();
        // Stops any sound item still held from an earlier drag before replacing it, so at most one
        // is held at a time.
        if (sourceItem != null) {
            sourceItem.StopImmediately ();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.mianmo, false, true);
    }

    protected override void DropFinished ()
    {
        SetCanDrag(true);
        transform.SetParent(startPar);
        transform.localRotation = startRotate;
        transform.localScale = startScale;
        transform.localPosition = startLocalPos;
        DOVirtual.DelayedCall(1, () => 
        {
            MonoSingleton<AcneGlobal>.Instance.hand.ShowHand();
        });
    }
    protected override void OnDrag_Hit ()
    {
        SpriteRenderer faceMask =MonoSingleton<AcneGlobal>.Instance.faceMask;
        if (!paintFinished)
        {
            if (MyUtil.Intersects_IgnoreZ(faceMask.bounds,hitColl.bounds))
            {
                Color tempColor = faceMask.color;
                // Alpha rises 0.5 per second of overlap; starting from alpha 0, the mask is full
                // after about two seconds.
                MyUtil.SetColorA(faceMask,tempColor.a+0.5f*Time.deltaTime);
                // Tests the alpha read before this frame's increase, so completion fires on the
                // frame after the mask is already opaque.
                if (tempColor.a>=1)
                {
                    paintFinished = true;
                    MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect,faceMask.transform.position);
                    MonoSingleton<AcneGlobal>.Instance.FinishedFaceMask (this);
                }
            }
        }
    }

    public void ShowPen (bool isShowPen)
    {
        // The half-pen child and the full sprite are mutually exclusive: showing one hides the
        // other.
        halfPen_Obj.SetActive (!isShowPen);
        SR.enabled = isShowPen;
    }
}
