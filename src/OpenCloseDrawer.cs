/*
 * A clickable drawer that slides its Drawer child between two local positions and swaps the Opened
 * and Closed objects. Opening swaps them at once and then slides; closing slides first and swaps
 * them only when the slide ends. Start shows the inspector state without sound, and each click
 * toggles the state.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MyCollButton))]
public class OpenCloseDrawer : MonoBehaviour
{
	public bool isOpened;

	public Vector3 openStateLocalPos;
	public Vector3 closeStateLocalPos;

	Transform drawerObj;
	GameObject opened_Obj;
	GameObject closed_Obj;
	Tweener slide_Tween;

	void Reset()
	{
		// Runs when the component is added or reset in the editor: the collider depth becomes 1
		// and its x and y size are kept.
		BoxCollider collider = GetComponent<BoxCollider>();
		collider.size = new Vector3(collider.size.x, collider.size.y, 1);
	}

	void Start()
    {
        drawerObj = FindHelper.FindChild(transform, "Drawer");
        opened_Obj = FindHelper.FindChild(transform, "Opened")?.gameObject;
        closed_Obj = FindHelper.FindChild(transform, "Closed")?.gameObject;

        GetComponent<MyCollButton>().OnMouseClick.AddListener(delegate 
        {
            ChangeOpenClose(!isOpened, false);
        });
		// isInit true skips the open or close sound for the starting state.
		ChangeOpenClose(isOpened, true);
	}

	public void ChangeOpenClose(bool isOpened, bool isInit)
	{
		this.isOpened = isOpened;
		// A slide still running the other way is stopped, so its end does not swap the sprites.
		slide_Tween.Kill();

		if (isOpened)
		{
			if (!isInit)
			{
				AudioManager.Instance.PlaySound(SoundType.openChouTi);
			}
			closed_Obj?.SetActive(false);
			opened_Obj?.SetActive(true);
			slide_Tween = drawerObj.DOLocalMove(openStateLocalPos, 0.2f);
		}
		else
		{
			if (!isInit)
			{
				AudioManager.Instance.PlaySound(SoundType.closeChouTi);
			}
			slide_Tween = drawerObj.DOLocalMove(closeStateLocalPos, 0.2f).OnComplete(() =>
			{
				closed_Obj?.SetActive(true);
				opened_Obj?.SetActive(false);
			});
		}
	}
}
