/*
 * Keeps a singleton chat store and builds chat rows in the UI. Each incoming message goes into a
 * list pool and is also registered with the voice manager, so its voice pieces can be matched by
 * voice key. Removal drops the oldest entry from both. One server-message callback can be
 * registered and is invoked for each message. AddMsgToWindow picks a prefab by sender and channel,
 * fills in name, time, colour, content and head icon, and caps the rows at MaxCount.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class ChatMgr
    {
        public delegate void OnServerChatMessage(MsgData_sSendChatEx data);

        private static ChatMgr mInstance;
        public ChatVoiceMgr mChatVoiceMgr;

        private OnServerChatMessage onServerChatMessageHandle;

        public List<MsgData_sSendChatEx> m_MsgPool = new List<MsgData_sSendChatEx>();
        /// <summary>
        /// Upper bound on rows kept by AddMsgToWindow; ChatVoiceMgr also reads it when it is
        /// constructed.
        /// </summary>
        public int MaxCount = 30; 

        public ChatMgr()
        {

        }

        public static ChatMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    // mInstance is assigned before the ChatVoiceMgr is created because
                    // ChatVoiceMgr's field initializer reads ChatMgr.Instance.MaxCount. That
                    // nested call then finds the instance already set instead of building a second
                    // one.
                    mInstance = new ChatMgr();
                    mInstance.mChatVoiceMgr = new ChatVoiceMgr();
                }

                return mInstance;
            }
        }

        public void AddMsgTooMsgPool(MsgData_sSendChatEx msgData)
        {
            // The pool accepts duplicates, but the voice manager keeps only the first entry for
            // each voice key.
            m_MsgPool.Add(msgData);
            mChatVoiceMgr.AddNewChatVoiceData(msgData);
        }

        public void RemoveMsgByPool()
        {
            if (m_MsgPool.Count > 0)
            {
                // Removes the oldest message, at index 0, together with its voice combine entry;
                // an empty pool does nothing.
                MsgData_sSendChatEx msgData = m_MsgPool[0];
                m_MsgPool.Remove(msgData);
                mChatVoiceMgr.RemoveChatVoiceData(msgData);
            }
        }

        public void SetVoiceDataRead(int voiceKey)
        {
            // Every pooled message with this voice key is marked read, not just the first one.
            for (int i = 0; i < m_MsgPool.Count; i++)
            {
                MsgData_sSendChatEx data = m_MsgPool[i];
                if (data.voicekey == voiceKey)
                {
                    data.IsFirstReadVoiceKey = false;
                }
            }
        }

        public void SetOnServerChatDelegate(OnServerChatMessage handle)
        {
            // Replaces any handler set earlier; passing null stops forwarding.
            onServerChatMessageHandle = handle;
        }

        public void OnServerChatMsg(MsgData_sSendChatEx data)
        {
            if (onServerChatMessageHandle != null)
            {
                onServerChatMessageHandle(data);
            }
        }

        public GameObject AddMsgToWindow(UIGridDynamic table, MsgData_sSendChatEx msg, UIGridDynamic.OnReposition onReposition )
        {
			// A private message sent by the local player whose text starts with TeamBoss#OpendUI
			// is dropped before any row is created.
			if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PRIVATE && msg.aname != null && msg.aname.Equals(MainRole.Instance.name) && msg.msg.StartsWith("TeamBoss#OpendUI"))
			{
				//屏蔽组队boss的请求聊天信息.
				return null;
			}
            if (null == table)
            {
                return null;
            }

            //判断聊天对话消息是否超出上限.
            Transform[] children = table.GetChildList().ToArray();
            // At the cap, the oldest child is destroyed before the new one is added. Unity defers
            // Destroy to the end of the frame, so the grid briefly holds one extra row.
            if (children != null && children.Length >= MaxCount)
            {
                GameObject.Destroy(children[0].gameObject);
            }
            // Prefab choice: no sender name keeps the CD-time item, the player's own name gives
            // the self item, any other name gives the other item, and the system channel overrides
            // all of them.
            string itemPath = "UI/Prefabs/Mail/ChatItemCDTime";
            if (msg.aname != null)
            {
                if (msg.aname.Equals(MainRole.Instance.name))
                {
                    itemPath = "UI/Prefabs/Mail/ChatItemSelf";
                }
                else
                {
                    itemPath = "UI/Prefabs/Mail/ChatItemOther";
                }
            }
            if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_SYSTEM)
            {
                itemPath = "UI/Prefabs/Mail/ChatLabelSystem";
            }

            string levelColor = "[e7eae0]";
            string unionColor = "[e7eae0]";
            string systemInfoColor = "[e7eae0]";
            string personColor = "[e7eae0]";

            GameObject sendChatItem = NGUITools.AddChild(table.gameObject, CoreEntry.gResLoader.Load(itemPath, 0f, string.Empty, true) as GameObject);
            if (msg.cid != (int)CHAT_TYPE.CHAT_TYPE_SYSTEM && sendChatItem != null && msg.aname != null)
            {
                sendChatItem.name = msg.aname;

                string name = string.Empty;
                string KName = string.Empty;
                if (msg.vip > 0)
                {
                    KName = string.Format("[VIP{0}]", msg.vip);
                }

                ChatItem_ chatItem = sendChatItem.GetComponent<ChatItem_>();
                if (msg.aname.Equals(MainRole.Instance.name))
                {
                    chatItem.m_ItemEx.itemPivot = UIWidget.Pivot.Right;
                    name = string.Format("{0}   {1} {2}", msg.sendtime.ToString("yyyy-MM-dd HH:mm:ss"), msg.aname, KName);

                }
                else
                {
                    chatItem.m_ItemEx.itemPivot = UIWidget.Pivot.Left;
                    name = string.Format("{0} {1}   {2}", KName, msg.aname, msg.sendtime.ToString("yyyy-MM-dd HH:mm:ss"));

                }
                if (chatItem != null)
                {
                    UIWidget childWidget = chatItem.GetComponent<UIWidget>();
                    if (childWidget != null)
                    {
                        Vector3 localPos = childWidget.transform.localPosition;
                        if( chatItem.m_ItemEx.itemPivot == UIWidget.Pivot.Left )
                        {
                        }
                        else if( chatItem.m_ItemEx.itemPivot == UIWidget.Pivot.Right )
                        {
                            // Right-pivoted rows are shifted by the space the widget leaves in the
                            // cell, e.g. cellWidth 500 and width 320 move the row 180 to the
                            // right.
                            localPos.x = localPos.x + (table.cellWidth - childWidget.width);
                        }
                        childWidget.transform.localPosition = localPos;
                    }
                }

                if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PUBLIC)
                {
                    chatItem.m_ItemEx.infoColor = levelColor;
                }
                else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_JUNTUAN)
                {
                    chatItem.m_ItemEx.infoColor = unionColor;
                }
                else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_PRIVATE)
                {
                    chatItem.m_ItemEx.infoColor = personColor;
                }

                chatItem.m_LabelName.text = name;

                chatItem.SetContext(msg);

                // The head icon comes from the Card record keyed by the sender's sex field, then
                // from its creature display record. If either lookup is missing, the icon stays
                // unchanged.
                Configs.Card cardData = Configs.CsvLoader.GetRecordCard(msg.sex);
                if (cardData != null)
                {
                    Configs.CreatureDisplayDesc creatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardData.creatureID);
                    if (creatureDisplayDesc != null)
                    {
                        ItemCommonFunc.SetIconBySplitName(ref chatItem.m_SpriteHeadIcon, creatureDisplayDesc.headIcon);
                    }
                }
            }
            else if (msg.cid == (int)CHAT_TYPE.CHAT_TYPE_SYSTEM)
            {
                // A system line becomes one label: the colour tag, then the time such as [14:05],
                // then the system tag and the message text.
                string cdName = string.Format(systemInfoColor + "[{0}]{1}{2}", msg.sendtime.ToString("HH:mm"), "[系统]", msg.msg);
                UILabel label = sendChatItem.GetComponent<UILabel>();
                label.text = cdName;
            }
            table.repositionNow = true;      //这里设置了true ，所以应该立刻执行reposition.
            // This callback runs when the grid next repositions and replaces any earlier one.
            table.onReposition = onReposition;
            return sendChatItem;
        }
    }
}
