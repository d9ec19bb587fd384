/*
 * Loops an idle animation on a DragonBones armature and, on a random timer or on a MyCollButton
 * click, swaps in one animation picked at random from animNames, played once with a delayed sound.
 * When that animation's COMPLETE event arrives, onAnimBackPlay fires and the idle resumes.
 * PlayDBAmin only acts while the idle is current, so triggers during a one-shot are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;

public class PlayAnimRandomTime : MonoBehaviour
{
	[Header("默认动画名 当前就是的话可以不填")]
	public string startAnimName;

	private string lastAnimName;

	public string[] animNames;

	public bool randomPlay;

	/// <summary>
	/// delayTime1 and delayTime2 bound the random wait in seconds between timed attempts.
	/// </summary>
	public float delayTime1 = 4f;

	public float delayTime2 = 7f;

	/// <summary>
	/// -1 repeats without end; a positive count limits the timed attempts.
	/// </summary>
	public int loopsTimes = -1;

	private UnityArmatureComponent UAC;

	public float soundDely;

	[HideInInspector]
	public UnityEvent onTargetAnimPlay = new UnityEvent();

	[HideInInspector]
	public UnityEvent onAnimBackPlay = new UnityEvent();

	public SoundType playSoundType = SoundType.none;

	protected virtual void Start()
	{
		this.UAC = base.GetComponentInChildren<UnityArmatureComponent>();
		this.UAC.AddEventListener(EventObject.COMPLETE, new ListenerDelegate<EventObject>(this.OnAnimationEventHandler));
		// Left empty, the idle becomes whatever animation the armature last played.
		if (this.startAnimName == "" || this.startAnimName == null)
		{
			this.startAnimName = this.UAC.animation.lastAnimationName;
		}
		this.UAC.animation.Play(this.startAnimName, -1);
		// With randomPlay the timer runs and no click listener is added; without it only clicks
		// trigger.
		if (this.randomPlay)
		{
			base.StartCoroutine(this.PlayDBAnimRandom());
			return;
		}
		MyCollButton myCollButton = base.GetComponent<MyCollButton>();
		if (!myCollButton)
		{
			myCollButton = base.gameObject.AddComponent<MyCollButton>();
		}
		myCollButton.OnMouseClick.AddListener(new UnityAction(this.PlayDBAmin));
	}

	public void PlayDBAmin()
	{
		if (this.UAC.animation.lastAnimationName == this.startAnimName)
		{
			CoroutineUtils.StartCoroutine_z(DelayToInvoke.DelayToInvokeDo(delegate
			{
				MonoSingleton<AudioManager>.Instance.PlaySound(this.playSoundType, true, false);
			}, this.soundDely));
			this.onTargetAnimPlay.Invoke();
			this.lastAnimName = this.animNames[UnityEngine.Random.Range(0, this.animNames.Length)];
			DragonBones.AnimationState animationState = this.UAC.animation.FadeIn(this.lastAnimName, 0.2f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
			// One play, so its COMPLETE event brings the idle back through
			// OnAnimationEventHandler.
			animationState.playTimes = 1;
		}
	}

	public void PlayDBAmin(string animName)
	{
		this.lastAnimName = animName;
		DragonBones.AnimationState animationState = this.UAC.animation.Play(this.lastAnimName, -1);
		animationState.playTimes = 1;
	}

	public IEnumerator PlayDBAnimRandom()
	{
		int playedTimes = 0;
		while (this.loopsTimes == -1 || playedTimes < this.loopsTimes)
		{
			// Example: loopsTimes 3 gives three waits and three attempts; an attempt made while a
			// one-shot plays is skipped but still counts.
			if (this.loopsTimes != -1)
			{
				playedTimes++;
			}
			yield return new WaitForSeconds(UnityEngine.Random.Range(this.delayTime1, this.delayTime2));
			this.PlayDBAmin();
		}
	}

	private void OnAnimationEventHandler(string type, EventObject eventObject)
	{
		if (eventObject.animationState.name == this.lastAnimName)
		{
			this.onAnimBackPlay.Invoke();
			DragonBones.AnimationState animationState = this.UAC.animation.Play(this.startAnimName, -1);
			// playTimes 0 makes DragonBones loop the idle until the next one-shot.
			animationState.playTimes = 0;
		}
	}
}
