/*
 * Shows one opened system mail. UpdateContext builds the title and body text: the first
 * ';'-separated field of each string picks a text template, and the remaining fields replace its
 * %s, %d and %2d markers in order. The title is read from m_MailMsgBuffer, so the owning panel
 * must set that field before calling UpdateContext. Mails with a positive item count get a rebuilt
 * attachment grid and become award mails; all others become normal mails. Start forwards the
 * option button's click to the panel, which acts on the MailType chosen here.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;
using Configs;
using RENNOTIA;

public class MailItem : MonoBehaviour
{
    /// <summary>
    /// Match evaluator that hands out the stored strings in insertion order, one per regex match,
    /// so the first marker gets the first argument, the second marker the second, and so on.
    /// </summary>
    private class StrContainer
    {
        public List<string> m_StringList = new List<string>();
        /// <summary>
        /// Counts the matches served so far; a new container is made for each Replace call, so
        /// numbering restarts at zero.
        /// </summary>
        int m_Index;
        public string CovertToAttr(Match m)
        {
            m_Index++;
            return m_StringList[m_Index - 1];
        }
    }

	public RENNOTIA.MsgData_stMailItem m_MailMsgBuffer;
    public MailPanel m_MailPanel;
    public UILabel m_LabelTitle;
    public UILabel m_LabelExpireDate;
    public UILabel m_LabelContext;
    public UIGrid m_AttachmentGrid;
    public GameObject m_AttachmentBoard;
    public UIButton m_ButtonOpt;
    public UILabel m_LabelOpt;
    public MailType MailType;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_ButtonOpt.gameObject).onClick = m_MailPanel.onButtonOptClick;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Empties the labels, hides the option button and destroys every attachment icon; the
    /// attachment board itself is left as it is.
    /// </summary>
    public void ClearUp()
    {
        m_LabelTitle.text = string.Empty;
        m_LabelExpireDate.text = string.Empty;
        m_LabelContext.text = string.Empty;
        this.m_ButtonOpt.gameObject.SetActive(false);
        Transform[] trans = m_AttachmentGrid.GetChildList().ToArray();
		if (trans != null)
        {
            for (int i = 0; i < trans.Length; i++ )
            {
                GameObject.Destroy(trans[i].gameObject);
            }
        }
   } 
    public void UpdateContext(RENNOTIA.MsgData_sMailBody bodyMsg)
    {
        m_LabelExpireDate.text = string.Empty;
        // Example: a body of "7;abc;5" with a template "got %s x%d" gives "got abc x5". Field 0
        // picks the template and fields 1 onward fill the markers left to right.
        string[] strs = bodyMsg.body.Split(';');
        string content = CsvLoader.GetRecordContext(int.Parse(strs[0])).ContextDesc;
        Regex reg = new Regex(@"%s|%d|%2d");
        StrContainer cc = new StrContainer();
        for (int i = 1; i < strs.Length; i++)
        {
            cc.m_StringList.Add(strs[i]);
        }
        MatchEvaluator match = new MatchEvaluator(cc.CovertToAttr);
		string value = reg.Replace(content, match);
        m_LabelContext.text = value;

        strs = m_MailMsgBuffer.title.Split(';');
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

        // A positive count marks an award mail, whose button claims the attachments. The button
        // sprite is drawn at half alpha when flag is 2 and fully opaque otherwise.
        if (m_MailMsgBuffer.count > 0)
        {
            MailType = MailType.MT_AWARD;
            if (m_MailMsgBuffer.flag == 2)
            {
                m_ButtonOpt.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
            }
            else
            {
                m_ButtonOpt.GetComponent<UISprite>().color = new Color(1, 1, 1, 1f);
            }
            this.m_AttachmentBoard.SetActive(true);
            this.m_ButtonOpt.gameObject.SetActive(true);
            m_LabelOpt.text = "全部领取";
            // Old icons are destroyed before new ones are added, so repeated updates do not stack
            // attachments.
            Transform[] trans = m_AttachmentGrid.GetChildList().ToArray();
            if (trans != null)
            {
                for (int i = 0; i < trans.Length; i++)
                {
                    GameObject.Destroy(trans[i].gameObject);
                }
            }
           
            for (int i = 0; i < m_MailMsgBuffer.items.Count; i++)
            {
                GameObject attachmentItemGO = NGUITools.AddChild(m_AttachmentGrid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/StagePanel/SweepGoodsItem"));
                attachmentItemGO.name = i.ToString();
                SweepGoodsItem curItem = attachmentItemGO.GetComponent<SweepGoodsItem>();
                // Each attachment uses the SweepGoodsItem prefab scaled to 0.75. Hero cards take
                // the quality sprite named by their numeric quality; other items get it from the
                // shared helper.
                attachmentItemGO.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(m_MailMsgBuffer.items[i].itemid);
                ItemCommonFunc.SetIconBySplitName(ref curItem.m_SpriteIcon, itemDesc.itemIcon);

                if (itemDesc.category == (sbyte)Item_type.IT_HEROCARD)
                {
                    curItem.m_SpriteQuality.spriteName = itemDesc.itemQuality.ToString();
                }
                else
                {
                    ItemCommonFunc.setQuartyByItemDesc(ref curItem.m_SpriteQuality, itemDesc, string.Empty);
                }
                curItem.m_LabelNumber.text = m_MailMsgBuffer.items[i].itemcnt.ToString();
                curItem.m_Id = m_MailMsgBuffer.items[i].itemid;
            }
            m_AttachmentGrid.repositionNow = true;
        }
        else
        {
            MailType = MailType.MT_NORMAL;
            this.m_AttachmentBoard.SetActive(false);
            this.m_ButtonOpt.gameObject.SetActive(true);
            m_LabelOpt.text = "删除邮件";
        }
    }
    void OnGUI()
    {
    }
}
