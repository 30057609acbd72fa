/*
 * Keeps looping announcements sent by the server and replays them into the horizontal scroll
 * panel, once per interval, until each one's end time. A singleton created on first use listens
 * for GE_MSG_TIPMSGEX after RegisterNetMsg is called. Each message syncs the shared clock, adds a
 * LoopTip and starts the one-second CheckLoopTip tick if it is not already scheduled. Each tick
 * advances the clock, drops expired tips, counts every remaining tip down and shows those that
 * reach zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class TipsHouseRaceLampMgr : MonoBehaviour
    {
        /// <summary>
        /// Created on first access to Instance, on a new GameObject that is kept across scene
        /// loads.
        /// </summary>
        private static TipsHouseRaceLampMgr _instance;
        protected class LoopTip
        {
            public string m_TextContent;
            /// <summary>
            /// The server end time. m_IntervalTime is the number of seconds between showings, and
            /// m_CurTime is the number of ticks left until the next showing.
            /// </summary>
            public uint m_FinishTime;
            public int m_IntervalTime;
            public int m_CurTime;
        }

        private List<LoopTip> m_LoopTipList = new List<LoopTip>();

        public static TipsHouseRaceLampMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("TipsHouseRaceLampMgr").AddComponent<TipsHouseRaceLampMgr>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }


        /// <summary>
        /// Server time from the latest message, advanced by one on each tick and shared by all
        /// tips.
        /// </summary>
        private uint m_CurTime;

        public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TIPMSGEX, OnEventTipsMsg);
        }

        public void UnRegisterNetMsg()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TIPMSGEX, OnEventTipsMsg);
        }

        private void OnEventTipsMsg(GameEvent ge, EventParameter paramter)
        {
            MsgData_sSendTipmsgEx data = paramter.msgParameter as MsgData_sSendTipmsgEx;
            m_CurTime = data.curtime;
            // A message whose end time has already passed is dropped, but its time still updates
            // the shared clock.
            if (m_CurTime > data.endtime)
            {
                return;
            }
            LoopTip tip = new LoopTip();
            tip.m_TextContent = data.tips;
            // Negative intervals are clamped to zero, which makes the tip show on every tick.
            tip.m_IntervalTime = data.intervaltime >= 0 ? data.intervaltime : 0;
            tip.m_FinishTime = data.endtime;
            tip.m_CurTime = tip.m_IntervalTime;
            m_LoopTipList.Add(tip);
            // Only a notice that arrives while no tick is scheduled starts the timer. Later ones join
            // the loop that is already running. A fresh notice counts down a full interval before it repeats.
            if (!IsInvoking("CheckLoopTip"))
            {
                // Showing is skipped during a fight, on the login panel, or when there is no panel
                // manager. In those cases the tip first appears after its interval has counted
                // down.
                if (!CoreEntry.InFightScene && MainPanelMgr.Instance != null && !"LoginPanel".Equals(MainPanelMgr.Instance.CurPanelName))
                {
                    ShowTipText(tip);
                    Invoke("CheckLoopTip", 1f);
                }
                else
                {
                    Invoke("CheckLoopTip", 1f);
                }
            }
        }

        private void CheckLoopTip()
        {
            ++m_CurTime;
            // While showing is blocked, the clock still advances and the tick keeps rescheduling.
            // Countdowns pause, but expiry keeps counting.
            if (CoreEntry.InFightScene || MainPanelMgr.Instance == null || "LoginPanel".Equals(MainPanelMgr.Instance.CurPanelName))
            {
                Invoke("CheckLoopTip", 1f);
                return;
            }
            // An empty list ends the tick without rescheduling it. The next message starts it
            // again.
            if (m_LoopTipList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < m_LoopTipList.Count; ++i)
            {
                LoopTip tip = m_LoopTipList[i];
                if (m_CurTime > tip.m_FinishTime)
                {
                    // Removing at i and then stepping back stops the following tip from being
                    // skipped.
                    m_LoopTipList.RemoveAt(i);
                    --i;
                    continue;
                }
                // With an interval of 3, the countdown goes 2, 1, 0 over three ticks. The tip
                // shows on the third tick and resets to 3.
                --tip.m_CurTime;
                if (tip.m_CurTime <= 0)
                {
                    ShowTipText(tip);
                    tip.m_CurTime = tip.m_IntervalTime;
                }
            }
            Invoke("CheckLoopTip", 1f);
        }

        /// <summary>
        /// Does nothing if the panel or its TipsHouseRaceLamp component is missing. Otherwise the
        /// text joins that component's scroll queue.
        /// </summary>
        private void ShowTipText(LoopTip tip)
        {
            PanelBase panel = MainPanelMgr.Instance.GetPanel("ScrollTipHorizontal");
            if (panel != null)
            {
                TipsHouseRaceLamp lambComponent = panel.gameObject.GetComponent<TipsHouseRaceLamp>();
                if (lambComponent != null)
                {
                    lambComponent.Create(tip.m_TextContent);
                    panel.Show(true);
                }
            }
        }
    }
}
