using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using System.Text.RegularExpressions;
using System;

/// <summary>
/// Form for composing a new mail or replying to one; WriteMailType decides whether the recipient
/// field is editable and which recipient id and name are sent.
/// </summary>
public class MailReplyItem : MonoBehaviour
{
    public enum WRITETYPE
    {
        WRITE,
        REPLY,
        NONE,
    }

    public WRITETYPE WriteMailType = WRITETYPE.NONE;

    public UIInput m_Sender;
    public UIInput m_Title;
    public UIInput m_SendContext;
    public UILabel m_LeftWords;

    private int m_SenderID;
    private string m_SenderName;
    
    private System.Action m_SendBtnCallback;

    public void ClearData()
    {
        m_Sender.value = string.Empty;
        m_Title.value = string.Empty;
        m_SendContext.value = string.Empty;
        // Remaining count is the input's character limit minus the current length, so an empty
        // field with a limit of 200 shows 200.
        m_LeftWords.text = string.Format("剩余可输入{0}字", m_SendContext.characterLimit -m_SendContext.value.Length);
        m_Sender.enabled = true;
    }

    /// <summary>
    /// Clears the form first, then stores the callback and sender; in REPLY mode the recipient
    /// field is filled with the name and locked.
    /// </summary>
    public void InitData(int id, string name,System.Action callback = null)
    {
        ClearData();
        m_SendBtnCallback = callback;
        m_SenderID = id;
        m_SenderName = name;
        if (WriteMailType == WRITETYPE.REPLY)
        {
            m_Sender.value = name;
            m_Sender.enabled = false;
        }
    }

    public void OnClickSend()
    {
        // Empty sender or title stops the send with a tip; an empty body is allowed.
        if (m_Sender.value == string.Empty)
        {
            Tips.SetTipsText("没有输入收件人");
            return;
        }
        if (m_Title.value == string.Empty)
        {
            Tips.SetTipsText("没有输入标题");
            return;
        }

        // A reply goes to the stored sender id and name; a new mail passes id 0 and the recipient
        // name typed into m_Sender.
        if (WriteMailType == WRITETYPE.REPLY)
        {
            NetLogicGame.Instance.sendPrivateMail(m_SenderID, m_SenderName, MainRole.Instance.name, m_Title.value, m_SendContext.value);
        }
        else
        {
            NetLogicGame.Instance.sendPrivateMail(0, m_Sender.value, MainRole.Instance.name, m_Title.value, m_SendContext.value);
        }
            
        // The success tip and the form reset happen right after the request is issued, without
        // waiting for any reply from the server.
        Tips.SetTipsText("发送成功");
        ClearData();

        if (m_SendBtnCallback != null)
        {
            m_SendBtnCallback();
        }
            
    }

    public void OnContextChange()
    {
        m_LeftWords.text = string.Format("剩余可输入{0}字", m_SendContext.characterLimit - m_SendContext.value.Length);
    }

    /// <summary>
    /// True when any of the three fields holds text.
    /// </summary>
    public bool IsEdited()
    {
        return m_Title.value != string.Empty ||
            m_Sender.value != string.Empty ||
            m_SendContext.value != string.Empty;
    }
}

/// <summary>
/// Shows one received mail whose sender, title and body are each encoded as
/// "recordId;arg1;arg2;...".
/// </summary>
public class PrivateMailItem : MonoBehaviour
{
    public UILabel m_MailSender;
    public UILabel m_MailNotice;
    public UILabel m_MailTitle;
    public UILabel m_MailContext;

    public MsgData_stMailItem m_MailItem;
    
    private MsgData_sMailBody m_MailBody;
    private System.Action<MsgData_stMailItem,MsgData_sMailBody> m_ReplyBtnCallback;

    public void ClearData()
    {
        m_MailSender.text = string.Empty;
        m_MailNotice.text = string.Empty;
        m_MailTitle.text = string.Empty;
        m_MailContext.text = string.Empty;
    }

    /// <summary>
    /// m_MailItem must already be assigned, because the title and sender are decoded from it here.
    /// Each field's first part must parse as an int record id, or int.Parse throws.
    /// </summary>
    public void InitData(MsgData_sMailBody mailData, System.Action<MsgData_stMailItem, MsgData_sMailBody> replyCallback = null)
    {
        m_MailBody = mailData;

        string[] resultStrs = mailData.body.Split(';');
        string resultStr = Configs.CsvLoader.GetRecordContext(int.Parse(resultStrs[0])).ContextDesc;
        // Each %s, %d or %2d placeholder in the record text is replaced in order by the next
        // argument after the id.
        var regex = new Regex(@"%s|%d|%2d");
        StrContainer inStr = new StrContainer();
        if (resultStrs.Length > 1)
        {
            for (int i = 1; i < resultStrs.Length; ++i)
            {
                inStr.m_StringList.Add(resultStrs[i]);
            }
        }
        
        MatchEvaluator matcher = new MatchEvaluator(inStr.CovertToAttr);
        // "12;Tom;5" with record text "%s got %d" becomes "Tom got 5". Having fewer arguments than
        // placeholders throws out of range.
        string convertStr = regex.Replace(resultStr, matcher);
        m_MailContext.text = convertStr;


        resultStrs = m_MailItem.title.Split(';');
        resultStr = Configs.CsvLoader.GetRecordContext(int.Parse(resultStrs[0])).ContextDesc;
        inStr = new StrContainer();
        if (resultStrs.Length > 1)
        {
            for (int i = 1; i < resultStrs.Length; ++i)
            {
                inStr.m_StringList.Add(resultStrs[i]);
            }
        }
        matcher = new MatchEvaluator(inStr.CovertToAttr);
        convertStr = regex.Replace(resultStr, matcher);
        m_MailTitle.text = convertStr;

        resultStrs = m_MailItem.sender.Split(';');
        resultStr = Configs.CsvLoader.GetRecordContext(int.Parse(resultStrs[0])).ContextDesc;

        inStr = new StrContainer();
        if (resultStrs.Length > 1)
        {
            for (int i = 1; i < resultStrs.Length; ++i)
            {
                inStr.m_StringList.Add(resultStrs[i]);
            }
        }
        matcher = new MatchEvaluator(inStr.CovertToAttr);
        convertStr = regex.Replace(resultStr, matcher);
        m_MailSender.text = string.Format("发件人：{0}", convertStr);

        m_ReplyBtnCallback = replyCallback;
    }

    public void OnClickReplyBtn()
    {
        if (m_ReplyBtnCallback != null)
        {
            m_ReplyBtnCallback(m_MailItem, m_MailBody);
        }
    }

    /// <summary>
    /// Hands out the stored strings one per regex match, in order. A fresh instance is needed for
    /// each field because the index only moves forward.
    /// </summary>
    private class StrContainer
    {
        private int m_Index = 0;

        public List<string> m_StringList = new List<string>();

        public string CovertToAttr(Match m)
        {
            m_Index++;
            return m_StringList[m_Index - 1];
        }
    }
}
