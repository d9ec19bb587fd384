/*
 * Holds the clothes name for a wearer and forwards undress and change requests to delegates bound
 * by the owning component. ChangeClothes always undresses first, which clears the name, and then
 * stores the new name. The change delegate runs only for a non-empty name, and a sound plays when
 * the object is inside a Character.
 */
using UnityEngine;
using System;

public class SetClothes : MonoBehaviour
{

    public string clothesName;
        
    /// <summary>
    /// 用于把拖出来的衣服放在上面
    /// </summary>
    public Collider forHitColl;

    public Action undressClothes;
    public Action<string> changeClothes;
    


    public void UndressClothes()
    {
        clothesName = null;
        if (undressClothes==null)
        {
            Debug.LogError("没有绑定脱衣方法");
            return;
        }
        undressClothes();
    }

    public void ChangeClothes(string clothesName)
    {
        print("换的衣服名字*********" + clothesName);

        UndressClothes();
        
        this.clothesName = clothesName;

        if (!string.IsNullOrEmpty(clothesName))
        {
            if (changeClothes==null)
            {
                Debug.LogError("没有绑定换装方法");
                return;
            }
            
            if (GetComponentInParent<Character>())
            {
                MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.ChangeClothes);
            }
            changeClothes(clothesName);
        }
    }
}
