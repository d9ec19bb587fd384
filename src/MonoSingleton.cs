/*
 * Lazy singleton base for MonoBehaviours: the first Instance read finds an existing T in the scene
 * or creates a new GameObject carrying one, then calls Init on it.
 */
using UnityEngine;

/// <summary>
/// 单例模板类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance = null;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    instance = new GameObject(
                       ("Singleton of " + typeof(T))
                    ).AddComponent<T>();
                }
                instance.Init();
            }
            return instance;
        }
    }

    public virtual void Init() { }

    void OnApplicationQuit()
    {
    }

    void OnDestroy()
    {
        // Clearing on destroy lets the next Instance read find or create a replacement.
        instance = null;
    }
}
