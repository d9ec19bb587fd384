/*
 * Runs a tweezers tool that follows the pointer until its tip comes within 1 world unit of a
 * splinter item on the hurt hand. It then tweens the tip onto the item, detaches the item from the
 * hand and lets it fall off screen. hitCi and finishedBaci decide whether the pointer or the align
 * tween moves the tool. A release made while an item is held is deferred through shouldDrop until
 * the pull's 0.5 s hold ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

public class Ci_Niezi : DragStuff
{
    /// <summary>
    /// Parent captured in Init; DropFinished puts the tool back under it at startLocalPos.
    /// </summary>
    private Transform panzi_Tf;
    private Transform nie_Up;
    private Transform nie_Down;
    /// <summary>
    /// Tip marker; its localPosition is added as an offset when tips are matched and when the align
    /// target is computed.
    /// </summary>
    private Transform niePoint;
    /// <summary>
    /// Item being gripped; set when a tip match is found and cleared 0.5 s after the pull.
    /// </summary>
    private Ci_CiItem hitCi;
    private Tweener moveTween; //移动给夹子的动画
    private bool shouldDrop; //是否应该下落，用于拔刺完成后执行下落
    /// <summary>
    /// Starts true. While it is false and hitCi is set, the pointer stops moving the tool and the
    /// align tween has control.
    /// </summary>
    private bool finishedBaci = true;

    protected override void Init()
    {
        panzi_Tf = transform.parent;
        nie_Up = FindHelper.FindChild(transform, "up");
        nie_Down = FindHelper.FindChild(transform, "down");
        niePoint = FindHelper.FindChild(transform, "niePoint");
        sortingGroup = GetComponent<SortingGroup>();
    }

    protected override void StartDrag()
    {
        // Reparented to the global root while dragging, so pointer positions are not applied
        // relative to the tray.
        transform.SetParent(CiGlobal.Instance.transform);
        CiGlobal.Instance.hand.HideHand();
    }

    protected override void DropFinished()
    {
        SetCanDrag(true);

        transform.SetParent(panzi_Tf);
        transform.localRotation = Quaternion.identity;
        transform.localPosition = startLocalPos;
        DOVirtual.DelayedCall(1, () => { CiGlobal.Instance.hand.ShowHand(); });
    }

    protected override void OnMouseDrag()
    {
        if (!canDrag)
            return;
        
        mousePos_W = ClinicGameGlobal.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);

        //开始夹时
        if (!hitCi)
        {
            // Scans only while nothing is gripped; break makes the first item in range win.
            for (int i = 0; i < CiGlobal.Instance.hurtHand.ci_CiItems.Count; i++)
            {
                // Example: pointer plus offset at (0,0) and tip local (0.5,0) give (0.5,0); an
                // item tip at (1.2,0) is 0.7 away, under 1, so it is gripped.
                if (Vector2.Distance(mousePos_W + (Vector3)offset + niePoint.localPosition,CiGlobal.Instance.hurtHand.ci_CiItems[i].niePoint.position) < 1)
                {
                    hitCi = CiGlobal.Instance.hurtHand.ci_CiItems[i];
                    finishedBaci = false;
                    moveTween.Kill();
                    // Target puts the tool's tip exactly on the item's tip; Baci starts after the
                    // 0.2 s tween.
                    moveTween = transform.DOMove(hitCi.niePoint.position - niePoint.localPosition, 0.2f)
                        .OnComplete(() => { StartCoroutine("Baci"); });
                    break;
                }
            }
        }

        // During the align tween and until PullCi runs, the pointer is ignored.
        if (!hitCi || finishedBaci)
        {
            transform.position = new Vector3(mousePos_W.x + offset.x, mousePos_W.y + offset.y,transform.position.z);
        }

        OnDrag_Hit();
    }

    protected override void OnDrag_Hit()
    {
    }

    protected override void DropThis()
    {
        if (!hitCi)
        {
            base.DropThis();
            transform.SetParent(CiGlobal.Instance.transform);
            sortingGroup.enabled = true;
        }
        else
        {
            // Only flagged here; PullCi's delayed callback performs the drop once the item is
            // released.
            shouldDrop = true;
        }
    }

    IEnumerator Baci()
    {
        PullCi();
        yield break;
    }

    private void PullCi()
    {
        // Removed from the hand list first so later scans cannot grip the same item again.
        CiGlobal.Instance.hurtHand.RemoveCiItem(hitCi,this);
        transform.SetParent(CiGlobal.Instance.transform);
        // Parented to the tool so the item moves with it during the 0.5 s hold.
        hitCi.transform.SetParent(transform);
        finishedBaci = true;
        CiGlobal.Instance.hurtHand.ShakeHand();
        AudioManager.Instance.PlaySound(SoundType.baci);
        DOVirtual.DelayedCall(0.5f, () =>
        { 
            // Local copy keeps the fall's OnComplete pointing at this item after hitCi is cleared
            // below.
            Ci_CiItem hitCiTemp = hitCi;
            hitCiTemp.transform.SetParent(CiGlobal.Instance.transform);
            // Duration grows with the tool's height above -10: 0.05 × (y + 10), so y = 2 gives 0.6
            // s.
            hitCiTemp.transform.DOMoveY(-10, 0.05f * (transform.position.y + 10)).SetEase(Ease.InCubic)
                .OnComplete(() =>
                {
                    hitCiTemp.gameObject.SetActive(false);
                });
            // Clearing this lets the next drag grip another item.
            hitCi = null;
            sortingGroup.enabled = true;
            if (shouldDrop)
            {
                base.DropThis();
                shouldDrop = false;
            }
        });
        
    }
}
