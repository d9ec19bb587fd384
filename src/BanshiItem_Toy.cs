/*
 * Drives a pooled copy of a furniture object while it is dragged out of the item list. The copy is
 * created at x -500, then shown and grabbed on drag-out, moved on each drag, released on mouse up
 * and returned to the pool on collect. CreateToyTCInstance must run first, and collect leaves the
 * field null.
 */
using UnityEngine;

public class BanshiItem_Toy : BanshiItem_Furniture
{
    private Goods toy_TCT;

    protected override void CreateToyTCInstance()
    {
        toy_TCT = MonoSingleton<GameObjectPool>.Instance.CreateObject(Furniture_Obj, new Vector3(-500f, 0, 0)).GetComponent<Goods>();
    }

    protected override void ToyTCOutBanShi(Vector3 mousePosW)
    {
        toy_TCT.startTouchPos_W = new Vector3(mousePosW.x, mousePosW.y, toy_TCT.transform.position.z);
        toy_TCT.gameObject.SetActive(true);
        MonoSingleton<Banshi_Furniture>.Instance.SetScrollCanUse(false);

        toy_TCT.MouseDown();
        // Set after MouseDown, so whatever offset it computed is replaced by zero.
        toy_TCT.offset = Vector3.zero;
    }

    protected override void ToyTCDrag(Vector3 mousePosW)
    {
        toy_TCT.touchPos = Input.mousePosition;
        toy_TCT.touchPos_W = new Vector3(mousePosW.x, mousePosW.y, toy_TCT.transform.position.z);
        toy_TCT.DragMove();
        toy_TCT.OnTouchDrag();
    }

    protected override void ToyTCMouseUp()
    {
        toy_TCT.MouseUp();
    }

    protected override void ToyTCCollect()
    {
        MonoSingleton<GameObjectPool>.Instance.MyDestory(toy_TCT.gameObject);
        toy_TCT = null;
    }

    protected override void Reset()
    {
        base.Reset();
        siteType = FurnitureSiteType.toy;
    }
}
