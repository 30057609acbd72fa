// Stand-in for the Unity engine: Animation, Animator, AnimationClip and AnimationState keep their state and play nothing; AnimationCurve and Keyframe evaluate for real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public float frameRate { get; set; } = 30f;
    }

    public class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
    }

    /// <summary>Legacy animation: keeps its clips and which one "plays"; a clip is over as soon as it starts.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
        public int GetClipCount() { return m_States.Count; }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public void AddClip(AnimationClip c, string name) { RemoveClip(name); m_States.Add(new AnimationState(name, c)); }
        public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }

        public bool Play() { return true; }
        public bool Play(string name) { return this[name] != null; }
        public bool Play(PlayMode mode) { return true; }
        public bool Play(string name, PlayMode mode) { return this[name] != null; }
        public void CrossFade(string name) { }
        public void CrossFade(string name, float fadeLength) { }
        public AnimationState CrossFadeQueued(string name) { return this[name]; }
        public AnimationState PlayQueued(string name) { return this[name]; }
        public AnimationState PlayQueued(string name, QueueMode queue) { return this[name]; }
        public bool IsPlaying(string name) { return false; }
        public void Stop() { }
        public void Stop(string name) { }
        public void Sample() { }
    }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) { return false; }
    }

    /// <summary>Keeps its parameters; plays no state.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void CrossFade(string stateName, float transitionDuration) { }
        public void SetTrigger(string name) { m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params.Remove(name); }
        public void SetBool(string name, bool v) { m_Params[name] = v; }
        public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetInteger(string name, int v) { m_Params[name] = v; }
        public int GetInteger(string name) { return m_Params.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float v) { m_Params[name] = v; }
        public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = 1f }; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>A curve through keyframes: hermite interpolation with the keys' tangents, clamped outside the keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            var l = new List<Keyframe>(keys);
            int i = 0;
            while (i < l.Count && l[i].time < key.time) i++;
            if (i < l.Count && l[i].time == key.time) return -1;
            l.Insert(i, key);
            keys = l.ToArray();
            return i;
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time) return last.value;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                Keyframe a = keys[i], b = keys[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float t = (time - a.time) / dt;
                if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
                float t2 = t * t, t3 = t2 * t;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
                     + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
            }
            return last.value;
        }

        /// <summary>Gives key index the same in and out tangent, from weight -1..1 blended with the slope of its neighbours.</summary>
        public void SmoothTangents(int index, float weight)
        {
            if (index < 0 || index >= keys.Length) return;
            Keyframe k = keys[index];
            float slope = 0f;
            if (index > 0 && index < keys.Length - 1)
            {
                Keyframe a = keys[index - 1], b = keys[index + 1];
                float s1 = (k.value - a.value) / Math.Max(1e-6f, k.time - a.time), s2 = (b.value - k.value) / Math.Max(1e-6f, b.time - k.time);
                float w = Mathf.Clamp(weight, -1f, 1f);
                slope = (s1 + s2) * 0.5f * (1f - Math.Abs(w)) + (w >= 0f ? s2 : s1) * Math.Abs(w);
            }
            k.inTangent = k.outTangent = slope;
            keys[index] = k;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float s = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, s), new Keyframe(timeEnd, valueEnd, s, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }
    }
}
