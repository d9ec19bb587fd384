/*
 * Places a dropped food item and lets it be deleted by dragging it onto the furniture delete tool.
 * HitVessel rays straight down from the adjusted drop point and splits the Vessel colliders it
 * crosses into two candidate lists. It passes the item to the first vessel that accepts it, or to
 * MyGroundLine.DropDown otherwise. DragMove marks the item for deletion through isReadyDel near
 * the delete tool, and MouseUp uses that flag to either destroy it or fall back to the base
 * release.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 家具物食物
/// </summary>
public class Food_F : Food
{
    public UnityEvent onDel = new UnityEvent();

    protected bool isReadyDel;

    #region 重写

    public override void HitVessel(Vector2 rayOrigin)
    {
        // The same adjusted point is later handed to InVessel or DropDown.
        rayOrigin = MonoSingleton<MyGlobal>.Instance.Fit_InScreen(Coll, rayOrigin);
        //命中牢笼集合（击中在上方的优先压人）
        List<Vessel> hitVessels = new List<Vessel>();
        //命中地面集合
        List<Vessel> hitGroundVessels = new List<Vessel>();
        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);

        // Remains -1 until the GroundLine collider appears in the loop. From then on, a vessel is
        // collected only when the ray begins inside it (distance under 0.01).
        float groundDistance = -1;//击中地面的距离

        List<RaycastHit2D> resortHits = new List<RaycastHit2D>();
        resortHits.AddRange(hits);

        foreach (var hit in resortHits)
        {
            Vessel mVessel = hit.collider.GetComponent<Vessel>();

            if (hit.collider.gameObject.name == "GroundLine")
            {
                groundDistance = hit.distance;
            }

            if (mVessel != null)
            {
                if (wasInVessels != null && wasInVessels.Contains(hit.collider)) continue;//如果上次击中里面有这个碰撞器，则跳过

                if (!mVessel.enabled) continue;//如果该容器没有启用，则跳过

                // A vessel narrower than this collider's width divided by MyConst.dragScale is
                // skipped; with width 3 and dragScale 1.5, for instance, the vessel must be at
                // least 2 wide. limitHeight checks heights the same way.
                if (mVessel.limitWidth)
                    if (hit.collider.GetComponent<Collider2D>().bounds.size.x < this_Coll.bounds.size.x / MyConst.dragScale)
                        continue;

                if (mVessel.limitHeight)
                    if (hit.collider.GetComponent<Collider2D>().bounds.size.y < this_Coll.bounds.size.y / MyConst.dragScale)
                        continue;

                // Titles missing from hitTitles are ignored, as are vessels found in this object's
                // own children.
                if (hitTitles.Contains(mVessel.Mytitle))
                {
                    //排除本身下面的碰撞器
                    bool isOwnVessel = false;
                    foreach (var item in GetComponentsInChildren<Vessel>())
                    {
                        if (item == mVessel)
                        {
                            isOwnVessel = true;
                            break;
                        }
                    }
                    if (isOwnVessel) continue;

                    //击中地面减去距离
                    {
                        // A vessel containing the ray start with a title of sedan or higher is a
                        // direct hit. Any other vessel that passed the filters becomes a ground
                        // candidate.
                        if (groundDistance < 0 || hit.distance < 0.01f)
                        {
                            //如果到容器高度为0，且优先级大于等于2，则优先
                            if (hit.distance < 0.01f && mVessel.Mytitle >= _MyTitleEnum.sedan)
                            {
                                hitVessels.Add(mVessel);
                            }
                            else
                            {
                                hitGroundVessels.Add(mVessel);
                            }
                        }
                    }
                }
            }
        }

        // Ground candidates are used only without direct hits. They are reordered as
        // sedan-and-higher in reverse hit order, lower titles in reverse hit order, then
        // trueGround; hits P (low), Q (trueGround), R (sedan+), S (low) become R, S, P, Q.
        if (hitVessels.Count <= 0 && hitGroundVessels.Count > 0)
        {
            List<Vessel> tempMiddleVessels = new List<Vessel>();
            List<Vessel> tempBackVessels = new List<Vessel>();
            List<Vessel> tempFrontVessels = new List<Vessel>();
            //分离搬运工和牢笼(为了顺序时优先搬运工，然后才是牢笼)
            for (int i = 0; i < hitGroundVessels.Count; i++)
            {
                if (hitGroundVessels[i].Mytitle == _MyTitleEnum.trueGround)
                {
                    tempFrontVessels.Add(hitGroundVessels[i]);
                }
                else if (hitGroundVessels[i].Mytitle < _MyTitleEnum.sedan) tempMiddleVessels.Add(hitGroundVessels[i]);
                else
                {
                    tempBackVessels.Add(hitGroundVessels[i]);
                }
            }
            tempMiddleVessels.Reverse();
            tempMiddleVessels.AddRange(tempFrontVessels);//把地板添加到后面
            tempFrontVessels.Clear();

            tempBackVessels.Reverse();

            hitGroundVessels.Clear();
            hitGroundVessels.AddRange(tempBackVessels);
            hitGroundVessels.AddRange(tempMiddleVessels);

            for (int i = 0; i < hitGroundVessels.Count; i++)
            {
                // The item goes to the first candidate that is not onlyInclude or has maxCount 0.
                // If none qualifies, the direct-hit pass finds nothing and DropDown runs.
                if (!hitGroundVessels[i].onlyInclude || hitGroundVessels[i].maxCount == 0)
                {
                    hitGroundVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }

        // The reverse plus backward walk yields hitTitles in their original order, so a title
        // listed earlier beats a later one. A vessel with maxCount 0 is never chosen here.
        List<_MyTitleEnum> orderHitTitles = new List<_MyTitleEnum>(hitTitles.ToArray());//倒序
        orderHitTitles.Reverse();
        for (int i = orderHitTitles.Count - 1; i >= 0; i--)
        {
            for (int n = 0; n < hitVessels.Count; n++)
            {
                if (hitVessels[n].Mytitle == orderHitTitles[i] && hitVessels[n].maxCount != 0)
                {
                    hitVessels[n].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }

        //没有碰到牢笼层
        MonoSingleton<MyGroundLine>.Instance.DropDown(transform, rayOrigin);//地板下沉
    }

    internal override void MouseDown()
    {
        if (MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture)
        {
            MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.ShowDelTool();
        }



        base.MouseDown();
    }

    internal override void MouseUp()
    {
        // The item stops dragging, scales to zero in 0.5 seconds, and is then destroyed with the
        // tool hidden. The base release is skipped.
        if (isReadyDel)
        {
            SetCanDrag(false);
            transform.DOScale(0f, 0.5f).OnComplete(() =>
            {
                Destroy(gameObject);
                MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.HideDelTool();
            });
        }
        else
        {
            MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.HideDelTool();
            base.MouseUp();
        }
    }

    public override void DragMove()
    {
        float dis = Vector2.Distance(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, touchPos_W);
        // While editing and within 3 world units of the delete tool, the item slides onto the tool
        // in 0.2 seconds, camera dragging is blocked and the base drag is not run.
        if (MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture && dis < 3)
        {
            move_Tween.Kill(false);
            move_Tween = transform.DOMove(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, 0.2f);
            dragMoveCam.canMove=false;
            isReadyDel = true;
        }
        else
        {
            // Leaving the range after being marked unmarks the item, unblocks the camera and stops
            // the slide tween; the base drag then continues.
            if (isReadyDel)
            {
                dragMoveCam.canMove = true;
                isReadyDel = false;
                move_Tween.Kill(false);
            }

            base.DragMove();
        }
    }

    public override void Reset()
    {
        base.Reset();
        canRebuild = false;
    }

    #endregion 重写
}
