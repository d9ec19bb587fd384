/*
 * Follows a furniture item during the beginner lead. Pressing it ends BeginnerLead's drag hint,
 * and dragging copies the panel item's isDragOut flag. Releasing after a drag-out sends the hint
 * hand to the furniture button and swaps the first lead mask for the second.
 */
using UnityEngine;

/// <summary>
/// 搬家家具点击后，再拖出引导
/// </summary>
public class Lead_BanshiFurniture : MonoBehaviour
{
    /// <summary>
    /// 第一次引导用，拿到类里的判断是否拖出
    /// </summary>
    public BanshiItem_Furniture furniture_Bnashi;
    /// <summary>
    /// Only updated while dragging during the lead, so it keeps the last copied value between
    /// drags.
    /// </summary>
    private bool isDragOut;

    private Collider2D coll2D;

    void Start()
    {
        coll2D = GetComponent<Collider2D>();
    }

    public void SetCanClick(bool canClick)
    {
        // Mouse callbacks depend on the Collider2D, so disabling it blocks press, drag and release
        // on this item.
        coll2D.enabled = canClick;
    }

    void OnMouseDown()
    {
        // 第一次点击这个家具
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
        {
            MonoSingleton<BeginnerLead>.Instance.EndDragHint();
        }
    }

    void OnMouseUp()
    {
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead && isDragOut)
        {
            // 拖出后，引导去第二层购买
            MonoSingleton<BeginnerLead>.Instance.hintHand.transform.position = MonoSingleton<Banshi_Furniture>.Instance.furniture_Btn.transform.position;
            MonoSingleton<BeginnerLead>.Instance.hintHand.transform.localScale = new Vector3(-1, 1, 1);
            MonoSingleton<BeginnerLead>.Instance.hintHand.gameObject.SetActive(true);
            MonoSingleton<BeginnerLead>.Instance.hintHand.ClickHint();
            MonoSingleton<BeginnerLead>.Instance.furnitureLeadMask.SetActive(false);
            MonoSingleton<BeginnerLead>.Instance.furnitureLeadMask2.SetActive(true);
        }
    }

    void OnMouseDrag()
    {
        if (MonoSingleton<SaveReadInfo>.Instance.DataInfo.beginnerLead)
        {
            isDragOut = furniture_Bnashi.isDragOut;
        }
    }
}
