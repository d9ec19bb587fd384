/*
 * A touchable clothes slot that shows the "_jia" sprite for its SetClothes name. Awake binds
 * undress to clearing that sprite, and change to setting it and reporting the name through
 * onChangeClose. Pressing a filled slot spawns a floor UndressedClothes and passes it this touch's
 * finger so it continues the drag. It then empties the slot and reports an empty name. Release
 * forwards to that item's MouseUp.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SetClothes))]
public class WardrobeClothes : TouchItem
{
    public SetClothes setclothes;

    public Action<string> onChangeClose;


    SpriteRenderer clothes_SR;

    UndressedClothes undressClothes;
    void Awake()
    {
        setclothes = GetComponent<SetClothes>();
        clothes_SR = GetComponent<SpriteRenderer>();
        setclothes.forHitColl = GetComponent<Collider>();
        setclothes.undressClothes += () =>
        {
            clothes_SR.sprite = null;
        };
        setclothes.changeClothes += (string clothesName) =>
        {
            if (clothesName != null)
            {
                clothes_SR.sprite = MonoSingleton<MyGlobal>.Instance.allClothes_Spr[clothesName][clothesName + "_jia"];
                onChangeClose?.Invoke(clothesName);
            }
        };

        MyOnTouchDown.AddListener(MouseDown);
        MyOnTouchUp.AddListener(MouseUp);
    }

    void MouseDown()
    {
        
        if (!string.IsNullOrEmpty(setclothes.clothesName))
        {
            undressClothes = MonoSingleton<GameObjectPool>.Instance.CreateObject("floorClothes",MonoSingleton<MyGlobal>.Instance.floorClothes, transform.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf).GetComponent<UndressedClothes>();
            undressClothes.SetClothes(setclothes.clothesName);
            undressClothes.FingerID = FingerID;
            undressClothes.touchOn=true;
            undressClothes.GetComponent<SpriteRenderer>().sortingOrder = MyConst.DragAddSorting;
            GetComponent<SetClothes>().UndressClothes();
            onChangeClose?.Invoke("");
        }
        // Clearing FingerID after handing it to the spawned item detaches this slot from the
        // current touch.
        FingerID = -1;
    }

    void MouseUp()
    {
        undressClothes.MouseUp();
    }

    private void Reset()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        box.size = new Vector3(box.size.x, box.size.y, 20);
    }
}
