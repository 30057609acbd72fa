/*
 * Picks combo skills by keeping the player's last few pressed keys in a rolling buffer and
 * matching its tail against rows of the SkillComboDesc table, returning the matched skill ID or 0.
 * Input arrives through PushKey or GetComboSkill, while GetCanComboSkill previews a key on a copy
 * so the real buffer is untouched. Skill-cast events from the event manager drive the shared
 * state: a successful main-player cast blocks matching and appends that skill's final key, and the
 * endure-end event allows matching again.
 */
using Configs;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 技能连招管理器
    /// </summary>
    public class SkillComboMgr : MonoBehaviour
    {
        //技能派发器
        private EventMgr m_eventMgr = null;

        //当前技能
        private int m_iSkillID = 0;

        //应当记录的技能ID
        private int m_iSrcSkillID = 0;

        // 是否可继续连招,清空列表之后可以继续连招
        private bool m_bCanCombo = true;

        //连招按键列表
        private List<char> m_keys = new List<char>();

        //连招按键列表，临时变量，用于判断是否可以连招
        private List<char> m_TempKeys = new List<char>();

        #region -- 生命周期函数 --

        //Use this for initialization
        private void Start()
        {
            // The event manager is read in Start, so no event is handled before this object's
            // first frame.
            m_eventMgr = CoreEntry.gEventMgr;
            //监听施法的事件
            m_eventMgr.AddListener(GameEvent.GE_RESPOND_CAST_SKILL_SUCCESS, EventFunction);
            m_eventMgr.AddListener(GameEvent.GE_PLAYER_CASTSKILL_ENDURE_END, EventFunction);
        }

        //Awake is always called before any Start functions
        private void Awake()
        {
        }
        #endregion

        public void PushKey(char iKey)
        {
            // The check runs before the add, so the buffer tops out at five keys: with five
            // stored, pushing a sixth drops the oldest and leaves five.
            if (m_keys.Count > 4)
            {
                m_keys.RemoveAt(0);
            }
            m_keys.Add(iKey);
        }

        public void ClearKeys()
        {
            m_keys.Clear();
        }

        /// <summary>
        /// 获取组合技能（带自动合并功能）
        /// </summary>
        /// <param name="iKey"></param>
        /// <returns></returns>
        public int GetComboSkill(char iKey)
        {
            PushKey(iKey);
            return GetComboSkill();
        }

        /// <summary>
        /// 获取组合技能
        /// </summary>
        /// <returns></returns>
        public int GetComboSkill()
        {
            return GetComboSkillImpl(true);
        }

        /// <summary>
        /// 获取可组合技能
        /// 非真的连招，只是预判
        /// </summary>
        /// <returns></returns>
        public int GetCanComboSkill(char iKey)
        {
            // A copy of the real keys is taken so the preview can push its key without changing
            // m_keys.
            m_TempKeys.Clear();
            foreach (char c in m_keys)
            {
                m_TempKeys.Add(c);
            }

            PushTempKey(iKey);
            return GetComboSkillImpl(false);

        }

        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_RESPOND_CAST_SKILL_SUCCESS:
                    // Only casts by the main player feed the combo buffer.
                    if(parameter.goParameter == CoreEntry.gTeamMgr.MainPlayer)
                    {
                        m_bCanCombo = false;
                        
                        m_iSkillID = parameter.intParameter1;
                        m_iSrcSkillID = parameter.intParameter;

                        // ClearComboKeys is referred to by its name string, so renaming that
                        // method silently breaks this cancel.
                        if(IsInvoking("ClearComboKeys"))
                        {
                            CancelInvoke("ClearComboKeys");
                        }

                        // If the skill has no table row, GetSkillLastKey returns '\0' and that
                        // character still enters the buffer, where it matches no key.
                        PushKey(GetSkillLastKey(m_iSkillID));
                    }
                    break;
                case GameEvent.GE_PLAYER_CASTSKILL_ENDURE_END:
                    m_bCanCombo = true;
                    break;
            }
        }

        /// <summary>
        /// 清除连招按键，cd后可以继续连招
        /// </summary>
        void ClearComboKeys()
        {
            m_eventMgr.TriggerEvent(GameEvent.GE_CANCEL_SKILL_COMBO, null);
            ClearKeys();
            CoreEntry.gGameDBMgr.ResetComposeSkillOrder(m_iSrcSkillID);
        }

        int GetComboSkillImpl(bool bCurrent)
        {
            // While a cast is in progress, every lookup returns 0, including previews.
            if(!m_bCanCombo)
            {
                return 0;
            }
            // Rows are tried in table order and the first match wins, so "longest first" depends
            // on how the table is sorted.
            CsvTable skillComboTable = CsvMgr.Instance.loadFile("SkillComboDesc");
            if (skillComboTable != null)
            {
                //按先匹配长度长的方式进行匹配
                for (int i = 0; i < skillComboTable.Count; ++i)
                {
                    Configs.SkillComboDesc cfg = skillComboTable.mList[i] as Configs.SkillComboDesc;
                    if(bCurrent)
                    {
                        // Single-key rows are skipped, and since the buffer holds at most five
                        // keys, a row longer than five can never match.
                        if (cfg.keyNum > 1 && m_keys.Count >= cfg.keyNum)
                        {
                            Boolean bAllKeyMatch = true;
                            for (int j = 0; j < cfg.keyNum; ++j)
                            {
                                // Keys are compared from the end backwards: with buffer A,B,C and
                                // row key "BC" (keyNum 2), j=0 compares C with C and j=1 compares
                                // B with B, so the row matches.
                                if (cfg.key[cfg.keyNum - 1 - j] != m_keys[m_keys.Count - 1 - j])
                                {
                                    bAllKeyMatch = false;
                                    break;
                                }
                            }
                            if (bAllKeyMatch)
                            {
                                CoreEntry.gLogMgr.Log(LogLevel.INFO, "SkillComboMgr", "连招技能" + cfg.skillID);
                                return cfg.skillID;//匹配上了
                            }
                        }
                    }
                    else
                    {
                        // Same suffix match as above, but against the preview copy.
                        if (cfg.keyNum > 1 && m_TempKeys.Count >= cfg.keyNum)
                        {
                            Boolean bAllKeyMatch = true;
                            for (int j = 0; j < cfg.keyNum; ++j)
                            {
                                if (cfg.key[cfg.keyNum - 1 - j] != m_TempKeys[m_TempKeys.Count - 1 - j])
                                {
                                    bAllKeyMatch = false;
                                    break;
                                }
                            }
                            if (bAllKeyMatch)
                            {
                                CoreEntry.gLogMgr.Log(LogLevel.INFO, "SkillComboMgr", "可连招技能" + cfg.skillID);
                                return cfg.skillID;//匹配上了
                            }
                        }
                    }
                }
            }
            return 0;//未找到匹配的
        }

        char GetSkillLastKey(int iSkillID)
        {
            CsvTable skillComboTable = CsvMgr.Instance.loadFile("SkillComboDesc");
            if (skillComboTable != null)
            {
                foreach (object obj in skillComboTable.mList)
                {
                    Configs.SkillComboDesc cfg = obj as Configs.SkillComboDesc;
                    if (iSkillID == cfg.skillID)
                    {
                        // Takes the final key of the first row for this skill, which is the key
                        // that skill leaves in the buffer after it is cast.
                        return (char)cfg.key[cfg.keyNum - 1];
                    }
                }
            }
            CoreEntry.gLogMgr.Log(LogLevel.ERROR, "SkillComboMgr", "技能出招表里面找不到该技能:" + iSkillID);
            return '\0';
        }

        void PushTempKey(char iKey)
        {
            // Same five-key cap as PushKey, so the preview sees the same window the real buffer
            // would hold.
            if (m_TempKeys.Count > 4)
            {
                m_TempKeys.RemoveAt(0);
            }
            m_TempKeys.Add(iKey);
        }
    }

}
