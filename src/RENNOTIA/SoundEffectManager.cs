/*
 * Plays character voice clips on a given AudioSource, loading each clip by name through the global
 * resource loader. The actor-aware overload drops voices from local player actors that are not the
 * main player and applies the actor's volume to local-player sources, then calls the plain
 * overload. When OnlyPlayOneSample is set, Record maps each clip name to the source last asked to
 * play it, and a new request for that name is ignored while that source is still playing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// 角色语音的管理
    /// </summary>
    public class SoundEffectManager
    {
        /// <summary>
        /// Keyed by clip name, so blocking is per name: requests for different clips never block
        /// each other.
        /// </summary>
        private Dictionary<string, AudioSource> Record = new Dictionary<string, AudioSource>();
        public SoundEffectManager()
        {
        }
        /// <summary>
        /// 是否只播放一个语音：
        /// 如果有正在播放的语音，就不再播放，等待上一个播放完后再继续播放。
        /// 有正在播放的时候，返回false不重复播放
        /// </summary>
        private bool onlyPlayOneSample;
        public bool OnlyPlayOneSample
        {
            get { return onlyPlayOneSample; }
            set { onlyPlayOneSample = value; }
        }

        /// <summary>
        /// 播放角色语音
        /// </summary>
        /// <param name="actorBase">播放该语音的角色</param>
        /// <param name="audioSrc">声音播放对象</param>
        /// <param name="strClip">sound effect</param>
        public void PlaySoundEffect(ActorBase actorBase, AudioSource audioSrc, string strClip)
        {
            if (actorBase != null)
            {
                if (actorBase.m_actorType == ActorType.AT_LOCAL_PLAYER && !actorBase.IsMainPlayer())
                {//玩家角色的语音只由主玩家播放
                    return;
                }

                if (actorBase.m_actorType == ActorType.AT_LOCAL_PLAYER && audioSrc != null)
                {
                    // Other actor types keep whatever volume the source already has.
                    audioSrc.volume = actorBase.SoundVolume;
                }
                PlaySoundEffect(audioSrc, strClip);
            }
        }

        /// <summary>
        /// 播放角色语音
        /// </summary>
        /// <param name="audioSrc">声音播放对象</param>
        /// <param name="strClip">sound effect file</param>
        public void PlaySoundEffect(AudioSource audioSrc, string strClip)
        {
            if (audioSrc != null)
            {
                if (onlyPlayOneSample)
                {
                    if (Record.ContainsKey(strClip))
                    {
                        AudioSource lastSrc = Record[strClip];
                        if (lastSrc != null && lastSrc.isPlaying)//正在播放，不重复播放
                        {
                            return;
                        }
                    }
                    // The entry is replaced before the clip is loaded, so it changes even when the
                    // load then fails.
                    Record[strClip] = audioSrc;//更新最新的声音播放状态
                }

                AudioClip clip = CoreEntry.gResLoader.Load(strClip, typeof(AudioClip)) as AudioClip;
                if (clip != null)
                {
                    audioSrc.clip = clip;
                    audioSrc.Play();
                }
                else
                {
                    // A failed load only logs; the source keeps its previous clip and is not
                    // played.
                    LogMgr.UnityLog("load clip error! clip=" + strClip);
                }
            }
        }
    }
}
