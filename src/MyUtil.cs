/*
 * Extension methods that rewrite one coordinate of a Transform's world or local position, give the
 * top and bottom centre points of a Bounds, test Bounds overlap or containment in x and y only,
 * and set a SpriteRenderer's alpha.
 */
using System;
using UnityEngine;

public static class MyUtil
{
	public static void SetX(this Transform tran, float posX_World)
	{
		// position is a struct property, so a whole new vector is assigned, with the other two
		// axes read back unchanged.
		tran.position = new Vector3(posX_World, tran.position.y, tran.position.z);
	}

	public static void SetY(this Transform tran, float posY_World)
	{
		tran.position = new Vector3(tran.position.x, posY_World, tran.position.z);
	}

	public static void SetZ(this Transform tran, float posZ_World)
	{
		tran.position = new Vector3(tran.position.x, tran.position.y, posZ_World);
	}

	public static void SetLocalX(this Transform tran, float posX_Local)
	{
		tran.localPosition = new Vector3(posX_Local, tran.localPosition.y, tran.localPosition.z);
	}

	public static void SetLocalY(this Transform tran, float posY_Local)
	{
		tran.localPosition = new Vector3(tran.localPosition.x, posY_Local, tran.localPosition.z);
	}

	public static void SetLocalZ(this Transform tran, float posZ_Local)
	{
		tran.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y, posZ_Local);
	}

	public static Vector3 GetUpPoint(this Bounds bounds)
	{
		// Example: centre (0,1,0) and height 4 give (0,3,0); GetDownPoint gives (0,-1,0).
		return bounds.center + Vector3.up * (bounds.size.y * 0.5f);
	}

	public static Vector3 GetDownPoint(this Bounds bounds)
	{
		return bounds.center - Vector3.up * (bounds.size.y * 0.5f);
	}

	public static bool Intersects_IgnoreZ(this Bounds bounds, Bounds targetBounds)
	{
		// The target box is moved to this box's centre z, so the z overlap always holds and only x
		// and y decide; Contains_IgnoreZ does the same with the point.
		return bounds.Intersects(new Bounds(new Vector3(targetBounds.center.x, targetBounds.center.y, bounds.center.z), targetBounds.size));
	}

	public static bool Contains_IgnoreZ(this Bounds bounds, Vector3 point)
	{
		return bounds.Contains(new Vector3(point.x, point.y, bounds.center.z));
	}

	public static void SetColorA(this SpriteRenderer SR, float alpha)
	{
		SR.color = new Color(SR.color.r, SR.color.g, SR.color.b, alpha);
	}
}
