/*
 * Only holds a scene enum set in the Inspector, with no behaviour of its own.
 */
using UnityEngine;

public class Main_NextSceneName : MonoBehaviour
{
    public SceneNameType nextSceneName;

}
