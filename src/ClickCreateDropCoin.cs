/*
 * A clickable button that spawns a pooled effect on each click and plays one of two coin sounds.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class ClickCreateDropCoin : MyCollButton {
    public GameObject effect;
    public Transform createPoint;
    private void Start() {
        OnMouseClick.AddListener(() => {
            if(createPoint != null) {
                // The effect's name is used as the pool key, so every button sharing this prefab
                // draws from the same pool.
                MonoSingleton<GameObjectPool>.Instance.CreateObject(effect.name, effect, createPoint.position, Quaternion.identity);
            }
            else {
                // With no createPoint set, the effect appears where the touch landed.
                MonoSingleton<GameObjectPool>.Instance.CreateObject(effect.name, effect, this.GetComponent<MyCollButton>().touchPos, Quaternion.identity);
            }
            
            // An int range of 1 to 3 picks clickCoin1 or clickCoin2.
            MonoSingleton<AudioManager>.Instance.PlaySound((SoundType)Enum.Parse(typeof(SoundType), "clickCoin" + UnityEngine.Random.Range(1, 3)), true);
        });
    }

   
}
