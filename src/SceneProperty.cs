/*
 * Caches half the screen width in world units: the x distance from the main camera to the
 * viewport's left edge.
 */
using UnityEngine;

public class SceneProperty : MonoSingleton<SceneProperty>
{
	float halfScreenWidth_World;
	public float HalfScreenWidth_World
	{
		get
		{
			if (halfScreenWidth_World <= 0)
			{
				halfScreenWidth_World = Mathf.Abs(Camera.main.ViewportToWorldPoint(Vector3.zero).x - Camera.main.transform.position.x);
			}
			return halfScreenWidth_World;
		}
	}
}
