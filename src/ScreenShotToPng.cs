/*
 * On Start, saves a screenshot as Screenshot.png in Application.dataPath.
 */
using UnityEngine;

public class ScreenShotToPng : MonoBehaviour
{
	private void Start()
	{
		ScreenCapture.CaptureScreenshot(Application.dataPath + "/Screenshot.png");
	}
}
