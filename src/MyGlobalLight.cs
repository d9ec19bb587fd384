/*
 * Drives a full-screen dark overlay Image whose alpha sets how dark the current scene looks, and
 * remembers that darkness per scene. On save-data events it stores the scene's colour with the
 * night offset removed. On scene load it restores the stored colour, or clear, then re-adds the
 * night offset through a short fade. ChangeLight and ChangeSunLight shift the target alpha by
 * small steps or by day/night-sized steps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class MyGlobalLight : MonoSingleton<MyGlobalLight>
{

    float stepA = 0.05f;
    float dayNightMultiple = 6;
    Image darkImg;
    /// <summary>
    /// Target alpha, kept apart from the live colour so that successive steps accumulate even while
    /// a fade is running.
    /// </summary>
    float endFade;
    /// <summary>
    /// 记录了每个场景的透明度
    /// </summary>
    Dictionary<SceneNameType, Color> eachSceneLight = new Dictionary<SceneNameType, Color>();

    Tweener fadeTwen;

    private void Awake()
    {
        darkImg = GetComponent<Image>();
        endFade = darkImg.color.a;

        MyEvent.Instance.GetMyData += () =>
        {

            // At night, 0.3 (stepA × dayNightMultiple) is taken off before storing, because
            // InitLight adds it back on load. For example, a night alpha of 0.5 is stored as 0.2
            // and restored to 0.5.
            if (!DontDestory.isDay)
            {
                darkImg.color = new Color(0, 0, 0, darkImg.color.a - stepA * dayNightMultiple);
            }

            if (!eachSceneLight.ContainsKey(MyGlobal.Instance.ActiveScene_Enum))
            {
                eachSceneLight.Add(MyGlobal.Instance.ActiveScene_Enum, darkImg.color);
            }
            else
            {
                eachSceneLight[MyGlobal.Instance.ActiveScene_Enum] = darkImg.color;
            }
        };


        MyEvent.Instance.LoadSceneDone += (nameType) =>
        {
            ShowHideDarkImg(true);
            if (eachSceneLight.ContainsKey(nameType))
            {
                darkImg.color = eachSceneLight[nameType];
            }
            else
            {
                darkImg.color = Color.clear;
            }
            // The restored alpha becomes the base that InitLight and later steps add to.
            endFade = darkImg.color.a;
            InitLight( !DontDestory.isDay);
        };
    }

    private void Start()
    {
        eachSceneLight.Add(MyGlobal.Instance.ActiveScene_Enum, darkImg.color);
    }

    /// <summary>
    ///根据时间来进行亮度的设定，这里主要是针对背景亮度而不是角色跟随亮度灯光
    /// </summary>
    /// <param name="toNight"></param>
    void InitLight(bool toNight)
    {
        if (toNight)
        {
            endFade += stepA * dayNightMultiple;
        }
        fadeTwen.Kill();
        fadeTwen = darkImg.DOFade(endFade, 0.2f);
    }

    public void ChangeLight(bool addDark, int multiple = 1)
    {
        if (addDark)
        {
            endFade += stepA * multiple;
        }
        else
        {
            endFade -= stepA * multiple;
            // Lightening stops at 0, while darkening is not capped here.
            if (endFade < 0)
            {
                endFade = 0;
            }
        }
        fadeTwen.Kill();
        fadeTwen = darkImg.DOFade(endFade, 0.2f);
    }

    public void ChangeSunLight(bool toNight)
    {
        if (toNight)
        {
            endFade += stepA * dayNightMultiple;
        }
        else
        {
            endFade -= stepA * dayNightMultiple;
            if (endFade < 0)
            {
                endFade = 0;
            }
        }
        fadeTwen.Kill();
        fadeTwen = darkImg.DOFade(endFade, 0.2f);
    }


    public void ShowHideDarkImg(bool isShow)
    {
        darkImg.enabled = isShow;
    }
}
