/*
 * Splits outgoing voice recordings into 700-byte Base64 pieces and reassembles incoming ones.
 * Sending first announces the clip with a chat message that carries a generated voice id and the
 * piece count, then sends each piece with its index. On receipt, ChatMgr registers one combine
 * object per voice key from the chat message. Each piece event from the event manager is routed to
 * that object by key until all pieces have arrived.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 语音聊天数据的分段发送与接收
    /// </summary>
    public class ChatVoiceMgr
    {
        private Queue<MsgData_cVoiceChat> SendVoiceChatGroup = new Queue<MsgData_cVoiceChat>();
        private Queue<MsgData_cVoicePrivateChat> SendPrivateVoiceChatGroup = new Queue<MsgData_cVoicePrivateChat>();
        public Dictionary<int, ChatVoiceDataCombine> TempVoiceCombineDataGroup = new Dictionary<int, ChatVoiceDataCombine>();
        /// <summary>
        /// Piece size in bytes, used both to count the pieces and to cut them.
        /// </summary>
        private int VoiceByteCount = 700;
        /// <summary>
        /// Counter appended to the actor id in GetVoiceID; it starts at 99, so the first id uses
        /// 100.
        /// </summary>
        private int TempKeyID = 99;
        private int MaxChatCount = ChatMgr.Instance.MaxCount;

        public ChatVoiceMgr()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VOICE, AddChatVoiceData);
        }

        public void AddNewChatVoiceData(MsgData_sSendChatEx voiceData)
        {
            ChatVoiceDataCombine combine = new ChatVoiceDataCombine(voiceData);
            // If a combine already exists for this voice key, it is kept and the new message is
            // not registered.
            if (!TempVoiceCombineDataGroup.ContainsKey(combine.VoiceDataID))
            {
                TempVoiceCombineDataGroup[combine.VoiceDataID] = combine;
            }
            SendTempVoiceData();
        }

        public void RemoveChatVoiceData(MsgData_sSendChatEx voiceData)
        {
            if (TempVoiceCombineDataGroup.ContainsKey(voiceData.voicekey))
            {
                TempVoiceCombineDataGroup.Remove(voiceData.voicekey);
            }
        }

        private void AddChatVoiceData(GameEvent ge, EventParameter ep)
        {
            MsgData_sVoiceChat voiceChat = ep.msgParameter as MsgData_sVoiceChat;
            ChatVoiceDataCombine combine = null;
            // Pieces whose voice key has no registered combine are ignored.
            if (TempVoiceCombineDataGroup.TryGetValue(voiceChat.voicekey, out combine))
            {
                combine.addVoiceChatData(voiceChat);
            }
            SendTempVoiceData();
        }

        public void SendVoiceToServer(int cid, string cliptCount, byte[] voiceByte)
        {
            int voiceID = GetVoiceID();
            int pieceCount = GetPieceCount(voiceByte.Length);
            // The chat announcement goes out before any piece is sent.
            NetLogicGame.Instance.sendChat(cliptCount, cid, voiceID, pieceCount);
            SendVoiceDataGroup(false, string.Empty, (sbyte)cid, voiceID, voiceByte);
        }

        public void SendPrivateVoiceToServer(string targetName, string cliptCount, byte[] voiceByte)
        {
            int voiceID = GetVoiceID();
            int pieceCount = GetPieceCount(voiceByte.Length);
            NetLogicGame.Instance.sendPrivateChat(targetName, cliptCount, voiceID, pieceCount);
            SendVoiceDataGroup(true, targetName, 0, voiceID, voiceByte);
        }

        private int GetPieceCount(int byteLength)
        {
            // Ceiling division, e.g. 1500 bytes gives 2 full pieces plus a remainder of 100, so 3.
            int count = byteLength / VoiceByteCount;
            if (byteLength % VoiceByteCount > 0)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// 把语音数据按VoiceByteCount分段,逐段发给服务器
        /// </summary>
        private void SendVoiceDataGroup(bool isPrevate, string targetName, sbyte cid, int voiceID, byte[] byteGroup)
        {
            sbyte index = 0;
            while (true)
            {
                // Each pass cuts the slice that starts at index times 700. For 1500 bytes the
                // pieces are 700, 700 and 100 bytes, with indexes 0, 1 and 2.
                int offset = index * VoiceByteCount;
                int remain = byteGroup.Length - offset;
                if (remain <= 0)
                {
                    break;
                }

                byte[] piece = new byte[remain > VoiceByteCount ? VoiceByteCount : remain];
                Array.Copy(byteGroup, offset, piece, 0, piece.Length);
                string pieceText = Convert.ToBase64String(piece);

                if (isPrevate)
                {
                    MsgData_cVoicePrivateChat privateChat = new MsgData_cVoicePrivateChat();
                    privateChat.receiversName = targetName;
                    privateChat.voicekey = voiceID;
                    privateChat.voiceindex = index;
                    privateChat.msg = pieceText;
                    NetLogicGame.Instance.sendPrivateVoiceChat(privateChat);
                }
                else
                {
                    MsgData_cVoiceChat voiceChat = new MsgData_cVoiceChat();
                    voiceChat.cid = cid;
                    voiceChat.voicekey = voiceID;
                    voiceChat.voiceindex = index;
                    voiceChat.msg = pieceText;
                    NetLogicGame.Instance.sendVoiceChat(voiceChat);
                }
                index++;
            }
        }

        private int GetVoiceID()
        {
            TempKeyID++;
            // The id is the actor id's digits followed by the counter's digits, e.g. actor 12 and
            // counter 100 give 12100.
            return int.Parse(MainRole.Instance.actorid.ToString() + TempKeyID.ToString());
        }

        private void SendTempVoiceData()
        {
            // Sends at most one queued message per call, and the public-channel queue goes first.
            if (SendVoiceChatGroup.Count > 0)
            {
                NetLogicGame.Instance.sendVoiceChat(SendVoiceChatGroup.Dequeue());
            }
            else if (SendPrivateVoiceChatGroup.Count > 0)
            {
                NetLogicGame.Instance.sendPrivateVoiceChat(SendPrivateVoiceChatGroup.Dequeue());
            }
        }
    }

    /// <summary>
    /// 收到的语音分段,收齐后拼成完整数据
    /// </summary>
    public class ChatVoiceDataCombine
    {
        public int VoiceDataID;
        public int VoiceChatCount;
        public MsgData_sSendChatEx mChatData;
        public Dictionary<int, MsgData_sVoiceChat> mChatDataGroup = new Dictionary<int, MsgData_sVoiceChat>();
        public List<byte> mByteGroup = new List<byte>();

        public ChatVoiceDataCombine(MsgData_sSendChatEx chatData)
        {
            mChatData = chatData;
            VoiceDataID = chatData.voicekey;
            VoiceChatCount = chatData.msgnum;
        }

        public void addVoiceChatData(MsgData_sVoiceChat chatData)
        {
            // Pieces are stored by index, so a repeated index overwrites the earlier piece and is
            // not counted twice.
            mChatDataGroup[chatData.voiceindex] = chatData;
            if (!IsSucess())
            {
                return;
            }

            // Once the count matches msgnum, pieces are decoded in index order from 0 up to
            // count-1. A gap in the indexes logs an error and stops appending.
            for (int i = 0; i < mChatDataGroup.Count; i++)
            {
                if (!mChatDataGroup.ContainsKey(i))
                {
                    Debug.LogError("VoiceDataError:" + VoiceDataID);
                    break;
                }
                mByteGroup.AddRange(Convert.FromBase64String(mChatDataGroup[i].msg));
            }
        }

        public bool IsSucess()
        {
            // Completion depends on how many distinct indexes have arrived, not on which indexes
            // they are.
            return mChatDataGroup.Count == mChatData.msgnum;
        }
    }
}
