using UnityEngine;
using System;
using Configs;
using System.Text.RegularExpressions;
using RENNOTIA;

/// <summary>
/// One row in a mail list. It shows the sender, title and date, and an unread marker that ReadMail
/// hides.
/// </summary>
public class MailListItem : MonoBehaviour 
{
	private class StrContainer
	{
		private int				m_Index;
		public System.Collections.Generic.List<string> m_StringList = new System.Collections.Generic.List<string>();
		public string CovertToAttr(Match m)
		{
			m_Index++;
			return m_StringList[m_Index - 1];
		}
	}
	
    public int m_Id;
    public RENNOTIA.MsgData_stMailItem m_MailMsg;
    public UILabel m_LabelTitle;
    public UILabel m_LabelDate;
    public UISprite m_SpriteType;
    public UISprite m_SpriteBG;
    public UISprite m_SpriteNew;
    public UISprite m_SpriteLine;
    public UILabel m_LabelSender;
    public MailPanel m_MailPanel;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void InitByMailMsg(RENNOTIA.MsgData_stMailItem msg)
    {
        m_MailMsg = msg;
        m_Id = msg.id;
        // A senderid of 0 marks a system mail. MailPanel uses the same test to pick the detail
        // view.
        m_SpriteType.spriteName = msg.senderid == 0 ? "01" : "Email_Icon_03";
        m_SpriteType.MakePixelPerfect();
        
		// The sender is a "templateId;args" string like the title, so even player names are shown
		// through a context template.
		string[] strs = msg.sender.Split(';');
        string content = CsvLoader.GetRecordContext(int.Parse(strs[0])).ContextDesc;
        Regex reg = new Regex(@"%s|%d|%2d");
		StrContainer cc = new StrContainer();
		if(strs.Length > 1)
		{
	        for (int i = 1; i < strs.Length; i++)
	        {
	            cc.m_StringList.Add(strs[i]);
	        }
		}
        MatchEvaluator match = new MatchEvaluator(cc.CovertToAttr);
		string value = reg.Replace(content, match);
        m_LabelSender.text = "发送者:" + value;

        strs = msg.title.Split(';');
		content = CsvLoader.GetRecordContext(int.Parse(strs[0])).ContextDesc;
		cc = new StrContainer();
		if(strs.Length > 1)
		{
	        for (int i = 1; i < strs.Length; i++)
	        {
	            cc.m_StringList.Add(strs[i]);
	        }
		}
        match = new MatchEvaluator(cc.CovertToAttr);
        value = reg.Replace(content, match);
		m_LabelTitle.text = value;
        DateTime date;
        DateTime now = DateTime.Now;
        // GMT 标准时间 utc + 8 为北京时间
        date = DateTime.Parse(now.ToString("1970-01-01 00:00:00")).AddSeconds(msg.ctime);
        // The month and day are not zero-padded, e.g. "2024-3-5".
        m_LabelDate.text = date.Year.ToString() + "-" + date.Month.ToString() + "-" + date.Day.ToString();
        //拉下来的已读为1  
        if( msg.flag != 0 )
            ReadMail();
    }
    public void ReadMail()
    {
        m_SpriteNew.gameObject.SetActive(false);
    }
}
