/*
 * A touch item that, when tapped, calls DontDestory.LoadSceneFakeAsync with targetSceneName and
 * true.
 */
using UnityEngine;
using UnityEngine.Events;

public class Main_LoadScene : TouchItem
{
    public SceneNameType targetSceneName;

    private void Start()
    {
        MyOnTouchClick.AddListener(() =>
        {
            MonoSingleton<DontDestory>.Instance.LoadSceneFakeAsync(targetSceneName, true);
        });
    }
}
