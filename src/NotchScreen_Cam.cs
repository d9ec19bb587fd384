/*
 * Keeps the attached camera's viewport on NotchScreen's current rect, and in the editor adds a
 * black background camera for the area that viewport leaves uncovered.
 */
using System;
using UnityEngine;

public class NotchScreen_Cam : MonoBehaviour
{
	private void Start()
	{
		this.cam = base.GetComponent<Camera>();
		// OnScreenRotate applies the current rect now and again after each orientation change.
		MonoSingleton<NotchScreen>.Instance.OnScreenRotate(delegate(Rect camRect)
		{
			this.cam.rect = camRect;
		});
	}

	private void Reset()
	{
		// Reset is an editor callback; the name check stops a second NotchCamera being created.
		foreach (Camera existing in UnityEngine.Object.FindObjectsOfType<Camera>())
		{
			if (existing.gameObject.name == "NotchCamera")
			{
				return;
			}
		}
		GameObject notchObject = new GameObject("NotchCamera");
		Camera notchCam = notchObject.AddComponent<Camera>();
		notchCam.transform.localPosition = Vector3.zero;
		// Depth -50 draws it before higher-depth cameras, and cullingMask 0 renders no objects, so
		// it only clears to black.
		notchCam.depth = -50f;
		notchCam.cullingMask = 0;
		notchCam.clearFlags = CameraClearFlags.SolidColor;
		notchCam.backgroundColor = Color.black;
		notchCam.orthographic = true;
		notchCam.orthographicSize = 5.4f;
		notchCam.nearClipPlane = 0.3f;
		notchCam.farClipPlane = 1f;
		notchCam.rect = new Rect(0f, 0f, 1f, 1f);
	}

	private Camera cam;
}
