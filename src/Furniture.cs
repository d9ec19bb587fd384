/*
 * Makes a piece of furniture draggable while furniture editing is on and decides where it settles
 * when released. MouseDown lifts it out of the float list and the scene's per-site list, and
 * DragMove snaps it onto the delete tool within 3 units of the touch. MouseUp either deletes it or
 * calls HitVessel, which hands it to FurnitureHitSth over a trueGround vessel and to
 * FloatFurniture otherwise. Outline visibility follows the editing panel's events.
 * GetFurnitureData and SetFurnitureData save and restore placement, storing the parent as a name
 * path.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using DG.Tweening;
using System.Text;

/// <summary>
/// 家具, 家具物
/// </summary>
[RequireComponent(typeof(DragMoveCam))]
[RequireComponent(typeof(CreateTexture))]
public class Furniture : TouchItem, ISortingOrder
{
    /// <summary>
    /// 家具类型
    /// </summary>
    public furnitureType furnitureType;
    /// <summary>
    /// 家具场地类型
    /// </summary>
    public FurnitureSiteType siteType;

    /// <summary>
    /// 描边
    /// </summary>
    public SpriteRenderer border;

    /// <summary>
    /// 地面基础碰撞盒
    /// </summary>
    public Collider2D groundSpace_Coll2D;

    /// <summary>
    /// 结束位置的包围盒,基于私人椅子的本地坐标
    /// </summary>
    public Bounds endBounds;

    /// <summary>
    /// 移动动画
    /// </summary>
    public Tweener move_Tween;


    /// <summary>
    /// 当前的排序层级
    /// </summary>
    public int ThisSortingOrder
    {
        // Uses the SortingGroup when Awake found one, otherwise the SpriteRenderer. The setter
        // writes to the same component, so a grouped piece sorts as a whole.
        get
        {
            if (this_SG)
            {
                return this_SG.sortingOrder;
            }
            else
            {
                return this_SR.sortingOrder;
            }
        }
        set
        {
            if (this_SG)
            {
                this_SG.sortingOrder = value;
            }
            else
            {
                this_SR.sortingOrder = value;
            }
        }
    }


    //-------------------


    private SortingGroup this_SG; //SortingGroup组件
    private SpriteRenderer this_SR; //SpriteRenderer 组件

    protected bool isReadyDel;//准备回收

    protected CreateTexture createTexture;//描线处理

    protected SceneNameType nowSceneType;

    #region 编辑相关

    /// <summary>
    /// 按下后显示
    /// </summary>
    public System.Action onShowBorder;

    /// <summary>
    /// 按下后隐藏
    /// </summary>
    public System.Action onHideBorder;

    /// <summary>
    /// 删除回调
    /// </summary>
    public System.Action onDelFurniture;

    #endregion



    #region 生命周期

    protected virtual void Awake()
    {
        // Cached in Awake so ThisSortingOrder works for callers that run before Start.
        this_SG = GetComponent<SortingGroup>();
        this_SR = GetComponent<SpriteRenderer>();
    }

    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();

        nowSceneType = MonoSingleton<MyGlobal>.Instance.ActiveScene_Enum;

        createTexture = GetComponent<CreateTexture>();
        createTexture.Init();
        // CreateBorder runs only when no border was assigned. The border is then shown only while
        // furniture editing is on.
        if (!border)
        {
            createTexture.CreateBorder();
        }
        border.gameObject.SetActive(MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture);


        // Looked up by the child name GroundColl, replacing any earlier value; HitVessel and
        // FloatFurniture both read its bounds.
        groundSpace_Coll2D = FindHelper.FindChild<Collider2D>(transform, "GroundColl");

        MyOnTouchDown.AddListener(MouseDown);
        MyOnTouchUp.AddListener(MouseUp);

        // These four subscriptions are undone in OnDestroy, so a new one here needs a matching
        // removal there.
        MonoSingleton<FurnitureGlobal>.Instance.onOpenCloseFurnitureBanshi.AddListener(OnOpenCloseFurnitureBanshi);
        MonoSingleton<FurnitureGlobal>.Instance.onCloseFurnitureBanshiClick.AddListener(OnCloseFurnitureBanshiClick);
        MonoSingleton<MyEvent>.Instance.GetMyData += OnGetMyData;
        MonoSingleton<MyEvent>.Instance.LoadSceneDone += OnLoadSceneDone;


        // Invoked on deletion, both from the delete tool in MouseUp and when FloatFurniture evicts
        // the piece.
        onDelFurniture += DestroyBorder;
        onDelFurniture += ResetFurnitureChara;
    }

    private void OnDestroy()
    {
        MonoSingleton<FurnitureGlobal>.Instance.onOpenCloseFurnitureBanshi.RemoveListener(OnOpenCloseFurnitureBanshi);
        MonoSingleton<FurnitureGlobal>.Instance.onCloseFurnitureBanshiClick.RemoveListener(OnCloseFurnitureBanshiClick);
        MonoSingleton<MyEvent>.Instance.GetMyData -= OnGetMyData;
        MonoSingleton<MyEvent>.Instance.LoadSceneDone -= OnLoadSceneDone;
    }

    #endregion


    /// <summary>
    /// 打开或关闭家具编辑面板时
    /// </summary>
    /// <param name="isOpen"></param>
    void OnOpenCloseFurnitureBanshi(bool isOpen)
    {
        if (isOpen && gameObject.activeInHierarchy)//开启编辑模式，显示描边
        {
            StartPutFurniture();
        }
    }

    /// <summary>
    /// 关闭家具拖拽面板时
    /// </summary>
    void OnCloseFurnitureBanshiClick()
    {
        if (gameObject.activeInHierarchy)
        {
            FinishedPutFurniture();
        }
    }

    /// <summary>
    /// 当读取数据时，如果从本场景前往OutClinic场景，那么删除描边
    /// </summary>
    void OnGetMyData()
    {
        // Runs only when the next scene is OutClinic and the previous one is the scene this
        // furniture was created in. The own border, the CreateTexture border and the shared
        // per-type border are destroyed, and the dictionary entry is removed.
        if (MonoSingleton<DontDestory>.Instance.nextSceneName == SceneNameType.OutClinic && MonoSingleton<DontDestory>.Instance.lastSceneName == nowSceneType)
        {
            Destroy(border.gameObject);
            border = null;
            createTexture.DestroyBorder();
            if (MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder.ContainsKey(furnitureType))
            {
                Destroy(MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder[furnitureType]);
                MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder.Remove(furnitureType);
            }
        }
    }

    /// <summary>
    /// 场景读取完成时
    /// </summary>
    void OnLoadSceneDone(SceneNameType sceneType)
    {
        if (sceneType == nowSceneType)
        {
            // After its own scene finishes loading, the border is recreated if missing and left
            // hidden.
            if (!border)
            {
                createTexture.CreateBorder();
            }
            border.gameObject.SetActive(false);
        }
    }

    public void DestroyBorder()
    {
        bool have = false;

        Furniture[] ffs = FindObjectsOfType<Furniture>();  //其他家具物



        // The shared outline of this furnitureType is kept while any other Furniture of the same
        // type is found. Only the last one removes its border, the CreateTexture border and the
        // furnitureBorder entry.
        foreach (Furniture item in ffs)//如果还有同类型家具则不清除
        {
            if (item == this) continue;

            if (item.furnitureType == furnitureType)
            {
                have = true;
                break;
            }
        }

        if (!have)
        {
            createTexture.DestroyBorder();
            Destroy(border.gameObject);

            if (MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder.ContainsKey(furnitureType))
            {
                Destroy(MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder[furnitureType]);
                MonoSingleton<FurnitureGlobal>.Instance.furnitureBorder.Remove(furnitureType);
            }
        }
    }

    #region Touch事件
    public virtual void MouseDown()
    {
        // Lifts the piece: it is registered as dragged, and sorting order 320 draws it above
        // others. The outline turns yellow, and the piece leaves both the floating list and
        // Furnitures_InScene for its siteType before being reparented to the active scene root.
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.dragedFurnitures.Add(this);

        MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.ShowDelTool();

        ThisSortingOrder = 320;
        border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.yellow];

        MonoSingleton<FloatFurniture>.Instance.RemoveFloatFurniture(this);
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[siteType].Remove(this);

        move_Tween.Kill(false);

        canMove = true;
        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);

        // Keeps the grab offset between the object and the first touch point so the piece does not
        // jump to the finger.
        offset = transform.position - startTouchPos_W;

        dragMoveCam.canMove = true;
    }

    public virtual void MouseUp()
    {
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.dragedFurnitures.Remove(this);
        if (isReadyDel)
        {
            SetCanDrag(false);
            transform.DOScale(0f, 0.5f).OnComplete(() =>
            {
                // onDelFurniture runs before Destroy, so the border cleanup and character reset
                // still find this object in the hierarchy; the stuff count then drops by one.
                onDelFurniture?.Invoke();
                Destroy(gameObject);
                MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.HideDelTool();

                MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.AddStuffCount(-1);
            });
        }
        else
        {
            MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.HideDelTool();
            // Otherwise placement is recomputed from the top of the ground collider.
            HitVessel();
        }
    }

    public override void DragMove()
    {
        float dis = Vector2.Distance(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, touchPos_W);
        // Unlike the Cup_F and Food_F checks, this does not depend on isEditingFurniture. Within 3
        // world units of the delete tool the piece snaps to it in 0.2 seconds and is marked for
        // deletion.
        if (dis < 3)
        {
            move_Tween.Kill(false);
            move_Tween = transform.DOMove(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, 0.2f);
            dragMoveCam.canMove = false;
            isReadyDel = true;
        }
        else
        {
            if (isReadyDel)
            {
                dragMoveCam.canMove = true;
                isReadyDel = false;
                move_Tween.Kill(false);
            }

            base.DragMove();
        }
    }

    public override void OnTouchDrag()
    {
        base.OnTouchDrag();
    }

    /// <summary>
    /// 停止Tween移动
    /// </summary>
    public void KillTweens()
    {
        move_Tween.Kill(false);
    }
    #endregion

    /// <summary>
    /// 当家具物被放在房间外
    /// </summary>
    public virtual void OnFurnitureOutBanshi()
    {
        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        ThisSortingOrder = 320;
    }

    public virtual void HitVessel()
    {
        HitVessel(MyUtil.GetUpPoint(groundSpace_Coll2D.bounds));
    }

    public virtual void HitVessel(Vector2 rayOrigin)
    {
        // When the bottom of the ground collider is above canOnGround_Tf, no raycast is made and
        // the piece floats.
        if (MyUtil.GetDownPoint(groundSpace_Coll2D.bounds).y > MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.canOnGround_Tf.position.y)
        {
            MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
            return;
        }

        rayOrigin = MonoSingleton<MyGlobal>.Instance.Fit_InScreen(Coll, rayOrigin);

        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);
        // The first trueGround vessel among the hits, in the order RaycastAll returned them, wins.
        // Vessels with any other title are ignored.
        foreach (var item in hits)
        {
            Vessel v = item.collider.GetComponent<Vessel>();
            if (v && v.Mytitle == _MyTitleEnum.trueGround)//如果命中了地面
            {
                MonoSingleton<FurnitureHitSth>.Instance.HitGround(this, v);
                return;
            }
        }

        //没有命中地面，则悬浮
        MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(this);
    }

    /// <summary>
    /// 完成摆放
    /// </summary>
    public virtual void FinishedPutFurniture()
    {
        border.gameObject.SetActive(false);
        SetCanDrag(false);
    }

    /// <summary>
    /// 开始摆放
    /// </summary>
    public virtual void StartPutFurniture()
    {
        border.gameObject.SetActive(true);
        SetCanDrag(true);
    }

    /// <summary>
    /// 获取家具数据
    /// </summary>
    /// <returns></returns>
    public virtual furnitureData GetFurnitureData()
    {
        // The world position is saved with the parent path, so SetFurnitureData can reparent first
        // and then restore the exact position.
        return new furnitureData
        {
            furnitureType = furnitureType,

            siteType = siteType,

            parentPath = GetParentPath(),

            pos_W = transform.position,

            SortingOrder = ThisSortingOrder,

            endBounds = new BoundsData()
            {
                center = endBounds.center,
                size = endBounds.size
            },
        };
    }

    /// <summary>
    /// 设置家具数据
    /// </summary>
    public virtual void SetFurnitureData(furnitureData data)
    {
        furnitureType = data.furnitureType;

        siteType = data.siteType;

        // The stored path is looked up under the active scene's transform. The world position is
        // assigned after reparenting, so it does not depend on the new parent.
        transform.SetParent(FindHelper.FindChild(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf, data.parentPath));

        transform.position = data.pos_W;

        ThisSortingOrder = data.SortingOrder;

        endBounds = new Bounds(data.endBounds.center, data.endBounds.size);

        // A restored piece may lack its border until Start calls CreateBorder, so the coroutine
        // waits for it before hiding it and disabling dragging.
        CoroutineUtils.StartCoroutine_z(HideBorder());
    }


    /// <summary>
    /// 获取当前家具物的父链
    /// </summary>
    /// <returns></returns>
    public string GetParentPath()
    {
        StringBuilder pStr = new StringBuilder();

        Transform p = transform.parent;
        // Builds the path from the direct parent upward and stops before the root. With root
        // Scene, then Room, then Wall as the parent, it gives "Room/Wall". A parent is required,
        // since its name is read before the loop.
        pStr.Insert(0, p.name);
        p = p.parent;
        while (p != null && transform.root != p)
        {
            pStr.Insert(0, p.name + "/");
            p = p.parent;
        }
        print(pStr);

        return pStr.ToString();
    }

    IEnumerator HideBorder()
    {
        // Checked once per frame until border is set.
        yield return new WaitUntil(delegate () { return border != null; });
        FinishedPutFurniture();
    }

    /// <summary>
    /// 重置家具内的AI
    /// </summary>
    public virtual void ResetFurnitureChara()
    {
        for (int i = 0; i < MonoSingleton<BanShi>.Instance.outBanshiChara.Count; i++)
        {
            var item = MonoSingleton<BanShi>.Instance.outBanshiChara[i];
            // A character in outBanshiChara whose nearest parent Furniture is this piece is
            // reactivated. Its limbs are reset, it is put back into BanShi and it gets the default
            // face.
            if (item.GetComponentInParent<Furniture>() == this)
            {
                item.gameObject.SetActive(true);
                item.ResetLimbsRotate();
                item.PutInBanShi();
                item.ChangeFace(CharacterFace.moren);
            }
        }
    }
}
