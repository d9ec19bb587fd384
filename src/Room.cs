/*
 * Finds where a footprint can move so it no longer overlaps placed on-ground furniture. try2Place
 * gathers the overlapping endBounds. findAWay gives each overlap four escape moves (left, right,
 * up, down). It tries every combination, encoded as base-4 digits, and keeps the combined shifts
 * that canPlace confirms are clear. The result is sorted shortest first. Cost grows as 4^n for n
 * overlaps, and every candidate rescans all on-ground furniture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Room : MonoSingleton<Room>
{
    private Bounds[] HitAllFurnitureColl(Bounds bounds)
    {
        List<Bounds> temps = new List<Bounds>();
        print(MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.name);
        List<Furniture> onGroundFurnitures = MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.OnGround];
        for (int i = 0; i < onGroundFurnitures.Count; i++)
        {
            // Only the OnGround list is checked, with z ignored in the intersection.
            if (MyUtil.Intersects_IgnoreZ(onGroundFurnitures[i].endBounds, bounds))
            {
                temps.Add(onGroundFurnitures[i].endBounds);
            }
        }

        return temps.ToArray();
    }
    public List<Vector2> try2Place(Bounds endBounds)
    {
        Vector2 goal = Vector2.zero;
        Vector2 center = endBounds.center;
        //判断自身与其他东西碰撞
        center.y += goal.y;
        Bounds[] hits = HitAllFurnitureColl(new Bounds(center, endBounds.size));
        if (hits.Length != 0)
        {
            return findAWay(hits, endBounds, goal);
        }
        // A single zero shift means the footprint already fits.
        return new List<Vector2> { Vector2.zero };
    }
    private struct MovePolicy
    {
        public float Left;
        public float Right;
        public float Up;
        public float Down;

        public Vector2 GetValue(int n)
        {
            switch (n)
            {
                case 0:
                    return new Vector2(Left - 0.1f, 0);
                case 1:
                    return new Vector2(Right + 0.1f, 0);
                case 2:
                    return new Vector2(0, Up + 0.1f);
                case 3:
                    return new Vector2(0, Down - 0.1f);
            }
            return Vector2.zero;
        }
    }

    private bool canPlace(Bounds bounds, Vector2 moved)
    {
        Bounds[] hits = HitAllFurnitureColl(new Bounds((Vector2)bounds.center + moved, bounds.size));
        // A single hit equal to the footprint itself counts as free, so a piece already in the
        // list doesn't block itself.
        if (hits.Length == 0 || (hits.Length == 1 && hits[0] == bounds))
        {
            return true;
        }
        return false;
    }

    private List<Vector2> findAWay(Bounds[] hits, Bounds current, Vector2 moved)
    {
        List<MovePolicy> mps = new List<MovePolicy>();
        foreach (Bounds b in hits)
        {
            MovePolicy p = new MovePolicy();
            // Each value is the shift that clears that obstacle on one side. Because the boxes
            // overlap, Left and Down are zero or negative, and Right and Up are zero or positive.
            // For example, with current x from 0 to 2 and the obstacle from 1 to 3: Left = -1 and
            // Right = 3.
            p.Left = b.min.x - current.max.x;
            p.Right = b.max.x - current.min.x;
            p.Up = b.max.y - current.min.y;
            p.Down = b.min.y - current.max.y;
            mps.Add(p);
        }

        Vector2 goal = Vector2.zero;
        int length = mps.Count;
        if (length == 0)
        {
            return new List<Vector2> { goal };
        }
        // Each number below 4^n picks one direction per obstacle.
        int total = (int)Mathf.Pow(4, length);
        List<Vector2> goals = new List<Vector2>();

        for (int i = 0; i < total; ++i)
        {
            int[] nums = parse4(i, mps.Count);
            Vector2 temp = Vector2.zero;
            int j = 0;
            for (; j < length; ++j)
            {
                Vector2 cal = mps[j].GetValue(nums[j]);
                //不能走回头路
                if (cal.x * temp.x < 0 || cal.y * temp.y < 0)
                {
                    break;
                }
                // On each axis the largest move in that direction wins, so every chosen obstacle
                // is cleared.
                if (cal.x > 0)
                {
                    temp.x = Mathf.Max(cal.x, temp.x);
                }
                else if (cal.x < 0)
                {
                    temp.x = Mathf.Min(cal.x, temp.x);
                }
                if (cal.y > 0)
                {
                    temp.y = Mathf.Max(cal.y, temp.y);
                }
                else if (cal.y < 0)
                {
                    temp.y = Mathf.Min(cal.y, temp.y);
                }
            }
            // Only combinations that got through every obstacle are tested.
            if (j == length)
            {
                if (canPlace(current, temp + moved))
                {
                    goals.Add(temp);
                }
            }
        }
        if (goals.Count > 0)
        {
            // Zero shifts are dropped, so the returned list can be empty even when candidates
            // existed.
            goals.RemoveAll(gg => gg.sqrMagnitude <= 0);
            if (goals.Count > 1)
            {
                goals.Sort(new SortVector2());
            }

            goal = goals[0];
        }
        else
        {
            Debug.LogError("没找到方案");
        }
        return goals;
    }

    private class SortVector2 : IComparer<Vector2>
    {
        public int Compare(Vector2 x, Vector2 y)
        {
            // Orders by squared length, shortest shift first.
            return x.sqrMagnitude < y.sqrMagnitude ? -1 : 1;
        }
    }

    /// <summary>
    /// Returns the base-4 digits of n, most significant first, padded with zeros to the given
    /// count. For example, n = 6 with bits = 3 gives [0, 1, 2].
    /// </summary>
    private int[] parse4(int n, int bits)
    {
        List<int> res = new List<int>();
        do
        {
            int y = n % 4;
            res.Add(y);
            n /= 4;
        } while (n != 0);

        while (res.Count < bits)
        {
            res.Add(0);
        }
        res.Reverse();
        return res.ToArray();
    }
}
