/*
 * Static coroutine builders that wait and then run an action. The wait can be a number of seconds,
 * the end of the current frame, a count of frames, or until a condition turns true or false. They
 * only build the IEnumerator; nothing runs until the caller passes it to StartCoroutine on an
 * active behaviour.
 */
using System;
using System.Collections;
using UnityEngine;

public class DelayToInvoke : MonoBehaviour
{
    public static IEnumerator DelayToInvokeDo(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
    public static IEnumerator DelayToInvokeDoEndFrame(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }
    public static IEnumerator DelayToInvokeFrame(Action action, int frameCount)
    {
        // With a frameCount of 0 or less the loop body never runs, so the action fires on the
        // coroutine's first step.
        for (int i = 0; i < frameCount; i++)
        {
            yield return null;
        }
        action();
    }
    /// <summary>
    /// 等待一个表达式为真
    /// </summary>
    /// <param name="func">为真的表达式()=>{}</param>
    public static IEnumerator DelayToInvokeUntil(Action action, Func<bool> func)
    {
        yield return new WaitUntil(func);
        action();
    }
    /// <summary>
    /// 等待一个表达式为假
    /// </summary>
    /// <param name="func">为真时继续等待的表达式()=>{}</param>
    public static IEnumerator DelayToInvokeWhile(Action action, Func<bool> func)
    {
        yield return new WaitWhile(func);
        action();
    }
}
