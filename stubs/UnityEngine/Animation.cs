// Stand-in for the Unity engine: Animation, Animator, AnimationClip and AnimationState keep their state and play nothing; AnimationCurve and Keyframe evaluate for real.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

    public class AnimationClip : Object
    {
        /// <summary>
        /// The length is settable here and stays zero unless set, while Unity's clip length is
        /// read-only and comes from the clip's own keys.
        /// </summary>
        public float length { get; set; }
    }

    public class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }
        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public int layer { get; set; }
    }

    /// <summary>Legacy animation: keeps its states; plays nothing, so no clip is ever playing.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_States = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool isPlaying { get { return false; } }

        /// <summary>The state of that name, made on first use (the clips come with the model, which is not loaded here).</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = m_States.Find(x => x.name == name);
                // For a name with no clip, Unity gives null, but this stub adds a state with an
                // empty clip, so Play(name) answers true for any name that is not null.
                if (s == null && name != null) m_States.Add(s = new AnimationState(name, new AnimationClip { name = name }));
                return s;
            }
        }
        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
        public int GetClipCount() { return m_States.Count; }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }

        /// <summary>
        /// The call answers true even when clip is null, while Unity's Play() returns false when
        /// there is no default clip to play.
        /// </summary>
        public bool Play() { return true; }
        public bool Play(string name) { return this[name] != null; }
        public void CrossFade(string name) { }
        public void CrossFade(string name, float fadeLength) { }
        public AnimationState CrossFadeQueued(string name) { return this[name]; }
        public AnimationState PlayQueued(string name) { return this[name]; }
        public bool IsPlaying(string name) { return false; }
        public void Stop() { }
        public void Stop(string name) { }
        public void Sample() { }
    }


    /// <summary>Keeps its parameters; plays no state.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void CrossFade(string stateName, float transitionDuration) { }
        public void SetFloat(string name, float v) { m_Params[name] = v; }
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
        /// <summary>
        /// The keys are a public array field in the stub, so writing keys[i] changes the curve at
        /// once and is never re-sorted, while Unity's keys property hands out a copy that takes
        /// effect only when assigned back.
        /// </summary>
        public Keyframe[] keys;
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }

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
