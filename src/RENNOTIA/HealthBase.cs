/*
 * Controls the visibility, tint and scale of an actor's overhead health-bar object. ShowTiming
 * shows the bar and schedules HideTopBlood through Unity's Invoke, cancelling any pending hide
 * first so that repeated calls restart the countdown. Subclasses assign mTopBloodFrame and
 * m_actorBase, and Reset copies the actor's type that ShowTiming filters on.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class HealthBase : MonoBehaviour
    {
        //顶部血条VIEW
        public GameObject mTopBloodFrame;


        protected ActorType m_ActorType;
        protected ActorBase m_actorBase = null;

        /// <summary>
        /// Only monsters and mechanics get past the type check. With time 4 the bar appears and
        /// hides four seconds later; another call three seconds in cancels that hide and schedules
        /// a new one. Zero or a negative value hides the bar at once.
        /// </summary>
        public void ShowTiming(float time = 4.0f)
        {
            //demo 类型和逻辑类型一样 不需要转换
            if (m_ActorType != ActorType.AT_MONSTER && m_ActorType != ActorType.AT_MECHANICS)
            {
                return;
            }

            //目前主角模块重写的showtiming 此处不需要执行父类
            if (m_ActorType == ActorType.AT_LOCAL_PLAYER)
            {
                return;
            }

            CancelInvoke("HideTopBlood");

            if (time > 0)
            {
                ShowTopBlood();

                Invoke("HideTopBlood", time);
            }
            else
            {
                HideTopBlood();
            }
        }

        public void ShowTopBlood()
        {
            if (mTopBloodFrame != null)
            {
                mTopBloodFrame.SetActive(true);
                // Restores the scale to one, undoing the zero scale that HideTopBlood leaves.
                mTopBloodFrame.transform.localScale = Vector3.one;
            }
        }

        public void HideTopBlood()
        {
            if (mTopBloodFrame != null)
            {
                mTopBloodFrame.transform.localScale = Vector3.zero;
                mTopBloodFrame.SetActive(false);
            }
        }

        public void Reset()
        {
            if (m_actorBase != null)
            {
                m_ActorType = m_actorBase.m_actorType;
            }
        }

        public void setBlue()
        {
            if (mTopBloodFrame != null)
            {
                // The frame must carry a UISlider whose foreground widget has a UISprite; only the
                // sprite name changes.
                mTopBloodFrame.GetComponent<UISlider>().foregroundWidget.GetComponent<UISprite>().spriteName = "blueBlood";
            }
        }
        public void setGreen()
        {
            if (mTopBloodFrame != null)
            {
                mTopBloodFrame.GetComponent<UISlider>().foregroundWidget.GetComponent<UISprite>().spriteName = "greenBlood";
            }
        }
        public void setRed()
        {
            if (mTopBloodFrame != null)
            {
                mTopBloodFrame.GetComponent<UISlider>().foregroundWidget.GetComponent<UISprite>().spriteName = "redBlood";
            }
        }

        public void setScale(float scale)
        {
            if (mTopBloodFrame != null)
            {
                // Both x and y become the current x times the factor, and z becomes the factor
                // itself, so from a scale of one, 0.6 gives (0.6, 0.6, 0.6).
                mTopBloodFrame.transform.localScale = new Vector3(mTopBloodFrame.transform.localScale.x * scale, mTopBloodFrame.transform.localScale.x * scale, scale);
            }
        }
    }
}
