/*
 * The same pouring loop as Topple, generalized: it tilts rotate_Tf, matches _MyTitleEnum targets
 * and waits detectionTimer between checks. It has no sound and works without a particle effect or
 * a HitColl child. Setup runs in Awake, so the touch listeners exist before any Start.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Topple_Goods : MonoBehaviour
{
    public Transform rotate_Tf;

    public float DragRotate_Z = 45;

    public List<_MyTitleEnum> hitEnum = new List<_MyTitleEnum>();
    public float detectionTimer;
    public OnHitIn onHitIn = new OnHitIn();

    private GameObject effect;
    private Collider toHit_Coll;
    private bool canAddWater;
    private Tweener rotate_Tween;
    private Collider hitColl;
    void Awake()
    {
        effect = GetComponentInChildren<ParticleSystem>()?.gameObject;
        effect?.SetActive(false);
        // Falls back to this object's own collider when there is no HitColl child.
        toHit_Coll = transform.Find("HitColl") == null ? GetComponent<Collider>() : transform.Find("HitColl").GetComponent<Collider>();
        // Only a separate HitColl is toggled; the object's own collider is left as it is.
        if (toHit_Coll != GetComponent<Collider>())
        {
            toHit_Coll.enabled = false;
        }

        GetComponent<TouchItem>().MyOnTouchDown.AddListener(() =>
        {
            rotate_Tween.Kill();
            if (toHit_Coll != GetComponent<Collider>())
            {
                toHit_Coll.enabled = true;
            }
            // effect is null when there is no ParticleSystem child, hence the null checks.
            effect?.SetActive(true);
            rotate_Tween = rotate_Tf.DOLocalRotate(Vector3.forward * DragRotate_Z, 0.2f);
            StartCoroutine("AddWater");

        });

        GetComponent<TouchItem>().MyOnTouchUp.AddListener(() =>
        {
            rotate_Tween.Kill();
            effect?.SetActive(false);
            rotate_Tween = rotate_Tf.DOLocalRotate(Vector3.zero, 0.2f);
            StopCoroutine("AddWater");
            if (toHit_Coll != GetComponent<Collider>())
            {
                toHit_Coll.enabled = false;
            }
        });

    }
    IEnumerator AddWater()
    {
        while (true)
        {
            hitColl = MonoSingleton<HitSth>.Instance._HitSthOnDrag(toHit_Coll, hitEnum);
            print(hitColl + "加肥料");
            canAddWater = hitColl != null;
            // The hit must match before and after this wait, as in Topple, so a larger
            // detectionTimer needs a longer hold.
            yield return new WaitForSeconds(detectionTimer);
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
