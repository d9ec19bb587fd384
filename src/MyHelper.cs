/*
 * Static 2D polygon geometry on point lists: ray-crossing inside tests, the x extent of an outline
 * at a given height, and the nearest point on an outline's edges. Outlines are closed by pairing
 * the last point with the first, through i % count, the j = i++ walk, or an appended first point.
 * Only x and y take part. Every list-taking method except pintoToPolygonMinDist reads element 0,
 * so an empty list throws there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyHelper : MonoBehaviour
{
	/// <summary>
	/// Even-odd test, ray toward +x: each non-horizontal edge whose y span (min, max] holds the
	/// point and whose crossing lies at or right of it adds one. Example: square
	/// (0,0),(2,0),(2,2),(0,2), point (1,1): only the x = 2 edge counts, 1 is odd, so true.
	/// </summary>
	public static bool IsInPolygon(Vector3 checkPoint, List<Vector2> polygonPoints)
	{
		int crossings = 0;
		int count = polygonPoints.Count;
		Vector3 prev = polygonPoints[0];
		for (int i = 1; i <= count; i++)
		{
			Vector3 current = polygonPoints[i % count];
			if (checkPoint.y > Mathf.Min(prev.y, current.y) && checkPoint.y <= Mathf.Max(prev.y, current.y) && checkPoint.x <= Mathf.Max(prev.x, current.x) && prev.y != current.y)
			{
				double crossX = (checkPoint.y - prev.y) * (current.x - prev.x) / (current.y - prev.y) + prev.x;
				if (prev.x == current.x || checkPoint.x <= crossX)
				{
					crossings++;
				}
			}
			prev = current;
		}
		if (crossings % 2 == 0)
		{
			return false;
		}
		return true;
	}

	public static void FindGroundX(Vector3 checkPoint, List<Vector3> polygonPoints, out float minX, out float maxX)
	{
		List<float> crossXs = new List<float>();
		int count = polygonPoints.Count;
		Vector3 prev = polygonPoints[0];
		float minY = polygonPoints[0].y;
		float maxY = polygonPoints[0].y;
		for (int i = 0; i < polygonPoints.Count; i++)
		{
			if (polygonPoints[i].y < minY)
			{
				minY = polygonPoints[i].y;
			}
			if (polygonPoints[i].y > maxY)
			{
				maxY = polygonPoints[i].y;
			}
		}
		// Clamping 0.01 inside the y range keeps the line on the outline even for points above or
		// below it. Example: square 0..2 and y 5 gives y 1.99, crossings 0 and 2, so minX 0 and
		// maxX 1.99.
		checkPoint = new Vector3(checkPoint.x, Mathf.Clamp(checkPoint.y, minY + 0.01f, maxY - 0.01f), checkPoint.z);
		for (int j = 1; j <= count; j++)
		{
			Vector3 current = polygonPoints[j % count];
			if (checkPoint.y > Mathf.Min(prev.y, current.y) && checkPoint.y <= Mathf.Max(prev.y, current.y))
			{
				if (prev.y != current.y)
				{
					double crossX = (checkPoint.y - prev.y) * (current.x - prev.x) / (current.y - prev.y) + prev.x;
					crossXs.Add((float)crossX);
				}
			}
			prev = current;
		}
		// Ascending order puts the extremes first and last; a line meeting no edge leaves the list
		// empty and the indexing throws.
		crossXs.Sort((float x, float y) => x.CompareTo(y));
		minX = crossXs[0];
		maxX = crossXs[crossXs.Count - 1] - 0.01f;
	}

	/// <summary>
	/// Casts a ray toward +y over edges whose x span (min, max] holds the point: edges at or above
	/// it are counted, and the highest edge at or below it becomes hitPoint. Returns true when the
	/// count is even, which under the even-odd rule means outside, and sets isUp when the count is
	/// zero. Example: square 0..2, point (1,3): count 0, so true, isUp true, hitPoint (1,2).
	/// </summary>
	public static bool IsInPolygon(Vector3 checkPoint, List<Vector3> polygonPoints, out bool isUp, out Vector3 hitPoint)
	{
		isUp = false;
		hitPoint = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		int crossings = 0;
		int count = polygonPoints.Count;
		Vector3 prev = polygonPoints[0];
		for (int i = 1; i <= count; i++)
		{
			Vector3 current = polygonPoints[i % count];
			if (checkPoint.x > Mathf.Min(prev.x, current.x) && checkPoint.x <= Mathf.Max(prev.x, current.x) && prev.x != current.x)
			{
				double crossY = (checkPoint.x - prev.x) * (current.y - prev.y) / (current.x - prev.x) + prev.y;
				if (prev.y == current.y || checkPoint.y >= crossY)
				{
					// Horizontal edges pass the prev.y == current.y test at any height; the whole
					// condition reduces to hitPoint.y < crossY, keeping the highest candidate, and
					// hitPoint stays at float.MinValue when none qualifies.
					if ((hitPoint == Vector3.negativeInfinity || hitPoint.y < crossY) && hitPoint.y < crossY)
					{
						hitPoint = new Vector3(checkPoint.x, (float)crossY, checkPoint.z);
					}
				}
				if (checkPoint.y <= crossY)
				{
					crossings++;
				}
			}
			prev = current;
		}
		if (crossings % 2 == 0)
		{
			if (crossings <= 0)
			{
				isUp = true;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// t is p's projection on ab as a fraction of its length, clamped to the ends. Example: a
	/// (0,0), b (4,0), p (2,3) gives t 0.5, nearest (2,0), distance 3; p (6,3) gives t 1.5, so b,
	/// distance ≈ 3.61. A zero-length segment measures to a.
	/// </summary>
	public static float pointToLineDist(Vector2 p, Vector2 a, Vector2 b)
	{
		float dx = b.x - a.x;
		float dy = b.y - a.y;
		float px = p.x - a.x;
		float py = p.y - a.y;
		float dot = dx * px + dy * py;
		float lengthSq = dx * dx + dy * dy;
		float nearestX = a.x;
		float nearestY = a.y;
		if (lengthSq != 0f)
		{
			float t = dot / lengthSq;
			if (t >= 1f)
			{
				nearestX = b.x;
				nearestY = b.y;
			}
			else if (t > 0f)
			{
				nearestX = a.x + dx * t;
				nearestY = a.y + dy * t;
			}
			else
			{
				nearestX = a.x;
				nearestY = a.y;
			}
		}
		float distX = nearestX - p.x;
		float distY = nearestY - p.y;
		return Mathf.Sqrt(distX * distX + distY * distY);
	}

	public static Vector2 pointToLineDist_Point(Vector2 p, Vector2 a, Vector2 b)
	{
		float dx = b.x - a.x;
		float dy = b.y - a.y;
		float px = p.x - a.x;
		float py = p.y - a.y;
		float dot = dx * px + dy * py;
		float lengthSq = dx * dx + dy * dy;
		float nearestX = a.x;
		float nearestY = a.y;
		if (lengthSq != 0f)
		{
			float t = dot / lengthSq;
			if (t >= 1f)
			{
				nearestX = b.x;
				nearestY = b.y;
			}
			else if (t > 0f)
			{
				nearestX = a.x + dx * t;
				nearestY = a.y + dy * t;
			}
			else
			{
				nearestX = a.x;
				nearestY = a.y;
			}
		}
		return new Vector2(nearestX, nearestY);
	}

	/// <summary>
	/// Walks each edge (points[j], points[i]), starting with the closing edge from last to first,
	/// and keeps the nearest point; ties keep the earlier edge, and an empty list returns
	/// (MaxValue, MaxValue).
	/// </summary>
	public static Vector2 pintoToPolygonMinDist(Vector2 point, List<Vector2> points)
	{
		float minDist = float.MaxValue;
		Vector2 result = new Vector2(float.MaxValue, float.MaxValue);
		int count = points.Count;
		int i = 0;
		int j = count - 1;
		while (i < count)
		{
			Vector2 nearest = pointToLineDist_Point(point, points[i], points[j]);
			float dist = Vector2.Distance(point, nearest);
			if (minDist > dist)
			{
				minDist = dist;
				result = nearest;
			}
			j = i++;
		}
		return result;
	}

	/// <summary>
	/// The outline is closed on a copy, so the caller's list is left as it is. If no edge spans
	/// hitPos.y, minX stays MaxValue and maxX stays MinValue.
	/// </summary>
	public static void FindMinMaxX(Vector2 hitPos, List<Vector2> points, out float minX, out float maxX)
	{
		points = new List<Vector2>(points);
		points.Add(points[0]);
		minX = float.MaxValue;
		maxX = float.MinValue;
		for (int i = 1; i < points.Count; i++)
		{
			if (hitPos.y >= Mathf.Min(points[i - 1].y, points[i].y) && hitPos.y <= Mathf.Max(points[i - 1].y, points[i].y))
			{
				// The y test is inclusive, so a horizontal edge at hitPos.y gives 0/0 = NaN, which
				// fails both comparisons and is skipped. Example: square 0..2 at y 1 gives minX 0,
				// maxX 2.
				float crossX = (hitPos.y - points[i - 1].y) * (points[i].x - points[i - 1].x) / (points[i].y - points[i - 1].y) + points[i - 1].x;
				if (crossX < minX)
				{
					minX = crossX;
				}
				if (crossX > maxX)
				{
					maxX = crossX;
				}
			}
		}
	}
}
