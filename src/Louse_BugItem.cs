/*
 * Louse target with hit points. It starts its idle animation on Start, and when killed it spawns
 * smoke, plays its exit animation once, stops moving and deactivates after 1 s.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class Louse_BugItem : MonoBehaviour
{
    /// <summary>
    /// Drained by Louse_BugKiller at 1 per second of contact, so the default needs about 1 s.
    /// </summary>
    public float hp = 1;
    private Louse_LouseMove louseMove;
    private UnityArmatureComponent UAC;

    private void Start()
    {
        louseMove = GetComponent<Louse_LouseMove>();
        UAC = GetComponentInChildren<UnityArmatureComponent>();
        UAC.animation.Play("hd1");
    }

    public void KillBug()
    {
        MonoSingleton<GameObjectPool>.Instance.CreateObject(MonoSingleton<MyGlobal>.Instance.Smoke_Food,
            transform.position);
        UAC.animation.Play("xiaoshi",1);
        louseMove.PauseSwimming();
        DOVirtual.DelayedCall(1, () => { gameObject.SetActive(false); });
    }

}
