/*
 * A tiltable pourer. While touched, it tilts its particle effect's parent, plays a sound and,
 * every 0.5 s, checks what its HitColl child overlaps among hitEnum, raising onHitIn for a
 * collider still hit after the wait. Touch up reverses each step.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Topple : MonoBehaviour
{

    public float DragRotate_Z = 45;

    public List<FoodEnum> hitEnum = new List<FoodEnum>() { FoodEnum.water};
    public OnHitIn onHitIn = new OnHitIn();

    private GameObject effect;
    private Collider toHit_Coll;
    private bool canAddWater;
    private Tweener rotate_Tween;
    private Collider hitColl;
    private AudioSourceItem sourceItem;
    void Start()
    {
        effect = GetComponentInChildren<ParticleSystem>().gameObject;
        effect.SetActive(false);
        toHit_Coll = transform.Find("HitColl").GetComponent<Collider>();
        toHit_Coll.enabled = false;

        GetComponent<TouchItem>().MyOnTouchDown.AddListener(() =>
        {
            sourceItem = MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.dropWater);

            // Kills any tilt still running so two tweens never drive the same rotation.
            rotate_Tween.Kill();
            toHit_Coll.enabled = true;
            effect.SetActive(true);
            rotate_Tween = effect.transform.parent.DOLocalRotate(Vector3.forward * DragRotate_Z, 0.2f);
            // Started by name so touch up can stop it with StopCoroutine("AddWater").
            StartCoroutine("AddWater");

        });

        GetComponent<TouchItem>().MyOnTouchUp.AddListener(() =>
        {
            if (sourceItem != null)
            {
                MonoSingleton<AudioManager>.Instance.StopSound(sourceItem);
            }

            rotate_Tween.Kill();
            effect.SetActive(false);
            rotate_Tween = effect.transform.parent.DOLocalRotate(Vector3.zero, 0.2f);
            StopCoroutine("AddWater");
            toHit_Coll.enabled = false;
        });

    }
    IEnumerator AddWater()
    {
        while (true)
        {
            hitColl = MonoSingleton<HitSth>.Instance._HitSthOnDrag(toHit_Coll, hitEnum);
            print(hitColl + "加肥料");
            // A target counts only if the same collider is hit before and after the wait. A quick
            // pass-over raises nothing, while holding over a target raises about one event per
            // half second.
            canAddWater = hitColl != null;
            yield return new WaitForSeconds(0.5f);
            if (canAddWater)
            {
                if (MonoSingleton<HitSth>.Instance._HitSthOnDrag(toHit_Coll, hitEnum) == hitColl)
                {
                    onHitIn.Invoke(hitColl);
                }
            }
        }

    }
}
/// <summary>
/// A non-generic subclass, so Unity can serialize the event and show it in the Inspector.
/// </summary>
public class OnHitIn : UnityEvent<Collider>
{

}
