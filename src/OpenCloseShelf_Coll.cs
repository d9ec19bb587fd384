/*
 * A click-toggled shelf that keeps its Opened child active. Instead it switches that child's
 * sprite renderer, every Collider beneath it and each Vessel's Collider2D to match the state,
 * while Closed is shown only when the shelf is shut.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MyCollButton))]
public class OpenCloseShelf_Coll : MonoBehaviour
{
	GameObject opened_Obj;
	GameObject closed_Obj;

	public bool isOpened;
	public System.Action<bool> onOpenCloseShelf;

	void Start()
	{
		opened_Obj = FindHelper.FindChild(transform, "Opened").gameObject;
		closed_Obj = FindHelper.FindChild(transform, "Closed").gameObject;

		GetComponent<MyCollButton>().OnMouseClick.AddListener(delegate
		{
			ChangeOpenClose(!isOpened);
			onOpenCloseShelf?.Invoke(isOpened);
		});

		ChangeOpenClose(isOpened);
	}
	public void ChangeOpenClose(bool isOpened)
	{
		this.isOpened = isOpened;

		closed_Obj.SetActive(!isOpened);
		if (opened_Obj.GetComponent<SpriteRenderer>())
		{
			opened_Obj.GetComponent<SpriteRenderer>().enabled = isOpened;
		}
		Collider[] colliders = opened_Obj.GetComponentsInChildren<Collider>();
		foreach (Collider tempColl in colliders)
		{
			tempColl.enabled = isOpened;
		}
		Vessel[] vessels = opened_Obj.GetComponentsInChildren<Vessel>();
		foreach (Vessel v in vessels)
		{
			// Each Vessel beneath Opened needs a Collider2D; without one, this line throws.
			v.GetComponent<Collider2D>().enabled = isOpened;
		}
	}
}
