/*
 * Lets code with no MonoBehaviour of its own start and stop coroutines on the shared
 * CoroutineHelper singleton, through static methods or through extension methods on IEnumerator
 * and Coroutine. A coroutine started here must also be stopped here, because Unity stops only the
 * coroutines run by the same behaviour.
 */
using System.Collections;
using UnityEngine;
public class CoroutineHelper : MonoSingleton<CoroutineHelper>
{
    /// <summary>
    /// Unity线程中启动协同程序 静态。
    /// </summary>
    public static Coroutine StartCoroutineStatic(IEnumerator routine)
    {
        return Instance.StartCoroutine(routine);
    }


    /// <summary>
    /// Unity线程中停止协同程序 静态。
    /// </summary>
    public static void StopCoroutineStatic(Coroutine routine)
    {
        Instance.StopCoroutine(routine);
    }
}
public static class CoroutineUtils
{
    public static Coroutine StartCoroutine_z(this IEnumerator source)
    { 
        return CoroutineHelper.Instance. StartCoroutine(source);
    }
    public static void StopCorounine_z(this Coroutine routine)
    {
        CoroutineHelper.Instance.StopCoroutine(routine);
    }
}
