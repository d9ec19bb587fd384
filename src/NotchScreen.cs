/*
 * Picks a camera viewport rect that keeps content clear of the notch side in landscape and
 * broadcasts it. Update polls Screen.orientation each frame; on a change it chooses the left or
 * right rect, keeps the old rect for other orientations, and invokes onScreenRotate either way.
 * OnScreenRotate gives a new subscriber the current rect before adding it as a listener.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class NotchScreen : MonoSingleton<NotchScreen>
{
	public Rect LandScapeLeftRect
	{
		get
		{
			// default(Rect) marks "not computed yet". Example: width 2436 and safeArea.x 132 give
			// x ≈ 0.054 with size 1×1.
			if (this._landScapeLeftRect.Equals(default(Rect)))
			{
				float x = Screen.safeArea.x;
				this._landScapeLeftRect = default(Rect);
				this._landScapeLeftRect.position = new Vector2(x / Screen.width, 0f);
				this._landScapeLeftRect.size = new Vector2(1f, 1f);
			}
			return this._landScapeLeftRect;
		}
	}

	public Rect LandScapeRightRect
	{
		get
		{
			if (this._landScapeRightRect.Equals(default(Rect)))
			{
				float x = Screen.safeArea.x;
				this._landScapeRightRect = default(Rect);
				this._landScapeRightRect.position = new Vector2(0f, 0f);
				// Same example: x 0 and width ≈ 0.946, so the right edge is trimmed instead of the
				// left.
				this._landScapeRightRect.size = new Vector2(1f - x / Screen.width, 1f);
			}
			return this._landScapeRightRect;
		}
	}

	public override void Init()
	{
		// Full-screen viewport until an orientation change selects another.
		this.nowCamRect = new Rect(0f, 0f, 1f, 1f);
	}

	private void Update()
	{
		// screenOrientation starts at the enum default, so the first frame whose orientation
		// differs from it fires the event.
		if (this.screenOrientation != Screen.orientation)
		{
			this.screenOrientation = Screen.orientation;
			switch (this.screenOrientation)
			{
				case ScreenOrientation.LandscapeLeft:
					this.nowCamRect = this.LandScapeLeftRect;
					break;
				case ScreenOrientation.LandscapeRight:
					this.nowCamRect = this.LandScapeRightRect;
					break;
			}
			this.onScreenRotate?.Invoke(this.nowCamRect);
		}
	}

	public void OnScreenRotate(CallBack<Rect> callBack)
	{
		callBack.Invoke(this.nowCamRect);
		this.onScreenRotate.AddListener(callBack.Invoke);
	}

	private Rect _landScapeLeftRect;

	private Rect _landScapeRightRect;

	public UnityEvent_Rect onScreenRotate = new UnityEvent_Rect();

	private ScreenOrientation screenOrientation;

	private Rect nowCamRect;
}

public class UnityEvent_Rect : UnityEvent<Rect>
{
}
