using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using System;

/// <summary>
/// 用于倒计时阄卡
/// </summary>
public class CountDown : MonoBehaviour
{
    /// <summary>
    /// 离下次阄卡倒计时剩余时间总秒数
    /// </summary>
    public double leftTotalSeconds;
    /// <summary>
    /// 离下次阄卡距离天数
    /// </summary>
    public int leftDays;
    /// <summary>
    /// 离下次阄卡剩余小时
    /// </summary>
    public int leftHours;
    /// <summary>
    /// 离下次阄卡剩余分钟
    /// </summary>
    public int leftMinutes;
    /// <summary>
    /// 离下次阄卡剩余秒数
    /// </summary>
    public int leftSeconds;

    public UnityEvent onSetTextValue;
    public UnityEvent onCountDownFinished;


    /// <summary>
    /// 取得倒计时
    /// </summary>
    /// <param name="leftTime"></param>
    public void GetCountTime(TimeSpan leftTime)
    {
        leftDays = leftTime.Days;
        leftHours = leftTime.Hours;
        leftMinutes = leftTime.Minutes;
        leftSeconds = leftTime.Seconds;
        leftTotalSeconds = leftTime.TotalSeconds;
        // A zero or negative span fires finished here and starts no countdown, whose first pass
        // would fire it again.
        if (leftTotalSeconds <= 0)
        {
            onCountDownFinished.Invoke();
        }
        // Stops any running countdown so a new span never runs two timers.
        StopCoroutine("StartCountDown");
        if (leftTotalSeconds > 0) StartCoroutine("StartCountDown");
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator StartCountDown()
    {
        while (true)
        {
            onSetTextValue.Invoke();
            if (leftTotalSeconds <= 0)
            {
                onCountDownFinished.Invoke();
                StopCoroutine("StartCountDown");
                break;
            }

            // Counts down one second at a time and borrows downward, so 1d 0h 0m 0s becomes 0d 23h
            // 59m 59s.
            leftTotalSeconds -= 1;
            leftSeconds -= 1;
            if (leftSeconds < 0)
            {
                leftSeconds = 59;
                leftMinutes -= 1;
            }
            if (leftMinutes < 0)
            {
                leftMinutes = 59;
                leftHours -= 1;
            }
            if (leftHours < 0)
            {
                leftHours = 23;
                leftDays -= 1;
            }
            // Real seconds in scaled time, so the count pauses while timeScale is zero.
            yield return new WaitForSeconds(1);
        }
    }


}
