/*
 * Drag tool that snaps onto a nearby item from EarGlobal.moguItems, pulls it out and lets it fall
 * off screen. While no item is held, each drag frame looks for an item whose niePoint is within 2
 * units of the tool's grip point. On a match it tweens onto that item and, through Baci, has the
 * item run BaMoGu with PullMoGu as the callback. The tool does not follow the mouse until
 * finishedBaci is true again. PullMoGu reports the removal, carries the item for half a second,
 * then drops it and hides it. A release made during the pull is delayed through shouldDrop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ear_NieZi : DragStuff
{

    /***************************************************************/
    //拖拽道具用的变量， 和拖拽道具放到最终位置时候的回调
    Transform panzi_Tf;
    Transform nie_Up;
    Transform nie_Down;
    Transform niePoint;

    Ear_MoGuItem hitMogu;
    Tweener moveTween;
    bool shouldDrop = false;
	protected override void Init()
	{
		
        panzi_Tf = transform.parent;
        // These lookups need child transforms named "up", "down" and "niePoint". niePoint sets the
        // grip offset used for the match and the snap.
        nie_Up = FindHelper.FindChild(transform, "up");
        nie_Down = FindHelper.FindChild(transform, "down");
        niePoint = FindHelper.FindChild(transform, "niePoint");
		
	}
	/***************************************************************/
	/***************************************************************/
	/*拖拽道具用的函数 */
	protected override void StartDrag()
	{

        transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
		MonoSingleton<EarGlobal>.Instance.hand.HideHand();
	}

	protected override void DropFinished()
	{
		
		SetCanDrag(true);
		transform.SetParent(panzi_Tf);
		transform.localRotation = Quaternion.identity;
		transform.localPosition = startLocalPos;

        DOVirtual.DelayedCall(1, delegate {
            MonoSingleton<EarGlobal>.Instance.hand.ShowHand();
        });
	}

    protected override void OnMouseDrag()
    {
        if (!canDrag)
            return;
        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);

        if (!hitMogu)
        {
            for (int i = 0; i < MonoSingleton<EarGlobal>.Instance.moguItems.Count; i++)
            {
                if (Vector2.Distance(
                    mousePos_W + (Vector3)offset+niePoint.localPosition,
                    MonoSingleton<EarGlobal>.Instance.moguItems[i].niePoint.position
                    )<2)
                {
                    hitMogu = MonoSingleton<EarGlobal>.Instance.moguItems[i];
                    // Setting this to false stops mouse following below until PullMoGu sets it
                    // back to true.
                    finishedBaci = false;
                    moveTween.Kill(false);
                    // Subtracting the local offset places the tool so that its own niePoint lands
                    // on the item's niePoint.
                    moveTween = transform.DOMove(hitMogu.niePoint.position-niePoint.localPosition, 0.2f).OnComplete(delegate {
                        StartCoroutine("Baci");
                    });
                    break;
                }
            }
        }
        if (!hitMogu||finishedBaci)
        {
            var fPos = new Vector3(
        mousePos_W.x + offset.x,
        mousePos_W.y + offset.y,
        transform.position.z
        );

            transform.position = fPos;
        }
        OnDrag_Hit();
    }

    protected override void OnDrag_Hit()
    {
        
    }

    /// <summary>
    /// It starts true so the tool follows the mouse before any item has been touched.
    /// </summary>
    bool finishedBaci = true;
    protected override void DropThis()
    {
        if (!hitMogu)
        {
            base.DropThis();
            transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
            sortingGroup.enabled = true;
        }
        else
        {
            // A release while holding an item is remembered, and PullMoGu calls base.DropThis
            // after the item has gone.
            shouldDrop = true;
        }
    }


    IEnumerator Baci()
    {
        hitMogu.BaMoGu(PullMoGu);
        yield break;
    }

    void PullMoGu()
    {
        MonoSingleton<EarGlobal>.Instance.RemoveMoGuItem(hitMogu, this);
        transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
        hitMogu.transform.SetParent(transform);
        finishedBaci = true;

        DOVirtual.DelayedCall(0.5f, delegate {
            // A local copy is needed because hitMogu is set to null below, before this fall
            // tween's callback runs.
            var hitCiTemp = hitMogu;
            hitCiTemp.transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
            // The fall time grows with height: from y=0 down to -10 takes (0+10)*0.05 = 0.5 s.
            hitCiTemp.transform.DOMoveY(-10f, (transform.position.y+10)*0.05f).SetEase(Ease.InCubic).OnComplete(delegate {
               

                hitCiTemp.gameObject.SetActive(false);
            });
            hitMogu = null;
            sortingGroup.enabled = true;
            if (shouldDrop)
            {
                base.DropThis();
                shouldDrop = false;
            }
        });
    }
	/***************************************************************/

}
