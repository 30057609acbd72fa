/*
 * Runs a level countdown driven by two static events that StaticEventRegister registers.
 * EU_SHOW_COUNTDOWN stores the seconds from Arg1 in the static mFixedTime and shows the frame.
 * OnEnable then starts a once-per-second CountDownTick that decrements the value and writes it as
 * mm:ss. Below zero the tick stops and a map-lose event is raised. The exception is when
 * EU_OVER_COUNTDOWN arrived earlier with time left: it sets isIntercepted, which swallows that one
 * failure. The time and the flag are static, so all instances share them.
 */
using System;
using UnityEngine;

namespace RENNOTIA
{
    public class CountdownFrameImpl : MonoBehaviour
    {
        private UILabel mTimeLabel;
        private static int mFixedTime = 0;

        //因为倒计时会触发失败，所以拦截掉相关逻辑。
        private static bool isIntercepted = false;

        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_SHOW_COUNTDOWN", new UIOnEvent(OnStaticEvent));
            EventToUI.RegisterEvent("EU_OVER_COUNTDOWN", new UIOnEvent(OnStaticEvent));
        }

        public static void OnStaticEvent()
        {
            if(EventToUI.sEvent.CompareTo("EU_SHOW_COUNTDOWN") == 0) 
            {
                mFixedTime = (int)EventToUI.GetArg(UIEventArg.Arg1);
                // OnEnable reads mFixedTime, so the value is stored before the frame is shown.
                FrameManager.FM.ShowUIByName("CountdownFrame");

            }

            else if (EventToUI.sEvent.CompareTo("EU_OVER_COUNTDOWN") == 0)
            {
                // Time left at the end arms the flag; the reset to 0 below makes the next tick
                // reach -1, where the flag suppresses the lose event and is cleared.
                if (mFixedTime > 0)
                {
                    isIntercepted = true;
                }
                else
                {
                    isIntercepted = false;
                }

                mFixedTime = 0;
            }

        }

        private void OnEnable()
        {
            // With no stored time, the frame hides itself instead of counting.
            if (mFixedTime > 0)
            {
                Transform timeLabelNode = gameObject.transform.Find("TimeLabel");
                if (timeLabelNode)
                {
                    mTimeLabel = timeLabelNode.gameObject.GetComponentInChildren<UILabel>();
                }
                else
                {
                    LogMgr.UnityLog("Time Lable path is error!");
                }

                // The first tick runs at once, so a stored 10 shows 00:09 right away.
                InvokeRepeating("CountDownTick", 0.0f, 1.0f);
            }
            else
	        {
                FrameManager.FM.HideUIByName("CountdownFrame");
	        }
        }

        private void CountDownTick()
        {
            mFixedTime--;

            // Default text; it stays when the value reaches exactly 0, since neither branch below
            // runs then.
            mTimeLabel.text = "00:00";

            // The lose check happens one tick after 0: starting from 3, the label reads 00:02,
            // 00:01, 00:00, and the next tick stops the timer.
            if (mFixedTime <= -1)
            {
                LogMgr.UnityLog("CancelInvoke Countdown");

                CancelInvoke("CountDownTick");

                //发出倒计时失败
                if(!isIntercepted)
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_FBMAP_LOSE, null);
                }
                else
                {
                    isIntercepted = false;
                }

                
            }
            else if (mFixedTime > 0)
            {
                string tempMin, tempSec;

                // Minutes wrap at 60: 3725 seconds (62 min 5 s) shows 02:05.
                int min = (mFixedTime / 60) % 60;
                tempMin = min.ToString();
                if (Int32.Parse(tempMin) < 10)
                {
                    tempMin = String.Format("0{0}", tempMin);
                }

                tempSec = (mFixedTime % 60).ToString();
                if (Int32.Parse(tempSec) < 10)
                {
                    tempSec = String.Format("0{0}", tempSec);
                }

                mTimeLabel.text = tempMin + ":" + tempSec;
            }
        }
        	
    }
}
