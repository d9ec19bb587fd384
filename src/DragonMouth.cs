/*
 * Reacts to its MyTitle eat event by playing the eating sound and spawning the global food smoke
 * effect at the centre of its collider. The required MyTitle, CantEatTitle and TouchItem
 * components are added with it.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MyTitle))]
[RequireComponent(typeof(CantEatTitle))]
[RequireComponent(typeof(TouchItem))]
public class DragonMouth : MonoBehaviour {
    void Start() {
        GetComponent<MyTitle>().onEatFood.AddListener(() => {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.CEEat, true, false);
            MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.Smoke_Food.name, MonoSingleton<MyGlobal>.Instance.Smoke_Food, GetComponent<Collider>().bounds.center, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        });
    }
    
}
