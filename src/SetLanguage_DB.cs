/*
 * After a 0.2 second wait, sets the named DragonBones slot's displayIndex to index_CH or index_EN
 * according to DontDestory.Iszh.
 */
using System.Collections;
using DragonBones;
using UnityEngine;

public class SetLanguage_DB : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.2f);
		Slot slot = base.GetComponent<UnityArmatureComponent>().armature.GetSlot(this.slotName);
		if (DontDestory.Iszh)
		{
			slot.displayIndex = this.index_CH;
		}
		else
		{
			slot.displayIndex = this.index_EN;
		}
	}

	public string slotName;

	public int index_CH;

	public int index_EN;
}
