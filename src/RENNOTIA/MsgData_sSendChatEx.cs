/*
 * Extends a received chat message with a timestamp and a voice-unread flag. The copy constructor
 * takes the base message's fields, marks voice as unread whenever the voice key is non-zero, and
 * stamps the current server time.
 */
using System;

namespace RENNOTIA
{
    public class MsgData_sSendChatEx : MsgData_sSendChat 
    {
        public DateTime sendtime;
        public string receiveName  = string.Empty;
        public bool IsFirstReadVoiceKey;

        public MsgData_sSendChatEx(MsgData_sSendChat chat)
        {
            this.cid        = chat.cid;
            this.aname      = chat.aname;
            this.msg        = chat.msg;
            this.sex        = chat.sex;
            this.vip        = chat.vip;
            this.campid     = chat.campid;
            this.voicekey   = chat.voicekey;
            this.IsFirstReadVoiceKey = chat.voicekey != 0;

            this.msgnum     = chat.msgnum;
            sendtime        = MainRole.Instance.GetServerCurTime();
        }

        public MsgData_sSendChatEx()
        {

        }
    }
}
