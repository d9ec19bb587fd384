/*
 * Reacts to its MyTitle eat event by playing the eat animation named by eatAnimName through
 * playAnimRandom. It plays the eating sound delayTime seconds later, in a coroutine on this
 * behaviour, so the sound can line up with a chosen point of the animation.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 龙吃东西的动画是动态播放的，所以不使用UnityAnim播放
/// </summary>

[RequireComponent(typeof(MyTitle))]
[RequireComponent(typeof(CantEatTitle))]
[RequireComponent(typeof(TouchItem))]
public class DragonMouthDB : MonoBehaviour {
    public PlayAnimRandomTime playAnimRandom;
    public string eatAnimName;
    public float delayTime;
    void Start() {
        GetComponent<MyTitle>().onEatFood.AddListener(() => {
           
            playAnimRandom.PlayDBAmin(eatAnimName);
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() => {
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.CEEat, true, false);
            }, delayTime));
        }) ;
    }

}
