/*
 * Decides where a dropped furniture item lands; the target surface is a polygon made from the
 * first pointCount child positions of a Vessel. The ground and in-ground paths clamp a point from
 * the item's bounds into the scene range and the polygon, then narrow X to the polygon's width.
 * HitGround also tries the Room's candidate offsets until all four corners fit. HitFrontWall
 * clamps the bounds into the wall rectangle and rejects any overlap with wall items already
 * placed. A failed fit sends the item to the floating area; a success records endBounds, registers
 * the item, reparents it and tweens it into place.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class FurnitureHitSth : MonoSingleton<FurnitureHitSth>
{
    #region 落地家具碰撞判断

    public void HitGround(Furniture dropFurniture, Vessel targetVessel)
    {
        // All targets are computed for the collider's world bounds and then applied to the
        // transform as an offset, so the pivot need not sit at the bounds center.
        Bounds bounds = dropFurniture.groundSpace_Coll2D.bounds;

        List<Vector2> ps = new List<Vector2>();
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        //先生成一个落脚点范围内的多边形 该范围其实是一个长方形
        for (int i = 0; i < targetVessel.pointCount; i++)
        {
            Vector3 item = targetVessel.transform.GetChild(i).position;
            ps.Add(item);
        }

        //把家具的 divingPoint（某个点）象征性的移动到该长方形内 获得一个x点
        Vector3 xPoint = MyUtil.GetUpPoint(bounds);
        // Y stays at least one full bounds height above rightDownRange, and aimBounds later sits
        // half a height below this point. For example, with a floor at -5 and a height of 2, the
        // point stays at or above -3, so the center is at -4 and the bottom at -5.
        xPoint = new Vector3(Mathf.Clamp(xPoint.x,
            MonoSingleton<MyGlobal>.Instance.leftRange.position.x,
            MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x),
        Mathf.Max(xPoint.y, MonoSingleton<MyGlobal>.Instance.rightDownRange.position.y + bounds.size.y),
        xPoint.z);
        //判断该多边形是否能包围住这个点 
        Vector3 aimPoint;
        //包住返回这个x
        if (MyHelper.IsInPolygon(xPoint, ps)) aimPoint = xPoint;
        //没包住返回在多边形里离这个x最近的点
        else aimPoint = MyHelper.pintoToPolygonMinDist(xPoint, ps);
        //以此为基础
        aimPoint = new Vector3(Mathf.Clamp(aimPoint.x,
            MonoSingleton<MyGlobal>.Instance.leftRange.position.x,
            MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x),
        Mathf.Max(aimPoint.y, MonoSingleton<MyGlobal>.Instance.rightDownRange.position.y + bounds.size.y),
        aimPoint.z);
        //确定x坐标的上下限
        MyHelper.FindMinMaxX(aimPoint - Vector3.up * bounds.size.y, ps, out minX, out maxX);


        //排除点 1
        float checkMinX = float.MaxValue;
        // X limits are taken twice: at the bottom-edge height (aimPoint minus a full height) and
        // at aimPoint itself. Both results clamp X below.
        float checkMaxX = float.MinValue;
        MyHelper.FindMinMaxX(aimPoint, ps, out checkMinX, out checkMaxX);


        //排除点 1
        float disx = bounds.extents.x;
        // The center is kept half a width inside each limit, with 0.01 extra on the left. With
        // minX 0, maxX 10 and extents.x 2, X ends up in [2.01, 8].
        aimPoint.x = Mathf.Clamp(aimPoint.x, minX + 0.01f + disx, maxX - disx);
        aimPoint.x = Mathf.Clamp(aimPoint.x, checkMinX + 0.01f + disx, checkMaxX - disx);


        // The center is placed half a height below aimPoint, so aimPoint marks the top edge.
        Bounds aimBounds = new Bounds(aimPoint - Vector3.up * bounds.extents.y, bounds.size);
        // Candidate offsets are tried in list order and the first one that fits wins. An empty
        // list leaves can false, so the item floats.
        List<Vector2> trys = MonoSingleton<Room>.Instance.try2Place(aimBounds);

        Bounds endBounds = aimBounds;
        bool can = false;
        for (int i = 0; i < trys.Count; i++)
        {      
            endBounds = new Bounds(aimBounds.center + (Vector3)trys[i], bounds.size);       
            // A candidate fails if its bottom dips below rightDownRange or if any of its four
            // corners (top-left, bottom-right, min, max) lies outside the polygon.
            Vector3 offset=endBounds.extents;
            //判断左下角、右下角、左上角、右上角是否出界 如果没出界 就可以把家具放下 反之不行
            if (MyUtil.GetDownPoint(endBounds).y < MonoSingleton<MyGlobal>.Instance.rightDownRange.position.y ||
                !MyHelper.IsInPolygon(new Vector3(endBounds.center.x - offset.x, endBounds.center.y + offset.y, endBounds.center.z), ps) ||
                !MyHelper.IsInPolygon(new Vector3(endBounds.center.x + offset.x, endBounds.center.y - offset.y, endBounds.center.z), ps) ||
                !MyHelper.IsInPolygon(endBounds.min, ps) ||
                !MyHelper.IsInPolygon(endBounds.max, ps))
            {
                can = false;
                continue;
            }
            can = true;
            break;
        }

        if (!can)
        {
            //放不下 放进漂浮区
            MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(dropFurniture);
            return;
        }

        // endBounds keeps the final box; HitFrontWall reads it back from the registered items in
        // its overlap test.
        dropFurniture.endBounds = endBounds;
        //添加进字典
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.OnGround].Add(dropFurniture);

        dropFurniture.transform.SetParent(targetVessel.transform);
        MonoSingleton<HitSth>.Instance.SortingGoods<Furniture>(targetVessel, MyUtil.GetDownPoint(endBounds) - targetVessel.transform.position, dropFurniture);
        // The transform moves by the same delta as the bounds center. With bounds centered at
        // (1,2), the target at (3,2) and the transform at (0,1), the result is (2,1), and z is
        // kept.
        Vector3 aimPos = dropFurniture.transform.position - bounds.center + endBounds.center;
        dropFurniture.move_Tween?.Kill();
        dropFurniture.move_Tween=dropFurniture.transform.DOMove(new Vector3(aimPos.x, aimPos.y, dropFurniture.transform.position.z), 0.2f);
        dropFurniture.move_Tween.OnComplete(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.putFurniture);
        });
        dropFurniture.border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.white];
        // Only this ground path calls PutOnFloor, and it requires a Furniture_OnGround component
        // on the item.
        dropFurniture.GetComponent<Furniture_OnGround>().PutOnFloor();
    }
    #endregion
    #region 放到墙角饰品碰撞判断
    /// <summary>
    /// 这个是把家具放到墙上的碰撞判断
    /// </summary>
    /// <param name="dropFurniture"></param>
    /// <param name="targetVessel"></param>
    public void HitFrontWall(Furniture dropFurniture, Vessel targetVessel)
    {
        Bounds bounds = dropFurniture.groundSpace_Coll2D.bounds;
        Bounds endBounds = new Bounds(bounds.center, bounds.size);
        List<Vector2> ps = new List<Vector2>();
        //先生成一个落脚点范围内的多边形 该范围其实是一个长方形
        for (int i = 0; i < targetVessel.pointCount; i++)
        {
            Vector3 item = targetVessel.transform.GetChild(i).position;
            ps.Add(item);
        }
        //把碰撞框限制在长方形范围内
        endBounds.center = new Vector3(Mathf.Clamp(endBounds.center.x, ps[(int)JumpPoint.leftDown].x + endBounds.extents.x, ps[(int)JumpPoint.rightDown].x - endBounds.extents.x), Mathf.Clamp(endBounds.center.y, ps[(int)JumpPoint.rightDown].y + endBounds.extents.y, ps[(int)JumpPoint.rightUp].y - endBounds.extents.y), endBounds.center.z);

        // Unlike the ground path, no alternative offsets are tried: any overlap with an existing
        // wall item sends the new one straight to the floating area.
        for (int i = 0; i < MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.FrontWall].Count; i++)
        {
            //如果两个碰撞体有交集 就放进漂浮区
            if (MyUtil.Intersects_IgnoreZ(MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.FrontWall][i].endBounds, endBounds))
            {
                MonoSingleton<FloatFurniture>.Instance.AddFloatFurniture(dropFurniture);
                return;
            }
        }
        
        
        dropFurniture.endBounds = endBounds;
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.FrontWall].Add(dropFurniture);
        dropFurniture.transform.SetParent(targetVessel.transform);
        MonoSingleton<HitSth>.Instance.SortingGoods<Furniture>(targetVessel, MyUtil.GetDownPoint(endBounds) - targetVessel.transform.position, dropFurniture);

        Vector3 aimPos = dropFurniture.transform.position - bounds.center + endBounds.center;
        dropFurniture.move_Tween?.Kill();
        dropFurniture.move_Tween=dropFurniture.transform.DOMove(new Vector3(aimPos.x, aimPos.y, dropFurniture.transform.position.z), 0.2f);
        dropFurniture.move_Tween.OnComplete(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.putFurniture);
        });
        dropFurniture.border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.white];
    }

    #endregion
    
    #region 石头生成

    //生成石头时判断是否出界
    public void HitInGround(Furniture dropFurniture, Vessel targetVessel)
    {
        Bounds bounds = dropFurniture.groundSpace_Coll2D.bounds;

        List<Vector2> ps = new List<Vector2>();
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        //先生成一个落脚点范围内的多边形 该范围其实是一个长方形
        for (int i = 0; i < targetVessel.pointCount; i++)
        {
            Vector3 item = targetVessel.transform.GetChild(i).position;
            ps.Add(item);
        }

        //把家具的 divingPoint（某个点）象征性的移动到该长方形内 获得一个x点
        Vector3 xPoint = MyUtil.GetUpPoint(bounds);
        // The lower Y limit here is the fixed -5.4 plus half a height, instead of the
        // rightDownRange marker.
        xPoint = new Vector3(Mathf.Clamp(xPoint.x,
            MonoSingleton<MyGlobal>.Instance.leftRange.position.x,
            MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x),
        Mathf.Max(xPoint.y, -5.4f + bounds.extents.y),
        xPoint.z);
        print(xPoint);
        //判断该多边形是否能包围住这个点
        Vector3 aimPoint;
        //包住返回这个x
        if (MyHelper.IsInPolygon(xPoint, ps)) aimPoint = xPoint;
        //没包住返回在多边形里离这个x最近的点
        else aimPoint = MyHelper.pintoToPolygonMinDist(xPoint, ps);
        //以此为基础
        aimPoint = new Vector3(Mathf.Clamp(aimPoint.x,
            MonoSingleton<MyGlobal>.Instance.leftRange.position.x,
            MonoSingleton<MyGlobal>.Instance.rightDownRange.position.x),
        Mathf.Max(aimPoint.y, -5.4f),
        aimPoint.z);
        print(aimPoint.x + "***" + aimPoint.y + "***" + aimPoint.z);
        //确定x坐标的上下限
        MyHelper.FindMinMaxX(aimPoint - Vector3.up * bounds.extents.y, ps, out minX, out maxX);
        float disx = bounds.extents.x;
        aimPoint.x = Mathf.Clamp(aimPoint.x, minX + 0.01f + disx, maxX - disx);
        // There is no fit check or floating fallback: the item is always registered under InGround
        // at this box.
        Bounds aimBounds = new Bounds(aimPoint - Vector3.up * bounds.extents.y, bounds.size);
        dropFurniture.endBounds = aimBounds;
        MonoSingleton<FurnitureGlobal>.Instance.furnitureSceneGlobal.Furnitures_InScene[FurnitureSiteType.InGround].Add(dropFurniture);
        dropFurniture.transform.SetParent(targetVessel.transform);
        // Putting the item last among the vessel's children replaces the SortingGoods call used by
        // the other two paths.
        dropFurniture.transform.SetAsLastSibling();
        Vector3 aimPos = dropFurniture.transform.position - bounds.center + aimBounds.center;
        dropFurniture.move_Tween?.Kill();
        dropFurniture.move_Tween=dropFurniture.transform.DOMove(new Vector3(aimPos.x, aimPos.y, dropFurniture.transform.position.z), 0.2f);
        dropFurniture.move_Tween.OnComplete(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.putFurniture);
        });
        dropFurniture.border.material = MonoSingleton<FurnitureGlobal>.Instance.outLintMat[OutLineMatType.white];
    }


    #endregion

}
