/*
 * Static event-logging helpers that print to the console. LogEvent prints a name, StartTime
 * records the realtime clock under a key, and EndTime prints the elapsed seconds for that key and
 * removes it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 谷歌统计
/// </summary>
public class MyFlurry : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    static bool isFirebaseInit = false;
    /// <summary>
    /// 触发一次数据
    /// </summary>
    public static void LogEvent(string eventName)
    {
        print ("----------------"+eventName);
    }

    static Dictionary<string, float> timer_Dic = new Dictionary<string, float>();
    /// <summary>
    /// 开始统计时间
    /// </summary>
    public static void StartTime(string eventName)
    {
        // Starting the same key again overwrites the earlier start time.
        timer_Dic[eventName] = Time.realtimeSinceStartup;
    }
    public static void EndTime(string eventName)
    {
        // EndTime without a matching StartTime logs an error and returns; for example, a start at
        // 10.0 and an end at 12.5 appends 2.5.
        if (!timer_Dic.ContainsKey(eventName))
        {
            Debug.LogError("fireBase 时间 键名不存在");
            return;
        }
        print("END  $$$$$$$$$$$$$$$$$$$$$$$$$$结束 " + eventName+(Time.realtimeSinceStartup - timer_Dic[eventName]));
        timer_Dic.Remove(eventName);
    }
}
