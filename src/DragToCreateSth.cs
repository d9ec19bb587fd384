/*
 * When touched, spawns a pooled copy of toCreate_Obj at the touch point and hands the active
 * finger to the copy, so the same gesture goes on dragging the new object instead of this spawner.
 */
using UnityEngine;
//拖动生成物体到指定位置，生成的物体必须有TouchItem组件
public class DragToCreateSth : TouchItem {

    public GameObject toCreate_Obj;
    private TouchItem go_TouchItem;
    protected override void Start() {
        base.Start();

        MyOnTouchDown.AddListener(() => {
            // The spawned prefab needs Goods, TouchItem and DragMoveCam components, because each
            // is fetched and used without a check.
            GameObject goods = MonoSingleton<GameObjectPool>.Instance.CreateObject(toCreate_Obj.name, toCreate_Obj, startTouchPos_W, Quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
            goods.GetComponent<Goods>().ThisSortingOrder = MyConst.DragAddSorting;
            //拖拽生成的动物 继续拖拽
            go_TouchItem = goods.GetComponent<TouchItem>();
            goods.GetComponent<DragMoveCam>().canMove = true;
            go_TouchItem.MyOnTouchDown.Invoke();
            go_TouchItem.FingerID = this.FingerID;
            go_TouchItem.touchOn = true;
            go_TouchItem.canMove = true;
            // Giving up the finger id makes this spawner stop tracking the touch that now belongs
            // to the spawned item.
            FingerID = -1;
        });
    }
}
