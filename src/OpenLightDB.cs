/*
 * A light switch driven by a DragonBones armature. A click passes the current isOpen to the global
 * light, plays the toOpen or toClose transition forward or reversed, and then flips isOpen. When
 * any animation completes, the handler settles on the opened animation or the closed pose.
 */
using DragonBones;
using UnityEngine;

[RequireComponent(typeof(MyCollButton))]
public class OpenLightDB : MonoBehaviour
{
	public bool isOpen = true;
	[Header("默认动画名 当前就是的话可以不填")]
	public string startAnimName;
	
	public bool isOpenBackPlay;
	public string toOpenName;
	public string openedName;

	public bool isCloseBackPlay;
	public string toCloseName;
	public string closedName;

	UnityArmatureComponent UAC;
	void Start()
	{
		UAC = GetComponentInChildren<UnityArmatureComponent>();
		UAC.AddEventListener(EventObject.COMPLETE, OnAnimationEventHandler);

		//由于默认动画可能不是开的状态，需要用FadeIn切换一下动画
		if (startAnimName == "" || startAnimName == null)
		{
			// With no name set, whatever the armature last played is faded in again.
			startAnimName = UAC.animation.lastAnimationName;
		}
		UAC.animation.FadeIn(startAnimName, 0.2f, -1);

		GetComponent<MyCollButton>().OnMouseClick.AddListener(delegate
		{
			PlayDBAmin();
		});
	}

	public void PlayDBAmin()
	{
		MyGlobalLight.Instance.ChangeLight(isOpen);
		if (isOpen)
		{
			if (isCloseBackPlay)
			{
				UAC.animation.GotoAndPlayByProgress_BACK(toCloseName, 1f, 1);
			}
			else
			{
				UAC.animation.Play(toCloseName, 1);
			}
		}
		else
		{
			if (isOpenBackPlay)
			{
				UAC.animation.GotoAndPlayByProgress_BACK(toOpenName, 1f, 1);
			}
			else
			{
				UAC.animation.Play(toOpenName, 1);
			}
		}
		isOpen = !isOpen;
	}

	void OnAnimationEventHandler(string type, EventObject eventObject)
	{
		if (isOpen)
		{
			UAC.animation.FadeIn(openedName, 0.2f, 1);
		}
		else
		{
			if (closedName != "")
			{
				UAC.animation.Play(closedName, 1);
			}
			else
			{
				// Without a closed clip, the toOpen animation is played and held still by
				// timeScale 0 to show the closed state.
				DragonBones.AnimationState anim = UAC.animation.Play(toOpenName, -1);
				anim.timeScale = 0;
			}
		}
	}
}
