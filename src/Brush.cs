/*
 * A UI brush button: each click toggles its chosen flag and reports it to MyPainter, which resets
 * every brush and then selects this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Brush : MonoBehaviour
{
	public int brushSize;
	public Color color = Color.white;

	private Vector3 startLocalPos;
	public bool isChoosed;

	private void Start()
	{
		startLocalPos = transform.localPosition;
		GetComponent<Button>().onClick.AddListener(delegate
		{
			isChoosed = !isChoosed;
			MyPainter.Instance.ChooseBrush(this, isChoosed);
		});
	}
	public void SetChoose(bool choosed)
	{
		isChoosed = choosed;

		if (choosed)
		{
			// Raised 20 units; SetChoose(false) puts it back at the position saved in Start.
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 20, transform.localPosition.z);
		}
		else
		{
			transform.localPosition = startLocalPos;
		}
	}
}
