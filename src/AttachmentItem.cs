/*
 * Shows one award item in a mail attachment slot: InitByItemMsg stores the message, looks up the
 * item's config record by item id, and sets the icon, the quality sprite and the count label from
 * that record and the message.
 */
using UnityEngine;
using Configs;

public class AttachmentItem : MonoBehaviour
{
    public MailPanel m_MailPanel;

    public RENNOTIA.MsgData_sAwardItem m_ItemMsg;

    public UISprite m_SpriteIcon;

    public UISprite m_SpriteQuality;

    public UILabel m_LabelNum;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitByItemMsg(RENNOTIA.MsgData_sAwardItem msg)
    {

        this.m_ItemMsg = msg;

        Configs.ItemDesc item = CsvLoader.GetRecordItemDesc(m_ItemMsg.itemid);

		RENNOTIA.ItemCommonFunc.SetIconBySplitName (ref m_SpriteIcon, item.itemIcon);
		m_SpriteQuality.spriteName = item.itemQuality.ToString();
		m_LabelNum.text = msg.itemcnt.ToString();
    }


}
