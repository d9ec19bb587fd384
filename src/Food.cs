/*
 * Makes a draggable food that can be fed to a mouth, given to a hand, combined with another food
 * or dropped into a vessel. Start saves its resting parent, position, sorting and colour, and
 * builds its combination table from the global groups. MouseDown lifts it into the active scene,
 * and OnTouchDrag tracks hand and trash contact. MouseUp picks one outcome in a fixed order, and
 * RebuildReset restores the saved state before the base class puts the food back in a vessel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(FoodTitle))]
[RequireComponent(typeof(DragMoveCam))]
public class Food : Goods {
    /// <summary>
    /// 食物可以合成另一个食物 eg.板材和木板合成URS1
    /// 使用给字典赋值的方式
    /// 如果有多个连接的列，可以在添加一个的同时给其他的两个添加
    /// </summary>
    public Dictionary<FoodEnum, FoodEnum> compoundTarget = new Dictionary<FoodEnum, FoodEnum>();
    public bool canRebuild_Trash_Eat = true;
    /// <summary>
    /// 是否可以和其他食物合成
    /// </summary>
    public bool canRebuild_Compound = true;

    /// <summary>
    /// 食物重建通知
    /// </summary>
    [HideInInspector]
	public OnFoodRebuild onFoodRebuild = new OnFoodRebuild();

    private Transform hand_Tf;
    [HideInInspector]
    public Color startColor;
    protected override void Start() {
        base.Start();
        // This resting state is what RebuildReset restores when the food is rebuilt.
        startPos = this.transform.localPosition;
        startParent = transform.parent;
        startSortingOrder = ThisSortingOrder;
        startColor = GetComponentInChildren<SpriteRenderer>().color;

        //一列食物中，无论哪个食物都能接收到和其他的食物合成
        FoodEnum type = GetComponent<FoodTitle>().foodType;
        // Each global key is a group of food types that share one result, and this food adds every
        // other member as a partner. For example, group {A, B, C} yielding R gives food A the
        // entries B→R and C→R. A partner type may appear in only one group containing this type,
        // since Dictionary.Add rejects a repeated key.
        foreach (var item in MonoSingleton<MyGlobal>.Instance.compoundTarget.Keys) {
            if (item.Contains(type)) {
                bool have = false;
                foreach (var item2 in item) {
                    // The have flag skips only the first occurrence of the food's own type.
                    if (item2 == type && !have) {
                        have = true;
                        continue;
                    }
                    compoundTarget.Add(item2, MonoSingleton<MyGlobal>.Instance.compoundTarget[item]);
                }
            }
        }
    }
    
    internal override void MouseDown() {
        // Lifts the food for dragging: stops running tweens, moves it out of any container into
        // the active scene, straightens it, draws it above others and enlarges it to dragScale.
        canMove = true;
        dragMoveCam.canMove = true;
        KillTweens();
        transform.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);

        transform.DORotate(Vector3.zero, 0.2f);
        ThisSortingOrder = MyConst.DragAddSorting;
        transform.DOScale(MyConst.dragScale,0.1f);
        transform.position = new Vector3(transform.position.x,transform.position.y, MonoSingleton<MyGlobal>.Instance.ondragZPos);
    }
    public override void OnTouchDrag() {
        // Runs on every drag frame, so hand_Tf holds the hand touched on the last frame before
        // release. Trash contact is checked only when no hand is touched.
        hitSth._HitHand_OnDrag(this_Coll, out hand_Tf);
        if (hand_Tf == null && canInTrash) {
            hitSth._HitVessel_OnDrag(this_Coll,_MyTitleEnum.trash);
        }
    }
     

    internal override void MouseUp() {
        canMove = false;
        dragMoveCam.canMove = false;

        transform.DOScale(1, 0.1f);
        ThisSortingOrder = 0;

        // On release the order is: hand or mouth, whichever is touched, then combination with
        // another food, then interaction with tou. If none applies, the food drops into a vessel
        // below.
        hitSth._HitMouth_OnDrag(this_Coll, out Transform mouth_Tf);

        //只有手
        if (hand_Tf != null && mouth_Tf == null) {
            hitSth._HitHand(hand_Tf, gameObject,0.7f);
            return;
        }
        //只有嘴巴
        else if (hand_Tf == null && mouth_Tf != null) {
            hitSth._HitMouth(this_Coll, EateFoodCall, RebuildAndInVessel,canRebuild_Trash_Eat);
            return;
        }
        //两者都有
        else if (hand_Tf != null && mouth_Tf != null) {
            float handDis = Vector2.Distance(this_Coll.bounds.center, hand_Tf.GetComponent<Collider>().bounds.center),
                mouthDis = Vector2.Distance(this_Coll.bounds.center, mouth_Tf.GetComponent<Collider>().bounds.center);
            //离谁近就回应谁
            if (handDis >= mouthDis) {
                hitSth._HitMouth(this_Coll, EateFoodCall, RebuildAndInVessel,canRebuild_Trash_Eat);
                return;
            }
            hitSth._HitHand(hand_Tf, gameObject, 0.7f);
            return;
        }
        //合成食物
        if (hitSth._CompoundFood(this_Coll, Vector3.one, compoundTarget, MonoSingleton<MyGlobal>.Instance.Smoke_Food)) {
            return;
        }
        //与tou互动
        if (hitSth._HitTou(this_Coll, out moveY_Tween, out moveX_Tween)) {
            return;
        }
        HitVessel();
    }
     

    public virtual void EateFoodCall(Collider target) { }

    public override void RebuildAndInVessel() {
        // The reset runs first, so the food is back under startParent when the base class looks up
        // its containing Vessel.
        RebuildReset();
        base.RebuildAndInVessel();
    }
    public void RebuildReset() {
        //重建是会调用对吃喝的拉的记录数组的通知
        onFoodRebuild.Invoke(this_Coll);
        //基本属性为放入食物栏后的属性
        transform.parent = startParent;
        transform.localPosition = startPos;
        transform.localScale = Vector3.one;
        ThisSortingOrder = startSortingOrder;
        var sp = GetComponentInChildren<SpriteRenderer>();
        sp.color = startColor;
        // A child named FoodSmoke, if present, is destroyed so the rebuilt food shows no leftover
        // smoke.
        Transform childSmoke = FindHelper.FindChild(transform, "FoodSmoke");
        if (childSmoke) {
            Destroy(childSmoke.gameObject);
        }
    }

    public override void Reset() {
        base.Reset();

        // Order matters, because Goods.HitVessel prefers titles later in this list: food comes
        // before shelf, chair and so on down to ground. Goods.Start also inserts trash at index 2
        // when canInTrash is set.
        hitTitles = new List<_MyTitleEnum>() {
            _MyTitleEnum.ground,
            _MyTitleEnum.groundVessel,
            _MyTitleEnum.rock,
            _MyTitleEnum.chair,
            _MyTitleEnum.shelf,
            _MyTitleEnum.food,
        };
        canHitCharacter = true;
        canRebuild = true;
        canInTrash = true;
    }
}

public class OnFoodRebuild : UnityEngine.Events.UnityEvent<Collider> { }
public class OnFoodDisAble : UnityEngine.Events.UnityEvent<Transform> { }
