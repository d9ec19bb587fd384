/*
 * An empty component: enabling it runs no code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoaded : MonoBehaviour
{
	void OnEnable()
	{

	}
}
