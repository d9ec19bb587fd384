/*
 * Null and emptiness checks for sequences, plus clearing of lists and dictionaries that first
 * disposes each element or value. The emptiness checks and both ContainerClear overloads build on
 * isNullOrDefault, which lets them return early on a null container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BaseAdapt;
using Unity.Mathematics;
using UnityEngine;

public static class Extensions
{

    /// <summary>
    /// 检查集合空引用
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <returns></returns>
    public static bool isNullOrDefault(this IEnumerable source)
    {
        // The comparison is on the reference, so an empty but non-null sequence gives false here.
        return source == null || source == default;
    }

    /// <summary>
    /// 检查空集合
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    /// <returns></returns>
    public static bool isNullOrEmpty<T>(this IEnumerable<T> source)
    {
        // The null test comes first, so Count() is never called on null; Count() may walk the
        // whole sequence.
        return source.isNullOrDefault() || source.Count() == 0;
    }

    /// <summary>
    /// 检查空集合
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static bool isEmpty(this IEnumerable source)
    {
        // MoveNext on a new enumerator is false only when there is no first element, so at most
        // one element is read.
        return source.isNullOrDefault() || !source.isNullOrDefault() && !source.GetEnumerator().MoveNext();
    }

    static public bool isEmpty<T>(this IEnumerable<T> source)
    {
        return source.isNullOrDefault() || !source.isNullOrDefault() && source.Count() == 0;
    }

    /// <summary>
    /// 清空IList,同时释放其中的对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    static public void ContainerClear<T>(this IList<T> source) where T : IDisposable
    {
        if (source.isNullOrDefault()) { return; }

        foreach (var item in source)
        {
            // Null elements are skipped, and Clear runs only after every element has been
            // disposed.
            item?.Dispose();
        }
        source.Clear();
    }
    /// <summary>
    /// 清空IDictionary,同时释放其中的对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="source"></param>
    static public void ContainerClear<T1, T2>(this IDictionary<T1, T2> source) where T2 : IDisposable
    {
        if (source.isNullOrDefault()) { return; }

        foreach (var item in source)
        {
            // Only the values are disposed; keys are left as they are.
            item.Value?.Dispose();
        }
        source.Clear();
    }

}
