/*
 * Removes a spawned effect delayTime seconds after each enable, in the way set by destroyType:
 * return it to the pool, destroy it, or only deactivate it. The timer runs through CoroutineUtils,
 * not on this object.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
    [Header("销毁方式")]
    public DestroyType destroyType;
    private Coroutine hide_Coro;
    private void OnEnable() {
        // A pooled effect can be re-enabled before its old timer fires, so the old timer is
        // stopped and each activation gets a full delayTime.
        if (hide_Coro != null) {
            CoroutineUtils.StopCorounine_z(hide_Coro);
        }
        hide_Coro = CoroutineUtils.StartCoroutine_z(DelayToInvoke.DelayToInvokeDo(() => {
            switch (destroyType) {
                case DestroyType.gameobjectPoolCollect:
                    MonoSingleton<GameObjectPool>.Instance.MyDestory(gameObject);
                    break;
                case DestroyType.destroy:
                    Destroy(gameObject);
                    break;
                case DestroyType.justHide:
                    gameObject.SetActive(false);
                    break;
            }
        }, delayTime));
    }
    [Header("延迟几秒")]
    public float delayTime = 1f;

    public enum DestroyType {
        gameobjectPoolCollect = 0,
        destroy = 1,
        justHide = 2,
    }
}
