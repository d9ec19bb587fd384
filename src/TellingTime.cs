using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region 报时脚本
/// <summary>
/// 点击事件 调用 TellTime 即可
/// </summary>
#endregion

public class TellingTime : MonoSingleton<TellingTime>
{
	public static Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Clips are cached in a static dictionary once per run; TellTime loads clips by path instead.
	/// </summary>
	public override void Init()
	{
		if (audioClips.Count <= 0)
		{
			AudioClip[] clips = Resources.LoadAll<AudioClip>("time");
			for (int i = 0; i < clips.Length; i++)
			{
				audioClips.Add(clips[i].name, clips[i]);
			}
		}
	}
	public void TellTime()
	{
		// A new announcement is ignored while one is still playing.
		if (!isFinished){return;}
		StartCoroutine(TellTime_Ienumer());
	}
	IEnumerator TellTime_Ienumer()
    {
		isFinished = false;
		List<string> timeSound = SpeakTime(System.DateTime.Now.Hour, System.DateTime.Now.Minute, DontDestory.Iszh);
		for (int i = 0; i < timeSound.Count; i++)
		{
			AudioClip clip;
			if (DontDestory.Iszh)
			{
				clip = Resources.Load<AudioClip>("time/sd_" + timeSound[i]);
			}
			else
			{
				clip = Resources.Load<AudioClip>("time/en_sd_" + timeSound[i]);
			}
			AudioManager.Instance.PlaySound(clip);
			// Waits each clip's length so the parts play in turn; a missing clip throws here.
			yield return new WaitForSeconds(clip.length);
		}
		isFinished = true;
	}

	private bool isFinished = true;

	private List<string> SpeakTime(int hour, int minute, bool iszh)
	{
		List<string> timeS = new List<string>();
		if (iszh)
		{
			timeS.Add("time");
			timeS.AddRange(GetSayNumber(iszh, hour));
			timeS.Add("dian");
			// A whole hour ends at "dian": 9:00 gives "time", "9", "dian".
			if (minute > 0)
			{
				timeS.AddRange(GetSayNumber(iszh, minute));
				timeS.Add("fen");
			}
		}
		else
		{
			timeS.Add("now");
			// Hours above 12 become 1–11; 0 stays 0 and 12 stays 12, so 13:45 speaks "1", "40",
			// "5", "pm".
			timeS.AddRange(GetSayNumber(iszh, hour - 12 > 0 ? hour - 12 : hour));
			timeS.AddRange(GetSayNumber(iszh, minute));
			if (hour < 12)
			{
				timeS.Add("am");
			}
			else
			{
				timeS.Add("pm");
			}
		}

		return timeS;

	}

	/// <summary>
	/// 获取 一 二 三 十一 十二 {"10","1"} {"10", "2"} 二十 二十三 {"2","10","3"} 二十五 {"2","10","5"}
	/// </summary>
	private List<string> GetSayNumber(bool iszh, int number)
	{
		List<string> results = new List<string>();
		if (iszh)
		{
			if (number <= 10)
			{
				if (number == 0)
				{
					// Zero uses the "24" clip, so midnight says 24 (minute 0 is not spoken).
					results.Add("24");
				}
				else
				{
					results.Add(number + "");
				}
			}
			else if (number > 10 && number < 20)
			{
				// 11–19 say ten then the rest: 15 gives "10", "5".
				results.Add(10 + "");
				results.Add(number - 10 + "");
			}
			else
			{
				// From 20, tens digit, ten, then a nonzero ones digit: 20 gives "2", "10"; 35 gives
				// "3", "10", "5".
				results.Add(number / 10 + "");
				results.Add("10");
				if (number % 10 > 0)
				{
					results.Add(number % 10 + "");
				}
			}
		}
		else
		{
			if (number <= 20)
			{
				results.Add(number + "");
			}
			else
			{
				// English above 20 uses the round tens clip then the ones: 47 gives "40", "7".
				results.Add(number / 10 + "0");
				if (number % 10 > 0)
				{
					results.Add(number % 10 + "");
				}
			}
		}
		return results;
	}
}
