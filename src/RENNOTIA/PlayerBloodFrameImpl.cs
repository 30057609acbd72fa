/*
 * Drives one party member's head frame in battle: portrait, level, star frame, HP bars, revive
 * countdown, and a tap that makes that member the main player. BandScript looks up the child
 * widgets by path, and the Player setter binds a character and fills the frame. UI events then
 * push HP fractions and main-player swaps, and each handler acts only when the event's target is
 * the bound character. Update polls the bound PlayerHeath each frame for the revive countdown and
 * death state.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class PlayerBloodFrameImpl : MonoBehaviour
    {
        /// <summary>
        /// BandScript finds these widgets and the second bar below by child path; they are not
        /// assigned in the inspector.
        /// </summary>
        private UISprite bloodSlider;
        private AtlasCircleMask playerIcon;
        private UISprite frameIcon;

        public Transform bloodFlash;

        /// <summary>
        /// Slot position of this frame. It is copied into the bound character's
        /// PlayerObject.UIIndex, and slot 0 ignores clicks.
        /// </summary>
        public int mIndex;
        
        public UILabel m_lblLevel;

        private UISprite bloodSlider2;      // 塔防地图伙伴血条2（表示正在恢复时血条颜色）
        private GameObject sliderObj2;      //                   （用于开关）

        // 复活倒计时显示
        public UISprite m_SpriteReviveFill;     // 复活时间渐变百分比
        public UILabel m_LabelReviveTime;       // 复活时间

        /// <summary>
        /// Shown over the frame while the bound character is dead and no revive countdown is
        /// running.
        /// </summary>
        private GameObject m_disableSprite;     // 禁用Sprite
        private UISprite m_sprite;

        /// <summary>
        /// Set together with mPlayer by the Player setter; while it is null, Update does nothing.
        /// </summary>
        private PlayerHeath m_playerHeath;
        private GameObject mPlayer;

        void Awake()
        {
            BandScript();
            UIEventListener.Get(gameObject).onClick = OnClickBtn;
        }

        /// <summary>
        /// Each path must exist under this frame, because Transform.Find returns null for a missing
        /// child and reading gameObject from that null throws.
        /// </summary>
        private void BandScript()
        {
            GameObject tempObj = gameObject.transform.Find("PBF_BloodBack/PBF_SliderBlood").gameObject;
            bloodSlider = tempObj.GetComponent<UISprite>();

            sliderObj2 = gameObject.transform.Find("PBF_BloodBack/PBF_SliderBlood2").gameObject;
            bloodSlider2 = sliderObj2.GetComponent<UISprite>();

            tempObj = gameObject.transform.Find("PBF_PlayerIcon").gameObject;
            playerIcon = tempObj.GetComponent<AtlasCircleMask>();

            tempObj = gameObject.transform.Find("Sprite_BG").gameObject;
            frameIcon = tempObj.GetComponent<UISprite>();

            m_disableSprite = gameObject.transform.Find("disableSprite").gameObject;
        }

        // Use this for initialization
        private float m_ReviveTime;                // 复活时间
        /// <summary>
        /// Handlers registered here stay registered while the frame is disabled and are removed
        /// only in OnDestroy.
        /// </summary>
        void Start()
        {
            m_ReviveTime = 0f;
            m_SpriteReviveFill.fillAmount = 0f;
            m_LabelReviveTime.gameObject.SetActive(false);
            // 事件代理
            EventToUI.RegisterEvent("EU_SETPLAYERBLOODVALUE", OnEventBloodChange);
            EventToUI.RegisterEvent("EU_SETPLAYERBLOODVALUE2", OnEventBloodChange2);

            EventToUI.RegisterEvent("EU_CHANGE_MAIN_PLAYER", OnChangeMainPlyer);
            EventToUI.RegisterEvent("EU_PLAYER_DEATH", OnEventPlayerDeath);

            // StartCoroutine returns at once, so the lines below do not wait for this delay.
            StartCoroutine(Wait(0.05f));

            m_sprite = GetComponent<UISprite>();

            // The second bar starts empty and hidden until OnEventBloodChange2 reports a value
            // above the main bar.
            bloodSlider2.fillAmount = 0f;
            sliderObj2.SetActive(false);
        }

        void OnDestroy()
        {
            EventToUI.UnRegisterEvent("EU_SETPLAYERBLOODVALUE", OnEventBloodChange);
            EventToUI.UnRegisterEvent("EU_SETPLAYERBLOODVALUE2", OnEventBloodChange2);

            EventToUI.UnRegisterEvent("EU_CHANGE_MAIN_PLAYER", OnChangeMainPlyer);
            EventToUI.UnRegisterEvent("EU_PLAYER_DEATH", OnEventPlayerDeath);
        }

        IEnumerator Wait(float value)
        {
            yield return new WaitForSeconds(value);
        }

        public GameObject Player
        {
            get
            {
                return mPlayer;
            }
            set
            {
                mPlayer = value;
                // A null player hides the frame by setting its alpha to zero. The cached
                // PlayerHeath is cleared too.
                if (mPlayer == null)
                {
                    m_playerHeath = null;
                    m_sprite.alpha = 0;
                    return;
                }
                m_playerHeath = mPlayer.GetComponent<PlayerHeath>();
                mPlayer.GetComponent<PlayerObject>().UIIndex = mIndex;
                CreatureDisplayDesc mCreatureDisplayDesc = mPlayer.GetComponent<ActorBase>().actorCreatureDisplayDesc;
                // Binds the child widgets if the setter runs before they were found.
                if (playerIcon == null)
                {
                    BandScript();
                }
                playerIcon.SetSpriteName(mCreatureDisplayDesc.headIcon);
                float percentage = mPlayer.GetComponent<PlayerHeath>().GetHpPecent();
                bloodSlider.fillAmount = percentage;

                BaseAttr attr = mPlayer.GetComponent<ActorBase>().CardAttr;
                // 这边根据传入的卡牌属性设置对应的框框和星星
                m_lblLevel.text = attr.Level.ToString();
                // The frame sprite name is built from the star level; for example, StarLevelView 3
                // gives "cir3".
                frameIcon.spriteName = "cir" + attr.StarLevelView;

                if (bloodSlider != null && bloodFlash != null)
                {
                    // Below 20% HP the flash object is shown. It is refreshed here and in
                    // OnEventBloodChange.
                    if (bloodSlider.fillAmount < 0.2)
                    {
                        bloodFlash.gameObject.SetActive(true);
                    }
                    else
                    {
                        bloodFlash.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Every frame receives this event. The frame holding the old main player takes the new
        /// one, and the frame holding the new one takes the old, so the two frames trade
        /// characters.
        /// </summary>
        public void OnChangeMainPlyer()
        {
            GameObject prevPlayer = (GameObject)EventToUI.GetArg(UIEventArg.Arg1);
            GameObject curPlayer = (GameObject)EventToUI.GetArg(UIEventArg.Arg2);
            if (prevPlayer == mPlayer)
            {
                Player = curPlayer;
            }
            else if (curPlayer == mPlayer)
            {
                Player = prevPlayer;
            }
        }

        /// <summary>
        /// Clears the revive display on each enable; Update restores it on the next frame if a
        /// countdown is running.
        /// </summary>
        void OnEnable()
        {
            m_ReviveTime = 0f;
            m_SpriteReviveFill.fillAmount = 0f;
            m_LabelReviveTime.gameObject.SetActive(false);
            if (bloodFlash != null)
            {
                bloodFlash.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            if (m_playerHeath == null)
                return;

            m_ReviveTime = m_playerHeath.getReviveTime();
            if (m_ReviveTime > 0f)
            {
                // The fill is remaining over total revive time, and the label shows the truncated
                // seconds plus one. For example, 2.3 of 5 seconds gives fill 0.46 and label "3",
                // and 0.4 seconds gives "1".
                m_SpriteReviveFill.fillAmount = m_ReviveTime / m_playerHeath.ReviveTimeCount;
                m_LabelReviveTime.gameObject.SetActive(true);
                m_LabelReviveTime.text = ((int)m_ReviveTime + 1).ToString();
                m_disableSprite.SetActive(false);
            }
            else
            {
                m_SpriteReviveFill.fillAmount = 0f;
                m_LabelReviveTime.gameObject.SetActive(false);
                // mPlayer is non-null here, because m_playerHeath is only set alongside a non-null
                // player.
                if (mPlayer.GetComponent<ActorBase>().IsDeath())
                {
                    m_disableSprite.SetActive(true);
                }
                else
                {
                    m_disableSprite.SetActive(false);
                }
            }
        }

        public void OnEventPlayerDeath()
        {
        }

        public void OnEventBloodChange()
        {
            if (EventToUI.sEvent.CompareTo("EU_SETPLAYERBLOODVALUE") == 0)
            {
                // Arg2 names the character and Arg1 its HP fraction; frames bound to other
                // characters ignore the event.
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg2);
                if (mPlayer == target)
                {
                    float value = 1.0f;
                    object obj = EventToUI.GetArg(UIEventArg.Arg1);
                    try
                    {
                        // If Arg1 is not a boxed float the cast fails, the error is logged, and
                        // the bar falls back to full (1.0).
                        value = (float)obj;
                    }
                    catch (Exception ex)
                    {
                        LogMgr.UnityLog(ex.ToString());
                    }
                    // The value is clamped to the range 0 to 1, so 1.3 becomes 1 and -0.2 becomes
                    // 0.
                    if (value < 0)
                    {
                        value = 0;
                    }
                    if (value > 1)
                    {
                        value = 1;
                    }
                    if (bloodSlider != null)
                    {
                        bloodSlider.fillAmount = value;
                        if (bloodFlash != null)
                        {
                            if (bloodSlider.fillAmount < 0.2)
                            {
                                bloodFlash.gameObject.SetActive(true);
                            }
                            else
                            {
                                bloodFlash.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        public void OnEventBloodChange2()
        {
            if (EventToUI.sEvent.CompareTo("EU_SETPLAYERBLOODVALUE2") == 0)
            {
                GameObject target = (GameObject)EventToUI.GetArg(UIEventArg.Arg2);
                if (mPlayer == target)
                {
                    // Unlike in OnEventBloodChange, this cast is not caught, so Arg1 must be a
                    // boxed float.
                    float value = (float)EventToUI.GetArg(UIEventArg.Arg1);
                    if (value < 0)
                    {
                        value = 0;
                    }
                    if (value > 1)
                    {
                        value = 1;
                    }
                    if (bloodSlider2 != null)
                    {
                        // The second bar only shows a value above the main bar. With a main fill
                        // of 0.4, a value of 0.7 shows it at 0.7, while 0.3 empties and hides it.
                        if (value <= bloodSlider.fillAmount)
                        {
                            bloodSlider2.fillAmount = 0f;
                            sliderObj2.SetActive(false);
                        }
                        else
                        {
                            bloodSlider2.fillAmount = value;
                            sliderObj2.SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switching is refused for the listed PvP types, on Nanman and guild-war maps, for slot 0,
        /// and while the joystick is shown. Otherwise the team manager makes this slot's character
        /// the main player.
        /// </summary>
        private void OnClickBtn(GameObject obj)
        {
            // PVP副本禁止切换角色
            if (CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_ARENA ||
                CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TAKE_LOVE ||
                CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_COMPETE ||
                CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_GUILDWAR ||
                CoreEntry.gGameMgr.PvpType == PVP_TYPE.PVP_TYPE_TEAM_BOSS)
            {
                return;
            }
            // CurMapDesc is read without a null check, so a current map record must exist when a
            // frame is tapped.
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem == (byte)Configs.GameConst.MapType.MT_NANMAN || CoreEntry.gGameMgr.CurMapDesc.functionSystem == (byte)Configs.GameConst.MapType.MT_GUILDWAR)
            {
                return;
            }

            // 当前为主角，不进行切换
            if (mIndex == 0)
            {
                return;
            }

            //点击了摇杆
            GameObject JoystickAndClickButton = null;
            bool found = FrameManager.FM.QueryFrameWithName("PanelFightUI/JoystickBtn", out JoystickAndClickButton);
            if (found)
            {
                var _joystickImpl = JoystickAndClickButton.GetComponent<JoystickImpl>();
                if (_joystickImpl.IsShown())   //如果摇杆是显示的则跳出当前方法，这句话的目的是防止，摇杆一直按着的时候切换角色
                {
                    return;
                }
            }


            GameObject thePlayer = CoreEntry.gTeamMgr.MainPlayer;
            CoreEntry.gTeamMgr.changeMainPlayer(mIndex);
            LogMgr.UnityLog("---------------player head icon onclick:" + mIndex);
        }


    }
}
