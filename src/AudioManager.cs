/*
 * Keeps one music AudioSource and a growing pool of child AudioSourceItem players, with clips
 * loaded once in Awake and looked up by SoundType. A music change fades the current track out over
 * 0.5 s, swaps the clip, then fades back in to musicVolume. A sound effect takes the first pooled
 * item whose audioname is empty, or a newly made child if none is free. An item counts as busy
 * while audioname holds a name, and UsedToUnused frees it. The volume setters store the level for
 * later plays and also apply it to sources that already exist.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoSingleton<AudioManager>
{
    [HideInInspector]
    public AudioSource musicAudioSource;

    public List<AudioSourceItem> SourceItems = new List<AudioSourceItem>();
    private float musicVolume = 1;
    private float soundVolume = 1;
    private Dictionary<SoundType, AudioClip> myAudioClip = new Dictionary<SoundType, AudioClip>();

    void Awake()
    {
        AudioClip[] audioClips = Resources.LoadAll<AudioClip>("Sounds");
        foreach (var clip in audioClips)
        {
            // Each clip's file name must parse as a SoundType member. Enum.Parse throws on an
            // unknown name, and Add throws when two clips map to the same member, including a
            // language clip that shares a name with a common clip.
            myAudioClip.Add((SoundType)System.Enum.Parse(typeof(SoundType), clip.name), clip);
        }

        AudioClip[] audioClips_zh;
        // The language folder is chosen once, here. A later change to DontDestory.Iszh does not
        // reload the clips.
        if (DontDestory.Iszh)
        {
            audioClips_zh = Resources.LoadAll<AudioClip>("Sounds_zh");
        }
        else
        {
            audioClips_zh = Resources.LoadAll<AudioClip>("Sounds_en");
        }
        foreach (var clip in audioClips_zh)
        {
            myAudioClip.Add((SoundType)System.Enum.Parse(typeof(SoundType), clip.name), clip);
        }

        print("ClipsLength:" + myAudioClip.Count);

        musicAudioSource = gameObject.AddComponent<AudioSource>();
    }

    private void Start()
    {
        DontDestroyOnLoad(this);
    }

    public string GetNowMusicClipName()
    {
        // A Unity object with no clip tests false, so an empty string comes back before any music
        // has been set.
        if (musicAudioSource.clip)
        {
            return musicAudioSource.clip.name;
        }
        return "";
    }

    public void PlayMusic(SoundType id, bool loop = true)
    {
        if (!myAudioClip.ContainsKey(id))
        {
            Debug.LogWarning(id + "声音不存在");
            return;
        }

        // The fade-out always runs for 0.5 s before the swap, even when nothing is playing. The
        // fade-in target is musicVolume as read when the fade-out completes.
        DOTween.To(() => musicAudioSource.volume, value => musicAudioSource.volume = value, 0, 0.5f).OnComplete(() =>
          {
              //切换歌曲
              musicAudioSource.clip = myAudioClip[id];
              //置提前加载音乐数据。
              musicAudioSource.clip.LoadAudioData();
              musicAudioSource.loop = loop;
              //音乐播放前，设置音乐的音量大小
              musicAudioSource.volume = 0;
              musicAudioSource.Play();
              DOTween.To(() => musicAudioSource.volume, value => musicAudioSource.volume = value, musicVolume, 0.5f);
          });
    }

    public AudioSourceItem PlaySound(SoundType id, bool autoKill = true, bool loop = false)
    {
        if (!myAudioClip.ContainsKey(id))
        {
            Debug.LogWarning(id + "声音不存在");
            return null;
        }
        // An unknown id logs a warning and returns null, so callers must handle a null item.
        return UnusedToUsed().PlaySound(myAudioClip[id], soundVolume, autoKill, loop);
    }

    public AudioSourceItem PlaySound(AudioClip clip, bool autoKill = true, bool loop = false)
    {
        return UnusedToUsed().PlaySound(clip, soundVolume, autoKill, loop);
    }
    /// <summary>
    /// 关闭音源，并返回关闭后的sourceitem，方便使用者赋值null
    /// </summary>
    public AudioSourceItem StopSound(AudioSourceItem sourceItem)
    {
        // The item becomes free again only one second later, through the delayed call inside
        // StopImmediately.
        sourceItem?.StopImmediately();
        return null;
    }
    /// <summary>
    /// 关闭所有音源
    /// </summary>
    public void StopAllSound()
    {
        // Only busy items, those with a non-empty audioname, are stopped; idle ones are left
        // alone.
        for (int i = SourceItems.Count - 1; i >= 0; i--)
        {
            if (!string.IsNullOrEmpty(SourceItems[i].audioname))
            {
                SourceItems[i].StopImmediately();
            }
        }
    }

    /// <summary>
    /// 创建新的音源
    /// </summary>
    AudioSourceItem AddAudioSource()
    {
        // Each source is parented under the manager so that AudioSourceItem can find it with
        // GetComponentInParent when it frees itself.
        var myAudioSource = new GameObject("MyAudioSource").AddComponent<AudioSourceItem>();
        myAudioSource.transform.SetParent(transform);
        SourceItems.Add(myAudioSource);
        return myAudioSource;
    }

    /// <summary>
    /// 找已创建但空闲的音源
    /// </summary>
    AudioSourceItem UnusedToUsed()
    {
        // The pool never shrinks: the scan reuses the first free item and only grows the list when
        // every item is busy.
        for (int i = 0; i < SourceItems.Count; i++)
        {
            if (string.IsNullOrEmpty(SourceItems[i].audioname))
            {
                return SourceItems[i];
            }
        }
        return AddAudioSource();
    }
    /// <summary>
    /// 将音源标记为空闲
    /// </summary>
    public void UsedToUnused(AudioSourceItem sourceItem)
    {
        sourceItem.audioname = null;
    }
    /// <summary>
    /// 设置音乐音量
    /// </summary>
    public void ChangeMusicVolume(float volume)
    {
        musicVolume = volume;
        // A fade tween that is still running keeps writing the volume, so this value can be
        // overwritten until the fade ends.
        musicAudioSource.volume = volume;
    }

    public void ChangeSoundVolume(float volume)
    {
        soundVolume = volume;
        for (int i = 0; i < SourceItems.Count; i++)
        {
            // Existing sources change now; PlaySound gives later ones soundVolume.
            SourceItems[i].audioSource.volume = volume;
        }
    }


}
