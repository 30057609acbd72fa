/*
 * Drives an assist-skill button: it shows the skill's icon, a lock overlay when the main player's
 * star level is too low, and a cooldown fill with a countdown. SetSkillID, or EventFunction on
 * combo events, changes skillID and then calls UpdateSkillIcon to refresh the icon, lock state and
 * cooldown at once. Each LateUpdate then reads the cooldown start and length from the main
 * player's ActorBase and redraws the fill sprite and label. The cooldown timing fields here are
 * copies of the actor's values, not the source of truth.
 */
using UnityEngine;
using Configs;
using System;
using RENNOTIA;

namespace RENNOTIA
{
    public class ZhuZhanSkillButtonImpl : MonoBehaviour
    {
        /// <summary>
        /// 冷却扇形动画，用于通知玩家技能进入CD状态
        /// </summary>

        public UISprite Sprite_CD;


        /// <summary>
        /// 剩余时间 倒数
        /// </summary>

        public UILabel labelCDCountDown;


        /// <summary>
        /// 用于标记此技能button为哪个技能id服务
        /// </summary>

        public int buttonindex = 0;
        /// <summary>
        /// Skill the button returns to when no combo skill is available or a combo is cancelled.
        /// </summary>
        public int defaultSkillID = 0;
        /// <summary>
        /// Skill currently shown; LateUpdate looks it up again every frame, so changing it takes
        /// effect on the next frame.
        /// </summary>
        public int skillID;
        public bool isDisable = false;

        private EventMgr m_eventMgr;

        #region 
        /// <summary>
        /// 是否开始CD计时
        /// </summary>

        private bool bCDCool = false;

        /// <summary>
        /// 计时开始时间点
        /// </summary>

        private float fBeginTime = 0;

        /// <summary>
        /// 计时持续时间
        /// </summary>

        private float fDurTime;

        /// <summary>
        /// button 技能cd时长:5秒
        /// </summary>

        public float totalTime = 5;


        /// <summary>
        /// 公共CD时长
        /// </summary>

        public float publicCD = 2;


        /// <summary>
        /// 公共CD开关
        /// </summary>

        public bool bPublicCDEnable = true;

        #endregion
        /// <summary>
        /// 点击
        /// </summary>

        private bool m_isPressed = false;
        private bool m_isClick = false;
		private bool m_isDrag = false;

        /// <summary>
        /// Set only as a side effect of GetSkillIcon, and kept unchanged when the skill has no
        /// SkillDesc record.
        /// </summary>
        private int skilltype = 0; //技能的类型

        #region 能量量读条的变量
        /// <summary>
        /// 能量读条比例
        /// </summary>
        private float m_sendRatio = 0.1f;
        /// <summary>
        /// 2倍能量读条显示在第几真以后
        /// </summary>
        private float m_sendRatioShowScope = 0.1f;
        /// <summary>
        /// 所属玩家id
        /// </summary>
        public int m_nPlayerID = -1;


        #endregion


        /// <summary>
        /// Replaced in Awake by the child named "Sprite_Disable", so any inspector value is
        /// overwritten.
        /// </summary>
        public GameObject m_disableSprite;

        /// <summary>
        /// Scans the SkillComboDesc table in order and takes the first row whose skillID matches;
        /// returns null when none matches. It also reads the SkillDesc record to update skilltype.
        /// </summary>
        private string GetSkillIcon(int iSkillID)
        {
             string iconname = null;
             CsvTable tableInfo = CsvMgr.Instance.loadFile("SkillComboDesc");
             foreach (object obj in tableInfo.mList)
             {
                 Configs.SkillComboDesc cvsdata = obj as Configs.SkillComboDesc;
                 if (iSkillID == cvsdata.skillID)
                 {
                     // Passing null as the replacement removes every NUL character from the
                     // configured icon name.
                     iconname = cvsdata.skillIcon.Replace("\0", null);
                     break;
                 }
             }
       
             var skillcdrecord = Configs.CsvLoader.GetRecordSkillDesc(iSkillID);
             if (skillcdrecord != null)
             {
                skilltype = skillcdrecord.skilltype;
             }
       
             return iconname;
        }
        /// <summary>
        /// Expects a direct child named "Sprite_Disable"; without it, reading gameObject throws and
        /// the lock overlay is never cached.
        /// </summary>
        void Awake()
        {
            m_eventMgr = CoreEntry.gEventMgr;
            RegisterEvent();
            m_disableSprite = transform.Find("Sprite_Disable").gameObject;
        }

        
        /// <summary>
        /// Hides the cooldown visuals until a cooldown is found, and resets the click and cooldown
        /// flags to their defaults.
        /// </summary>
        void Start()
        {
            #region CD
            if (Sprite_CD)
            {
                Sprite_CD.enabled = false;
            }
            if (labelCDCountDown)
            {
                labelCDCountDown.enabled = false;
            }
           
            #endregion
            if(isDisable)
            {
            }


            m_isClick = false;
            m_isPressed = false;
            m_isDrag = false;
            bCDCool = false;
            bPublicCDEnable = true;

            isDisable = false;
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {
            
        }


        void OnDestroy()
        {
            UnRegisterEvent();
        }

        /// <summary>
        /// 注册事件
        /// </summary>

        void RegisterEvent()
        {
        }
       
        /// <summary>
        /// 注销事件
        /// </summary>

        public void UnRegisterEvent()
        {
        }
      
        /// <summary>
        /// Refreshes the icon, lock overlay and cooldown display for the current skillID, in that
        /// order.
        /// </summary>
        private void UpdateSkillIcon()
        {

            string iconname = GetSkillIcon(skillID);

            // With no icon configured, the button shows the disabled sprite in place of the skill
            // icon.
            if (iconname != null)
            {
                UISprite tempskillsprite = transform.Find("Sprite_Skill_Icon").gameObject.GetComponent<UISprite>();
                tempskillsprite.spriteName = iconname;
            }
            else
            {
                transform.Find("Sprite_Disable").gameObject.SetActive(true);
                transform.Find("Sprite_Skill_Icon").gameObject.SetActive(false);
            }


            // Requires a main player that has an ActorBase; its star level and cooldowns decide
            // the rest of this method.
            ActorBase actorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();

            Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(skillID);

            // With no SkillDesc record, the error is logged and the lock and cooldown display keep
            // their previous state.
            if (skillDesc == null)
            {
                LogMgr.UnityError(String.Format("{0} 没有配助战技能 !", actorBase.CardAttr.CardRecord.name));
                return;
            }

            if (m_disableSprite != null)
            {
                // Example: a player at star 3 with openStarLevel 5 sees the overlay with the text
                // "5星开启".
                if (actorBase.CardAttr.StarLevel < skillDesc.openStarLevel)
                {
                    m_disableSprite.SetActive(true);
                    UILabel txtOpenFunc = m_disableSprite.transform.Find("Label").GetComponent<UILabel>();
                    txtOpenFunc.text = String.Format("{0}星开启", skillDesc.openStarLevel);
                }
                else
                    m_disableSprite.SetActive(false);
            }
            // Shows the cooldown right away, so a newly assigned skill looks correct before the
            // next LateUpdate.
            if (actorBase.IsInCoolDownTime(skillID))
            {
                Configs.SkillDesc skily = actorBase.GetCurSkillDesc(skillID);

                int iCDTime = actorBase.GetSkillCDTime(skily);
                totalTime = iCDTime / 1000f;

                fBeginTime = actorBase.GetSkillCDBegin(skillID);
                // Remaining seconds: with an 8000 ms cooldown that began 3 s ago, (8000 - 3000) /
                // 1000 gives 5.
                labelCDCountDown.text = ((iCDTime - (Time.time - fBeginTime) * 1000) / 1000).ToString();


                if (Sprite_CD)
                {
                    Sprite_CD.enabled = true;
                }
                if (labelCDCountDown)
                {
                    labelCDCountDown.enabled = true;
                }
            }
            else
            {
                // Not cooling down: clears the timing and restores a full, hidden fill sprite.
                fBeginTime = 0;
                fDurTime = 0;
                totalTime = 0;
                bCDCool = false;
                Sprite_CD.fillAmount = 1.0f;
                Sprite_CD.enabled = false;
                labelCDCountDown.enabled = false;
            }
        }

        /// <summary>
        /// Public entry point for assigning a skill; it refreshes the whole display immediately.
        /// </summary>
        public void SetSkillID(int id)
        {
            skillID = id;
            UpdateSkillIcon();
        }


        void EventFunction(GameEvent ge, EventParameter parameter)
        {
            int findid;
            switch (ge)
            {
                case GameEvent.GE_PLAYER_CASTSKILL_ICONCHANGE:
                    // Only slots 1 to 4 take part in combos; the index is passed to the combo
                    // manager as a char.
                    if (buttonindex < 1 || buttonindex > 4)
                    {
                        break;
                    }
                     findid = CoreEntry.gSkillComboMgr.GetCanComboSkill((char)buttonindex);
                     // A positive id is a combo skill to show; otherwise the default skill is
                     // restored, and the display is refreshed only if the skill actually changes.
                     if (findid > 0)
                     {
                         skillID = findid;
                         UpdateSkillIcon();
                     }
                     else
                     {
                         if (skillID != defaultSkillID)
                         {
                             skillID = defaultSkillID;
                             UpdateSkillIcon();
                         }
                     }
                      break;
                case GameEvent.GE_CANCEL_SKILL_COMBO:
                    if (skillID != defaultSkillID)
                    {
                        skillID = defaultSkillID;
                        UpdateSkillIcon();
                    }
                    break;
                // Clears the stored cooldown start when this event arrives.
                case GameEvent.GE_STORY_TIGGER_FightFront:
                    fBeginTime = 0;
                    break;
               
                default: break;
            }
        }

    

        /// <summary>
        /// Runs every frame after Update and mirrors the actor's cooldown state on the button.
        /// </summary>
        void LateUpdate()
        {
            Configs.SkillDesc skillDesc = Configs.CsvLoader.GetRecordSkillDesc(skillID);
            // Unknown skill: the display stays as it was.
            if (skillDesc == null) return;
            ActorBase actorBase = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();

            if (actorBase.IsInCoolDownTime(skillID))
            {
                Configs.SkillDesc skily = actorBase.GetCurSkillDesc(skillID);

                int iCDTime = actorBase.GetSkillCDTime(skily);
                totalTime = iCDTime / 1000f;

                fBeginTime = actorBase.GetSkillCDBegin(skillID);
                fDurTime = Time.time - fBeginTime;
                labelCDCountDown.text = ((iCDTime - (Time.time - fBeginTime) * 1000) / 1000).ToString();
                // Fill goes from 1 down to 0: with an 8 s cooldown and 2 s elapsed, (8 - 2) / 8 =
                // 0.75.
                Sprite_CD.fillAmount = (totalTime - fDurTime) / totalTime;
                // The label shows whole seconds; in the same example, 6.
                int roundTime = Mathf.RoundToInt(totalTime - fDurTime);
                labelCDCountDown.text = roundTime.ToString();
                Sprite_CD.enabled = true;
                labelCDCountDown.enabled = true;
            }
            else
            {
                fBeginTime = 0;
                fDurTime = 0;
                totalTime = 0;
                bCDCool = false;
                // Resetting to full means the next cooldown starts drawing from a full sprite.
                Sprite_CD.fillAmount = 1.0f;
                Sprite_CD.enabled = false;
                labelCDCountDown.enabled = false;
            }
        }

        public void OnClick()
        {
          
        }
    }
}
