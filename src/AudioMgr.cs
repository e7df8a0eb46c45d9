using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景音乐从Resources/Music加载，音效从Resources/Sound加载，音效随场景销毁
/// </summary>
public class AudioMgr : SingletonBase<AudioMgr>
{
    private AudioSource bkMusic;
    public float bkValue = 1;
    private GameObject soundObj;
    private List<AudioSource> soundList = new List<AudioSource>();
    public float soundValue = 1;

    public void PlayBKMusic(string name)
    {
        if (bkMusic == null)
        {
            // 背景音乐切换场景时不停
            bkMusic = new GameObject("BKMusic").AddComponent<AudioSource>();
            GameObject.DontDestroyOnLoad(bkMusic.gameObject);
        }
        bkMusic.clip = Resources.Load<AudioClip>("Music/" + name);
        bkMusic.loop = true;
        bkMusic.volume = bkValue;
        bkMusic.Play();
    }

    public void ChangeBKValue(float v)
    {
        bkValue = v;
        if (bkMusic != null)
        {
            bkMusic.volume = bkValue;
        }
    }

    public void PlaySound(string name, bool isLoop)
    {
        if (soundObj == null)
        {
            soundObj = new GameObject("Sound");
        }
        AudioSource source = soundObj.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Sound/" + name);
        source.loop = isLoop;
        source.volume = soundValue;
        source.Play();
        soundList.Add(source);
    }

    public void ChangeSoundValue(float v)
    {
        soundValue = v;
        foreach (AudioSource source in soundList)
        {
            source.volume = soundValue;
        }
    }
}
