/*
 * Loads the "Main" scene additively in the background as soon as this object starts, and holds
 * back activation until a progress counter reaches 100. The coroutine waits one end of frame,
 * copies the load's progress into showProgress until it reaches 0.9, then steps the counter to 100
 * one per frame before allowing activation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AsyncLoading : MonoBehaviour
{
    private float time = 0;
    private int nowFram = 0;
    private float fps = 10;
    private AsyncOperation async;
    private int progress;
    void Start()
    {
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        yield return new WaitForEndOfFrame();
        //生成一个异步对象，并且不允许跳转  
        async = SceneManager.LoadSceneAsync("Main",LoadSceneMode.Additive);
        async.allowSceneActivation = false;
        int toProgress = 0;
        int showProgress = 0;
        // While allowSceneActivation is false, Unity stops the reported progress at 0.9, so this
        // loop ends there and not at 1.
        while (async.progress < 0.9f)
        {
            toProgress = (int)(async.progress * 100);
            while (showProgress < toProgress)
            {
                ++showProgress;
            }
            yield return new WaitForEndOfFrame();
        }

        toProgress = 100;
        while (showProgress < toProgress)
        {
            ++showProgress;
            yield return new WaitForEndOfFrame();
        }
        async.allowSceneActivation = true;
    }


}
