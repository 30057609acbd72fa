/*
 * Slides the chat panel in and out from the left edge. Start finds the panel parts by path, scales
 * the root so the background fills the UI root's height, parks it half a background width to the
 * left and computes the open and closed x targets. Clicking the toggle in a waiting state records
 * the start position and time and enters a sliding state. Update then advances the panel along
 * panelAnimation over AnimationTime seconds until the next waiting state. Clicking the shadow only
 * closes the panel.
 */
using UnityEngine;

namespace RENNOTIA
{
    public class ChatButtonImpl : MonoBehaviour
    {
        /// <summary>
        /// Cycles in declaration order; clicks act only in the two waiting states, so taps during a
        /// slide are ignored.
        /// </summary>
        private enum ChatFrameState
        {
            WAITPULLUP,     // 等待Up
            PULLUPING,      // Up动作
            WAITPULLBACK,   // 等待back
            PULLBACKING     // back动作
        }

        /// <summary>
        /// Sampled at a normalized time from 0 to 1; its value is the fraction of the way from p to
        /// the target.
        /// </summary>
        public AnimationCurve panelAnimation;
        public float AnimationTime = 2f;

        private GameObject chatToggleButton = null;

        private GameObject _root = null;
        private UISprite _background = null;
        private GameObject _worldbutton = null;

        private GameObject _shadowBK = null;

        /// <summary>
        /// Panel x at the moment the current slide began.
        /// </summary>
        Vector3 p = Vector3.zero;
        private ChatFrameState m_state = ChatFrameState.WAITPULLUP;
        /// <summary>
        /// Open target x, computed in Start.
        /// </summary>
        private float leftmove_offsetx;
        /// <summary>
        /// Closed target x, equal to the starting x set in Start, so closing returns the panel to
        /// where it began.
        /// </summary>
        private float rightmove_offsetx;
        
        private Camera uiCamera;
        /// <summary>
        /// Slide start time on the real-time clock, so Time.timeScale does not affect the slide.
        /// </summary>
        private float t;

        void Start()
        {
            chatToggleButton = gameObject.transform.Find("_root/Menu/Toggle").gameObject;
        
            _root = gameObject.transform.Find("_root").gameObject;
            _background = gameObject.transform.Find("_root/WordChanel/BackGround").gameObject.GetComponent<UISprite>();
            _worldbutton = gameObject.transform.Find("_root/Menu/WorldButton").gameObject;

            _shadowBK = gameObject.transform.Find("ShadowBk").gameObject;
            if (_shadowBK)
            {
                _shadowBK.SetActive(false);

                UIEventListener.Get(_shadowBK).onClick = ShadowBK_onClick;
            }

            if (chatToggleButton)
            {
                UIEventListener.Get(chatToggleButton).onClick = ChatButton_onClick;
            }

            UIRoot nguiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
            uiCamera = FrameManager.FM.uiCamera;

            // Scales the panel so the background matches the UI root height: an active height of
            // 720 over a 480 background gives 1.5.
            float scale = (nguiRoot.activeHeight / (float)_background.height);
            _root.transform.localScale = new Vector3(scale, scale, 1);
            // Shifts left by half the scaled width: width 400 at scale 1.5 puts x at -300.
            _root.transform.localPosition = new Vector3(-_background.width * scale / 2f , 0f,0f);

            // Example: a button x of 154 at scale 1.5 gives -(100*1.5) = -150.
            leftmove_offsetx = -((_worldbutton.transform.localPosition.x - 54) * (scale));
            rightmove_offsetx = -_background.width * scale / 2f;

            InvokeRepeating("InvokeReceiveWorldMessage", 0.1f, 5f);
        }

        void InvokeReceiveWorldMessage()
        {
        }

        void Update()
        {
            switch (m_state)
            {
                case ChatFrameState.PULLUPING:
                    {
                        float timenow = Time.realtimeSinceStartup;
                        // With AnimationTime 2, the curve is sampled at 0.5 one second after the
                        // click. Past 1 the state advances and the last drawn position is kept.
                        float duration = (timenow - t) / AnimationTime;

                        if (duration > 1)     
                        {
                            m_state = ChatFrameState.WAITPULLBACK;
                        }
                        else 
                        {
                            float curpos = (panelAnimation.Evaluate(duration) * (leftmove_offsetx - p.x));
                            _root.transform.localPosition = new Vector3(p.x + curpos, 0f, 0f);
                        }
                    }
                    break;

                case ChatFrameState.PULLBACKING:
                    {
                        float timenow = Time.realtimeSinceStartup;
                        float duration = (timenow - t) / AnimationTime;

                        if (duration > 1)
                        {
                            m_state = ChatFrameState.WAITPULLUP;
                        }
                        else
                        {
                            float curpos = (panelAnimation.Evaluate(duration) * (rightmove_offsetx - p.x));
                            _root.transform.localPosition = new Vector3(p.x + curpos, 0f, 0f);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        void ChatButton_onClick(GameObject pSender)
        {
            if (m_state == ChatFrameState.WAITPULLUP)
            {
                // Starts from the current position, so the slide begins wherever the panel sits.
                p = _root.transform.localPosition;

                t = Time.realtimeSinceStartup;
                
                UIButton buttonComponent = chatToggleButton.GetComponent<UIButton>();
                buttonComponent.normalSprite = "W_Icon_LiaotianLeft";
                m_state = ChatFrameState.PULLUPING;

                _shadowBK.SetActive(true);
                TweenAlpha tweenAlpha = _shadowBK.GetComponent<TweenAlpha>();
                // Fades in the shadow, whose click also closes the panel.
                tweenAlpha.Play(true);

                CancelInvoke("InvokeReceiveWorldMessage");
                InvokeRepeating("InvokeReceiveWorldMessage", 0.1f, 1f);
            }
            else if (m_state == ChatFrameState.WAITPULLBACK)
            {
                p = _root.transform.localPosition;

                t = Time.realtimeSinceStartup;

                UIButton buttonComponent = chatToggleButton.GetComponent<UIButton>();
                buttonComponent.normalSprite = "W_Icon_LiaotianRight";
                m_state = ChatFrameState.PULLBACKING;

                _shadowBK.SetActive(false);

                CancelInvoke("InvokeReceiveWorldMessage");
                InvokeRepeating("InvokeReceiveWorldMessage", 0.1f, 5f);
            }
        }

        /// <summary>
        /// Closes like the toggle but leaves the InvokeReceiveWorldMessage interval unchanged.
        /// </summary>
        void ShadowBK_onClick(GameObject pSender)
        {
            if (m_state == ChatFrameState.WAITPULLBACK)
            {
                p = _root.transform.localPosition;

                t = Time.realtimeSinceStartup;

                UIButton buttonComponent = chatToggleButton.GetComponent<UIButton>();
                buttonComponent.normalSprite = "W_Icon_LiaotianRight";
                m_state = ChatFrameState.PULLBACKING;

                _shadowBK.SetActive(false);
            }
        }
    }
}
