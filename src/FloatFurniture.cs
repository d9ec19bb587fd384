/*
 * Parks furniture that was released without reaching ground. Each piece is reparented here,
 * outlined in red, given the next sorting order and tweened to a position clamped inside the view.
 * The oldest is destroyed once more than maxCountFloatFurniture are held. The parent itself
 * follows the camera's x and bobs up and down.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Rendering;

public class FloatFurniture : MonoSingleton<FloatFurniture>
{
    /// <summary>
    /// 浮游家具的父节点
    /// </summary>
    public Transform floatFurniturePar;

    /// <summary>
    /// 浮游家具集合
    /// </summary>
    public List<Furniture> floatFurnitures = new List<Furniture>();

    /// <summary>
    /// 最大Float个数
    /// </summary>
    public int maxCountFloatFurniture = 1;

    /// <summary>
    /// Counts up with each added piece and returns to 0 when the furniture panel closes.
    /// </summary>
    private int nowSorting;

    public override void Init()
    {
        floatFurniturePar = transform;

        Vector3 pos = new Vector3(Camera.main.transform.position.x, floatFurniturePar.position.y, floatFurniturePar.position.z);
        floatFurniturePar.position = pos;

        gameObject.AddComponent<SortingGroup>().sortingOrder = 5;
        transform.position = new Vector3(transform.position.x, transform.position.y, -6);

        // Moves the parent 0.2 down and back without end, one second each way.
        transform.DOLocalMoveY(transform.localPosition.y - 0.2f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
    }

    // Start is called before the first frame update
    void Start()
    {
        MonoSingleton<FurnitureGlobal>.Instance.onOpenCloseFurnitureBanshi.AddListener(isOpen =>
        {
            if (!isOpen)
            {
                nowSorting = 0;
            }
        });
    }

    private void Update()
    {
        Vector3 posX = new Vector3(Camera.main.transform.position.x, floatFurniturePar.transform.position.y, floatFurniturePar.transform.position.z);
        // Closes 10% of the x gap to the camera per frame, so the follow speed depends on frame
        // rate.
        floatFurniturePar.transform.position = Vector3.Lerp(floatFurniturePar.transform.position, posX, 0.1f);
    }

    /// <summary>
    /// 添加浮游家具
    /// </summary>
    /// <param name="furniture"></param>
    public void AddFloatFurniture(Furniture furniture)
    {
        furniture.border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.red];

        furniture.transform.SetParent(floatFurniturePar, true);
        furniture.transform.SetLocalZ(0);

        furniture.ThisSortingOrder = nowSorting;
        nowSorting++;

        Bounds mBounds = furniture.groundSpace_Coll2D.bounds;
        // x is clamped to plus or minus HalfScreenWidth_World around this parent. y keeps the
        // collider's bottom at or above rightDownRange and its top at or below world y 5.4; e.g.
        // extents.y 1 allows a highest world center of 4.4.
        Vector3 fitCenter = mBounds.center - transform.position;//浮游家具的大概中心点位置

        //调整坐标
        fitCenter
            = new Vector3
            (

            Mathf.Clamp(fitCenter.x, -MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World,
            MonoSingleton<DontDestory>.Instance.HalfScreenWidth_World),

            Mathf.Clamp(fitCenter.y, (MonoSingleton<MyGlobal>.Instance.rightDownRange.position - transform.position).y + mBounds.extents.y,
            5.4f - transform.position.y - mBounds.extents.y),

            furniture.transform.localPosition.z
            );

        // Shifts the furniture so its ground collider center lands on the clamped point; the tween
        // then uses it as an offset from this parent.
        Vector3 endPoint = furniture.transform.position - mBounds.center + fitCenter + transform.position;

        furniture.move_Tween.Kill(false);
        furniture.move_Tween = furniture.transform.DOLocalMove(endPoint - transform.position, 0.5f);


        floatFurnitures.Add(furniture);
        // With the default max of 1, adding a second piece evicts the first: its onDelFurniture
        // runs, it is destroyed and the stuff count drops by one.
        if (floatFurnitures.Count > maxCountFloatFurniture)
        {
            Furniture destoryer = floatFurnitures[0];
            floatFurnitures.RemoveAt(0);

            destoryer.onDelFurniture?.Invoke();
            Destroy(destoryer.gameObject);

            MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.AddStuffCount(-1);
        }
    }

    public void RemoveFloatFurniture(Furniture furniture)
    {
        floatFurnitures.Remove(furniture);
    }
}
