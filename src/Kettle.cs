/*
 * Lets a touchable kettle fill cups. Pressing it enables the water collider, shows the drop
 * effect, restarts the child DOTween animation and starts the AddWater loop; releasing it undoes
 * each step. While pouring, AddWater asks HitSth every half second which water-accepting collider
 * the pour touches, and fills a cup only when the same collider is still hit after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kettle : MonoBehaviour
{
    public string waterName = "water";
    private List<FoodEnum> foodEnums = new List<FoodEnum>() { FoodEnum.water };
    private GameObject effect;
    private Collider water_Coll;
    private bool canAddWater;
    private void Start()
    {
        effect = FindHelper.FindChild(transform, "Waterdrops").gameObject;
        water_Coll = transform.Find("WaterColl").GetComponent<Collider>();
        water_Coll.enabled = false;
        GetComponent<TouchItem>().MyOnTouchDown.AddListener(() =>
        {
            water_Coll.enabled = true;
            effect.SetActive(true);
            GetComponentInChildren<DG.Tweening.DOTweenAnimation>().DORestart();
            // Starting the coroutine by name is what lets StopCoroutine(nameof(AddWater)) on
            // release stop it.
            StartCoroutine(nameof(AddWater));
        });
        GetComponent<TouchItem>().MyOnTouchUp.AddListener(() =>
        {
            effect.SetActive(false);
            GetComponentInChildren<DG.Tweening.DOTweenAnimation>().DOPlayBackwards();
            StopCoroutine(nameof(AddWater));
            water_Coll.enabled = false;
        });
    }
    IEnumerator AddWater()
    {
        while (true)
        {
            var hitColl = MonoSingleton<HitSth>.Instance._HitSthOnDrag(water_Coll, foodEnums);
            canAddWater = hitColl != null;
            yield return new WaitForSeconds(.5f);
            if (canAddWater)
            {
                // A cup fills only if it is empty and has a child named waterName; filling plays
                // the sound, shows that child and calls ChangeCupState(false).
                if (MonoSingleton<HitSth>.Instance._HitSthOnDrag(water_Coll, foodEnums) == hitColl)
                {
                    if (hitColl.GetComponent<Cup>().isEmpty)
                    {
                        if (hitColl.transform.Find(waterName))
                        {
                            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.addCoffee);
                            hitColl.transform.Find(waterName).gameObject.SetActive(true);
                            hitColl.GetComponent<Cup>().ChangeCupState(false);
                        }
                    }
                }
            }
        }
    }
}
