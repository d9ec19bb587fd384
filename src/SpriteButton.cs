using System.Collections.Generic;
using UnityEngine;

public class SpriteButton : MonoBehaviour
{
    SpriteRenderer Sr;
    public UnityEngine.Events.UnityEvent MyOnClick;
    List<SpriteRenderer> AllSpriteBtn = new List<SpriteRenderer>();
    int MaxLayer = -10000;

    private void Start()
    {
        Sr = GetComponent<SpriteRenderer>();
        // Only buttons that exist when this Start runs are compared.
        var temp = FindObjectsOfType<SpriteButton>();
        for (int i = 0; i < temp.Length; i++)
            AllSpriteBtn.Add(temp[i].transform.GetComponent<SpriteRenderer>());

    }
    void Update()
    {
        if (Util.CommonUtil.SpriteBtn(Sr))
        {
            MaxLayer = -10000;
            for (int i = 0; i < AllSpriteBtn.Count; i++)
            {
                // MaxLayer keeps the highest sortingOrder among the buttons under the pointer,
                // passing over those destroyed since. A click fires only on the topmost of them.
                if (AllSpriteBtn[i] != null && AllSpriteBtn[i].sortingOrder > MaxLayer && Util.CommonUtil.SpriteBtn(AllSpriteBtn[i]))
                {
                    MaxLayer = AllSpriteBtn[i].sortingOrder;
                }
            }
            if (Sr.sortingOrder == MaxLayer)
                MyOnClick.Invoke();
        }
    }
}
