/*
 * Base for draggable items that rest in vessels. It owns the item's tweens and sorting order,
 * detaches the item from its logical parent vessel on touch down, and passes touch down and up to
 * the virtual MouseDown and MouseUp hooks. HitVessel picks where the item lands by casting a ray
 * straight down and filtering the vessels it hits, and falls back to the ground line.
 * RebuildAndInVessel puts the item back in its vessel, or returns it to the pool when it cannot be
 * rebuilt.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

public class Goods : TouchItem, ISortingOrder {
    [HideInInspector]
    public Vector2 endPos;

    /// <summary>
    ///  与other交互时的Y移动
    /// </summary>
    public Tweener moveY_Tween;
    /// <summary>
    ///  与other交互时的X移动
    /// </summary>
    public Tweener moveX_Tween;
    /// <summary>
    ///  平常的移动Tween
    /// </summary>
    public Tweener move_Tween;

    public Tweener rotateTween;
    public Tweener scaleTween;

    private HitSth _hitSth;
    /// <summary>
    /// The HitSth singleton is cached on first use.
    /// </summary>
    protected HitSth hitSth {
        get {
            if (!_hitSth) {
                _hitSth = MonoSingleton<HitSth>.Instance;
            }
            return _hitSth;
        }
    }

    private Collider _this_Coll;
    public Collider this_Coll {
        get {
            if (!_this_Coll) {
                _this_Coll = GetComponent<Collider>();
            }
            return _this_Coll;
        }
    }
    //是否齐平character
    public bool canHitCharacter;
    public bool canRebuild;
    public bool canInTrash;

    private SortingGroup this_SG;
    private SpriteRenderer this_SR;
    /// <summary>
    /// Reads and writes the SortingGroup when there is one, otherwise the SpriteRenderer. Both are
    /// cached in Awake, so this needs Awake to have run.
    /// </summary>
    public int ThisSortingOrder {
        get {
            if (this_SG) {
                return this_SG.sortingOrder;
            }
            return this_SR.sortingOrder;
        }
        set {
            if (this_SG) {
                this_SG.sortingOrder = value;
            }
            else this_SR.sortingOrder = value;
        }
    }

    /// <summary>
    /// 杀掉所有动画
    /// </summary>
    public void KillTweens() {
        rotateTween.Kill();
        scaleTween.Kill();
        moveX_Tween.Kill();
        moveY_Tween.Kill();
        move_Tween.Kill();
    }
    protected Vector3 startPos;
    protected Transform startParent;
    protected Vector3 startScale;
    protected int startSortingOrder;
    protected virtual void Awake() {
        this_SG = GetComponent<SortingGroup>();
        this_SR = GetComponent<SpriteRenderer>();
    }
    protected override void Start() {
        base.Start();
        if (canInTrash) {
            // Trash becomes the third entry, which needs hitTitles to already hold at least two
            // titles, as the list set by Food.Reset does.
            hitTitles.Insert(2, _MyTitleEnum.trash);
        }
        // The logical container's 2D colliders are recorded so that HitVessel skips them.
        parentVessel = GetComponentInParent<Vessel>();
        if (parentVessel) {
            wasInVessels.AddRange(parentVessel.GetComponents<Collider2D>());
        }
        MyOnTouchDown.AddListener(() => {
            // Picking the item up cancels a pending fall-down callback, tells the parent vessel it
            // lost a child, and forgets that vessel.
            if (fallDown_Coro != null) {
                StopCoroutine(fallDown_Coro);
            }
            //父容器的数量减1
            if (parentVessel != null) {
                parentVessel.itemCount--;
                parentVessel.onChildRemoved.Invoke(this);
                parentVessel = null;
            }
            wasInVessels.Clear();
        });
        OnInTrash.AddListener(() => {
            RebuildAndInVessel();
        }); 
        MyOnTouchDown.AddListener(MouseDown);
        MyOnTouchUp.AddListener(MouseUp);
    }

    internal virtual void MouseDown() {

    }
    internal virtual void MouseUp() {

    }
    //这种东西在父容器移出会调用 而不是该容器自身控制
    public virtual void OutVesselAnim() {
        // Pending moves are killed and scale and rotation ease back to rest over 0.2 seconds,
        // replacing any running scale or rotate tween.
        moveX_Tween.Kill();
        moveY_Tween.Kill();
        move_Tween.Kill();
        scaleTween.Kill();
        scaleTween = transform.DOScale(Vector3.one, 0.2f);

        rotateTween.Kill();
        rotateTween = transform.DORotate(Vector3.zero, 0.2f);
    }

    public void HitVessel() {
        HitVessel(transform.position);
    }
    /// <summary>
    /// 从指定的点发射射线
    /// </summary>
    public virtual void HitVessel(Vector2 rayOrigin) {
        //只检测一个VESSEL 如果角色和箭都放在台子上，可以根据包含的title判断放在
        //箭的title 而不是角色的title
        //ONLY CHECK ONE VESSEL,EX:CHARACTER AND THE ARROW PUT ON THE TABLE
        //LIKE THE WAY:CHECK THE CONTAINED TITLE TO JUDGES.
        rayOrigin = MonoSingleton<MyGlobal>.Instance.Fit_InScreen(Coll, rayOrigin);
        var validVessels = new List<Vessel>();
        var greedentVessels = new List<Vessel>();
        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);
        float groundLineDis = -1;
        foreach (var item in hits) {
            Vessel vessel = item.collider.GetComponent<Vessel>();
            if (item.collider.gameObject.name == "GroundLine") {
                groundLineDis = item.distance;
            }
            if ((vessel != null)) {
                //在角色与箭穿插时要排除已经退出过了的穿插所接触的vessel
                if (wasInVessels != null && wasInVessels.Contains(item.collider)) {
                    continue;
                }
                if (!vessel.enabled) {
                    continue;
                }
                if (vessel.limitWidth) {
                    // The item's collider size is divided by MyConst.dragScale, the scale applied
                    // while dragging, so the vessel is measured against the item's normal size.
                    if (item.collider.GetComponent<Collider2D>().bounds.size.x < this_Coll.bounds.size.x / MyConst.dragScale) {
                        continue;
                    }
                }
                if (vessel.limitHeight) {
                    if (item.collider.GetComponent<Collider2D>().bounds.size.y < this_Coll.bounds.size.y / MyConst.dragScale) {
                        continue;
                    }
                }
                if (hitTitles.Contains(vessel.Mytitle)) {
                    //不能放进自己的子物体里
                    bool isOwnChild = false;
                    foreach (var item2 in GetComponentsInChildren<Vessel>()) {
                        if (item2 == vessel) {
                            isOwnChild = true;
                            break;
                        }
                    }
                    if (isOwnChild) {
                        continue;
                    }
                    bool canGo = true;
                    //只要能找到地面，并且距离大于0
                    if (groundLineDis >= 0 && item.distance >= 0.01f) {
                        canGo = false;
                    }
                    if (canGo) {
                        if (item.distance < 0.01f) {
                            validVessels.Add(vessel);
                        } else {
                            greedentVessels.Add(vessel);
                        }
                    }
                }
            }
        }
        // Vessels further down are used only when no vessel contains the origin. The first one
        // that is not onlyInclude, or has maxCount 0, takes the item.
        if (validVessels.Count <= 0 && greedentVessels.Count > 0) {
            for (int i = 0; i < greedentVessels.Count; i++) {
                if (!greedentVessels[i].onlyInclude || greedentVessels[i].maxCount == 0) {
                    greedentVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }
        // Among the vessels that contain the origin, titles are tried from the end of hitTitles
        // back to the start, so later titles win. A vessel with maxCount 0 is passed over here.
        for (int j = hitTitles.Count - 1; j >= 0; j--) {
            for (int i = 0; i < validVessels.Count; i++) {
                if (validVessels[i].Mytitle == hitTitles[j] && validVessels[i].maxCount != 0) {
                    validVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }
        
        // No vessel accepted the item, so it drops onto the ground line.
        MonoSingleton<MyGroundLine>.Instance.DropDown(transform, rayOrigin);
    }

    public virtual void RebuildAndInVessel() {
        // A rebuildable item goes back into the vessel it sits under, or drops again through
        // HitVessel if that vessel is trash, and then plays the rebuild animation. Otherwise its
        // scale and collider are restored and it goes back to the pool for reuse.
        if (canRebuild) {
            Vessel vessel = GetComponentInParent<Vessel>();
            if (vessel) {

                if(vessel.Mytitle == _MyTitleEnum.trash) {
                    HitVessel();
                }
                else vessel.InVessel(transform);
            }
            KillTweens();
            hitSth.RebuildAnim(GetComponent<Collider>());
        } else {
            transform.localScale = Vector3.one;
            GetComponent<Collider>().enabled = true;
            MonoSingleton<GameObjectPool>.Instance.MyDestory(gameObject);
        }
    }

    //掉落下来在一定时间后调用
    public void FallDown(float timer) {
        // The coroutine handle is kept so that a touch down can cancel the pending OnFallDown.
        fallDown_Coro = StartCoroutine(FallDown_Ienu(timer));
    }
    public IEnumerator FallDown_Ienu(float timer) {
        yield return new WaitForSeconds(timer);
        OnFallDown?.Invoke();
    }

    /// <summary>
    /// 重构开始的属性数据
    /// </summary>
    public virtual void Reset() {
        // Unity calls Reset when the component is added or reset in the editor. This grows the
        // BoxCollider to at least 0.5 by 0.5 with a depth of 20, and sets a small upward offset.
        BoxCollider b = GetComponent<BoxCollider>();
        b.size = new Vector3( Mathf.Max(b.size.x, 0.5f),
             Mathf.Max(b.size.y, 0.5f), 20f);
        offset = new Vector3(0, 0.2f, 0);
    }

    /// <summary>
    /// Titles of vessels this item may land in; HitVessel gives later entries priority.
    /// </summary>
    public List<_MyTitleEnum> hitTitles = new List<_MyTitleEnum>();
    /// <summary>
    /// 已经经过的Vessel ，可优化的地方很多 如果进入一个物体a 过后再
    /// 进 自身控制对应的子物体b进去可以避开父级容器的检测 为了这个才有了
    /// 展开式容器和这个变量
    /// </summary>
    public List<Collider2D> wasInVessels = new List<Collider2D>();
    //用以判断item是否是逻辑上的子对象 排除是transform中的父子关系
    public MyTitle parentVessel;
    public UnityEvent OnInTrash;
    public Coroutine fallDown_Coro;
    public UnityEvent OnFallDown;
}
