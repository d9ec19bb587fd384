/*
 * Turns sky_Obj on when enabled and off, if it still exists, when disabled.
 */
using UnityEngine;

public class SceneWeather : MonoBehaviour
{
	public GameObject sky_Obj;

	void OnEnable()
	{
		sky_Obj.SetActive(true);
	}
	void OnDisable()
	{
		//因为这个脚本有问题，所以需要加一个判断
		if (sky_Obj)
			sky_Obj.SetActive(false);
	}
}
