/*
 * Drag tool that wipes the dirt sprites listed in EarGlobal.dirtys_SR. While it overlaps one, that
 * sprite's alpha drops and the tool's own qianDirtySR overlay gains alpha. A sprite faded far
 * enough is cleared, hidden with a star effect and passed to EarGlobal.CleanADirty. A sound
 * started on drag is stopped on drop. When the drop finishes, the tool returns to its start parent
 * and pose with a clear overlay, and the hand hint comes back one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ear_MianQian : DragStuff
{

    /***************************************************************/
    //拖拽道具用的变量， 和拖拽道具放到最终位置时候的回调
    Transform startPar;
    public SpriteRenderer qianDirtySR;
    AudioSourceItem sourceItem;
	protected override void Init()
	{
		
        startPar = transform.parent;
        // The overlay starts transparent and is reset again in DropFinished, so each use starts
        // clean.
        MyUtil.SetColorA(qianDirtySR, 0);
	}
	/***************************************************************/
	/***************************************************************/
	/*拖拽道具用的函数 */
	protected override void StartDrag()
	{
		transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
		MonoSingleton<EarGlobal>.Instance.hand.HideHand();
        if (sourceItem != null)
        {
            sourceItem.StopImmediately();
            sourceItem = null;
        }
        sourceItem  = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.mianbang ,false ,true);
	}

    protected override void DropThis()
    {
        base.DropThis();
        if(sourceItem!= null)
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
        MyUtil.SetColorA(qianDirtySR, 0);

        DOVirtual.DelayedCall(1, delegate {
            MonoSingleton<EarGlobal>.Instance.hand.ShowHand();
        });
	}

    protected override void OnDrag_Hit()
    {
        for (int i = 0; i < MonoSingleton<EarGlobal>.Instance.dirtys_SR.Count; i++)
        {
            if (MyUtil.Intersects_IgnoreZ(MonoSingleton<EarGlobal>.Instance.dirtys_SR[i].bounds, hitColl.bounds))
            {
                SpriteRenderer dirtySR = MonoSingleton<EarGlobal>.Instance.dirtys_SR[i];
                var c = dirtySR.color;
                // Every overlapping sprite fades at 0.5 alpha per second, and the overlay gains
                // 0.2 per second for each one. A sprite at alpha 1 reaches 0.3 after 1.4 s, while
                // the overlay gains 0.28.
                MyUtil.SetColorA(dirtySR, c.a - 0.5f * Time.deltaTime);

                MyUtil.SetColorA(qianDirtySR, qianDirtySR.color.a + 0.2f * Time.deltaTime);


                // This test uses the alpha read before this frame's decrease, so a sprite finishes
                // on the frame after it drops to 0.3 or below.
                if (c.a <= 0.3f)
                {
                    dirtySR.color = Color.clear;

                    MonoSingleton<GameObjectPool>.Instance.CreateObject(
                        MonoSingleton<ClinicGameGlobal>.Instance.StarColor_Effect,
                        dirtySR.transform.position);

                    MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.starEffect);

                    dirtySR.gameObject.SetActive(false);

                    MonoSingleton<EarGlobal>.Instance.CleanADirty(dirtySR ,this);
                    // Returning here ends the loop, so at most one sprite is finished per frame.
                    return;
                }
            }
        }
    }
	/***************************************************************/

}
