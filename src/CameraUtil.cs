/*
 * Once in Awake, rescales the attached orthographic camera's size by the screen aspect relative to
 * 1920×1080, then halves it.
 */
using UnityEngine;

public class CameraUtil : MonoBehaviour
{
	private void Awake()
	{
		float size = base.GetComponent<Camera>().orthographicSize;
		MonoBehaviour.print("aa:" + size);
		// Example: size 5.4 on a 2436×1125 screen gives 5.4 × (0.462 / 0.5625) ≈ 4.43, then 2.22
		// after halving; at 1920×1080 the factor is 1.
		size *= (float)Screen.height / Screen.width / (this.height / this.width);
		MonoBehaviour.print("bb:" + size);
		base.GetComponent<Camera>().orthographicSize = size / 2f;
	}

	private float width = 1920f;

	private float height = 1080f;
}
