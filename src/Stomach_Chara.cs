/*
 * Shows the character child whose name matches the current sickRen value and toggles that child's
 * Yanpi object. ShowChara must run first, because ShowHideYanpi uses the child it found.
 */
using UnityEngine;
using DG.Tweening;

public class Stomach_Chara : MonoBehaviour
{
    GameObject selectChara;

    public void ShowChara()
    {
        selectChara = FindHelper.FindChild(transform, MonoSingleton<ClinicGameGlobal>.Instance.sickRen.ToString()).gameObject;
        selectChara.SetActive(true);
    }

    public void ShowHideYanpi(bool isShow)
    {
        FindHelper.FindChild(selectChara.transform,"Yanpi").gameObject.SetActive(isShow);
    }
}
