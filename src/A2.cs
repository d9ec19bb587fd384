using UnityEngine;
using System;

#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.SceneManagement;
#endif

[ExecuteInEditMode]
public class A2 : MonoBehaviour
{
    public string startWith;
    void Start()
    {
    }


    private void OnGUI()
    {
        if (GUILayout.Button("执行"))
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform currObj = transform.GetChild(i);
                if (currObj.GetComponent<BanshiItem_Furniture>())
                {
                    currObj.GetComponent<BanshiItem_Furniture>().furnitureType = (furnitureType)Enum.Parse(typeof(furnitureType), startWith + (i + 1).ToString());
                    currObj.gameObject.name = currObj.GetComponent<BanshiItem_Furniture>().furnitureType.ToString();
                }
                else
                {
                    currObj.GetComponent<BanshiItem_Toy>().furnitureType = (furnitureType)Enum.Parse(typeof(furnitureType), startWith + (i + 1).ToString());
                    currObj.gameObject.name = currObj.GetComponent<BanshiItem_Toy>().furnitureType.ToString();
                }

            }
            DestroyImmediate(this);
        }
    }
}
