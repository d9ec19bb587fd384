/*
 * Holds three lists of sprite renderers that Wound_ShuaZi, Wound_Medic and Wound_LaserPen clear as
 * they are dragged over them. Init picks the hand sprite from handSprs using the integer value of
 * sickRen.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wound_HurtHand : MonoBehaviour
{
    public List<SpriteRenderer> yiezi_SRs = new List<SpriteRenderer>();

    public List<SpriteRenderer> dirty_SRs = new List<SpriteRenderer>();

    public List<SpriteRenderer> hong_SRs = new List<SpriteRenderer>();

    public void Init()
    {
        GetComponent<SpriteRenderer>().sprite = MonoSingleton<WoundGlobal>.Instance.handSprs[(int)MonoSingleton<ClinicGameGlobal>.Instance.sickRen];
    }
}
