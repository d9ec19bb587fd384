/*
 * Unity component holding only data: the scene type a door leads to, plus two open-state flags
 * that both start false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DoorType : MonoBehaviour
{
    public SceneNameType nextSceneNameType;
    public bool isDoorOpen = false;
    public bool defaultIsOpen = false;
}
