/*
 * Keeps one lazily created AudionManager on its own GameObject, plus a list of AudioSource
 * components that AddSound attaches to that object, one per clip, for callers to read or trim.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudionManager : MonoBehaviour
{
	public static AudionManager GetInstance()
	{
		// Unity's overloaded == treats a destroyed component as null, so a destroyed manager is
		// replaced by a fresh GameObject on the next call.
		if (AudionManager._instance == null)
		{
			GameObject gameObject = new GameObject("AudionManager");
			AudionManager._instance = gameObject.AddComponent<AudionManager>();
		}
		return AudionManager._instance;
	}

	public List<AudioSource> GetSoundPoolList()
	{
		return this.SoundPoolList;
	}

	public void AddSound(AudioClip clip)
	{
		AudioSource audioSource = base.gameObject.AddComponent<AudioSource>();
		audioSource.clip = clip;
		this.SoundPoolList.Add(audioSource);
	}

	/// <summary>
	/// Only the list entry is dropped; the AudioSource component stays on the GameObject.
	/// </summary>
	public void RemoveScound(AudioSource As)
	{
		this.SoundPoolList.Remove(As);
	}

	public void ChangeClip(AudioSource As, AudioClip Ac)
	{
		As.clip = Ac;
	}

	private static AudionManager _instance;

	private List<AudioSource> SoundPoolList = new List<AudioSource>();
}
