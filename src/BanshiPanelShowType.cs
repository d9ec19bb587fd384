/*
 * Three panel display states, valued in order: show 0, halfShow 1, hide 2.
 */
using UnityEngine;

public enum BanshiPanelShowType
{
    show,
    halfShow,
    hide,
}
