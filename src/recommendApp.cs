/*
 * One recommended-app slot. MyMoreApp5 fills sprite, moreApp and Link, and Update shows them once
 * both sprites are present, with count as a one-shot guard. A Button added at Start opens Link.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class recommendApp : MonoBehaviour
{
    public Sprite sprite;
    Image image;
    Image image2;
    public string Link;
 
    public Sprite moreApp;
    void Start()
    {
        
        image = GetComponent<Image>();
        image2 = transform.GetChild(0).GetComponent<Image>();
        var but = gameObject.AddComponent<Button>();
        but.onClick.AddListener(Btn);
    }
    int count;
    void Update()
    {
        if (sprite!=null && count == 0 && moreApp!=null)
        {
            image.sprite = sprite;
            image.color = new Color(1, 1, 1, 1);
            transform.GetChild(0).gameObject.SetActive(true);
            image2.sprite = moreApp;
            image2.SetNativeSize();
            count += 1;
        }
    }

    public void Btn()
    {
        if (Application.identifier.EndsWith(".huawei"))
        {
            // For ".huawei" builds, the first 20 characters of Link are dropped before the rest is
            // passed to DontDestory.OpenMarket.
            DontDestory.OpenMarket(Link.Remove(0, 20));
            return;
        }
        Application.OpenURL(Link);
        
    }
}
