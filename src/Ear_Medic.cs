/*
 * Drag tool that fades out the red sprite held in EarGlobal.red_SR while it is over it. Starting a
 * drag moves it under EarGlobal, hides the hand and starts the PlayPerfume coroutine. Each drag
 * frame, OnDrag_Hit sets hitPiFu from the bounds overlap, and the coroutine reads that flag every
 * two seconds to play a sound, smoke, a delayed second particle and a one-second fade. Dropping
 * stops the coroutine. When the drop finishes, the tool goes back to its start place and either
 * ends the step or shows the hand again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ear_Medic:DragStuff
{

    /***************************************************************/
    //拖拽道具用的变量， 和拖拽道具放到最终位置时候的回调
    Transform startPar;
    public ParticleSystem smokePart;
    public ParticleSystem bulingPart;
    bool hitPiFu;
	protected override void Init()
	{
		
        startPar = transform.parent;
		
        
	}
	/***************************************************************/
	/***************************************************************/
	/*拖拽道具用的函数 */
	protected override void StartDrag()
	{
		transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);
        

		MonoSingleton<EarGlobal>.Instance.hand.HideHand();

        // The coroutine is started by its name string so DropThis can stop it with the same
        // string.
        StartCoroutine("PlayPerfume");
	}

    protected override void DropThis()
    {
        base.DropThis();
        // Only the coroutine is stopped here, so a DOFade that has already begun still runs to its
        // end.
        StopCoroutine("PlayPerfume");
    }

	protected override void DropFinished()
	{
		
		SetCanDrag(true);
		transform.SetParent(startPar);
		transform.localRotation = Quaternion.identity;
		transform.localPosition = startLocalPos;
        // If the redness is already fully faded when the tool is put back, the step ends once: the
        // tool can't be taken again and the hand hint is not shown again.
        if(MonoSingleton<EarGlobal>.Instance.red_SR.color.a<=0)
        {
            SetCanDrag(false);
            MonoSingleton<EarGlobal>.Instance.FinishedMedic();
            return;
        }

        DOVirtual.DelayedCall(1, delegate {
            MonoSingleton<EarGlobal>.Instance.hand.ShowHand();
        });
	}

    protected override void OnDrag_Hit()
    {
        if (MyUtil.Intersects_IgnoreZ(hitColl.bounds, MonoSingleton<EarGlobal>.Instance.red_SR.bounds))
        {
            hitPiFu = true;
        }
        else
        {
            hitPiFu = false;
        }
    }



    IEnumerator PlayPerfume()
    {
        // Nothing happens for the first half second. A drag released before then produces no
        // effect.
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            if (hitPiFu)
            {

                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.perfume);
                smokePart.Play();
                if (MonoSingleton<EarGlobal>.Instance.red_SR.color.a > 0)
                {
                    // Once alpha reaches 0 no new fade starts. Until then, each 2 s cycle over the
                    // sprite starts another 1 s fade to 0.
                    MonoSingleton<EarGlobal>.Instance.red_SR.DOFade(0, 1.0f);
                }
                DOVirtual.DelayedCall(0.5f, delegate {
                    bulingPart.Play();
                });


            }
            yield return new WaitForSeconds(2f);
        }
    }
    /***************************************************************/

}
