/*
 * Stores a sorting order and a list of scene types, which is empty by default.
 */
using System.Collections.Generic;
using UnityEngine;

public  class CharacterThroughDoorPoint : MonoBehaviour
{
    //角色穿门后在哪个物体上
    public int sortingOrder;
    public List<SceneNameType> lastSceneName = new List<SceneNameType>();
}
