/*
 * Works out what a dragged or dropped object touches in the scene (character hands, heads and
 * mouths, other food, vessels such as furniture, trash bins and doors) and then moves it into
 * place. Most checks walk the collider lists in CollOfMyTitle, keyed by title enum or food type,
 * and require bounds overlap plus an active, enabled collider. Any item pushed out of a hand or
 * head goes through LastTfReInVessel and lands again through Goods.HitVessel. Tweens are stored on
 * the Goods component so later code can kill them. _HitRock turns a vessel's child points into a
 * ground position, sets depth and sorting through SortingGoods, and then tweens the object there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using System;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using DG.Tweening.Core;
using UnityEngine.Rendering;
using System.Linq;
using Unity.Mathematics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds no fields, so every result depends only on the arguments and on the shared collider
/// registries.
/// </summary>
public class HitSth : MonoSingleton<HitSth> {

    /// <summary>
    /// 碰撞到角色的手
    /// </summary>
    public void _HitHand_OnDrag(Collider coll, out Transform target_Tf) {
        // Starts as null so the caller gets null when no hand qualifies. The loop never breaks, so
        // when several hands overlap, the last one that qualifies in list order wins.
        target_Tf = null;
        // coll must carry a Goods component. Returning here also skips the else branch, so arms
        // that were raised stay raised.
        if (!coll.GetComponent<Goods>().canHitCharacter) return;
        // Every registered hand is visited, not only the overlapping ones, so hands the object has
        // moved away from can be lowered again below.
        foreach (Collider item in CollOfMyTitle.AllTitleColl[_MyTitleEnum.characters_hand]) {
            Character itemCharacter = item.GetComponentInParent<Character>();
            if (coll.bounds.Intersects(item.bounds)) {
                if (item.gameObject.activeInHierarchy && item.enabled) {
                    if (item.name == "LArm") {
                        if (!itemCharacter.lArm_Hand.canHold)
                            continue;
                        // localEulerAngles.z reads between 0 and 360, and a value at or near 0
                        // means the arm is at rest. Raising only from rest keeps the tween from
                        // restarting on every drag frame.
                        if (item.transform.localEulerAngles.z <=0.01f)
                            item.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0,0,-15)),0.2f);
                    }
                    else if(item.name == "RArm") {
                        if (!itemCharacter.rArm_Hand.canHold)
                            continue;
                        if( item.transform.localEulerAngles.z <=0.01f)
                            item.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0,0,15)),0.2f);
                    }
                    // Reached only by hands that can hold. A hand that cannot hold hits the
                    // continue above and never becomes the target.
                    target_Tf = item.transform;
                }
            }
            else {
                // An arm is lowered only if it can hold and is not already holding, so an arm with
                // an item in it stays up.
                if (item.name == "LArm"  && itemCharacter.lArm_Hand.canHold && !itemCharacter.lArm_Hand.isHold) {
                    // The left arm is raised to -15 degrees, which localEulerAngles reports as
                    // 345, so a threshold of 344.99 detects it.
                    if (item.transform.localEulerAngles.z >= 344.99f)
                        item.transform.DOLocalRotateQuaternion(Quaternion.identity, 0.2f);
                }
                if (item.name == "RArm"  && itemCharacter.rArm_Hand.canHold && !itemCharacter.rArm_Hand.isHold) {
                    // The right arm is raised to +15 degrees, which reads back as 15, hence the
                    // 14.99 threshold.
                    if (item.transform.localEulerAngles.z >= 14.99f)
                        item.transform.DOLocalRotateQuaternion(Quaternion.identity, 0.2f);
                }
            }
        }
    }

    #region 物品进入角色的手中
    /// <summary>
    /// 碰撞到角色手放下时触发
    /// </summary>
    /// <param name="target_Tf">碰撞到的手</param>
    /// <param name="stuff">放下的物体</param>
    /// <param name="inHandScale">物体在手中的大小</param>
    public void _HitHand(Transform target_Tf,GameObject stuff,float inHandScale = 0.7f) {
        // Requires a Goods component on stuff, and target_Tf must be a hand under a Character.
        Goods stuff_Goods = stuff.GetComponent<Goods>();
        if (!stuff_Goods.canHitCharacter) return;
        // The object is parented to the touched hand before the nearer hand is chosen below.
        stuff.transform.SetParent(target_Tf);
        Character tarCharacter = target_Tf.GetComponentInParent<Character>();
        // While the face is shuijiao it is left alone. Otherwise it shows xiao for 1 and the
        // callback switches it to moren.
        if (tarCharacter.GetNowFace() != CharacterFace.shuijiao) {
            tarCharacter.ChangeFaceAMinites(CharacterFace.xiao, 1f, () => {
                tarCharacter.ChangeFace(CharacterFace.moren);
            });
        }
        // The other hand is looked up by name under the same parent, so both "LArm" and "RArm"
        // must be siblings there.
        Transform oldHand = null;
        if (target_Tf.name == "LArm") {
            oldHand = target_Tf.parent.Find("RArm");
        }
        else { 
            oldHand = target_Tf.parent.Find("LArm");
        }
        // Keeps the hand closer in x and y (Vector2 ignores z). For example, 0.4 from the touched
        // hand and 0.9 from the other keeps the touched one; equal distances pick the other hand
        // because the comparison is strict.
        target_Tf = Vector2.Distance(stuff.transform.position, target_Tf.position) <
                    Vector2.Distance(stuff.transform.position, oldHand.position)
            ? target_Tf
            : oldHand;
        if (target_Tf.name == "LArm") { //左手
            // A non-null return is treated as an item displaced from the hand. It is scaled back
            // to 1 and sent to land 1 unit to the left, at the character's height.
            Transform lastTf = target_Tf.GetComponent<MyTitle>().PutInSth(stuff.GetComponent<Goods>());
            if (lastTf!=null) {
                float x = lastTf.position.x - 1f;
                lastTf.GetComponent<Goods>().scaleTween=lastTf.DOScale(1, 0.3f);
                LastTfReInVessel(lastTf, new Vector2(x,target_Tf.GetComponentInParent<Character>().transform.position.y));
            }
            // Fixed offset inside the left hand. The right hand mirrors the x value.
            stuff.transform.localPosition = new Vector3(-0.21f, -0.71f,-0.01f);
        }
        else if (target_Tf.name == "RArm") { //右手
            Transform lastTf = target_Tf.GetComponent<MyTitle>().PutInSth(stuff.GetComponent<Goods>());
            if (lastTf!=null) {
                lastTf.GetComponent<Goods>().scaleTween=lastTf.DOScale(1, 0.3f);
                // The right hand pushes its displaced item 1 unit to the right, mirroring the left
                // hand.
                float x = lastTf.position.x + 1f;
                LastTfReInVessel(lastTf, new Vector2(x,target_Tf.GetComponentInParent<Character>().transform.position.y));
            }
            stuff.transform.localPosition = new Vector3(0.21f, -0.71f,-0.01f);
        }
        // The scale z stays 1, so an inHandScale of 0.7 gives (0.7, 0.7, 1). The tweens are kept
        // on Goods so they can be killed if the object is picked up again.
        stuff_Goods.scaleTween=stuff.transform.DOScale(new Vector3(inHandScale, inHandScale, 1), 0.2f);
        stuff_Goods.rotateTween =stuff.transform.DORotate(Vector3.zero, 0.2f);
        stuff.GetComponent<Goods>().ThisSortingOrder = 30;
    }
    
    /// <summary>
    /// 将物品放到角色头上
    /// </summary>
    /// <param name="coll">放下的物体的碰撞器</param>
    /// <param name="tween">始终为null</param>
    /// <param name="moveX_Tween">始终为null</param>
    /// <returns>是否放到了头上</returns>
    public bool _HitTou(Collider coll,out DG.Tweening.Tweener tween,out DG.Tweening.Tweener moveX_Tween) {
        // Both outs are set only here. The head tweens are stored on hitGoods instead.
        tween = moveX_Tween = null;
        Goods hitGoods = coll.GetComponent<Goods>();
        if (!hitGoods.canHitCharacter) return false;
        // The first head that overlaps and is active and enabled takes the object, and the method
        // returns true at once.
        foreach (Collider item in CollOfMyTitle.AllTitleColl[_MyTitleEnum.characters_Tou]) {
            if (coll.bounds.Intersects(item.bounds)) {
                if (item.gameObject.activeInHierarchy && item.enabled) {
                    Character itemCharacter;
                    itemCharacter = item.GetComponentInParent<Character>();
                    Transform lastTf = item.GetComponent<MyTitle>().PutInSth(coll.GetComponent<Goods>());
                    if (lastTf!=null) {
                        // The displaced item is pushed 1.5 units toward x = 0. For example, x = 2
                        // gives 0.5 and x = -2 gives -0.5; x exactly 0 goes to 1.5.
                        float x = lastTf.position.x > 0 ? lastTf.position.x - 1.5f : lastTf.position.x + 1.5f;
                        LastTfReInVessel(lastTf, new Vector2(x, item.GetComponentInParent<Character>().transform.position.y));
                    }
                    if (itemCharacter.GetNowFace() != CharacterFace.shuijiao) {
                        itemCharacter.ChangeFaceAMinites(CharacterFace.xiao, 1f, () => {
                            itemCharacter.ChangeFace(CharacterFace.moren);
                        });
                    }
                    coll.transform.SetParent(item.transform);
                    // The order is raised relative to the object's current order, not set to a
                    // fixed value.
                    hitGoods.ThisSortingOrder += 30;

                    // Moving the object by -point.localPosition puts its "Point" child on the
                    // head's origin. A Point at (0, 0.3) gives a local target of (0, -0.3, -0.01),
                    // where -0.01 puts it slightly in front.
                    Transform point = coll.transform.Find("Point");
                    
                    // Glasses align their Point with Head/GlassesPos. This branch reads point
                    // without a null check, so a Toys object listing Glasses needs a Point child.
                    if (coll.GetComponent<Toys>()!=null && coll.GetComponent<Toys>().hitTitles.Contains(_MyTitleEnum.Glasses))
                        hitGoods.move_Tween = coll.transform.DOLocalMove(
                            itemCharacter.transform.Find("Head/GlassesPos").localPosition - point.localPosition + Vector3.back*0.01f, 0.2f);
                    else if (point != null)
                        hitGoods.move_Tween = coll.transform.DOLocalMove(-point.localPosition+ Vector3.back*0.01f, 0.2f);
                    else
                        hitGoods.move_Tween = coll.transform.DOLocalMove(Vector3.back*0.01f, 0.2f);

                    //坐标应为点对应的坐标
                    hitGoods.rotateTween =coll.transform.DOLocalRotate(Vector3.zero, 0.2f);
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    
    /// <summary>
    /// 物体拖拽碰撞到嘴巴时
    /// </summary>
    /// <returns></returns>
    public bool _HitMouth_OnDrag(Collider coll,out Transform mouse_Tf) {
        // Unlike the hand and head checks, this does not test canHitCharacter.
        mouse_Tf = null;
        foreach (Collider item in CollOfMyTitle.AllTitleColl[_MyTitleEnum.character_Mouth]) {
            //碰撞及开启碰撞器,不能吃的东西不检测
            if (coll.bounds.Intersects(item.bounds) && item.gameObject.activeInHierarchy&&item.enabled
                && !item.GetComponent<CantEatTitle>().CantEat.Contains(coll.GetComponent<FoodTitle>().foodType)
                ) {
                // Each mouth must carry CantEatTitle. Because the condition short-circuits, coll's
                // FoodTitle is read only for mouths that overlap and are active and enabled.
                mouse_Tf = item.transform;
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// 餐子碰撞到嘴巴
    /// </summary>
    /// <param name="food">放下的碰撞体</param>
    /// <returns></returns>
    public bool _HitMouth(Collider food, CallBack<Collider> eatFood = null,CallBack initCall=null, bool isRebuild=false) {
        // Uses the same mouth filter as the drag check, and the first mouth that passes eats the
        // food.
        foreach (Collider item in CollOfMyTitle.AllTitleColl[_MyTitleEnum.character_Mouth]) {
            //碰撞及开启碰撞器,不能吃的东西不检测
            if (food.bounds.Intersects(item.bounds) && item.gameObject.activeInHierarchy && item.enabled
                && !item.GetComponent<CantEatTitle>().CantEat.Contains(food.GetComponent<FoodTitle>().foodType)
               ) {
                // The food's collider is disabled so it cannot be picked up or hit again while it
                // flies into the mouth.
                food.enabled = false;
                food.GetComponent<Goods>().move_Tween = food.transform.DOMove(item.transform.position, 0.2f);
                // The mouth's own event fires before the caller's eatFood callback, which receives
                // the mouth collider.
                item.GetComponent<MyTitle>().onEatFood.Invoke();
                if (eatFood != null) {
                    eatFood(item);
                }
                // The move and the shrink both last 0.2 s and run together. initCall runs only
                // after the shrink completes, while true has already been returned.
                food.transform.DOScale(0f, 0.2f).OnComplete(() => {
                    initCall?.Invoke();
                });
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 餐子和碰撞体合成
    /// targetFood的key为原食物，value为目标食物
    /// </summary>
    /// <param name="food_Coll"></param>
    /// <param name="scale"></param>
    /// <param name="targetFood"></param>
    /// <returns></returns>
    public bool _CompoundFood(Collider food_Coll, Vector3 scale, Dictionary<FoodEnum, FoodEnum> targetFood, GameObject foodEffect = null) {
        // An empty dictionary logs a message and returns false without checking anything.
        if (targetFood.Count <= 0) {
            Debug.Log("没有要合成的目标");
            return false;
        }
        // Keys are tried in dictionary order. A key is the type of food already lying in the scene
        // and its value is the product. For example, {A: B} dropped onto an A yields a B in A's
        // place. The dropped food's own type is never checked.
        foreach (FoodEnum foodtype in targetFood.Keys) {
            if (CollOfMyTitle.AllFoodTitleColl.ContainsKey(foodtype)) {
                foreach (Collider item in CollOfMyTitle.AllFoodTitleColl[foodtype]) {
                    // Excludes the dropped food itself when its type is also one of the keys.
                    if (food_Coll.bounds.Intersects(item.bounds) && item != food_Coll) {
                        // The first collider that is active, enabled and marked canComplate wins.
                        if (item.gameObject.activeInHierarchy && item.enabled && item.GetComponent<FoodTitle>().canComplate) {
                            print($"{item}***{food_Coll}");
                            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.compoundFood);
                            
                            //碰撞      
                            food_Coll.GetComponent<Collider>().enabled = false;
                            // The dropped food glides onto the matched food while both shrink to
                            // zero over 0.2 s.
                            food_Coll.GetComponent<Goods>().move_Tween = food_Coll.transform.DOMove(item.transform.position, 0.2f);

                            // The optional effect comes from the pool under its prefab name, at
                            // the matched food's position, under the active scene.
                            if(foodEffect!=null)
                                MonoSingleton<GameObjectPool>.Instance.CreateObject(foodEffect.name, foodEffect, item.transform.position,quaternion.identity, MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);

                            Food food1 = food_Coll.GetComponent<Food>();
                            Food food2 = item.GetComponent<Food>();
                            // The matched food's scale is captured before it shrinks to zero, so
                            // the new food can take the original size.
                            Vector3 food2Scale = food2.transform.localScale;
                            food2.transform.DOScale(0f,0.2f);
                            food_Coll.transform.DOScale(0f,0.2f).OnComplete(() => {
                                // Runs 0.2 s later. The product is pooled under its enum name from
                                // MyGlobal.myFood, placed 0.01 in front of the matched food under
                                // the same parent, and given its sorting order and scale. Then
                                // both source foods are rebuilt.
                                Goods newFood = MonoSingleton<GameObjectPool>.Instance
                                    .CreateObject(targetFood[foodtype].ToString(),
                                        MonoSingleton<MyGlobal>.Instance.myFood[targetFood[foodtype]],
                                        item.transform.position + Vector3.back * 0.01f, quaternion.identity,
                                        item.transform.parent).GetComponent<Goods>();
                                newFood.ThisSortingOrder = food2.ThisSortingOrder;
                                newFood.transform.localScale = food2Scale;

                                //食物重建
                                food1.GetComponent<Food>().RebuildAndInVessel();
                                food2.GetComponent<Food>().RebuildAndInVessel();
                            });
                            // Returns true at once; the product appears only when the shrink tween
                            // completes.
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    #region vessel
    /// <summary>
    /// 拖拽物体时禁用vessel碰撞器
    /// </summary>
    /// <param name="coll"></param>
    /// <param name="hitTitle"></param>
    public void _HitVessel_OnDrag(Collider coll,_MyTitleEnum hitTitle) {
        // Casts an unlimited ray straight down from the object and collects every 2D hit, not just
        // the nearest.
        RaycastHit2D[] hits = Physics2D.RaycastAll(coll.transform.position,Vector2.down);
        for (int i = 0; i < hits.Length; i++) {
            // Every Vessel below whose Mytitle matches is notified, so stacked vessels can all
            // react.
            if(hits[i].collider?.GetComponent<Vessel>()?.Mytitle==hitTitle) {
                hits[i].collider.GetComponent<Vessel>().HitSth_Drag();
            }
        }
    }
#endregion

    
    #region 垃圾桶
    /// <summary>
    /// 碰撞到垃圾桶
    /// </summary>
    /// <param name="trash_Tf">垃圾桶</param>
    /// <param name="stuff">扔进垃圾桶的物体</param>
    /// <param name="scale"></param>
    /// <param name="initCall">物体消失后的回调</param>
    /// <param name="isRebuild">是否需要原地重建物体</param>
    public void _HitTrash(Transform trash_Tf, GameObject stuff, Vector3 scale, CallBack initCall,bool isRebuild = false) {
        MyTitle trash_MyTitle = trash_Tf.GetComponent<MyTitle>();
        //垃圾消失动画
        stuff.GetComponent<Goods>().moveY_Tween = stuff.transform.DOMoveY(trash_Tf.GetChild(0).position.y, 0.5f);
        stuff.GetComponent<Goods>().moveX_Tween = stuff.transform.DOMoveX(trash_Tf.GetChild(0).position.x, 0.3f);
        // The collider is disabled so the object cannot be grabbed while it falls in.
        stuff.GetComponent<Collider>().enabled = false;
        // The shrink waits 0.3 s and lasts 0.5 s, ending at 0.8 s, after both moves.
        stuff.transform.DOScale(0f, 0.5f).SetDelay( 0.3f).OnComplete(() => {
            stuff.GetComponent<Goods>().moveY_Tween.Kill();
            stuff.GetComponent<Goods>().moveX_Tween.Kill();
            
            // The "Gaizi" child, if present, goes back to local y 0 after 0.5 s.
            if (trash_Tf.Find("Gaizi") != null) 
                trash_Tf.Find("Gaizi").DOLocalMoveY(0, 0.2f).SetDelay(0.5f);
            // initCall is invoked without a null check, so callers must pass one.
            initCall();
            stuff.GetComponent<Goods>().OnInTrash?.Invoke();
            if (isRebuild) {
                // Back to full size first: the rebuild grows the object from zero to its scale.
                stuff.transform.localScale = Vector3.one;
                // RebuildAnim grows the object from zero back to the scale just set and turns the
                // collider back on when it finishes.
                RebuildAnim(stuff.GetComponent<Collider>());
            }
            else {
                // Scale and collider are restored before the object goes back to the pool, so a
                // reused instance starts out whole.
                stuff.transform.localScale = Vector3.one;
                stuff.GetComponent<Collider>().enabled = true;
                MonoSingleton<GameObjectPool>.Instance.MyDestory(stuff);
            }
        });
    }

    /// <summary>
    /// 重置垃圾桶盖子
    /// </summary>
    /// <param name="trash_Tf"></param>
    public void _ResetTrash(Transform trash_Tf) {
        // Only the lid tween from _HitTrash, with the same 0.2 s duration and 0.5 s delay.
        if (trash_Tf.Find("Gaizi") != null) 
            trash_Tf.Find("Gaizi").DOLocalMoveY(0, 0.2f).SetDelay(0.5f);
    }
    #endregion
    
    #region 桌椅
    /// <summary>
    /// 碰撞到桌椅
    /// </summary>
    /// <param name="coll"></param>
    /// <param name="myVessel"></param>
    /// <param name="endLocalPos"></param>
    public void _HitRock(Collider coll, Vessel myVessel, out Vector3 endLocalPos) {
        // Uses the object's current position as the drop point.
        _HitRock(coll, coll.transform.position, myVessel, out endLocalPos);
    }
    /// <summary>
    /// 碰撞到桌椅
    /// </summary>
    /// <param name="coll"></param>
    /// <param name="dropPos"></param>
    /// <param name="myVessel"></param>
    /// <param name="endLocalPos"></param>
    public void _HitRock(Collider coll, Vector3 dropPos, Vessel myVessel, out Vector3 endLocalPos) {
        //x值
        float groundX = dropPos.x;
        // The vessel's first pointCount children are its ground points. With none, the vessel's
        // own position is the ground.
        float groundY = myVessel.transform.position.y;
        // 0 points uses the vessel's x and 1 point uses child 0's x. With 2 or more points, the
        // drop x is clamped into a span of point x values.
        switch (myVessel.pointCount) {
            case 0: groundX = myVessel.transform.position.x; break;
            case 1:
                groundX = myVessel.transform.GetChild(0).position.x;
                break;
            case >= 2: {
                //求极点
                List<Vector2> points = new List<Vector2>();
                float maxX = float.MinValue, minX = float.MaxValue;
                for (int i = 0; i < myVessel.pointCount; i++) {
                    Vector3 point = myVessel.transform.GetChild(i).position;
                    points.Add(point);
                }
                
                // projePos is used as the fallback x when the object is wider than the span.
                Vector2 projePos = MyHelper.pintoToPolygonMinDist(dropPos, points);
                
                // With two points the span is simply their sorted x values.
                if (myVessel.pointCount==2) {
                    points.Sort((a, b) => a.x.CompareTo(b.x));
                    minX = points[0].x;
                    maxX = points[1].x;
                }else
                    switch (myVessel.getXType) {
                        case InVesselXType.nearby: {
                            MyHelper.FindMinMaxX(projePos,points,out minX,out maxX);
                        }
                            break;
                        case InVesselXType.limitInVessel: {
                            points.Sort((a, b) => a.x.CompareTo(b.x));
                            minX = points[0].x;
                            maxX = points[^1].x;
                        }
                            break;
                    }

                // The clamp accounts for object width so both edges stay inside the span.
                // Characters use half their RectTransform width; other objects use
                // bounds.extents.x divided by MyConst.dragScale.
                if (myVessel.ObjInVessel) {//interaction出去外面做目标碰撞后，会进入此状态
                    if (coll.GetComponent<Character>()) {
                        float extentX = coll.GetComponent<RectTransform>().sizeDelta.x / 2;
                        // Example: span 0 to 4, half-width 0.5 and drop x 3.9 clamp into [0.51,
                        // 3.5], giving 3.5. A span of 0.8 is narrower than the width of 1, so x
                        // snaps to projePos.x.
                        if (Mathf.Abs(maxX - minX) < extentX*2) {
                            groundX = projePos.x;
                        }
                        else {
                            groundX = Mathf.Clamp(dropPos.x, minX+0.01f+extentX, maxX-extentX);
                        }
                    }
                    else {
                        float extentX = coll.bounds.extents.x/MyConst.dragScale;
                        if (Mathf.Abs(maxX - minX) < extentX*2) {
                            groundX = projePos.x;
                        }
                        else
                            groundX = Mathf.Clamp(dropPos.x, minX+0.01f+extentX, maxX-extentX);
                    }
                }
                else {
                    // Only the centre is clamped. A drop at x = -1 with minX = 0 gives 0.01.
                    groundX = Mathf.Clamp(dropPos.x, minX + 0.01f, maxX);
                }
            }
                break;
        }

        if (myVessel.pointCount == 0) {
            groundY = myVessel.transform.position.y;
        }else if (myVessel.pointCount == 1) {
            groundY = myVessel.transform.GetChild(0).position.y;
        }else if (myVessel.pointCount == 2) {
            // Interpolates linearly between child 0 and child 1 at groundX. For example, points
            // (0, 0) and (4, 2) with groundX = 1 give y = 0.5.
            groundY = (groundX - myVessel.transform.GetChild(0).position.x)/(myVessel.transform.GetChild(1).position.x-myVessel.transform.GetChild(0).position.x) * (myVessel.transform.GetChild(1).position.y-myVessel.transform.GetChild(0).position.y) + myVessel.transform.GetChild(0).position.y;
        }
        else {
            // Only the y out value is used; the inside/outside result is discarded.
            GreaterThan2Point(new Vector3(groundX,dropPos.y,dropPos.z),myVessel,out groundY);

        }
        
        Goods coll_Goods = coll.GetComponent<Goods>();
        // The target is an offset from the vessel's position. Its z repeats y, so depth follows
        // height.
        float endLocalPosY = groundY - myVessel.transform.position.y;
        endLocalPos = new Vector3(groundX - myVessel.transform.position.x, 
            endLocalPosY,
            endLocalPosY);
        // Runs before the chair adjustment, so sorting order and z use the unshifted height.
        SortingGoods<Goods>(myVessel, endLocalPos, coll_Goods);
        //防止站立在床下的情况下，床无法改动layer（床永远在角色下），将站在床上的人放到床下的位置
        if (myVessel.Mytitle == _MyTitleEnum.chair && coll.GetComponent<Character>()) {
            // Only the y tween target is lowered. endLocalPos, which is returned and used for x,
            // keeps the real ground height.
            endLocalPosY -= 0.5f;
        }
        // Unset means the caller gets endLocalPos but no movement is started here.
        if (myVessel.putInEase == Ease.Unset) {
            return;
        }
        // Stops earlier moves so they don't fight the new ones.
        coll_Goods.moveY_Tween.Kill();
        coll_Goods.moveX_Tween.Kill();
        if (myVessel.putInEase == Ease.OutBounce) { //水立方固定
            if (coll.transform.position.y > groundY + 0.5f) { 
                // Fall time is the square root of the height, halved: a drop from 4 above takes 1
                // s, and FallDown is called with 0.3 s.
                float time = Mathf.Sqrt(coll.transform.position.y - groundY) / 2;
                coll_Goods.moveY_Tween =coll.transform.DOLocalMoveY(endLocalPosY, time).SetEase(myVessel.putInEase);
                coll_Goods.FallDown(time*0.3f);
            }
            else { 
                // Near the ground the object hops 0.5 up in 0.2 s and drops back in 0.15 s. The
                // second tween replaces moveY_Tween, so a later Kill reaches it.
                coll_Goods.moveY_Tween = coll.transform.DOLocalMoveY(endLocalPosY + 0.5f, 0.2f).SetEase(Ease.InOutSine)
                    .OnComplete(() => 
                        coll_Goods.moveY_Tween = coll.transform.DOLocalMoveY(endLocalPosY, 0.15f).SetEase(Ease.InCubic) 
                    );
            }
            // In this branch x always takes 0.2 s, whatever the distance.
            coll_Goods.moveX_Tween = coll.transform.DOLocalMoveX(endLocalPos.x, 0.2f);
        }
        else {//普通类型固定
            // Duration is half the world distance: 3 units above or below the ground gives 1.5 s.
            float timeY = Mathf.Abs(coll.transform.position.y - groundY) / 2f;
            // A zero x distance gives a zero duration, so the object snaps horizontally.
            float timeX = Mathf.Abs(coll.transform.position.x - groundX) / 2f;
            coll_Goods.moveY_Tween = coll.transform.DOLocalMoveY(endLocalPosY, timeY).SetEase(myVessel.putInEase);
            coll_Goods.moveX_Tween = coll.transform.DOLocalMoveX(endLocalPos.x, timeX).SetEase(myVessel.putInEase);
        }
    }

    /// <summary>
    /// Points are read in child order, and the segment search below assumes that order runs left to
    /// right.
    /// </summary>
    private bool GreaterThan2Point(Vector3 dragPos, MyTitle itemTitle, out float yGround) {
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < itemTitle.pointCount; i++) {
            Vector3 point = itemTitle.transform.GetChild(i).position;
            points.Add(point);
        }

        // If the drag point lies inside the polygon, the ground is the y of the projection
        // returned with the flag.
        MyHelper.IsInPolygon(dragPos, points, out bool isIn, out Vector3 projePos);
        
        if (isIn) {
            yGround = projePos.y;
        }
        else {
            // Finds the first point from index 1 whose x is at or past the drag x and interpolates
            // on the segment ending there. For example, points (0, 0), (2, 1), (4, 1) with x = 1
            // give 0.5.
            int index = 0;
            for (int i = 1; i < points.Count; i++) {
                if (points[i].x >= dragPos.x) {
                    index = i;
                    break;
                }
            }
            // The result is never below the drag height, so a drag at y = 3 over a line at 0.5
            // keeps 3.
            float tempY = (dragPos.x - points[index - 1].x)*(points[index].y - points[index - 1].y) / (points[index].x - points[index - 1].x)  + points[index - 1].y;
            //防止物体飞到天上去
            yGround = Mathf.Max(tempY,dragPos.y);
            
        }

        return isIn;
    }
    #endregion
    
    #region 门
    /// <summary>
    /// 碰撞到门
    /// </summary>
    /// <param name="coll">碰撞的碰撞器</param>
    public Collider _HitDoor(Collider coll) {
        // Tests whether the object's pivot, moved to the door's z, lies inside the door's bounds,
        // rather than testing bounds overlap. The first active, enabled door is returned, or null
        // if none matches.
        foreach (Collider item in CollOfMyTitle.AllTitleColl[_MyTitleEnum.door]) {
            if (item.bounds.Contains(new Vector3(coll.transform.position.x, coll.transform.position.y, item.transform.position.z)) &&
                item.gameObject.activeInHierarchy && item.enabled) {
                print("门");
                return item;
            }
        }
        return null;
    }
    #endregion
    
    #region 其他未使用方法
    /// <summary>
    /// 拖拽物体碰撞到其他物体
    /// </summary>
    public Collider _HitSthOnDrag(Collider coll,List<FoodEnum> foodTitle) {
        // Returns the first registered food collider whose bounds overlap coll. Food types missing
        // from the registry are skipped, and active or enabled state is not tested.
        foreach (var item in foodTitle) {
            if(CollOfMyTitle.AllFoodTitleColl.ContainsKey(item))
                foreach (Collider item1 in CollOfMyTitle.AllFoodTitleColl[item]) {
                    if (item1.bounds.Intersects(coll.bounds)) {
                        return item1;
                    }
                }
        }
        return null;
    }
    
    /// <summary>
    /// Same search as above, keyed by title enum instead of food type.
    /// </summary>
    public Collider _HitSthOnDrag(Collider coll,List<_MyTitleEnum> foodTitle) {
        foreach (var item in foodTitle) {
            if(CollOfMyTitle.AllTitleColl.ContainsKey(item))
                foreach (Collider item1 in CollOfMyTitle.AllTitleColl[item]) {
                    if (item1.bounds.Intersects(coll.bounds)) {
                        return item1;
                    }
                }
        }
        return null;
    }
    #endregion
    
    /// <summary>
    /// 进入容器的物体最后移动
    /// </summary>
    /// <param name="lastTf"></param>
    public void LastTfReInVessel(Transform lastTf,Vector2 dropPos) {
        // Used for items displaced from a hand or head. The item is detached to the active scene,
        // its sorting order is reset to 0, it is turned upright, and it lands again through
        // Goods.HitVessel.
        Goods lastTf_Goods = lastTf.GetComponent<Goods>();
        lastTf.SetParent(MonoSingleton<MyGlobal>.Instance.ActiveScene_Tf);
        lastTf_Goods.ThisSortingOrder = 0;
        lastTf.DORotate(Vector3.zero, 0.2f);
        lastTf_Goods.HitVessel(dropPos);
    }
    /// <summary>
    /// 重建动画
    /// </summary>
    /// <param name="coll"></param>
    public void RebuildAnim(Collider coll) {
        // The collider stays off for the whole sequence: 1 s delay, 0.5 s growth and a 0.3 s
        // bounce, 1.8 s in all.
        coll.enabled = false;
        // Lifting by 0.5 first lets the bounce bring it back down to where it started.
        coll.transform.position = coll.transform.position+Vector3.up*0.5f;
        // From() makes the object grow from zero up to its current scale. The y read inside the
        // callback is the lifted height.
        coll.transform.DOScale(0f, 0.5f).From().SetDelay(1f).OnComplete(() => {
            coll.transform.DOMoveY(coll.transform.position.y-0.5f, 0.3f).SetEase(Ease.OutBounce).OnComplete(() => {
                coll.enabled = true;
            });
        });
    }

    /// <summary>
    /// 调整物体的sortingOrder
    /// </summary>
    /// <param name="myVessel"></param>
    /// <param name="endLocalPos"></param>
    /// <param name="stuff_Goods"></param>
    /// <typeparam name="T"></typeparam>
    public void SortingGoods<T>(Vessel myVessel, Vector3 endLocalPos, T stuff_Goods) where T : Component ,ISortingOrder{
        // Inside a SortingGroup, lower objects draw on top. y = -2.35 gives 1000 + 235 = 1235 and
        // y = 0.5 gives 950; the cast truncates toward zero.
        if (myVessel.GetComponentInParent<SortingGroup>()) {
            stuff_Goods.ThisSortingOrder =  1000 + (int)(endLocalPos.y * -100);
            // The local z is y / 30, offset by child 0's z for Child0Z. Other zBaseType values
            // leave z unchanged.
            switch (myVessel.zBaseType) {
                case InVesselZBaseType.thisZ: 
                    stuff_Goods.transform.localPosition = new Vector3(stuff_Goods.transform.localPosition.x,stuff_Goods.transform.localPosition.y,endLocalPos.y / 30);
                    break;
                case InVesselZBaseType.Child0Z:
                    stuff_Goods.transform.localPosition = new Vector3(stuff_Goods.transform.localPosition.x,stuff_Goods.transform.localPosition.y,endLocalPos.y / 30 + myVessel.transform.GetChild(0).localPosition.z);
                    break;
            }
        }
        else {
            // Outside a SortingGroup, depth comes only from world z, set to the world ground
            // height.
            stuff_Goods.transform.position = new Vector3(stuff_Goods.transform.position.x,stuff_Goods.transform.position.y,endLocalPos.y + myVessel.transform.position.y);
        }
    }
}
