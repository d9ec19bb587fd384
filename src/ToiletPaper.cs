/*
 * Hands out up to maxCount pooled paper pieces. CreatePaper spawns one offset by startLocalPos,
 * tweens it to endLocalPos over 0.5 s, stores the tween in its Goods and counts it. AddPaper
 * lowers the count when a piece is gone and creates a new one if none is waiting at the holder.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 厕纸，创建厕纸
/// </summary>
public class ToiletPaper : MonoBehaviour
{
    public GameObject toCreate_Obj;
    /// <summary>
    /// 创建纸张过程开始的位置
    /// </summary>
    public Vector3 startLocalPos;
    /// <summary>
    /// 创建纸张过程结束位置
    /// </summary>
    public Vector3 endLocalPos;

    [HideInInspector]
    public GameObject createdPaper;
    /// <summary>
    /// At maxCount pieces out, CreatePaper does nothing until AddPaper frees a slot.
    /// </summary>
    private int createdCount;
    public int maxCount = 10;

    private void Start()
    {
        CreatePaper();
    }

    public void CreatePaper()
    {
        if (createdCount < maxCount)
        {
            GameObject go = MonoSingleton<GameObjectPool>.Instance.
                CreateObject(toCreate_Obj.name, toCreate_Obj, transform.position + startLocalPos, Quaternion.identity, transform);

            createdPaper = go;

            Tweener tween = go.transform.DOLocalMove(endLocalPos, 0.5f);
            go.GetComponent<Goods>().move_Tween = tween;

            createdCount++;
        }
    }

    public void AddPaper()
    {
        createdCount--;
        if (createdPaper == null)
        {
            CreatePaper();
        }
    }
}
