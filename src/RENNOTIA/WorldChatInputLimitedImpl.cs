/*
 * Drives a chat input panel that switches between typing and hold-to-talk voice input. Start finds
 * the child controls, wires click and press listeners, fills a three-slot send-time window and
 * applies the first input mode. The send button either shows a prompt, limited to once per half
 * second, or clears the field. Releasing the voice button stops recording, plays the clip back and
 * raises a world-channel event. HandleProcedureLimitInput applies a limit of three sends per ten
 * seconds over m_TimeStamp.
 */
namespace RENNOTIA
{
    using System.Collections.Generic;
    using UnityEngine;

    public class WorldChatInputLimitedImpl : MonoBehaviour
    {
        private GameObject chatSendButton;
        private InputMethod m_method;
        private Transform keyboardChangeButton;
        private float lastclicktime = -1f;
        /// <summary>
        /// -1 means no prompt has been shown yet, and HandlePopMessage treats it as the first-time
        /// case.
        /// </summary>
        private float lastpoptime = -1f;
        /// <summary>
        /// Times of the last three allowed sends, oldest first; Start fills it with three zeros, so
        /// index 0 exists.
        /// </summary>
        private List<float> m_TimeStamp = new List<float>();
        private Transform textinputTextField;
        private Transform voiceinputButton;
        private GameObject voiceMicphone;

        /// <summary>
        /// Shows the push-up message at most once per 0.5 seconds: with the last prompt at 3.2, a
        /// click at 3.5 is ignored and one at 3.7 shows it again.
        /// </summary>
        private void HandlePopMessage(string PopContent, float currentTime)
        {
            if (lastpoptime == -1f)
            {
                lastpoptime = currentTime;
                ModuleServer.MS.GShellMgr.OutputSysMsg(SYSMSG_TYPE.SMT_PUSHUP, PopContent, 0.5f);
            }
            else if (currentTime - lastpoptime >= 0.5)
            {
                lastpoptime = currentTime;
                ModuleServer.MS.GShellMgr.OutputSysMsg(SYSMSG_TYPE.SMT_PUSHUP, PopContent, 0.5f);
            }
        }

        /// <summary>
        /// Allows a send only if the oldest of the last three allowed sends is more than 10 seconds
        /// old, then shifts it out and appends the current time. For example, the window [12,13,14]
        /// at time 20 gives 20-12=8, so the result is POPMESSAGE. Because of the zero seed, any
        /// call within the first 10 seconds after startup is refused.
        /// </summary>
        private ChatState HandleProcedureLimitInput()
        {
            ChatState tsChatState = ChatState.UNKOWN;
            float currentTime = UnityEngine.Time.realtimeSinceStartup;
            float lastTime = m_TimeStamp[0];
            if ((currentTime - lastTime) > 10.0f)
            {
                tsChatState = ChatState.CAN_SENDMESSAGE;
            }
            if (tsChatState == ChatState.CAN_SENDMESSAGE)
            {
                m_TimeStamp.RemoveAt(0);
                m_TimeStamp.Add(currentTime);
            }
            else
            {
                tsChatState = ChatState.POPMESSAGE;
            }
            return tsChatState;
        }

        /// <summary>
        /// Flips between the two named modes; an unknown mode stays as it is and reaches the error
        /// branch of OnInputMethodChangeHandler.
        /// </summary>
        private void KeyBoardChange_OnClickHander(GameObject pSender)
        {
            if (m_method == InputMethod._TYPE_INPUTMETHOD_TEXTINPUT)
            {
                m_method = InputMethod._TYPE_INPUTMETHOD_VOICEINPUT;
            }
            else if (m_method == InputMethod._TYPE_INPUTMETHOD_VOICEINPUT)
            {
                m_method = InputMethod._TYPE_INPUTMETHOD_TEXTINPUT;
            }
            OnInputMethodChangeHandler();
        }

        /// <summary>
        /// Text mode shows the to_speak sprite, hides the text field and shows the voice button;
        /// voice mode does the reverse. Both child transforms must have been found by Start.
        /// </summary>
        private void OnInputMethodChangeHandler()
        {
            UIButton btn = keyboardChangeButton.gameObject.GetComponent<UIButton>();
            if (m_method == InputMethod._TYPE_INPUTMETHOD_TEXTINPUT)
            {
                btn.normalSprite = "to_speak";
                textinputTextField.gameObject.SetActive(false);
                voiceinputButton.gameObject.SetActive(true);
            }
            else if (m_method == InputMethod._TYPE_INPUTMETHOD_VOICEINPUT)
            {
                btn.normalSprite = "to_word";
                textinputTextField.gameObject.SetActive(true);
                voiceinputButton.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("InputMethodError");
            }
        }

        /// <summary>
        /// A field that is empty or still holds the placeholder text triggers the throttled prompt;
        /// any other content just empties the field.
        /// </summary>
        private void SendButton_onClick(GameObject pSender)
        {
            float clicktime = Time.realtimeSinceStartup;
            if (textinputTextField)
            {
                UIInput textinput = textinputTextField.GetComponent<UIInput>();
                if (textinput)
                {
                    string strContent = textinput.value;
                    if (strContent == "请输入内容" || strContent == string.Empty)
                    {
                        HandlePopMessage("请输入内容", clicktime);
                    }
                    else
                    {
                        textinput.value = string.Empty;
                    }
                }
            }
        }

        private void Start()
        {
            chatSendButton = gameObject.transform.Find("BackGround/SendButton").gameObject;
            if (chatSendButton)
            {
                UIEventListener.Get(chatSendButton).onClick = SendButton_onClick;
            }

            keyboardChangeButton = gameObject.transform.Find("BackGround/InputMethodChange");
            if (keyboardChangeButton)
            {
                UIEventListener.Get(keyboardChangeButton.gameObject).onClick = KeyBoardChange_OnClickHander;
            }

            textinputTextField = gameObject.transform.Find("BackGround/ChatInput");

            voiceinputButton = gameObject.transform.Find("BackGround/VoiceInputButton");
            if (voiceinputButton)
            {
                UIEventListener.Get(voiceinputButton.gameObject).onPress = VoiceButton_OnPressHander;
            }

            FrameManager.FM.QueryFrameWithName("VoiceWindowFrame", out voiceMicphone);

            // Three zero timestamps set the size of the rate-limit window.
            for (int i = 0; i < 3; i ++ )
            {
                m_TimeStamp.Add(0.0f);
            }

            // Starting in voice mode makes the handler show the text field and hide the voice
            // button.
            m_method = InputMethod._TYPE_INPUTMETHOD_VOICEINPUT;
            OnInputMethodChangeHandler();
        }

        /// <summary>
        /// Pressing shows the microphone window found in Start and begins recording. Releasing
        /// hides it, stops recording, fetches the clip bytes, plays them back and raises
        /// ADD_WORLD_CHANLE_MESSAGE.
        /// </summary>
        private void VoiceButton_OnPressHander(GameObject pSender, bool isPreesed)
        {
            if (isPreesed == true)
            {
                voiceMicphone.SetActive(true);
                ChatMicrophoneInput.Instance.StartRecord();
            }
            else
            {
                voiceMicphone.SetActive(false);
                ChatMicrophoneInput.Instance.StopRecord();
                byte[] allData = ChatMicrophoneInput.Instance.GetClipData();
                ChatMicrophoneInput.Instance.PlayClipData(allData);
                LogMgr.UnityLog("Voice Send Message");
                // Add chat to World Channel.
                EventToUI.SendEvent("ADD_WORLD_CHANLE_MESSAGE");
            }
        }

        /// <summary>
        /// HandleProcedureLimitInput returns only CAN_SENDMESSAGE or POPMESSAGE, since UNKOWN is
        /// always replaced before it returns.
        /// </summary>
        private enum ChatState
        {
            UNKOWN,
            CAN_SENDMESSAGE,
            CLICKSOFAST,
            POPMESSAGE
        }

        /// <summary>
        /// Start sets voice mode, and the toggle moves only between the two named modes.
        /// </summary>
        private enum InputMethod
        {
            _TYPE_INPUTMETHOD_UNKWON,
            _TYPE_INPUTMETHOD_TEXTINPUT,
            _TYPE_INPUTMETHOD_VOICEINPUT
        }
    }
}
