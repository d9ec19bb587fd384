/*
 * Saves one outfit's layout on Start. It takes the clothes name from CBody's sprite name, up to
 * the first underscore. For each BodyEnum part it records the child's sprite name and local
 * position in a piece entry. It then adds the outfit to ClothesSavePos and writes the JSON.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToSavePos : MonoBehaviour {
    void Start() {
        string clothesName = FindHelper.FindChild<SpriteRenderer>(transform, "CBody").sprite.name.Split('_')[0];
        Dictionary<BodyEnum, ClothesPiese> posDic = new Dictionary<BodyEnum, ClothesPiese>();
        for(int i = 0; i < System.Enum.GetNames(typeof(BodyEnum)).Length; i++) {
            ClothesPiese clothesPieseInfo = new ClothesPiese();
            if(FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString()).sprite == null) {
                // A part with no sprite gets an empty name and a zero position. ChangeClothes_Edit
                // then keeps that part's sprite unchanged and moves it to that saved position.
                clothesPieseInfo.sprName = "";
                posDic.Add((BodyEnum)i, clothesPieseInfo);
                continue;
            }
            clothesPieseInfo.sprName = FindHelper.FindChild<SpriteRenderer>(transform, ((BodyEnum)i).ToString()).sprite.name;
            clothesPieseInfo.clothesPos = FindHelper.FindChild(transform, ((BodyEnum)i).ToString()).localPosition;
            posDic.Add((BodyEnum)i, clothesPieseInfo);
        }
        // Dictionary.Add throws if an outfit with this name is already stored.
        ClothesSavePos.Instance.DataInfo.AllClothesPos.Add(clothesName, posDic);
        // Passing null makes CreateJson save the data just modified.
        ClothesSavePos.Instance.CreateJson(null);
    }
}
