/*
 * A light switch: each click plays a sound and toggles the first child. The global light gets the
 * opposite of that child's active state, both at Start and on each click.
 */
using UnityEngine;

public class OpenLight : MyCollButton
{
	GameObject light_SR;

	void Start()
	{
		light_SR = transform.GetChild(0).gameObject;
		
		MyGlobalLight.Instance.ChangeLight(!light_SR.activeSelf);
		OnMouseClick.AddListener(delegate
		{
			AudioManager.Instance.PlaySound(SoundType.clickLight);
			bool isActive = light_SR.gameObject.activeSelf;
			light_SR.gameObject.SetActive(!isActive);
			MyGlobalLight.Instance.ChangeLight(!light_SR.gameObject.activeSelf);
		});
	}
}
