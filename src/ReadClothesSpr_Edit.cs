/*
 * Groups every sprite in Resources/yifu under the part of its name before the first underscore.
 * For example, abc_body is filed under abc, keyed by its full name.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ReadClothesSpr_Edit : MonoSingleton<ReadClothesSpr_Edit> {
    public Dictionary<string, Dictionary<string, Sprite>> allClothes_Spr = new Dictionary<string, Dictionary<string, Sprite>>();
    private void Awake() {
        Sprite[] sprites = Resources.LoadAll<Sprite>("yifu");
        foreach(Sprite item in sprites) {
            string clothesName = item.name.Split('_')[0];
            if(!allClothes_Spr.ContainsKey(clothesName)) {
                allClothes_Spr.Add(clothesName, new Dictionary<string, Sprite>());
            }
            // Dictionary.Add throws if two sprites in the folder share a full name.
            allClothes_Spr[clothesName].Add(item.name, item);
        }
    }
}
