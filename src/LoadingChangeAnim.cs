/*
 * Each time loading closes, hides every child, then shows one child chosen at random as the
 * loading animation.
 */
using UnityEngine;

public class LoadingChangeAnim : MonoBehaviour
{
    private void Start()
    {
        MonoSingleton<MyEvent>.Instance.CloseLoading += (sceneType) =>
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(true);
        };
    }
}
