/*
 * Shows the child named after the current sickRen value and uses the sprite at that value's index.
 */
using System.Collections.Generic;
using UnityEngine;

public class Louse_Chara : MonoBehaviour
{
    public List<Sprite> piFuSprs = new List<Sprite>();
    public SpriteRenderer piFu_SR;
    private GameObject selectChara;
    public void InitChara()
    {
        selectChara = FindHelper.FindChild(transform,ClinicGameGlobal.Instance.sickRen.ToString()).gameObject;
        selectChara.SetActive(true);
        // piFuSprs must be ordered like the sickRen enum, with an entry for each value.
        piFu_SR.sprite = piFuSprs[(int)ClinicGameGlobal.Instance.sickRen];
    }
}
