/*
 * Drives a slider bar with a trailing thumb and a seconds label. The static EU_DPSBAR_SHOW and
 * EU_DPSBAR_HIDE events show and hide it, finding the frame through FrameManager. Instance events
 * set a target percentage and a time value. Every frame, Update eases the displayed value toward
 * the target with SmoothDamp, moves the thumb to the foreground's right edge and refreshes the
 * label. The object deactivates itself once the time or the bar value is zero or below. Init sets
 * both current and target, so a re-shown bar starts at the given value instead of easing from the
 * old one.
 */
using Configs;
using UnityEngine;
namespace RENNOTIA
{
    public class DpsBarFrameImpl : MonoBehaviour 
    {
        /// <summary>
        /// SmoothDamp velocity, carried between frames by ref.
        /// </summary>
        float xVelocity            = 0.0f;
        float currentPrecent       = 1.0f;
        /// <summary>
        /// Target slider value, in the slider's 0 to 1 range; 1 is a full bar.
        /// </summary>
        public  float wantedPrecent = 1.0f;
        /// <summary>
        /// Only displayed and checked for the hide condition; nothing in this class counts it down.
        /// </summary>
        public float time           = 5.0f;

        UIProgressBar progressBar;
        UILabel       timeLabel;
        Transform     thumbTransform;

        void Start () 
        {
            progressBar   = gameObject.transform.Find("DpsBar").GetComponent<UISlider>();
            timeLabel      = gameObject.transform.Find("DpsBar/TimeLabel").GetComponent<UILabel>();
            thumbTransform = gameObject.transform.Find("DpsBar/Thumb");

            progressBar.value = currentPrecent;

            // These handlers are added in Start, so the events reach the bar only once it has been
            // active for at least one frame.
            EventToUI.RegisterEvent("EU_DPSBAR_SET_PERCENT_VAULE", new UIOnEvent(OnEvent));
            EventToUI.RegisterEvent("EU_DPSBAR_SET_TIME_VAULE", new UIOnEvent(OnEvent));
            EventToUI.RegisterEvent("EU_DPSBAR_SET_VAULE", new UIOnEvent(OnEvent));
        }

        public void OnEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_DPSBAR_SET_PERCENT_VAULE") == 0)
            {
                wantedPrecent = (float)EventToUI.GetArg(UIEventArg.Arg1);
            }
            else if (EventToUI.sEvent.CompareTo("EU_DPSBAR_SET_TIME_VAULE") == 0)
            {
                time = (float)EventToUI.GetArg(UIEventArg.Arg1);
            }
            else if (EventToUI.sEvent.CompareTo("EU_DPSBAR_SET_VAULE") == 0)
            {
                wantedPrecent = (float)EventToUI.GetArg(UIEventArg.Arg1);
                time = (float)EventToUI.GetArg(UIEventArg.Arg2);
            }
        }

        /// <summary>
        /// Called by OnStaticEvent right after activation; setting currentPrecent as well skips the
        /// easing from the previous value.
        /// </summary>
        public void Init(float p, float t)
        {
            currentPrecent = p;
            wantedPrecent = p;
            time = t;

            // On the first activation this runs before Start, while progressBar and timeLabel are
            // still null; UpdatePercent and UpdateTime test them for that reason.
            UpdatePercent();
            UpdateTime(time);
        } 

        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_DPSBAR_SHOW", new UIOnEvent(OnStaticEvent));
            EventToUI.RegisterEvent("EU_DPSBAR_HIDE", new UIOnEvent(OnStaticEvent));
        }

        public static void OnStaticEvent()
        {
			LogMgr.UnityLog("[DpsBarFrameImpl]OnStaticEvent");
            if (EventToUI.sEvent.CompareTo("EU_DPSBAR_SHOW") == 0)
            {
                float p = (float)EventToUI.GetArg(UIEventArg.Arg1);
                float t = (float)EventToUI.GetArg(UIEventArg.Arg2);

                GameObject target = null;
                bool ret = FrameManager.FM.QueryFrameWithName("fightDpsBar/DpsFrame", out target);
                // Acts only on an inactive frame, so a second SHOW while the bar is visible leaves
                // its values alone.
                if (ret && !target.activeSelf)
                {
                    DpsBarFrameImpl dps = target.GetComponent<DpsBarFrameImpl>();
                    target.SetActive(true);
                    dps.Init(p, t);
                }
            }
            else if (EventToUI.sEvent.CompareTo("EU_DPSBAR_HIDE") == 0)
            {
                GameObject target = null;
                bool ret = FrameManager.FM.QueryFrameWithName("fightDpsBar/DpsFrame", out target);
                if (ret && target.activeSelf)
                {
                    target.SetActive(false);
                }
            }
        }

        void Update()
        {
            Vector3 pos = thumbTransform.localPosition;
            // drawingDimensions.z is the right edge of the foreground's drawn area, so the thumb
            // sits at the filled end of the bar.
            pos.x = progressBar.foregroundWidget.transform.localPosition.x + progressBar.foregroundWidget.drawingDimensions.z;
            thumbTransform.localPosition = pos;

            UpdatePercent();
            UpdateTime(time);

            // Either condition hides the whole frame; a later EU_DPSBAR_SHOW activates it again
            // through Init.
            if (time <= 0 || progressBar.value <= 0)
            {
                gameObject.SetActive(false);
            }
        }

        void UpdateTime(float t)
        {
            if (timeLabel)
            {
                timeLabel.text = t.ToString() + "s";
            }
        }

        void UpdateTime(string t)
        {
            if (timeLabel)
            {

                timeLabel.text = t + "s";
            }
        }

        void UpdatePercent()
        {
            // Smoothing time of 0.1 s; the velocity field keeps the motion continuous when the
            // target changes mid-way.
            currentPrecent = Mathf.SmoothDamp(currentPrecent, wantedPrecent, ref xVelocity, 0.1f);

            if (progressBar)
            {
                progressBar.value = currentPrecent;
            }
        }
    }
}
