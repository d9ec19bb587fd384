/*
 * Clicking the printer blocks further clicks and slides the top white paper, the last child of
 * paper_Par, to whitePaperEndPosY_L. At the same time it takes a pooled printed sheet with a
 * random sprite from paperSprs, which slides to createPaperEndPosY_L after 0.2 s. When the sheet
 * arrives at 0.7 s, the white paper returns to the bottom of the stack at its start position and
 * clicking works again.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 打印机
/// </summary>
public class Printer : MyCollButton
{
    /// <summary>
    /// 生成的白纸
    /// </summary>
    public Transform paper_Par;
    /// <summary>
    /// 生成的纸张
    /// </summary>
    public GameObject createPaper_Obj;
    /// <summary>
    /// 白纸移动结束时，本地坐标Y值
    /// </summary>
    public float whitePaperEndPosY_L;
    /// <summary>
    /// 打印好的纸张父级
    /// </summary>
    public Transform createPaper_Par;
    /// <summary>
    /// 生成的纸张移动结束时，本地坐标Y值
    /// </summary>
    public float createPaperEndPosY_L;
    /// <summary>
    /// 打印出的纸张库
    /// </summary>
    public List<Sprite> paperSprs = new List<Sprite>();

    private void Start()
    {
        OnMouseClick.AddListener(PrintPaper);
    }

    private void PrintPaper()
    {
        canClick = false;

        Transform paper = paper_Par.GetChild(paper_Par.childCount - 1);
        Vector3 childStartPos = paper.localPosition;
        paper.DOLocalMoveY(whitePaperEndPosY_L, 0.5f);

        GameObject createPaper = MonoSingleton<GameObjectPool>.Instance.CreateObject(
            createPaper_Obj.name, createPaper_Obj, createPaper_Par.position, Quaternion.identity, createPaper_Par);

        createPaper.GetComponent<SpriteRenderer>().sprite = paperSprs[Random.Range(0, paperSprs.Count)];

        Goods go_Goods = createPaper.GetComponent<Goods>();
        // The sheet cannot be dragged until its move ends, when the completion callback allows it.
        go_Goods.SetCanDrag(false);
        createPaper.transform.DOLocalMoveY(createPaperEndPosY_L, 0.5f).SetDelay(0.2f).OnComplete(() =>
        {
            paper.SetAsFirstSibling();
            paper.localPosition = childStartPos;
            canClick = true;
            go_Goods.SetCanDrag(true);
        });
    }
}
