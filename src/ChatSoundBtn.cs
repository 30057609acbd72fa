/*
 * Turns holding a button down into a voice message. Pressing starts microphone recording and a
 * one-second countdown coroutine; releasing, or the countdown running out, stops recording and
 * sends the clip. Routing depends on ChatPanel's static g_MarkIndex and g_PrivateChatTargetName
 * and on the parent panel's current channel.
 */
using UnityEngine;
using System.Collections;

public class ChatSoundBtn : MonoBehaviour
{
    public ChatPanel mParent;
    public UILabel TimeLimiteLabel;
    public GameObject TimeLimiteRoot;

    /// <summary>
    /// NGUI calls OnPress on both press and release; the countdown display is shown only while the
    /// button is held.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        TimeLimiteRoot.gameObject.SetActive(isPressed);
        if (isPressed)
        {//按下开始录音
            ChatMicrophoneInput.Instance.StartRecord();
            StartCoroutine(UpdateTimeLimite(10));
        }
        else
        {//放手停止录音
            // Stopping coroutines first ends the countdown, so it cannot trigger a second release.
            StopAllCoroutines();
            string timeLen = string.Empty;
            byte[] clipbyte = ChatMicrophoneInput.Instance.StopRecord(ref timeLen);

            if (clipbyte == null)
            {
                Debug.Log("无法录音!");
                return;
            }

            // timeLen is parsed as whole seconds; int.Parse throws on text that is not an integer,
            // and 0 is rejected as too short.
            float voiceTime = int.Parse(timeLen);
            if (voiceTime < 1)
            {
                RENNOTIA.Tips.SetTipsText("录音时间太短", string.Empty);
                return;
            }

            if (clipbyte != null && clipbyte.Length > 0)
            {
                // Mode 2 sends the clip privately to the stored target name; any other mode
                // requires level 10 and sends to the parent's current channel.
                if (ChatPanel.g_MarkIndex == 2)
                {
                    if (ChatPanel.g_PrivateChatTargetName != string.Empty)
                    {
                        RENNOTIA.ChatMgr.Instance.mChatVoiceMgr.SendPrivateVoiceToServer(ChatPanel.g_PrivateChatTargetName, timeLen,
                                                                               clipbyte);
                    }
                    else
                    {
                        RENNOTIA.Tips.SetTipsText("你未选择私聊对象", "OnSendClick");
                    }
                }
                else
                {
                    if (RENNOTIA.MainRole.Instance.level < 10)
                    {
                        RENNOTIA.Tips.SetTipsText("等级10可进行世界聊天", "OnSendClick");
                        return;
                    }
                    RENNOTIA.ChatMgr.Instance.mChatVoiceMgr.SendVoiceToServer((int)mParent.m_currentChannel, timeLen, clipbyte);
                }
            }
		}
    }

    /// <summary>
    /// 更新录音倒计时文本
    /// </summary>
    IEnumerator UpdateTimeLimite(int timeLeft)
    {

        // Shows the count, waits one second and decrements. Started at 10, it shows 10 down to 0
        // and releases after about 11 seconds, when the count reaches -1.
        while (true)
        {
            CommonTools.SetText(TimeLimiteLabel, timeLeft);
            yield return new WaitForSeconds(1);
            timeLeft--;

            if (timeLeft < 0)
            {
                StopAllCoroutines();
                OnPress(false);//超过时限放手
                break;
            }
        }
    }
}
