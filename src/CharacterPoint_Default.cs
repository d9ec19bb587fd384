/*
 * On Awake, registers the sibling CharacterPoint in MyGlobal.characterPoints under the scene enum
 * parsed from the root object's name, and creates that scene's list first if it is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(CharacterPoint))]
public class CharacterPoint_Default :MonoBehaviour
{
    

    void Awake()
    {
        CharacterPoint characterPoint = GetComponent<CharacterPoint>();
        // Enum.Parse throws if the root object's name is not a SceneNameType member.
        SceneNameType sceneNameEnum = (SceneNameType)Enum.Parse(typeof(SceneNameType), transform.root.name);
        if (!MonoSingleton<MyGlobal>.Instance.characterPoints.ContainsKey(sceneNameEnum))
        {
            MonoSingleton<MyGlobal>.Instance.characterPoints.Add(sceneNameEnum, new List<CharacterPoint>());
        }
        MonoSingleton<MyGlobal>.Instance.characterPoints[(SceneNameType)Enum.Parse(typeof(SceneNameType), transform.root.name)].Add(characterPoint);
    }
}
