/*
 * A wearer slot. When pressed while its SetClothes holds clothes, it takes a DragedClothes from
 * the pool and names it from its CBody child's sprite name. It hands that object this finger, then
 * undresses itself and fires onUndressClothes. Release forwards to that object's _MouseUp.
 */
using UnityEngine;
using UnityEngine.Events;


public class YijiaClothes : TouchItem
{
    private GameObject dragClothes_Obj;

    [HideInInspector]
    public UnityEvent onUndressClothes;

    [HideInInspector]
    public UnityEvent ondressClothes;



    protected override void Start()
    {
        base.Start();
        
        MyOnTouchDown.AddListener(MouseDown);
        MyOnTouchUp.AddListener(MouseUp);
    }

    /// <summary>
    /// 鼠标按下
    /// </summary>
    private void MouseDown()
    {
        if (!string.IsNullOrEmpty(GetComponent<SetClothes>().clothesName))
        {
            dragClothes_Obj = MonoSingleton<GameObjectPool>.Instance.CreateObject("DragClothes",MonoSingleton<MyGlobal>.Instance.dragedClothes_Obj,transform.position,Quaternion.identity);
            // The name is the text before the first '_': for example, "A_1" gives "A".
            string dragClothesName = FindHelper.FindChild<SpriteRenderer>(transform,"CBody").sprite.name.Split('_')[0];
            dragClothes_Obj.GetComponent<DragedClothes>()._StartDrag(dragClothesName);
            dragClothes_Obj.GetComponent<DragedClothes>().FingerID = FingerID;
            dragClothes_Obj.GetComponent<DragedClothes>().touchOn = true;
            GetComponent<SetClothes>().UndressClothes();
            onUndressClothes.Invoke();
        }
        touchOn = false;
    }

    /// <summary>
    /// 鼠标抬起
    /// </summary>
    private void MouseUp()
    {
        // Skips release if no press has created a dragged object yet. _MouseUp itself ignores an
        // object that was already released.
        if (dragClothes_Obj) dragClothes_Obj.GetComponent<DragedClothes>()._MouseUp();
    }


}
