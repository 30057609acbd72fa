using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The chat's microphone: it records a voice message and plays a received one. A clip travels as
/// 16-bit little-endian samples at Frequency; the background music (on the "logic" object, as
/// SettingItem keeps it) is muted while a clip plays.
/// </summary>
public class ChatMicrophoneInput : SingletonMonoBehaviour<ChatMicrophoneInput>
{
    public const int Frequency = 8000;
    /// <summary>ChatSoundBtn's countdown ends a hold after about 11 seconds.</summary>
    public const int MaxRecordSeconds = 12;

    private AudioClip m_recordClip;
    private byte[] m_clipData;
    private AudioSource m_source;

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
        m_source = gameObject.AddComponent<AudioSource>();
    }

    public void StartRecord()
    {
        StopPlayClipData();
        m_recordClip = Microphone.Start(null, false, MaxRecordSeconds, Frequency);
    }

    public void StopRecord()
    {
        string timeLen = string.Empty;
        StopRecord(ref timeLen);
    }

    /// <summary>The recorded clip, or null when nothing was recording; timeLen is its whole seconds.</summary>
    public byte[] StopRecord(ref string timeLen)
    {
        if (m_recordClip == null)
        {
            return null;
        }
        float[] samples = new float[Microphone.GetPosition(null)];
        Microphone.End(null);
        m_recordClip.GetData(samples, 0);
        m_recordClip = null;
        timeLen = (samples.Length / Frequency).ToString();
        m_clipData = new byte[samples.Length * 2];
        for (int i = 0; i < samples.Length; i++)
        {
            short s = (short)(Mathf.Clamp(samples[i], -1f, 1f) * short.MaxValue);
            m_clipData[2 * i] = (byte)s;
            m_clipData[2 * i + 1] = (byte)(s >> 8);
        }
        return m_clipData;
    }

    /// <summary>The last clip recorded.</summary>
    public byte[] GetClipData()
    {
        return m_clipData;
    }

    /// <summary>Plays a clip with the music muted; at its end the music comes back and onEnd runs.</summary>
    public void PlayClipData(byte[] data, Action onEnd = null)
    {
        short[] samples = new short[data.Length / 2];
        for (int i = 0; i < samples.Length; i++)
        {
            samples[i] = (short)(data[2 * i] | data[2 * i + 1] << 8);
        }
        PlayClipData(samples, onEnd);
    }

    public void PlayClipData(short[] data, Action onEnd = null)
    {
        StopPlayClipData();
        float[] samples = new float[data.Length];
        for (int i = 0; i < samples.Length; i++)
        {
            samples[i] = data[i] / (float)short.MaxValue;
        }
        AudioClip clip = AudioClip.Create("voice", samples.Length, 1, Frequency, false);
        clip.SetData(samples, 0);
        SetBackGroundMusicActive(false);
        m_source.clip = clip;
        m_source.Play();
        StartCoroutine(WaitPlayEnd(clip.length, onEnd));
    }

    private IEnumerator WaitPlayEnd(float length, Action onEnd)
    {
        yield return new WaitForSeconds(length);
        m_source.Stop();
        SetBackGroundMusicActive(true);
        if (onEnd != null)
        {
            onEnd();
        }
    }

    /// <summary>Stops the clip playing; the music stays as it is.</summary>
    public void StopPlayClipData()
    {
        StopAllCoroutines();
        m_source.Stop();
    }

    public void SetBackGroundMusicActive(bool active)
    {
        GameObject logic = GameObject.Find("logic");
        AudioSource music = logic != null ? logic.GetComponent<AudioSource>() : null;
        if (music != null && RENNOTIA.CoreEntry.cfg_bMusicToggle)
        {
            music.mute = !active;
        }
    }
}
