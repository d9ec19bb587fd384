/*
 * Turns on the head object and skin sprite that match the current patient value held in
 * ClinicGameGlobal.sickRen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Ear_Chara : MonoBehaviour
{

    public List<GameObject> renHead = new List<GameObject>();
    public List<Sprite> skins = new List<Sprite>();
    public SpriteRenderer renSkin;
	/***************************************************************/
	public void InitChara()
	{
		

		// Both lists are indexed by the same enum value, so their entries must follow the enum's
		// order; other heads are not hidden here.
		renHead[(int)MonoSingleton<ClinicGameGlobal>.Instance.sickRen].SetActive(true);
		this.renSkin.sprite = this.skins[(int)MonoSingleton<ClinicGameGlobal>.Instance.sickRen];
	}
	/***************************************************************/

}
