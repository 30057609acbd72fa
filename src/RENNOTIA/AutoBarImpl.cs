/*
 * Keeps an auto-fight toggle in step with the game manager's AutoFight flag and lets the player
 * change it. While enabled, it listens for UI_AutoFight_status and reapplies the flag, and
 * SetAutoBtnStatus reaches the instance through the frame manager. A click checks map rules and
 * turns the toggle back off with a tip if auto-fight is not allowed. Otherwise it stops the main
 * player, copies the toggle value into AutoFight, RecordAutoFight and the player's AI switch, and
 * clears the go-home flag when turning it off.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class AutoBarImpl : MonoBehaviour
    {

        public GameObject m_autoBtn = null;


        void Awake()
        {
            if (m_autoBtn)
            {
                UIEventListener.Get(m_autoBtn).onClick = AutoBtnClick;
            }
        }

        void Start()
        {
        }
        void OnEnable()
        {
            // Applies the current flag before registering, so the toggle is correct even if status
            // changes happened while this was disabled.
            SetStatus(CoreEntry.gGameMgr.AutoFight);
            EventToUI.RegisterEvent("UI_AutoFight_status", onAutoFightStatusChange);
        }
        void OnDisable()
        {
            // Pairs with the registration in OnEnable, so the handler is not kept while disabled.
            EventToUI.UnRegisterEvent("UI_AutoFight_status", onAutoFightStatusChange);
        }
        void onAutoFightStatusChange()
        {
            SetStatus(CoreEntry.gGameMgr.AutoFight);
        }

        public static void SetAutoBtnStatus(bool value)
        {
            GameObject auto;
            // Does nothing if the GmFrameFight/GmBar frame or its AutoBarImpl cannot be found.
            if (FrameManager.FM.QueryFrameWithName("GmFrameFight/GmBar", out auto))
            {
                AutoBarImpl auto_bar = auto.GetComponent<AutoBarImpl>();
                if (auto_bar)
                {
                    auto_bar.SetStatus(value);
                }
            }
        }
        /// <summary>
        /// 设置自动战斗按钮状态
        /// </summary>
        /// <param name="value"></param>
        public void SetStatus(bool value)
        {
            if (m_autoBtn)
            {
                UIToggle toggle = m_autoBtn.GetComponent<UIToggle>();
                if (toggle)
                {
                    toggle.value = value;
                    //startsActive如果此值为false会导致value值不能改变
                    toggle.startsActive = value;
                }
            }
        }

        void AutoBtnClick(GameObject m_AutoBtn)
        {
            int mapid = MainRole.Instance.mapid;
            Configs.MapDesc mapDesc = Configs.CsvLoader.GetRecordMapDesc(mapid);
            // Auto-fight is blocked only when all of these hold: the map is not yet passed, it is
            // a common map, its id is below the global fightauto threshold, and guides are not
            // skipped.
            if (!FbPassMgr.Instance.IsPass(mapid) && mapDesc.functionSystem == (int)Configs.MapDesc.FunctionSystemEnum.COMMON && mapid < CsvMgr.GetGlobalConfig().fightauto && !GuidMgr.SkipGuide)
            {
                Tips.SetTipsText("第一章第三关开启", "AutoBtnClick");
                m_AutoBtn.GetComponent<UIToggle>().value = false;
                return;
            }
            // Maps with specialType 2 or 3 refuse auto-fight even after they are passed.
            if (mapDesc.specialType == 2 || mapDesc.specialType == 3)
            {
                Tips.SetTipsText("本关卡请手动操作", "AutoBtnClick");
                m_AutoBtn.GetComponent<UIToggle>().value = false;
                return;
            }
            LogMgr.UnityLog(" AutoBtnClick  value: " + m_AutoBtn.GetComponent<UIToggle>().value);
            if (CoreEntry.gTeamMgr != null && CoreEntry.gTeamMgr.MainPlayer != null)
            {
                PlayerObject tempPlayer = CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>();
                tempPlayer.StopMove(true);
            }
            // One toggle value drives the live flag, the recorded flag and, on the next line, the
            // player's AI.
            CoreEntry.gGameMgr.AutoFight = CoreEntry.gGameMgr.RecordAutoFight = m_AutoBtn.GetComponent<UIToggle>().value;
            CoreEntry.gTeamMgr.MainPlayer.GetComponent<PlayerObject>().m_bUseAI = CoreEntry.gGameMgr.AutoFight;
            if (!CoreEntry.gGameMgr.AutoFight)
            {
                ActorBase player = CoreEntry.gTeamMgr.MainPlayer.GetComponent<ActorBase>();
                if (player)
                {
                    ActorAgent agent = player.GetComponent<ActorAgent>();
                    if (agent)
                    {
                        agent.m_bGoHome = false;
                    }
                }
            }
        }
    }
}
