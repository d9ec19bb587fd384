/*
 * Lazily builds Application.persistentDataPath plus a trailing slash and reuses it afterwards.
 */
using UnityEngine;

public class MyPath : MonoBehaviour
{
	public static string _MyPath
	{
		get
		{
			if (string.IsNullOrEmpty(MyPath.path))
			{
				MyPath.path = Application.persistentDataPath + "/";
			}
			return MyPath.path;
		}
	}

	private static string path;
}
