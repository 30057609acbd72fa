/*
 * Drives the failure result screen. A UI event activates the frame. Start then wires the exit
 * button, hides both backgrounds and schedules showFailedJieSuan after startDelayTime seconds;
 * that method hides all other UI and fades the backgrounds in. Clicking exit restores the hidden
 * UI, deactivates the frame and loads the main city scene.
 */
using System;

namespace RENNOTIA
{
    using UnityEngine;

    public class JiesuanFailedFrameImpl : MonoBehaviour
    {
        public float startDelayTime = 3f;

        // Use this for initialization
        void Start()
        {
            GameObject closeBtnObj = transform.Find("contrlBackground/btnExit").gameObject;
            UIEventListener.Get(closeBtnObj).onClick = OnbtnExitClicked;
            transform.Find("mainBackground").gameObject.SetActive(false);
            transform.Find("contrlBackground").gameObject.SetActive(false);
            // Invoke finds the method by its name string, so renaming showFailedJieSuan would stop
            // the delayed reveal without a compile error.
            Invoke("showFailedJieSuan", startDelayTime);
        }

        #region EventUI
        public static void StaticEventRegister()
        {
            EventToUI.RegisterEvent("EU_SHOWJIESUANFAILED_FRAME", OnStaticEvent);
        }

        public static void OnStaticEvent()
        {
            if (EventToUI.sEvent.CompareTo("EU_SHOWJIESUANFAILED_FRAME") == 0)
            {
                GameObject jiesuanFrame = null;
                if (FrameManager.FM.QueryFrameWithName("JiesuanFailedFrame", out jiesuanFrame))
                {
                    // Only an inactive frame is switched on. Unity runs Start once, on the first
                    // activation, and that is what schedules the reveal.
                    if (jiesuanFrame.activeInHierarchy == false)
                    {
                        jiesuanFrame.SetActive(true);
                    }
                }
            }
        }
        #endregion


        private void showFailedJieSuan()
        {
            GameObject closeBtnObj = transform.Find("contrlBackground/btnExit").gameObject;
            closeBtnObj.SetActive(true);

            FrameManager.FM.HideAllUIExceptFrame("JiesuanFailedFrame");

            GameObject mainBg = transform.Find("mainBackground").gameObject;
            mainBg.SetActive(true);
            TweenAlpha tween = mainBg.GetComponent<TweenAlpha>();
            tween.Play(true);


            mainBg = transform.Find("contrlBackground").gameObject;
            mainBg.SetActive(true);
            tween = mainBg.GetComponent<TweenAlpha>();
            tween.Play(true);
        }

        void OnbtnExitClicked(GameObject go)
        {
            // Undoes the HideAllUIExceptFrame call made in showFailedJieSuan before the screen
            // closes.
            FrameManager.FM.ResumeAllHideUI();
            gameObject.SetActive(false);
            BackToMainCity();
        }


        private void BackToMainCity()
        {

            CoreEntry.gSceneMgr.LoadScene("MainCity");
            EventToUI.SendEvent("EU_OVER_COUNTDOWN");
        }

    }

}
