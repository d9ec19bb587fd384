/*
 * On click, takes the effect prefab from the pool under the prefab's name and places it at
 * createPoint when one is set, or at the touch position otherwise.
 */
using UnityEngine;

public class ClickToCreateEffect : MyCollButton
{
    public GameObject effect;

    public Transform createPoint;

    void Start()
    {
        OnMouseClick.AddListener(() =>
        {
            if (createPoint != null) {
                
                MonoSingleton<GameObjectPool>.Instance.CreateObject(effect.name,effect, createPoint.position, Quaternion.identity);
            }
            else
            {
                MonoSingleton<GameObjectPool>.Instance.CreateObject(effect.name, effect, GetComponent<MyCollButton>().touchPos, Quaternion.identity);
            }
        });
    }
}
