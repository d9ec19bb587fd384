/*
 * One item of the scroll effect. Init caches its RectTransform, Image, colour and parent, and each
 * Drag adds to v and lays the item out from the parent's formulas.
 */
using UnityEngine;

//所有的图片 滚动特效 挂载在Toggle_Item上，材质球用UI/Unlit/Text
//修改的话就是颜色变化了
public class UI_Control_ScrollFlow_Item : MonoBehaviour
{
    private UI_Control_ScrollFlow parent;



    [HideInInspector] public RectTransform rect;

    public UnityEngine.UI.Image img;
    public float v;
    //默认横坐标 position x
    private Vector3 p;
    //aka scale
    private Vector3 s;
    //aka scale value
    public float sv;
    private Color color;


    public void Init(UI_Control_ScrollFlow _parent)
    {
        rect = GetComponent<RectTransform>();
        img = GetComponent<UnityEngine.UI.Image>();
        parent = _parent;
        color = img.color;
    }

    /// <summary>
    /// Init must run first. Example: with width 400 and v going from 0 to 1, x becomes 400, alpha
    /// 0.5 and scale 0.6 with the default 1 to 0.6 range.
    /// </summary>
    public void Drag(float value)
    {
        v += value;

        p = rect.localPosition;
        p.x = parent.GetPosition(v);
        rect.localPosition = p;

        color.a = parent.GetApa(v);
        img.color = color;

        sv = parent.GetScale(v);
        s.x = sv;
        s.y = sv;
        s.z = 1;
        rect.localScale = s;
    }
}
