/*
 * Plays named clips from an inspector-filled list through three AudioSources: a main source and an
 * assist source for effects, and a separate source for background music. Awake keeps the first
 * instance alive across scene loads and destroys later copies. OnEnable builds a name-to-clip
 * lookup, and each play method rebuilds it on demand if it is still null. Effect calls go to the
 * main source unless it is busy, in which case the assist source takes the clip, so two sounds can
 * overlap; music calls only touch the BGM source.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 修改播放器名字或者添加播放器 避免播放时突然切换问题
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManger : MonoBehaviour {

    /// <summary>
    /// The flag is static, so it survives the scene loads that bring in another manager; only the
    /// instance that saw it false is kept, and every later one destroys its own GameObject.
    /// </summary>
    static bool isExist = false; //定义静态变量，因为静态变量只有实例对象共享一份，可以通过这种方式判定是否已经存在实例化的对象
    /// <summary>
    /// Falls back to a scene search when the field is not yet set, for example if something reads
    /// Instance before this object's Awake has run.
    /// </summary>
    public static AudioManger Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<AudioManger>();  
            }
            return _instance;
        }
    }
    private static AudioManger _instance;

    [SerializeField]
    private AudioSource m_audioSource;
    [SerializeField]
    private AudioSource m_audioSourceAssist;
    [SerializeField]
    private AudioSource m_audioSourceBGM;

    [SerializeField]
    public AudioClip[] m_audioClips;
    private Dictionary<string, AudioClip> m_audioClipsDic;

    void Awake()
    {
        if (isExist == false)
        {
            DontDestroyOnLoad(gameObject);
            isExist = true;
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        InitAudioPlayerList();
    }

    /// <summary>
    /// 初始化播放器的播放列表，默认获取播放器的下列列表，然后将里面名字作为音源库ID
    /// </summary>
    void InitAudioPlayerList()
    {
        m_audioClipsDic = new Dictionary<string, AudioClip>();
        m_audioClipsDic.Clear();

        // Keys are clip asset names, so two clips sharing a name make Add throw and stop the rest
        // of the list from loading.
        if (m_audioClips.Length > 0)
        {
            for (int i = 0; i < m_audioClips.Length; i++)
            {
                m_audioClipsDic.Add(m_audioClips[i].name, m_audioClips[i]);
            }
        }
    }

    /// <summary>
    /// 播放播放播放器上面的列表里面的音频资源，
    /// </summary>
    /// <param name="clipName"></param>
    /// <param name="volume"></param>
    public void OncePlay(string clipName, float volume = 1f)
    {
        if (m_audioClipsDic == null)
        {
            InitAudioPlayerList();
        }

        // Lookup is by exact clip name; an unknown name only logs and plays nothing.
        if (m_audioClipsDic.ContainsKey(clipName))
        {
            if (m_audioSource)
            {
                // Only two effects can sound at once: a third call while the main source is busy
                // replaces whatever the assist source is playing. A loop started by LoopPlay keeps
                // the main source busy, so every later one-shot goes to the assist source.
                if (m_audioSource.isPlaying)
                {
                    m_audioSourceAssist.clip = m_audioClipsDic[clipName];
                    m_audioSourceAssist.volume = volume;
                    m_audioSourceAssist.loop = false;
                    m_audioSourceAssist.Play();
                }
                else
                {
                    m_audioSource.clip = m_audioClipsDic[clipName];
                    m_audioSource.volume = volume;
                    m_audioSource.loop = false;
                    m_audioSource.Play();
                }
            }
            else
            {
                Debug.Log("找不到播放器！:");
            }
        }
        else
        {
            Debug.Log("当前播放列表中不存在要播放的音频文件！！！");
        }
    }

    /// <summary>
    /// 循环播放播放器上面的列表里面的音频资源，
    /// </summary>
    /// <param name="clipName"></param>
    /// <param name="volume"></param>
    public void LoopPlay(string clipName, float volume = 1f)
    {
        if (m_audioClipsDic == null)
        {
            InitAudioPlayerList();
        }

        if (m_audioClipsDic.ContainsKey(clipName))
        {
            // Shares the main effect source with OncePlay, so this replaces any one-shot playing
            // there; an unassigned source is skipped without a log.
            if (m_audioSource)
            {
                m_audioSource.clip = m_audioClipsDic[clipName];
                m_audioSource.volume = volume;
                m_audioSource.loop = true;
                m_audioSource.Play();
            }
        }
        else
        {
            Debug.Log("当前播放列表中不存在要播放的音频文件！！！");
        }
    }

    /// <summary>
    /// 循环播放背景音乐
    /// </summary>
    /// <param name="clipName"></param>
    /// <param name="volume"></param>
    public void LoopPlayBGM(string clipName, float volume = 1f)
    {
        if (m_audioClipsDic == null)
        {
            InitAudioPlayerList();
        }

        if (m_audioClipsDic.ContainsKey(clipName))
        {
            if (m_audioSourceBGM)
            {
                m_audioSourceBGM.clip = m_audioClipsDic[clipName];
                m_audioSourceBGM.volume = volume;
                m_audioSourceBGM.loop = true;
                m_audioSourceBGM.Play();
            }
        }
        else
        {
            Debug.Log("当前播放列表中不存在要播放的音频文件！！！");
        }
    }

    /// <summary>
    /// Play, Pause and Stop act on the background-music source only and do nothing if it is
    /// unassigned.
    /// </summary>
    public void Play()
    {
        if (m_audioSourceBGM)
        {
            m_audioSourceBGM.Play();
        }
    }
    
    public void Pause()
    {
        if (m_audioSourceBGM)
        {
            m_audioSourceBGM.Pause();
        }
    }

    public void Stop()
    {
        if (m_audioSourceBGM)
        {
            m_audioSourceBGM.Stop();
        }
    }
    
    public void SetMusicMute(bool mute) {
        if (m_audioSourceBGM)
        {
            if (mute)
            {
                m_audioSourceBGM.mute = true;
                Debug.Log("音乐:静音");
            }
            else
            {
                m_audioSourceBGM.mute = false;
                Debug.Log("音乐:正常");
            }
        }
    }

    public void SetAudioMute(bool mute) {
        // Only the main source is checked; when it is assigned, the assist source is muted or
        // unmuted along with it so both effect channels stay in step.
        if (m_audioSource)
        {
            if (mute)
            {
                m_audioSource.mute = true;
                m_audioSourceAssist.mute = true;
                Debug.Log("音效:静音");
            }
            else
            {
                m_audioSource.mute = false;
                m_audioSourceAssist.mute = false;
                Debug.Log("音效:正常");
            }
        }
    }
}
