/*
 * Decides where a dropped piece of clothing lands. It casts a ray straight down from the adjusted
 * drop point and picks a Vessel to receive the item, or else drops it on the ground line. Hits are
 * walked from farthest to nearest, and a usable vessel whose title is in hitTitles goes into
 * targetVessels when it touches the origin and ranks AbovePro or higher, and into groundVessels
 * otherwise. Ground candidates are used only when there are no targets; otherwise targets are
 * tried in hitTitles order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UndressedClothes_F : UndressedClothes
{
    public override void HitVessel(Vector2 rayOrigin)
    {
        rayOrigin = MyGlobal.Instance.Fit_InScreen(Coll, rayOrigin);

        List<Vessel> targetVessels = new List<Vessel>();
        List<Vessel> groundVessels = new List<Vessel>();

        RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigin, Vector2.down);

        float groundDis = -1;

        List<RaycastHit2D> hitList = new List<RaycastHit2D>();
        hitList.AddRange(hits);

        // Physics2D.RaycastAll returns hits in order of increasing distance, so after the reverse
        // the farthest hit comes first. Once the GroundLine hit has been passed, groundDis is set
        // and only hits at the origin are kept.
        hitList.Reverse();
        foreach (RaycastHit2D hit in hitList)
        {
            Vessel vessel = hit.collider.GetComponent<Vessel>();
            if (hit.collider.gameObject.name == "GroundLine")
            {
                groundDis = hit.distance;
            }

            // A collider listed in wasInVessels is skipped, and so is a Vessel component that is
            // disabled.
            if (vessel != null && (wasInVessels == null || (wasInVessels != null && !wasInVessels.Contains(hit.collider)))
                && vessel.enabled)
            {
                // A width-limited vessel must be at least as wide as this item's bounds divided by
                // MyConst.dragScale. For example, an item 2 wide with a dragScale of 2 needs a
                // vessel at least 1 wide.
                if (vessel.limitWidth && hit.collider.GetComponent<Collider2D>().bounds.size.x < this_Coll.bounds.size.x / MyConst.dragScale)
                {
                    continue;
                }

                if (vessel.limitHeight && hit.collider.GetComponent<Collider2D>().bounds.size.y < this_Coll.bounds.size.y / MyConst.dragScale)
                {
                    continue;
                }

                if (hitTitles.Contains(vessel.Mytitle))
                {
                    //检测自己上面的容器
                    bool isChildVessel = false;
                    // Vessels inside this item's own hierarchy are excluded so the item is never
                    // put into something it carries.
                    Vessel[] childrenVessels = GetComponentsInChildren<Vessel>();
                    foreach (Vessel childrenVessel in childrenVessels)
                    {
                        if (childrenVessel == vessel)
                        {
                            isChildVessel = true;
                            break;
                        }
                    }
                    if (isChildVessel) continue;

                    // A hit counts if the ground line hasn't been reached yet or the hit is at the
                    // ray origin (distance under 0.01). Only origin hits ranked AbovePro or higher
                    // become targets; every other hit goes to the ground list.
                    if (groundDis < 0 || hit.distance < 0.01f)
                    {
                        if (hit.distance < 0.01f && vessel.Mytitle >= _MyTitleEnum.AbovePro)
                        {
                            targetVessels.Add(vessel); //有效物品
                        }
                        else
                        {
                            groundVessels.Add(vessel);
                        }
                    }
                }
            }
        }

        if (targetVessels.Count <= 0 && groundVessels.Count > 0) //有效物品为0则寻找无效物品
        {

            List<Vessel> effectiveVessel = new List<Vessel>();
            List<Vessel> inEffectiveVessel = new List<Vessel>();
            for (int i = 0; i < groundVessels.Count; i++)
            {
                if (groundVessels[i].Mytitle < _MyTitleEnum.AbovePro)
                {
                    effectiveVessel.Add(groundVessels[i]);
                }
                else
                {
                    inEffectiveVessel.Add(groundVessels[i]);
                }
            }


            // The order tried is: vessels ranked AbovePro or higher nearest-first, since reversing
            // undoes the farthest-first walk, and then lower-ranked vessels from highest title
            // down.
            effectiveVessel.Sort(
                        (x, y) => y.Mytitle.CompareTo(x.Mytitle)
                        );

            inEffectiveVessel.Reverse();
            groundVessels.Clear();
            groundVessels.AddRange(inEffectiveVessel);
            groundVessels.AddRange(effectiveVessel);

            for (int i = 0; i < groundVessels.Count; i++)
            {
                // A vessel with onlyInclude set and a nonzero maxCount is passed over. The first
                // other vessel receives the item and the method returns.
                if (groundVessels[i].onlyInclude && groundVessels[i].maxCount != 0) continue;
                print(rayOrigin);
                groundVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                return;
            }
        }

        //2，通过物品层次查找，根据order优先级返回
        List<_MyTitleEnum> titlesList = new List<_MyTitleEnum>(hitTitles.ToArray());
        // titlesList is reversed and then read from its end, so titles are tried in hitTitles
        // order. Targets are reversed to nearest-first, so for each title the nearest target with
        // a nonzero maxCount wins.
        titlesList.Reverse();
        targetVessels.Reverse();
        for (int m = titlesList.Count - 1; m >= 0; m--)
        {
            for (int i = 0; i < targetVessels.Count; i++)
            {
                if (targetVessels[i].Mytitle == titlesList[m])
                {
                    if (targetVessels[i].maxCount == 0) continue;

                    targetVessels[i].GetComponent<Vessel>().InVessel(transform, rayOrigin);
                    return;
                }
            }
        }

        //没有则落地
        MyGroundLine.Instance.DropDown(transform, rayOrigin);
    }







    public UnityEvent onDel = new UnityEvent();
}
