/*
 * Switches a scene between day and night. Paired day and night sprites are faded by index,
 * day-only and night-only objects are toggled, and the sun can be swapped for the moon. The static
 * DontDestory.isDay holds the current state across scenes. InitDay snaps to that state without
 * animation on Awake and after each scene load, while ChangeDay animates a toggle, flips the flag
 * and updates the global light.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ChangeWeather : MyCollButton
{


    /// <summary>
    /// The day and night arrays are paired by index, so night needs at least as many entries as
    /// day.
    /// </summary>
    public SpriteRenderer[] day, night;
    public List<int> day_order = new List<int>();
    public GameObject[] day_Objs, night_Objs;
    public GameObject sun_Spr = null, moon_Spr = null;

    public Transform sun_Tf = null;
    public bool haveSunMoon = true;
    /// <summary>
    /// This position is recorded once in Awake, so SunDown always brings the sun back to where it
    /// first stood.
    /// </summary>
    private Vector3 sunStartPos;
    /// <summary>
    /// This stays false while a toggle animation runs, so clicks during that time are dropped.
    /// </summary>
    private bool isFinished = true;

    void Awake()
    {
        if (haveSunMoon)
        {

            sunStartPos = sun_Tf.localPosition;
        }

        for (int i = 0; i < day.Length; i++)
        {
            // The day sprites' sorting orders are recorded in the same index order as the day
            // array.
            day_order.Add(day[i].sortingOrder);
        }
        if (haveSunMoon)
        {
            // With a sun, only a click on the sun starts the toggle. Without one, a click on this
            // object does.
            sun_Tf.GetComponent<MyCollButton>()?.OnMouseClick.AddListener(ChangeDay);

        }
        else
        {
            GetComponent<MyCollButton>()?.OnMouseClick.AddListener(ChangeDay);
        }

        // This handler is added on every Awake, and it redraws the current state after each scene
        // load.
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (nameType) =>
        {
            InitDay();

        };


        InitDay();

    }

    private void InitDay()
    {
        if (DontDestory.isDay)
        {
            if (haveSunMoon)
            {
                ChangeSunMoon(true);

            }
            for (int i = 0; i < day.Length; i++)
            {
                night[i].SetColorA(0);
                day[i].SetColorA(1);
            }
            ChangeDayNightObj(true);

        }
        else
        {
            if (haveSunMoon)
            {
                ChangeSunMoon(false);

            }
            for (int i = 0; i < day.Length; i++)
            {
                day[i].SetColorA(0);
                night[i].SetColorA(1);

            }
            ChangeDayNightObj(false);


        }


    }
    public void ChangeDay()
    {
        // Calls made while the previous toggle is still running return right away.
        if (!isFinished)
        {
            return;
        }
        isFinished = false;
        MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.changeWeather, true, false);
        if (DontDestory.isDay)
        {
            if (haveSunMoon)
            {
                SunDown(false);
            }

            for (int i = 0; i < day.Length; i++)
            {
                day[i].DOFade(0, 1);
                // Each night fade reopens the toggle after 1 s. With an empty day array no fade
                // completes, so isFinished stays false and every later call returns early.
                night[i].DOFade(1, 1).OnComplete(() =>
                {
                    isFinished = true;
                });
            }

            ChangeDayNightObj(false);
        }
        else
        {
            if (haveSunMoon)
            {
                // The argument is the body to show after the swap: true brings back the sun, false
                // shows the moon.
                SunDown(true);

            }
            for (int i = 0; i < day.Length; i++)
            {
                day[i].DOFade(1, 1);
                night[i].DOFade(0, 1).OnComplete(() =>
                {
                    isFinished = true;
                });
            }
            ChangeDayNightObj(true);


        }
        // The flag flips after the animations start, and the light receives the new state negated:
        // true when it is now night.
        DontDestory.isDay = !DontDestory.isDay;
        MonoSingleton<MyGlobalLight>.Instance.ChangeSunLight(!DontDestory.isDay);

    }


    private void ChangeDayNightObj(bool isDay)
    {
        // Objects are turned on or off at once, not faded, at the start of the toggle.
        for (int i = 0; i < day_Objs.Length; i++)
        {
            day_Objs[i].SetActive(isDay);
        }
        for (int i = 0; i < night_Objs.Length; i++)
        {
            night_Objs[i].SetActive(!isDay);
        }



    }

    private void ChangeSunMoon(bool isSun)
    {
        sun_Spr.SetActive(isSun);
        moon_Spr.SetActive(!isSun);

    }

    private void SunDown(bool isSun)
    {


        // The sun exits left to x -14 over 1.2 s, jumps to x 12, swaps sun and moon, then returns
        // to its start in 1 s. Its collider stays off for the whole move so it can't be clicked
        // mid-move.
        sun_Tf.GetComponent<Collider2D>().enabled = false;
        sun_Tf.DOLocalMove(new Vector3(-14, 1, sun_Tf.localPosition.z), 1.2f).OnComplete(() =>
        {
            // The jump to x 12 happens off screen on the right, so the return tween comes in from
            // the other side.
            sun_Tf.localPosition = new Vector3(12, 1, sun_Tf.localPosition.z);
            ChangeSunMoon(isSun);



            sun_Tf.DOLocalMove(sunStartPos, 1f).OnComplete(() =>
            {
                sun_Tf.GetComponent<Collider2D>().enabled = true;

            });

        });

    }


}
