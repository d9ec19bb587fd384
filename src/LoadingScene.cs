/*
 * Loads the next scene in the background and shows the progress on an optional slider and on an
 * optional image's alpha. When the shown progress reaches 100, it lets the scene activate.
 */
using System.Collections;
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    public UnityEngine.UI.Slider processBar;
    AsyncOperation async;//异步对象
    int nowProcess = 0;
    public UnityEngine.UI.Image image;
    void Start()
    {
        //加载场景无卡顿 进度条正常
        StartCoroutine(loadScene());

    }
    IEnumerator loadScene()
    {
        print(1111111112);
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenename.SceneName);//调用异步方法开始加载
        // While activation is held back, Unity stops progress at 0.9, so Update treats 0.9 and
        // above as 100.
        async.allowSceneActivation = false;
        yield return async;
    }

    private void Update()
    {
        if (async == null)
        {

            return;
        }

        int tempProcess;
        if (async.progress < 0.9f)
        {
            tempProcess = (int)(async.progress * 100);
        }
        else
        {
            tempProcess = 100;
        }
        if (nowProcess < tempProcess)
        {
            // The shown value climbs by one per frame toward the target, so the bar takes at least
            // 100 frames. At progress 0.45, it stops at 45.
            nowProcess += 1;
        }
        if (image != null)
        {
            image.color = new Color(1, 1, 1, (float)nowProcess / 100);
        }
        if (processBar != null)
        {
            processBar.value = (float)nowProcess / 100;
        }
        if (nowProcess == 100)
        {
            async.allowSceneActivation = true;

        }

    }
}
