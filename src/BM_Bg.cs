/*
 * Keeps the big-map background strip endless. When the piece at either end of BigMap.mapeItems
 * becomes visible, the piece at the opposite end is moved to that end of the list and placed just
 * past it. The list order must match left-to-right placement, because each new position is worked
 * out from a neighbour's bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BM_Bg : MonoBehaviour {

    Collider coll;
    private void Start()
    {
        coll = this.GetComponent<Collider>();
    }
    private void OnBecameVisible()
    {
        //移动元素顺序 和 移动距离
        if (MonoSingleton<BigMap>.Instance.mapeItems.IndexOf(coll) == 0)
        {
            Collider firstItem = MonoSingleton<BigMap>.Instance.mapeItems[MonoSingleton<BigMap>.Instance.mapeItems.Count - 1];
            MonoSingleton<BigMap>.Instance.mapeItems.Remove(firstItem);
            MonoSingleton<BigMap>.Instance.mapeItems.Insert(0, firstItem);
            // Puts the moved piece left of the new second item, its position x at that item's
            // min.x minus its own half width; e.g. neighbour min.x 10 and extents 5 give x 5.
            firstItem.transform.position = new Vector3(MonoSingleton<BigMap>.Instance.mapeItems[1].bounds.min.x - firstItem.bounds.extents.x, firstItem.transform.position.y, firstItem.transform.position.z);
        }
        else if (MonoSingleton<BigMap>.Instance.mapeItems.IndexOf(coll) == MonoSingleton<BigMap>.Instance.mapeItems.Count - 1)
        {
            Collider lastItem = MonoSingleton<BigMap>.Instance.mapeItems[0];
            MonoSingleton<BigMap>.Instance.mapeItems.Remove(lastItem);
            MonoSingleton<BigMap>.Instance.mapeItems.Add(lastItem);
            // Mirror of the left case: the piece moved to the end is placed half its width past
            // the max.x of the item now second to last.
            lastItem.transform.position = new Vector3(MonoSingleton<BigMap>.Instance.mapeItems[MonoSingleton<BigMap>.Instance.mapeItems.Count - 2].bounds.max.x + lastItem.bounds.extents.x, lastItem.transform.position.y, lastItem.transform.position.z);

        }
    }

}
