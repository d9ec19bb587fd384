/*
 * A tappable balloon. A press kills its rise tween, hides it, fires onPoolDestory once and then
 * clears that event's listeners. It also spawns the explode effect at the ExplodePoint child under
 * the same parent.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using int64 = System.Int64;
using uint64 = System.UInt64;
using math = Unity.Mathematics.math;
using quaternion = Unity.Mathematics.quaternion;
using Random = UnityEngine.Random;

public class GameReward_Balloon : MyCollButton
{
    public UnityEngine.Events.UnityEvent onPoolDestory = new UnityEvent();
    private void Start()
    {
        explodePoint = FindHelper.FindChild(transform, "ExplodePoint");
        OnMouseDown_.AddListener((() =>
        {
            moveTween.Kill();
            gameObject.SetActive(false);
            onPoolDestory?.Invoke();
            onPoolDestory.RemoveAllListeners();
            MonoSingleton<GameObjectPool>.Instance.CreateObject(explodeEffect, explodePoint.position,transform.parent);
            MonoSingleton<AudioManager>.Instance.PlaySound
            ((SoundType) Enum.Parse(typeof(SoundType), "balloon" + Random.Range(1, 4) + ""));
        }));
    }

    public GameObject explodeEffect;
    private Transform explodePoint;

    public Tweener moveTween;
}
