/*
 * On each MyCollButton click, cross-fades the armature to the next animation in animNames, in
 * order or at random, fires onTargetAnimPlay, and after delayAudio seconds plays a random sound
 * from soundType when any are set.
 */
using System;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;

public class PlayAnimRandom_Click : MonoBehaviour
{
	private void Start()
	{
		this.UAC = base.GetComponentInChildren<UnityArmatureComponent>();
		MyCollButton myCollButton = base.GetComponent<MyCollButton>();
		if (!myCollButton)
		{
			myCollButton = base.gameObject.AddComponent<MyCollButton>();
		}
		myCollButton.OnMouseClick.AddListener(new UnityAction(this.PlayDBAmin));
	}

	public void PlayDBAmin()
	{
		if (this.isPlayInOrder)
		{
			// With three names and nowPlayIndex 0, clicks play 1, 2, 0, so the first click skips
			// index 0.
			this.nowPlayIndex++;
			if (this.nowPlayIndex >= this.animNames.Length)
			{
				this.nowPlayIndex = 0;
			}
		}
		else
		{
			int randomIndex;
			// Rerolls until the pick differs from the current index; with a single name the loop
			// exits after one pass.
			do
			{
				randomIndex = UnityEngine.Random.Range(0, this.animNames.Length);
			}
			while (randomIndex == this.nowPlayIndex && this.animNames.Length > 1);
			this.nowPlayIndex = randomIndex;
		}
		this.UAC.animation.FadeIn(this.animNames[this.nowPlayIndex], 0.2f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
		base.StartCoroutine(DelayToInvoke.DelayToInvokeDo(delegate
		{
			if (this.soundType.Length != 0)
			{
				MonoSingleton<AudioManager>.Instance.PlaySound(this.soundType[UnityEngine.Random.Range(0, this.soundType.Length)], true, false);
			}
		}, this.delayAudio));
		this.onTargetAnimPlay.Invoke();
	}

	public string[] animNames;

	public int nowPlayIndex;

	public bool isPlayInOrder = true;

	public SoundType[] soundType;

	public float delayAudio;

	private UnityArmatureComponent UAC;

	[HideInInspector]
	public UnityEvent onTargetAnimPlay;
}
