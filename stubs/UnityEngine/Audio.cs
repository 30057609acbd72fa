// Stand-in for the Unity engine: AudioSource, AudioClip and ParticleSystem keep their state and play nothing;
// the Microphone hears silence.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; }
        private float[] m_data = new float[0];

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency,
                length = (float)lengthSamples / frequency, m_data = new float[lengthSamples * channels] };
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(m_data, offsetSamples, data, 0, Math.Min(data.Length, m_data.Length - offsetSamples));
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, m_data, offsetSamples, Math.Min(data.Length, m_data.Length - offsetSamples));
            return true;
        }
    }

    /// <summary>Records into a clip of silence; the position runs with real time.</summary>
    public static class Microphone
    {
        private static AudioClip s_clip;
        private static float s_start;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            s_start = Time.realtimeSinceStartup;
            return s_clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        }

        public static int GetPosition(string deviceName)
        {
            // The position stops at the clip's last sample whether or not loop was asked for,
            // while Unity's position wraps back to zero when the recording loops.
            return s_clip == null ? 0 : Math.Min(s_clip.samples, (int)((Time.realtimeSinceStartup - s_start) * s_clip.frequency));
        }

        public static void End(string deviceName)
        {
            s_clip = null;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, even for a clip that does not loop, while
        /// Unity clears it once the clip ends, and PlayOneShot here leaves it false.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public float duration { get; set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        public void Clear() { }
    }
}
