/*
 * Shows each Chinese object and hides its English partner, or the reverse, by DontDestory.Iszh;
 * lists of different lengths log an error and change nothing.
 */
using UnityEngine;

public class SetHintLanguage : MonoBehaviour
{
	private void Start()
	{
		if (this.englishs.Length != this.chineses.Length)
		{
			Debug.LogError("中英文个数不一样");
			return;
		}
		for (int i = 0; i < this.englishs.Length; i++)
		{
			this.chineses[i].SetActive(DontDestory.Iszh);
			this.englishs[i].SetActive(!DontDestory.Iszh);
		}
	}

	public GameObject[] englishs;

	public GameObject[] chineses;
}
