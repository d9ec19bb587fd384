/*
 * Keeps furniture-wide shared state in one singleton: outline materials keyed by color type (built
 * in Init), the current room's FurnitureSceneGlobal, and two panel events. When the close-panel
 * event fires, it deletes every item still being dragged or left floating and then empties both
 * lists. After each scene load it fetches the room's FurnitureSceneGlobal again from the active
 * scene root.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class FurnitureGlobal : MonoSingleton<FurnitureGlobal>
{
    public Dictionary<OutLineMatType, Material> outLintMat =new Dictionary<OutLineMatType, Material>();

    public Dictionary<furnitureType, GameObject> furnitureBorder =new Dictionary<furnitureType, GameObject>();

    public UnityEvent_bool onOpenCloseFurnitureBanshi=new UnityEvent_bool();
    public UnityEvent onCloseFurnitureBanshiClick=new UnityEvent();

    public FurnitureSceneGlobal furnitureSceneGlobal;
    public bool ispc { get { return SystemInfo.deviceType == DeviceType.Desktop; } }

    public bool isEditingFurniture=false;
    /// <summary>
    /// 家具在当前场景的最大值
    /// </summary>
    public static int maxFurnitureCountEachScene=100;

    public override void Init()
    {
        Shader tweenBorderShader = Shader.Find("PP/TweenBorder");
        // The loop index is cast straight to OutLineMatType, so it relies on the enum values
        // running 0..n-1 in order. Each type gets its own material instance.
        for (int i = 0; i < Enum.GetNames(typeof(OutLineMatType)).Length; i++)
        {
            Material material = new Material(tweenBorderShader);
            material.SetFloat("_Thershold", 0.3f);
            OutLineMatType type= (OutLineMatType)i;
            switch (type)
            {
                case OutLineMatType.red:
                    ColorUtility.TryParseHtmlString("#fa565d", out Color color);
                    material.SetColor("_OutlineColor",color);
                    material.SetFloat("_Thershold", 0.1f);
                    // Red starts at the 0.1 threshold set above and pulses to 0.5 and back, one
                    // second each way, forever (-1 loops with Yoyo).
                    material.DOFloat(0.5f, "_Thershold",1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                    break;
                case OutLineMatType.white:
                    material.SetColor("_OutlineColor",Color.white);
                    break;
                case OutLineMatType.yellow:
                    material.SetColor("_OutlineColor",Color.yellow);
                    break;
            }
            // Dictionary.Add throws on a duplicate key, so Init can only fill this dictionary once
            // per instance.
            outLintMat.Add(type, material);
        }
    }


    void Start()
    {
        onCloseFurnitureBanshiClick.AddListener(() =>
        {
            // Dragged items are released through MouseUp before their delete callback and
            // destruction. Only the floating items below decrement the scene's stuff count.
            for (int i = 0; i < furnitureSceneGlobal.dragedFurnitures.Count; i++)
            {
                Furniture item=furnitureSceneGlobal.dragedFurnitures[i];
                item.MouseUp();


                item.onDelFurniture?.Invoke();
                Destroy(item.gameObject);
            }
            foreach (var item in MonoSingleton<FloatFurniture>.Instance.floatFurnitures)
            {
                item.onDelFurniture?.Invoke();
                Destroy(item.gameObject);
                furnitureSceneGlobal.AddStuffCount(-1);
            }
            // Both lists are emptied only after their loops finish, so each loop walks the full
            // set.
            furnitureSceneGlobal.dragedFurnitures.Clear();
            MonoSingleton<FloatFurniture>.Instance.floatFurnitures.Clear();
        });

        MonoSingleton<MyEvent>.Instance.LoadSceneDone += (SceneNameType sceneType) =>
        {
            // Only the rooms that carry a FurnitureSceneGlobal have one; in every other scene this
            // stays null, so callers must not reach it there.
            furnitureSceneGlobal=MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf.GetComponent<FurnitureSceneGlobal>();
        };
    }

    
}
