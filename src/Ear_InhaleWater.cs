/*
 * Drag tool that lowers a water sprite while it overlaps the water collider, then ends the water
 * step. Starting a drag moves it under EarGlobal, hides the hand hint and starts a sound that is
 * stopped when the tool is dropped. Each drag frame follows the mouse with y held at or below -1,
 * then checks overlap. Once the water transform sinks to -4.9, its parent is hidden and
 * EarGlobal.FinishedEarWater is called. When the drop finishes, the tool returns to its start
 * parent and pose, and the hand reappears one second later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ear_InhaleWater : DragStuff
{

    /***************************************************************/
    //拖拽道具用的变量， 和拖拽道具放到最终位置时候的回调
    Transform startPar;

    AudioSourceItem sourceItem;
	protected override void Init()
	{
		
        // The original parent is kept so DropFinished can put the tool back where it started.
        startPar = transform.parent;
		
	}
	/***************************************************************/
	/***************************************************************/
	/*拖拽道具用的函数 */
	protected override void StartDrag()
	{
		transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
        MonoSingleton<EarGlobal>.Instance.hand.HideHand();

        // Any earlier sound is stopped before a new one starts, so repeated drags never stack
        // sounds.
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.InhaleWater ,false ,true);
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

        DOVirtual.DelayedCall(1, delegate {
            MonoSingleton<EarGlobal>.Instance.hand.ShowHand();
        });
	}

    protected override void OnMouseDrag()
    {
        if (!canDrag)
            return;

        mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
        var fPos = new Vector3(
            mousePos_W.x + offset.x,
            mousePos_W.y + offset.y,
            transform.position.z
            );

        // Mathf.Min caps y at -1. For example, a mouse at y=2 with zero offset places the tool at
        // y=-1.
        transform.position = new Vector3(fPos.x, Mathf.Min(fPos.y, -1f), fPos.z);

        OnDrag_Hit();
    }

    protected override void OnDrag_Hit()
    {
        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<EarGlobal>.Instance.water_Coll2D.bounds, hitColl.bounds))
        {
            var waterTf = MonoSingleton<EarGlobal>.Instance.water_Tf;
            // The water drops 0.5 units per second of overlap, whatever the frame rate. Starting
            // from y=0, it reaches -4.9 after about 9.8 s.
            waterTf.position-= Vector3.up*0.5f*Time.deltaTime;

            if (waterTf.position.y <= -4.9f)
            {
                MonoSingleton<GameObjectPool>.Instance.CreateObject(
                   MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect,
                   MonoSingleton<EarGlobal>.Instance.water_Coll2D.bounds.center);

                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);

                waterTf.parent.gameObject.SetActive(false);
                MonoSingleton<EarGlobal>.Instance.FinishedEarWater(this);

            }
        }
    }
	/***************************************************************/

}
