/*
 * Handles cucumber slices that are dragged from a tray onto sticking points on the face. Picking
 * up a slice that is still parented under YanTie leaves a pooled copy in its place, so the tray
 * keeps a slice. While dragging, the slice snaps to the first AcneGlobal.tiePoints_Hint point
 * within 2 units of the cursor and stays snapped until the cursor moves more than 2.5 units away.
 * Dropping while snapped fixes the slice to that point and reports it through FinishedAYanTie;
 * otherwise the base drop runs, and DropFinished hides the slice and resets it under its original
 * parent.
 */
using UnityEngine;
using UnityEngine.Rendering;
using DG.Tweening;

/// <summary>
/// 连接痘痘贴纸游戏
/// </summary>
public class Acne_HuangGua : DragStuff
{
    public string key = "huangGua";



    private Tweener scaleTween;
    private Tweener rotateTween;
    private Vector3 startScale;
    private Transform startPar; 

    private Transform hitTiePoint;
    private Tweener moveTween;
    protected override void Init()
    {
        startScale = transform.localScale;
        startPar = transform.parent;
        sortingGroup = GetComponent<SortingGroup>();
    }

    protected override void StartDrag()
    {
        if (transform.parent.name == "YanTie")
        {
            // The copy is spawned at this slice's position under the tray parent before this slice
            // is moved out, so the tray keeps a fresh one.
            MonoSingleton<GameObjectPool>.Instance.CreateObject(key,gameObject,transform.position,Quaternion.identity,transform.parent);

            // Kills any scale tween still running from an earlier pick-up so the new one starts
            // cleanly.
            scaleTween.Kill(false);

            transform.SetParent(MonoSingleton<AcneGlobal>.Instance.transform);
            sortingGroup.sortingOrder = 6;
            scaleTween = transform.DOScale(1, 0.2f);
        }

    }

    protected override void DropThis()
    {
        if (hitTiePoint)
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect,true,false);
            transform.SetParent(hitTiePoint);
            transform.localRotation = Quaternion.identity;
            MonoSingleton<AcneGlobal>.Instance.FinishedAYanTie (hitTiePoint);
        }
        else
        {
            base.DropThis();
        }
    }

    protected override void DropFinished()
    {
        SetCanDrag(true);
        // The slice is deactivated rather than sent back to the tray, since the pooled copy
        // already took its place.
        gameObject.SetActive(false);
        scaleTween.Kill(false);
        transform.SetParent(startPar);
        transform.localScale = startScale;
        transform.localPosition = startLocalPos;

    }

    protected override void OnMouseDrag()
    {
        if (!canDrag)
            return;

        mousePos_W = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        // Snapping needs the cursor within 2 units, but release needs more than 2.5. At 2.3 units
        // from a snapped point the slice stays put; at 2.6 it unsnaps and follows the cursor
        // again.
        if (!hitTiePoint ||(hitTiePoint &&Vector2.Distance(mousePos_W,hitTiePoint.position)>2.5f))
        {
            if (hitTiePoint)
            {
                moveTween.Kill(false);
                rotateTween.Kill(false);
                // Releasing a snap cancels the pending move and rotate tweens and returns the
                // slice, upright, to the AcneGlobal root.
                transform.SetParent(MonoSingleton<AcneGlobal>.Instance.transform);
                transform.localRotation = Quaternion.identity;
            }
            hitTiePoint = null;
            // Z is kept from the current position, so only x and y follow the cursor.
            transform.position = new Vector3(mousePos_W.x + offset.x,mousePos_W.y + offset.y,transform.position.z);
        }
        for (int i = 0; i < MonoSingleton<AcneGlobal>.Instance.tiePoints_Hint.Count; i++)
        {
            // The !hitTiePoint test means the first point in range wins and no new point is taken
            // while snapped; after an unsnap in this same frame, another point in range can
            // capture the slice at once.
            if (Vector2.Distance(mousePos_W,MonoSingleton<AcneGlobal>.Instance.tiePoints_Hint[i].position)<2 && !hitTiePoint)
            {
                hitTiePoint = MonoSingleton<AcneGlobal>.Instance.tiePoints_Hint[i];
                moveTween.Kill(false);
                transform.SetParent(MonoSingleton<AcneGlobal>.Instance.tiePoints_Hint[i]);
                moveTween = transform.DOLocalMove(Vector3.zero,0.2f);
                rotateTween.Kill(false);
                rotateTween = transform.DORotate(MonoSingleton<AcneGlobal>.Instance.tiePoints_Hint[i].eulerAngles,0.2f);
                break;
            }
        }


        OnDrag_Hit();
    }
    /// <summary>
    /// Empty override, so the call at the end of OnMouseDrag does nothing for slices; snapping
    /// takes the place of hit handling.
    /// </summary>
    protected override void OnDrag_Hit()
    {
    }
}
