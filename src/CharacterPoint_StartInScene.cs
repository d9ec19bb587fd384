/*
 * In Start, adds itself to the list for the active scene, which must already exist.
 */
using UnityEngine;

public class CharacterPoint_StartInScene :CharacterPoint
{
    void Start()
    {
        MonoSingleton<MyGlobal>.Instance.characterPoints[MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum].Add(this);
    }
}
