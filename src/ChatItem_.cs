/*
 * Binds one chat message to a row. SetContext stores the message, turns it into display text
 * through UpdateMyItem and hands the result to a ChatItemEx. Messages starting with
 * JunTuan#OpendUI or TeamBoss#OpendUI carry a target panel and a parameter. Voice messages show a
 * duration label and an unread marker. Other text has its angle-bracket item or card tags replaced
 * with names from config. Clicking the context background opens the stored panel, requests entry
 * to a team boss room, or plays the voice data. The room reply arrives through an event listener
 * that is held only while the row is enabled.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatItem_ : MonoBehaviour
{
    public UIWidget m_WidgetMain;
    public UIWidget m_WidgetContextBG;
    public UISprite m_SpriteHeadIcon;
    public UILabel m_LabelName;
    public ChatItemEx m_ItemEx;
    public GameObject SoundFirstReadTips;
    public UILabel SoundCliptCountLabel;
    public SpriteIconAnim mSoundAnimIcon;
    private RENNOTIA.MsgData_sSendChatEx mMsgData = null;
    private string ConnetTargetUIName = string.Empty;
    private string ShowUIParam = string.Empty;

    private void Awake()
    {
        // onClick is assigned rather than added, so this replaces any earlier handler on the
        // context background. The voice markers start hidden until a voice message shows them.
        UIEventListener.Get(m_WidgetContextBG.gameObject).onClick = OnSelfClick;
        SoundFirstReadTips.gameObject.SetActive(false);
        SoundCliptCountLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置聊天上下文
    /// </summary>
    /// <param name="msgData"></param>
    public void SetContext(RENNOTIA.MsgData_sSendChatEx msgData)
    {
        // mMsgData must be stored before UpdateMyItem runs, because the voice branch reads its
        // first-read flag.
        mMsgData = msgData;
        string context = UpdateMyItem(msgData);

        m_ItemEx.text = context;
    }

    //get Context title
    public static string GetTitleContent(string str, string attrib)
    {
        // Captures the tag name as prop and the attrib value as vaule. For "<item id=101>" with
        // attrib "id", prop is item and vaule is 101. An item in the description config returns
        // its name, and a card returns its record's name. Any other tag, a failed number parse or
        // a missing record returns str unchanged.
        string contentRegular = string.Format(@"<(?<prop>[^'""""\s>]+)[^>]*?{0}=(['""""]?)(?<vaule>[^'""""\s>]+)\1[^>]*>", attrib);
        Match match = Regex.Match(str, contentRegular, RegexOptions.IgnoreCase);
        string content = match.Groups["prop"].Value;
        string ReplaceContent = str;
        // 物品
        if (content == "item")
        {
            int ItemID = 0;
            if (!int.TryParse(match.Groups["vaule"].Value, out ItemID))
            {
                return ReplaceContent;
            }

            RENNOTIA.ItemDataInfo itemInfo = RENNOTIA.BagMgr.GetItemFromItemDescConfig(ItemID);
            if (itemInfo != null)
            {
                ReplaceContent = itemInfo.ItemName;
            }
        }
        //获得卡牌
        if (content == "card")
        {
            int cardId = 0;
            if (!int.TryParse(match.Groups["vaule"].Value, out cardId))
            {
                return ReplaceContent;
            }

            Configs.Card recoder = Configs.CsvLoader.GetRecordCard(cardId);
            if (recoder != null)
            {
                ReplaceContent = recoder.name;
            }
        }
        return ReplaceContent;
    }

    /// <summary>
    /// 去除str中的XML代码
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string ChangeText(string str)
    {        
        // Scans str from ii for each "<...>" span and swaps it in a copy for GetTitleContent's
        // result. When item 5 exists, "got <item id=5>!" becomes "got " plus the item's name plus
        // "!".
        int ii = 0;
        string originalStr = str;

        // 取得模式中包含标签的子字符串
        while (true)
        {
            int n = str.IndexOf(">", ii);
            int m = str.IndexOf("<", ii);
            if (m == -1 || n == -1)
            {
                break;
            }
            else if (n < m)
            {
                // A ">" found before the next "<" has no opening bracket, so scanning resumes just
                // past it.
                ii = n + 1;
            }
            else
            {
                // recalculate end tag index
                if (m != -1)
                {
                    int temp = -1;
                    while (true)
                    {
                        // Moves m to the last "<" before n, so in "a<b<item id=1>" only "<item
                        // id=1>" is treated as the tag.
                        temp = str.IndexOf("<", m + 1, n - m);
                        if (temp != -1)
                        {
                            m = temp;
                            continue;
                        }
                        break;
                    }
                }

                string strTemp = str.Substring(m, n - m + 1);

                string ReplaceStr = GetTitleContent(strTemp, "id");

                // Positions come from str, which never changes, so they stay valid while
                // originalStr is edited. Replace also swaps every copy of the same tag at once.
                originalStr = originalStr.Replace(strTemp, ReplaceStr);
                ii = n + 1;
            }
        }
        return originalStr;
    }

    /// <summary>
    /// 更新我的聊天信息
    /// </summary>
    /// <param name="msgData"></param>
    private string UpdateMyItem(RENNOTIA.MsgData_sSendChatEx msgData)
    {
        // A link message is split on "#". With at least five parts, part 2 names the panel, part 3
        // is its parameter and part 4 is the shown text, as in "JunTuan#OpendUI#PanelA#3#Join us".
        // With fewer parts, the whole string only gets tag replacement.
        string strMsg = msgData.msg;
        if (strMsg.StartsWith("JunTuan#OpendUI"))
        {
            string[] versionMsg = strMsg.Split('#');
            if (versionMsg.Length > 4)
            {
                ConnetTargetUIName = versionMsg[2];
                ShowUIParam = versionMsg[3];
                strMsg = versionMsg[4];
            }
            else
            {
                strMsg = ChangeText(strMsg);
            }
        }
        else if (strMsg.StartsWith("TeamBoss#OpendUI"))
        {
            string[] versionMsg = strMsg.Split('#');
            if (versionMsg.Length > 4)
            {
                ConnetTargetUIName = versionMsg[2];   
                ShowUIParam = versionMsg[3];
                strMsg = versionMsg[4];
            }
            else
            {
                strMsg = ChangeText(strMsg);
            }
        }
        else if (msgData.voicekey != 0)
        {
            // Voice messages lay out a run of spaces instead of text. msg itself goes into the
            // count label with a seconds suffix, and the unread marker follows the stored
            // message's first-read flag.
            strMsg = "              ";
            SoundCliptCountLabel.gameObject.SetActive(true);
            CommonTools.SetText(SoundCliptCountLabel, string.Format("{0}秒", msgData.msg));
            SoundFirstReadTips.gameObject.SetActive(mMsgData.IsFirstReadVoiceKey);
        }
        else
        {
            strMsg = ChangeText(strMsg);
        }

        return strMsg;
    }

    private void OnSelfClick(GameObject go)
    {
        // A stored target panel takes priority over voice playback on the same row.
        if (string.IsNullOrEmpty(ConnetTargetUIName) == false)
        {
            int levelneed = 0;
            if (ConnetTargetUIName == "TeamBossRoomUI")
            {
                // The parameter must be userId_mapId, such as 77_3. A missing part or a non-number
                // ends the click without a tip.
                string[] Eventype = ShowUIParam.ToString().Split('_');
                int userId;
                int mapId;
                if (Eventype.Length < 2 || !int.TryParse(Eventype[0], out userId) || !int.TryParse(Eventype[1], out mapId))
                {
                    return;
                }

                Configs.Teamboss info = null;
                // Linear search of the Teamboss table for the first row with this map. If none is
                // found, no level check is made and the request is still sent.
                CsvTable table = CsvMgr.Instance.loadFile("Teamboss");
                for (int i = 0; i < table.Count; ++i)
                {
                    if ((table.mList[i] as Configs.Teamboss).mapId == mapId)
                    {
                        info = table.mList[i] as Configs.Teamboss;
                        break;
                    }
                }
                if (info != null)
                {
                    if (RENNOTIA.MainRole.Instance.level < info.level)
                    {
                        RENNOTIA.Tips.SetTipsText("等级不足", "OnSelfClick");
                        return;
                    }
                }

                // The map id is stored on the hall UI before the request, and the server's reply
                // is handled by OnEnterTeamBossRoom.
                TeamBossHallUI.MapId = mapId;
                RENNOTIA.NetLogicGame.Instance.sendEnterTeamBossRoom(userId, mapId);
            }
            else if (RENNOTIA.UIConfig.IsUnLock(ConnetTargetUIName, ref levelneed))
            {
                // For an unlocked panel, the parameter is set as MinecrackPanel's default before
                // the named panel opens.
                MinecrackPanel.SetDefualtOpen(ShowUIParam);
                MainPanelMgr.Instance.ShowPanel(ConnetTargetUIName, true, null);
            }
            else
            {
                // levelneed is filled by IsUnLock and shown as the level the panel requires.
                RENNOTIA.Tips.SetTipsText(string.Format("需要{0}级开放!", levelneed), string.Empty);
            }
        }
        else if (mMsgData.voicekey != 0)
        {
            // Voice data is looked up by voicekey. Playback starts only after combining has
            // succeeded; the icon then animates until StopPlayVoice is called back, and the
            // message is marked read.
            RENNOTIA.ChatVoiceDataCombine combineData = RENNOTIA.ChatMgr.Instance.mChatVoiceMgr.TempVoiceCombineDataGroup[mMsgData.voicekey];
            
            if(combineData.IsSucess()) 
            {
                byte[] bbs = combineData.mByteGroup.ToArray();
                ChatMicrophoneInput.Instance.PlayClipData(bbs, StopPlayVoice);
                mSoundAnimIcon.Play();
                RENNOTIA.ChatMgr.Instance.SetVoiceDataRead(mMsgData.voicekey);
                SoundFirstReadTips.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogWarning("语音未接收完全");
            }
        }
    }

    private void OnEnterTeamBossRoom(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {        
        // A ret of 0 or 2 shows a failure tip. Any other value stores the reply for the room UI
        // and opens that panel.
        if ((paramter.msgParameter as RENNOTIA.MsgData_sEnterRoom).ret == 0)
        {
            RENNOTIA.Tips.SetTipsText("房间已满", "OnEnterTeamBossRoom");
            return;
        }
        else if ((paramter.msgParameter as RENNOTIA.MsgData_sEnterRoom).ret == 2)
        {
            RENNOTIA.Tips.SetTipsText("请设置神兽殿队伍", "OnEnterTeamBossRoom");
            return;
        }
        TeamBossRoomUI.EnterRoomInitData = (paramter.msgParameter as RENNOTIA.MsgData_sEnterRoom);
        MainPanelMgr.Instance.ShowPanel("TeamBossRoomUI", true, null);
    }

    private void OnEnable()
    {
        // Registered in OnEnable and removed in OnDisable, so only enabled rows react to room
        // replies.
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_TEAMBOSS_ENTER_ROOM, OnEnterTeamBossRoom);
    }

    private void OnDisable()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_TEAMBOSS_ENTER_ROOM, OnEnterTeamBossRoom);

        // Disabling a row that holds a voice message stops clip playback and turns background
        // music back on.
        if (mMsgData != null && mMsgData.voicekey != 0)
        {
            ChatMicrophoneInput.Instance.StopPlayClipData();

            ChatMicrophoneInput.Instance.SetBackGroundMusicActive(true);
        }      
    }

    /// <summary>
    /// Passed to PlayClipData as its callback, so the icon animation stops when playback ends.
    /// </summary>
    private void StopPlayVoice()
    {
        mSoundAnimIcon.Stop();
    }
}
