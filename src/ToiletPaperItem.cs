/*
 * Links a paper piece to its ToiletPaper parent. The first touch after enabling takes the piece
 * off the holder and asks for the next one, and trash or onDel returns its slot through AddPaper.
 */
using UnityEngine;

/// <summary>
/// 厕纸移动后，触发父级继续创建厕纸
/// </summary>
public class ToiletPaperItem : MonoBehaviour
{
    /// <summary>
    /// 依赖组件：拖动，点击
    /// </summary>
    private ToiletPaper toiltePaper;
    private bool canCreatePaper = true;

    private void OnEnable()
    {
        // The parent component converts to bool, so this is true only when the piece is enabled
        // under a ToiletPaper; each re-enable resets it.
        canCreatePaper = GetComponentInParent<ToiletPaper>();
    }

    private void Start()
    {
        toiltePaper = GetComponentInParent<ToiletPaper>();

        GetComponent<TouchItem>().MyOnTouchDown.AddListener(() =>
        {
            if (canCreatePaper)
            {
                toiltePaper.createdPaper = null;
                canCreatePaper = false;
                toiltePaper?.CreatePaper();
            }
        });

        GetComponent<Goods>().OnInTrash.AddListener(() =>
        {
            toiltePaper.AddPaper();
        });
        GetComponent<Toys_F>()?.onDel.AddListener(() =>
        {
            toiltePaper.AddPaper();
        });
    }
}
