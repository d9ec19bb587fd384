/*
 * Static helpers on local DateTime.Now. They build a future time from offsets or a TimeSpan, and
 * measure the seconds between two times: signed in GetLeftTime, absolute in GetJianGeTime.
 */
using System;
using UnityEngine;
#region 时间工具类
#endregion
public class TimeTool
{
	public static DateTime GetFutureTime(double seconds = 0, double minutes = 0, double hours = 0, double days = 0)
	{
        DateTime timeTemp = System.DateTime.Now;
        // Offsets are added as days, hours, minutes, then seconds; negative values give past
        // times.
        timeTemp = timeTemp.AddDays(days);
        timeTemp = timeTemp.AddHours(hours);
        timeTemp = timeTemp.AddMinutes(minutes);
        return timeTemp.AddSeconds(seconds);
    }

	public static DateTime GetFutureTime(TimeSpan timeSpan)
	{
		return System.DateTime.Now.Add(timeSpan);
	}

	public static DateTime GetNowTime()
	{
		return System.DateTime.Now;
	}

	public static double GetLeftTime(DateTime fetureTime, DateTime nowTime, out TimeSpan leftTime)
	{
		leftTime = fetureTime - nowTime;
		return leftTime.TotalSeconds;
	}

	/// <summary>
	/// 两个差值的时间
	/// </summary>
	public static double GetJianGeTime(DateTime fetureTime, DateTime nowTime, out TimeSpan leftTime)
	{
		// Equal times fall through to the second branch and give 0.
		if (fetureTime > nowTime)
		{
			leftTime = fetureTime - nowTime;
			return leftTime.TotalSeconds;
		}
		leftTime = nowTime - fetureTime;
		return leftTime.TotalSeconds;
	}
}
