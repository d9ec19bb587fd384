using UnityEngine;
using System.Collections.Generic;

/**
* This class exposes geometry utility functions.
*/
using Unity.Mathematics;

public class GeometryUtil
{
	/**
	* Get the shortest distance from a point to a line.
	*
	* @param {Point} point Point in space
	* @param {Point} linePoint1 Start point of the line
	* @param {Point} linePoint2 End point of the line
	* @returns {Number} The shortest distance
	*/
	public static double pointToLineDist(Point p, Point a, Point b)
	{
		// Projects p onto segment ab and clamps to the ends, so this is a segment distance, not an
		// infinite-line one.
		double dx = b.x - a.x;
		double dy = b.y - a.y;
		double cx = p.x - a.x;
		double cy = p.y - a.y;

		double dot = dx * cx + dy * cy;
		double lineLen2 = dx * dx + dy * dy;
		double param = -1;
		double xx;
		double yy;

		xx = a.x;
		yy = a.y;
		// When a and b coincide, the length is zero and the distance to a is returned, which
		// avoids dividing by zero.
		if (lineLen2 != 0)
		{
			// param is p's position along ab: 0 at a, 1 at b. For a=(0,0), b=(2,0), p=(1.3,1) it
			// is 0.65, giving foot (1.3,0) and distance 1.
			param = dot / lineLen2;
			if (param >= 1)
			{
				xx = b.x;
				yy = b.y;
			}
			else if (param > 0)
			{
				xx = a.x + dx * param;
				yy = a.y + dy * param;
			}
			else {
				xx = a.x;
				yy = a.y;
			}
		}

		double dx1 = xx - p.x;
		double dy1 = yy - p.y;
		return math.sqrt(dx1 * dx1 + dy1 * dy1);
	}

	/**
	* Get the shortest distance from a point to a closed polygon.
	*
	* @param {Point} point Point in space
	* @param {Point[]} polygon An array of points of the polygon
	* @returns {Number} The shortest distance
	*/
	public static double pintoToPolygonMinDist(Point point, List<Point> points)
	{
		// An empty list returns double.MaxValue.
		double minDist = double.MaxValue;

		int length = points.Count;
		int j = length - 1;

		// j trails i, so the first pass pairs the last vertex with the first and closes the
		// polygon. The distance is to the edges only, so a point inside still gets a positive
		// value.
		for (int i = 0; i < length; j = i++)
		{
			minDist = math.min(minDist, pointToLineDist(point, points[i], points[j]));
		}

		return minDist;
	}
}
