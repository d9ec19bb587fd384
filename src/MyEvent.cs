/*
 * Central persistent hub of C# events. Each event has an underscore-prefixed method that raises
 * it, and raising an event with no subscribers does nothing because of the null-conditional
 * invoke. DontDestory raises startLoadingScene and GetMyData through it during scene switching.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 各种自定义事件
/// </summary>
public class MyEvent : MonoSingleton<MyEvent>
{
    /// <summary>
    ///开始异步加载 
    /// </summary>
    public event Action startLoadingScene;
    public void _StartLoadingScene()
    {
        // Raised by DontDestory.ShowLoading right after the Loading object is activated.
        startLoadingScene?.Invoke();
    }

    /// <summary>
    /// 传到下一个场景
    /// </summary>
    public event Action GetMyData;
    public void _GetMyData()
    {
        // Raised by DontDestory 1.5 seconds after a scene transition starts, through a coroutine
        // on that object.
        GetMyData?.Invoke();
    }

    /// <summary>
    /// 传到下一个场景
    /// </summary>
    public event Action<SceneNameType> LoadSceneDone;
    public void _LoadSceneDone(SceneNameType sceneNameType)
    {
        LoadSceneDone?.Invoke(sceneNameType);
    }

    /// <summary>
    /// 控制加载完后再调用
    /// </summary>
    public event Action<SceneNameType> CloseLoading;
    public void _CloseLoading(SceneNameType sceneNameType)
    {
        CloseLoading?.Invoke(sceneNameType);
    }

    /// <summary>
    /// 购买完整版内购
    /// </summary>
    public event Action BuyFullVersion;
    public void _BuyFullVersion()
    {
        BuyFullVersion?.Invoke();
    }

    /// <summary>
    /// 完整版
    /// </summary>
    public event Action<bool> InitPayed;
    public void _InitPayed(bool isPayed)
    {
        InitPayed?.Invoke(isPayed);
    }

    /// <summary>
    /// 当场景中的Tools工具发生变化时
    /// </summary>
    public event Action<LToolsEnum> UpdateShow_ToyCollInScene;
    public void _UpdateShow_ToyCollInScene(LToolsEnum LToolsEnum)
    {
        UpdateShow_ToyCollInScene?.Invoke(LToolsEnum);
    }

    private void Start()
    {
        // Keeps the same hub instance and its subscriber lists across Unity scene loads.
        DontDestroyOnLoad(gameObject);
    }
}
/// <summary>
/// Concrete one-argument subclasses of UnityEvent that add no members.
/// </summary>
public class UnityEvent_bool : UnityEvent<bool> { }
public class UnityEvent_string : UnityEvent<string> { }
public class UnityEvent_int : UnityEvent<int> { }

public class UnityEvent_float : UnityEvent<float> { }
