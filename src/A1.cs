/*
 * Logs at start the distance from (1.3, 1) to the triangle (0,0), (2,0), (2,2), about 0.21.
 */
using System.Collections.Generic;
using UnityEngine;

public class A1 : MonoBehaviour
{
    void Start()
    {
        print(GeometryUtil.pintoToPolygonMinDist(new Point(1.3f, 1), new List<Point> { new Point(0, 0), new Point(2, 0), new Point(2, 2) }));
    }
}
