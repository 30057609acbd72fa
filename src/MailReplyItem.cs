/*
 * Compose form for a private mail. InitData clears the fields and, when WriteMailType is REPLY,
 * fills in and locks the recipient. OnClickSend requires a recipient and a title, sends the mail,
 * clears the form and runs the stored callback. IsEdited is true if any field holds text.
 */
using UnityEngine;
using RENNOTIA;
using System;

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
        // The remaining count is characterLimit minus the typed length; with a limit of 200 and 35
        // characters typed it shows 165.
        m_LeftWords.text = string.Format("剩余可输入{0}字", m_SendContext.characterLimit -m_SendContext.value.Length);
        // Unlocks the recipient field that InitData locks for replies.
        m_Sender.enabled = true;
    }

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
        // Only recipient and title are required; the body may be empty.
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
            
        Tips.SetTipsText("发送成功");
        // The form is cleared before the callback runs, so the callback sees empty fields.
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

    public bool IsEdited()
    {
        return m_Title.value != string.Empty ||
            m_Sender.value != string.Empty ||
            m_SendContext.value != string.Empty;
    }
}
