/*
 * Picks random world points inside a drawn area. It samples the rectangle spanned by lRangePoint
 * and rRangePoint and keeps sampling until MyHelper.IsInPolygon puts the point inside the polygon
 * whose vertices are the range_Tfs positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class Louse_MoveRange : MonoBehaviour
{
    public Transform lRangePoint;
    public Transform rRangePoint;
    public List<Transform> range_Tfs = new List<Transform>();
    private List<Vector2> range_V3s = new List<Vector2>();


    private void InitPos()
    {
        for (int i = 0; i < range_Tfs.Count; i++)
        {
            range_V3s.Add(range_Tfs[i].position);
        }
    }

    public Vector3 GetNextPoint()
    {
        // Vertex positions are cached on first use, so later moves of range_Tfs are not picked up.
        if (range_V3s.Count <= 0)
        {
            InitPos();
        }

        Vector3 nextPointPos = Vector3.zero;//下一个点
        //找出有没有在可产生的多边形范围内
        do
        {
            nextPointPos.x = UnityEngine.Random.Range(Mathf.Min(lRangePoint.position.x, rRangePoint.position.x), Mathf.Max(lRangePoint.position.x, rRangePoint.position.x));
            nextPointPos.y = UnityEngine.Random.Range(Mathf.Min(lRangePoint.position.y, rRangePoint.position.y), Mathf.Max(lRangePoint.position.y, rRangePoint.position.y));
        } while (!MyHelper.IsInPolygon(nextPointPos, range_V3s));//一直找直到找到一个点在自己已经画出的多边形范围内

        return nextPointPos;
    }

}
