/*
 * Fills one mail entry's four labels from the mail item's title and sender and from the mail body.
 * Each of these texts is a record id followed by arguments, all joined by ';'. The record's
 * template has its %s, %d and %2d placeholders replaced with the arguments in order. InitData also
 * stores a reply callback, which OnClickReplyBtn later invokes with the same item and body.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using System.Text.RegularExpressions;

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

    public void InitData(MsgData_sMailBody mailData, System.Action<MsgData_stMailItem, MsgData_sMailBody> replyCallback = null)
    {
        m_MailBody = mailData;

        // The first part must parse as an int record id, or int.Parse throws. For example,
        // "12;abc;3" with the template "got %s x%d" gives "got abc x3".
        string[] resultStrs = mailData.body.Split(';');
        string resultStr = Configs.CsvLoader.GetRecordContext(int.Parse(resultStrs[0])).ContextDesc;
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
        string convertStr = regex.Replace(resultStr, matcher);
        m_MailContext.text = convertStr;


        // m_MailItem is only read here and must be assigned before InitData is called.
        resultStrs = m_MailItem.title.Split(';');
        resultStr = Configs.CsvLoader.GetRecordContext(int.Parse(resultStrs[0])).ContextDesc;
        // Each text gets a fresh StrContainer, so its placeholders start again from its own first
        // argument.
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

    /// <summary>
    /// Does nothing when InitData was given no callback.
    /// </summary>
    public void OnClickReplyBtn()
    {
        if (m_ReplyBtnCallback != null)
        {
            m_ReplyBtnCallback(m_MailItem, m_MailBody);
        }
    }

    private class StrContainer
    {
        private int m_Index = 0;

        public List<string> m_StringList = new List<string>();

        /// <summary>
        /// Each match takes the next stored argument regardless of placeholder kind, so a template
        /// with more placeholders than arguments throws.
        /// </summary>
        public string CovertToAttr(Match m)
        {
            m_Index++;
            return m_StringList[m_Index - 1];
        }
    }
}
