/*
 * A clickable shelf that toggles between its Opened and Closed children, plays the sound set for
 * each direction and reports the new state through onOpenCloseShelf. Subclasses can override the
 * state change, the startup and the visual swap separately.
 */
using UnityEngine;

public class OpenCloseShelf : MyCollButton
{
	protected GameObject opened_Obj;
	protected GameObject closed_Obj;

	public bool isOpened;
	public System.Action<bool> onOpenCloseShelf;

	public SoundType openShlf_Sound = SoundType.none;
	public SoundType closeShlf_Sound = SoundType.none;

	protected virtual void Start()
	{
		opened_Obj = FindHelper.FindChild(transform, "Opened")?.gameObject;
		closed_Obj = FindHelper.FindChild(transform, "Closed")?.gameObject;

		OnMouseClick.AddListener(delegate
		{
			ChangeState(!isOpened);
			onOpenCloseShelf?.Invoke(isOpened);
		});
		Init(isOpened);
	}

	public virtual void ChangeState(bool isOpened)
	{
		this.isOpened = isOpened;

		if (isOpened)
		{			
			AudioManager.Instance.PlaySound(openShlf_Sound);
		}
		else
		{
			AudioManager.Instance.PlaySound(closeShlf_Sound);
		}
		ChangeOpenClose(isOpened);
	}

	/// <summary>
	/// Start calls this, so the inspector state is shown without playing a sound.
	/// </summary>
	protected virtual void Init(bool idOpened)
	{
		ChangeOpenClose(isOpened);
	}
	protected virtual void ChangeOpenClose(bool isOpened)
	{
		closed_Obj?.SetActive(!isOpened);
		opened_Obj?.SetActive(isOpened);
	}
}
