/*
 * A clothes slot drawn as separate body-part children, one per BodyEnum value. Its SetClothes
 * delegates either clear every part, or set each part's sprite and local position from
 * ClothesSavePos data for a given name. Awake binds those delegates and then applies the Inspector
 * clothesName. Pressing a slot that has clothes spawns a floor UndressedClothes that takes over
 * the touch and empties the slot. Release is forwarded only if that press found clothes.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SetClothes))]
public class WardrobeClothes_CharacterLike : TouchItem
{
    public SetClothes setclothes;

    public Action<string> onChangeClose;

    UndressedClothes undressClothes;

    bool haveClothes;
    void Awake()
    {
        setclothes = GetComponent<SetClothes>();
        setclothes.forHitColl = GetComponent<Collider>();
        setclothes.undressClothes += undressClothes_b;
        setclothes.changeClothes += changeClothes_b;

        MyOnTouchDown.AddListener(MouseDown);
        MyOnTouchUp.AddListener(MouseUp);

        // This must come after the delegates are bound, otherwise SetClothes would log missing
        // delegates and draw nothing.
        setclothes.ChangeClothes(setclothes.clothesName);
    }

    void MouseDown()
    {
        // Undressing sets the name to null, so a second press on an emptied slot spawns nothing.
        haveClothes = setclothes.clothesName != null;
        if (haveClothes)
        {
            undressClothes = MonoSingleton<GameObjectPool>.Instance.CreateObject("floorClothes", MonoSingleton<MyGlobal>.Instance.floorClothes, transform.position, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf).GetComponent<UndressedClothes>();
            undressClothes.SetClothes(setclothes.clothesName);
            undressClothes.FingerID = FingerID;
            undressClothes.touchOn = true;
            undressClothes.GetComponent<SpriteRenderer>().sortingOrder = MyConst.DragAddSorting;
            GetComponent<SetClothes>().UndressClothes();
            onChangeClose?.Invoke("");
        }
        FingerID = -1;
    }

    void MouseUp()
    {
        if (haveClothes)
        {
            undressClothes.MouseUp();
        }
    }

    private void Reset()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        box.size = new Vector3(box.size.x, box.size.y, 5);
    }

    #region 方法绑定
    void undressClothes_b()
    {
        // Iterates by index, so BodyEnum values must run from 0 to count-1 for every cast to hit a
        // member.
        for (int i = 0; i < Enum.GetNames(typeof(BodyEnum)).Length; i++)
        {
            FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString()).sprite = null;
        }
    }

    void changeClothes_b(string clothesName)
    {
        for (int i = 0; i < Enum.GetNames(typeof(BodyEnum)).Length; i++)
        {
            ClothesPiese clothesPiese = MonoSingleton<ClothesSavePos>.Instance.DataInfo.AllClothesPos[clothesName][(BodyEnum)i];
            var clothesSR = FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString());
            // An empty sprite name keeps the part's current sprite, but the part is still moved to
            // the saved position.
            if (!string.IsNullOrEmpty(clothesPiese.sprName))
            {
                clothesSR.sprite = MonoSingleton<MyGlobal>.Instance.allClothes_Spr[clothesName][clothesPiese.sprName];
            }
            clothesSR.transform.localPosition = clothesPiese.clothesPos;
        }
    }
    #endregion
}
