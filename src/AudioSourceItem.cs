/*
 * A single pooled player. PlaySound sets the clip, volume and loop, and stores the clip name in
 * audioname, which marks the item busy. With autoKill it also watches until playback stops. When
 * the clip ends on its own, the watcher fires and clears OnComplete, then asks the parent
 * AudioManager to mark the item free. StopImmediately cancels the watcher, drops the clip and
 * listeners, and frees the item one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AudioSourceItem : MonoBehaviour
{
    public AudioSource audioSource;
    private Coroutine stopSounds;

    public string audioname;//当前正在播放的音乐名 只要是有播放 则不是空
    public AudioSourceItem PlaySound(AudioClip clips, float volume = 1, bool autoKill = true, bool loop = false)
    {
        if (!audioSource)
        {
            // The AudioSource is created on first use, so an item made by
            // AudioManager.AddAudioSource gets its source here.
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.clip = clips;
        audioSource.volume = volume;
        audioname = clips?.name;
        audioSource.loop = loop;
        audioSource.Play();

        // A looping clip keeps isPlaying true, so with loop set the item stays busy until
        // StopImmediately is called.
        if (autoKill)
            stopSounds = StartCoroutine(WaitPlayEnd());
        return this;
    }

    IEnumerator WaitPlayEnd()
    {
        yield return new WaitWhile(() => { return audioSource.isPlaying; });
        OnComplete?.Invoke();
        OnComplete?.RemoveAllListeners();
        audioSource.clip = null;
        GetComponentInParent<AudioManager>().UsedToUnused(this);
    }
    public UnityEvent OnComplete = new UnityEvent();
    public void StopImmediately()
    {
        if (stopSounds != null)
        {
            StopCoroutine(stopSounds);
        }
        audioSource.clip = null;
        OnComplete?.RemoveAllListeners();
        StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
        {
            GetComponentInParent<AudioManager>().UsedToUnused(this);
        }, 1));
    }

}
