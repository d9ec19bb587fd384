/*
 * Handles dropping and deleting a draggable toy. HitVessel casts a ray downward, filters the
 * vessels it hits, and sorts them into ones the ray starts inside and ones below. Below-vessels
 * are tried in a set order, then inside-vessels by hitTitles order. If nothing accepts the toy, it
 * falls to the ground line. When furniture editing is on, dragging within 3 units of the delete
 * tool arms deletion, and MouseUp then shrinks and destroys the toy.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


public class Toys_F : Toys
{
    /// <summary>
    /// Set by DragMove and read by MouseUp to decide between deleting and a normal release.
    /// </summary>
    protected bool isReadyDel;

    public UnityEvent onDel = new UnityEvent();

    /// <summary>
    /// 与 容器 物品交互
    /// </summary>
    /// <param name="rayOrigin">射线起点，最左，中间，最右中间射线起点都未该射线起点</param>
    public override void HitVessel(Vector2 rayOrigin)
    {
        rayOrigin = MonoSingleton<MyGlobal>.Instance.Fit_InScreen(Coll, rayOrigin);
        List<Vessel> inVessels = new List<Vessel>();
        List<Vessel> hitVessels = new List<Vessel>();
        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);
        float findGroundlineDis = -1;
        List<RaycastHit2D> hitList = new List<RaycastHit2D>();
        hitList.AddRange(hits);

        // A GroundLine hit is recorded before any filtering. After that, only hits within 0.01
        // still count, so vessels farther than the ground line are ignored.
        foreach (RaycastHit2D hit in hitList)
        {
            Vessel vessel = hit.collider.GetComponent<Vessel>();

            if (hit.collider.gameObject.name == "GroundLine")
            {
                findGroundlineDis = hit.distance;
            }

            if (!vessel) continue;
            if (wasInVessels != null)
                if (wasInVessels.Contains(hit.collider))
                    continue;

            //禁用的容器
            if (!vessel.enabled) continue;

            // Size limits compare the vessel's collider with this toy's size divided by dragScale.
            if (vessel.limitWidth)
                if (hit.collider.GetComponent<Collider2D>().bounds.size.x <
                    (this_Coll.bounds.size.x / MyConst.dragScale))
                    continue;
            if (vessel.limitHeight)
                if (hit.collider.GetComponent<Collider2D>().bounds.size.y <
                    (this_Coll.bounds.size.y / MyConst.dragScale))
                    continue;

            if (!hitTitles.Contains(vessel.Mytitle)) continue;

            bool isOwnVessel = false;
            // Vessels on this toy or its children are skipped, so it can't drop into itself.
            foreach (var childVessel in GetComponentsInChildren<Vessel>())
            {
                if (childVessel == vessel)
                {
                    isOwnVessel = true;
                    break;
                }
            }
            if (isOwnVessel) continue;

            if (findGroundlineDis < 0 || hit.distance < 0.01f)
            {
                // A distance near zero means the ray starts inside the collider. Such vessels with
                // a title value of 2 or more count as containing the toy.
                if (hit.distance < 0.01f && (byte)vessel.Mytitle >= 2)
                {
                    inVessels.Add(vessel);
                }
                else
                {
                    hitVessels.Add(vessel);
                }
            }
        }

        if (inVessels.Count <= 0 && hitVessels.Count > 0)
        {
            List<Vessel> rooms = new List<Vessel>();
            List<Vessel> temps = new List<Vessel>();
            List<Vessel> grounds = new List<Vessel>();
            // The order becomes: titles of 2 or more (other than onGround) reversed, then titles
            // under 2 reversed, then onGround vessels. The first vessel that is not onlyInclude,
            // or has maxCount 0, gets the toy.
            foreach (var hitVessel in hitVessels)
            {
                if (hitVessel.Mytitle == _MyTitleEnum.onGround)
                {
                    grounds.Add(hitVessel);
                }
                else if ((byte)hitVessel.Mytitle < 2)
                {
                    rooms.Add(hitVessel);
                }
                else
                {
                    temps.Add(hitVessel);
                }
            }
            rooms.Reverse();
            rooms.AddRange(grounds);
            grounds.Clear();

            temps.Reverse();

            hitVessels.Clear();
            hitVessels.AddRange(temps);

            hitVessels.AddRange(rooms);

            for (int i = 0; i < hitVessels.Count; i++)
            {
                if (!hitVessels[i].onlyInclude || hitVessels[i].maxCount == 0)
                {
                    hitVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }

        List<_MyTitleEnum> invertTitles =
            new List<_MyTitleEnum>(hitTitles.ToArray());
        // Reversing the list and then looping backward visits hitTitles in their original order,
        // so the earliest listed title wins. For example, [A, B] checks A first. Only vessels with
        // a maxCount other than zero qualify.
        invertTitles.Reverse();

        for (int i = invertTitles.Count - 1; i >= 0; --i)
        {
            for (int j = 0; j < inVessels.Count; ++j)
            {
                if (inVessels[j].Mytitle == invertTitles[i] && inVessels[j].maxCount != 0)
                {
                    inVessels[j].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }

        // Reached when no vessel takes the toy.
        MonoSingleton<MyGroundLine>.Instance.DropDown(transform, rayOrigin);
    }

    public override void Reset()
    {
        base.Reset();
        // Runs after the base reset so this value wins.
        canRebuild = false;
    }

    internal override void MouseDown()
    {
        if (MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture)
        {
            MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.ShowDelTool(0.2f);
        }
        base.MouseDown();
    }

    internal override void MouseUp()
    {
        if (isReadyDel)
        {
            SetCanDrag(false);
            // Drag is turned off first so the shrinking toy can't be picked up again. After the
            // 0.5 s shrink, onDel fires on this object and every Toys_F, Food_F or Cup_F below it,
            // and only then is it destroyed.
            transform.DOScale(0, 0.5f).OnComplete(() =>
            {
                foreach (Toys_F child in GetComponentsInChildren<Toys_F>())
                {
                    child.onDel?.Invoke();
                }
                foreach (Food_F child in GetComponentsInChildren<Food_F>())
                {
                    child.onDel?.Invoke();
                }
                foreach (Cup_F child in GetComponentsInChildren<Cup_F>())
                {
                    child.onDel?.Invoke();
                }
                Destroy(gameObject);
                MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.HideDelTool(0.2f);
            });
            // Returning skips base.MouseUp, so a deleted toy is never dropped.
            return;
        }

        MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.HideDelTool(0.2f);
        base.MouseUp();
    }

    public override void DragMove()
    {
        float tmp_Distance = Vector2.Distance(MonoSingleton<Banshi_Furniture>.Instance.furnitureDel.transform.position, touchPos_W);

        // The delete zone works only while furniture editing is on. Unlike ceiling furniture, the
        // toy isn't reparented here.
        if (MonoSingleton<FurnitureGlobal>.Instance.isEditingFurniture && tmp_Distance < 3f)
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
            // Outside the zone, normal dragging runs after any pending deletion is cancelled.
            base.DragMove();
        }
    }

}
