/*
 * A scene-wide singleton that holds the unlock effect prefab and relays a floor-thumbnail update:
 * whenever MyEvent raises GetMyData, onUpdateFloorThumb fires with the active scene type.
 */
using System;
using UnityEngine;

public class ClinicOutGlobal : MonoSingleton<ClinicOutGlobal>
{
    public GameObject unlockStar_Effect;

    public event Action<SceneNameType> onUpdateFloorThumb;

    public void _OnUpdateFloorThumb(SceneNameType sceneType)
    {
        this.onUpdateFloorThumb?.Invoke(sceneType);
    }

    private void Start()
    {
        MonoSingleton<MyEvent>.Instance.GetMyData += delegate
        {
            _OnUpdateFloorThumb(MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum);
        };
    }
}
