/*
 * On each TouchItem click, alternately fades in animName once or calls GotoAndPlayByProgress_BACK
 * on it from progress 1, ignoring clicks until the armature sends COMPLETE. isForword picks the
 * call and is flipped as soon as one starts, so onAnimFinished receives the choice the next click
 * will make.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(TouchItem))]
public class PlayDBAnimFB : MonoBehaviour
{
	private void Start()
	{
		this.UAC = base.GetComponentInChildren<UnityArmatureComponent>();
		this.UAC.AddEventListener(EventObject.COMPLETE, new ListenerDelegate<EventObject>(this.OnAnimationEventHandler));
		if (this.startAnimName == "" || this.startAnimName == null)
		{
			this.startAnimName = this.UAC.animation.lastAnimationName;
		}
		this.UAC.animation.FadeIn(this.startAnimName, 0.2f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
		base.GetComponent<TouchItem>().MyOnTouchClick.AddListener(delegate()
		{
			this.PlayDBAmin();
		});
	}

	public void PlayDBAmin()
	{
		// isPlayDone is cleared here and set again by the COMPLETE handler, so a click mid-play is
		// dropped.
		if (!this.isPlayDone)
		{
			return;
		}
		this.isPlayDone = false;
		this.UAC.animation.Stop(null);
		if (this.isForword)
		{
			this.UAC.animation.FadeIn(this.animName, 0.2f, 1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
		}
		else
		{
			this.UAC.animation.GotoAndPlayByProgress_BACK(this.animName, 1f, 1);
		}
		this.isForword = !this.isForword;
	}

	private void OnAnimationEventHandler(string type, EventObject eventObject)
	{
		// Any COMPLETE event from the armature releases the lock, not only one from animName.
		this.onAnimFinished.Invoke(this.isForword);
		this.isPlayDone = true;
	}

	[Header("默认动画名 当前就是的话可以不填")]
	public string startAnimName;

	public string animName;

	private UnityArmatureComponent UAC;

	public OnAnimFinished onAnimFinished = new OnAnimFinished();

	private bool isForword = true;

	private bool isPlayDone = true;
}

public class OnAnimFinished : UnityEvent<bool>
{
}
