/*
 * Drag tool that locks onto the target pose held by EarGlobal.bengDai and passes itself to
 * bengDai.CaiJian. When hitColl overlaps bengDai's collider, the tool is moved under the target's
 * parent and tweened to the target's local position and rotation in 0.2 s. From then on,
 * hitTargetScissor stops mouse following and blocks a normal release. PlayScissorAnim swings the
 * blades with a repeating sound, and StopScissorAnim ends that. DropDown performs the base drop
 * that DropThis skips while locked, and DropFinished clears the lock and returns the tool to its
 * start parent and pose.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ear_Scissor : DragStuff
{

    /***************************************************************/
    //拖拽道具用的变量， 和拖拽道具放到最终位置时候的回调
    Transform startPar;

	Transform l_Tf ,r_Tf;

    Tweener lRotateTween;
    Tweener rRotateTween;

    Tweener playAudioTweeen;
    bool hitTargetScissor;
    


    AudioSourceItem sourceItem;

	protected override void Init()
	{
		
        startPar = transform.parent;

		l_Tf = FindHelper.FindChild(transform, "L");
        r_Tf = FindHelper.FindChild(transform, "R");

	}
	/***************************************************************/
	/***************************************************************/
	/*拖拽道具用的函数 */
	protected override void StartDrag()
	{
		transform.SetParent(MonoSingleton<EarGlobal>.Instance.transform);

		MonoSingleton<EarGlobal>.Instance.hand.HideHand();
	}

    protected override void DropThis()
    {
        
        // While locked, a release is ignored. DropDown calls base.DropThis directly and so
        // bypasses this check.
        if (!hitTargetScissor)
            base.DropThis();
    }

	protected override void DropFinished()
	{
		
		SetCanDrag(true);
		// Clearing the lock here lets the next drag lock on again.
		hitTargetScissor = false;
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

        if (MyUtil.Intersects_IgnoreZ(MonoSingleton<EarGlobal>.Instance.bengDai.coll2D.bounds, hitColl.bounds))
        {
            // The flag is set on every overlapping frame, so this guard makes sure the snap tweens
            // and CaiJian start only once per lock.
            if (!hitTargetScissor)
            {
                var target = MonoSingleton<EarGlobal>.Instance.bengDai.target_Scissor;

                transform.SetParent(target.parent);
                transform.DOLocalMove(target.localPosition, 0.2f);
                transform.DOLocalRotate(target.localEulerAngles, 0.2f).OnComplete(delegate {
                    MonoSingleton<EarGlobal>.Instance.bengDai.CaiJian(this);
                });
            }
            hitTargetScissor = true;

        }

        if (!hitTargetScissor)
        {
            // Mouse following and OnDrag_Hit run only while the tool is not locked.
            mousePos_W = MonoSingleton<ClinicGameGlobal>.Instance.gameCam.ScreenToWorldPoint(Input.mousePosition);
            var fPos = new Vector3(
                mousePos_W.x + offset.x,
                mousePos_W.y + offset.y,
                transform.position.z
                );

            transform.position = fPos;
            OnDrag_Hit();
        }
    }

    protected override void OnDrag_Hit()
    {
    }

    public void PlayScissorAnim()
    {
        //这玩意如果中断了会造成localRotation不归0的问题
        lRotateTween = l_Tf.DOLocalRotate(new Vector3(0, 0, -15), 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        // The blades swing 15° in opposite directions, 0.5 s each way, repeating until rewound.
        rRotateTween = r_Tf.DOLocalRotate(new Vector3(0, 0, 15), 0.5f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

        // The scale tween works only as a timer. After the first 0.5 s a sound plays, then an
        // endless 1 s yoyo plays the sound at each step, so once every second.
        playAudioTweeen = transform.DOScale(1, 0.5f).OnStepComplete(delegate {

            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.scissor);

            playAudioTweeen = transform.DOScale(1, 1f).SetLoops(-1, LoopType.Yoyo).OnStepComplete(delegate {

                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.scissor);
            });
        });
            
    }

    public void StopScissorAnim()
    {
        // Killing the timer stops the sounds, and SmoothRewind brings each blade back to the
        // rotation its tween started from.
        playAudioTweeen.Kill(false);
        lRotateTween.SmoothRewind();
        rRotateTween.SmoothRewind();
    }

    


    public void DropDown()
    {
        base.DropThis();
    }
	/***************************************************************/

}
