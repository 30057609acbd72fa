/*
 * One task row of the assist activity. InitData fills the description, the progress, one reward
 * slot per nonzero reward and the claim button state from a DateTask record and the manager's
 * flags. Slots fill in a fixed order: experience, gold, yuanbao, then the task's own item, using
 * item ids 3, 1 and 2 for the first three; slots left over are hidden. Each filled slot's object
 * is renamed to its item id, so the press handler can parse it for the tooltip. The claim button
 * passes the task id to the callback given to InitData.
 */
using UnityEngine;
using System;

public class DominateAssistItem : MonoBehaviour
{
    public UILabel m_DescLabel;
    public UILabel m_ProgressLabel;

    public UISprite[] m_ItemFrame;
    public UISprite[] m_ItemIcon;
    public UILabel[] m_ItemNum;

    public UISprite m_GetBtn;
    public UILabel m_GetBtnLabel;

    public Transform m_ChargeTransform;

    public Configs.DateTask m_Task;
    /// <summary>
    /// Set by InitData; when it is null, the claim button does nothing.
    /// </summary>
    private Action<int> m_GetCallback;

    public void InitData(Configs.DateTask task, Action<int> getCallback = null)
    {
        m_GetCallback = getCallback;
        m_DescLabel.text = task.desc;
        uint finishCnt = OperationalActivityMgr.Instance.GetDAFinishCnt(task.ntype);
        // Shows the finish count over the task's param, so 2 of 5 reads "2/5".
        m_ProgressLabel.text = string.Format("{0}/{1}", finishCnt, task.param);
        // itemCnt is the next free slot and moves on only when a reward is filled, so rewards pack
        // from slot 0.
        int itemCnt = 0;

        if (task.exp != 0)
        {
            m_ItemNum[itemCnt].text = task.exp.ToString();
            Configs.ItemDesc desc = Configs.CsvLoader.GetRecordItemDesc(3);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_ItemIcon[itemCnt], desc.itemIcon);
            m_ItemFrame[itemCnt].spriteName = desc.itemQuality.ToString();
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            // The slot's name holds the item id that OnItemPress parses.
            m_ItemFrame[itemCnt].gameObject.name = "3";
            UIEventListener.Get(m_ItemFrame[itemCnt].gameObject).onPress = OnItemPress;
            itemCnt++;
        }
        if (task.gold != 0)
        {
            m_ItemNum[itemCnt].text = task.gold.ToString();
            Configs.ItemDesc desc = Configs.CsvLoader.GetRecordItemDesc(1);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_ItemIcon[itemCnt], desc.itemIcon);
            m_ItemFrame[itemCnt].spriteName = desc.itemQuality.ToString();
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            m_ItemFrame[itemCnt].gameObject.name = "1";
            UIEventListener.Get(m_ItemFrame[itemCnt].gameObject).onPress = OnItemPress;
            itemCnt++;
        }
        if (task.yuanbao != 0)
        {
            m_ItemNum[itemCnt].text = task.yuanbao.ToString();
            Configs.ItemDesc desc = Configs.CsvLoader.GetRecordItemDesc(2);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_ItemIcon[itemCnt], desc.itemIcon);
            m_ItemFrame[itemCnt].spriteName = desc.itemQuality.ToString();
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            m_ItemFrame[itemCnt].gameObject.name = "2";
            UIEventListener.Get(m_ItemFrame[itemCnt].gameObject).onPress = OnItemPress;
            itemCnt++;
        }
        if (task.itemid != 0)
        {
            m_ItemNum[itemCnt].text = task.itemcnt.ToString();
            Configs.ItemDesc desc = Configs.CsvLoader.GetRecordItemDesc(task.itemid);
            RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_ItemIcon[itemCnt], desc.itemIcon);
            m_ItemFrame[itemCnt].spriteName = desc.itemQuality.ToString();
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, true);
            m_ItemFrame[itemCnt].gameObject.name = desc.itemID.ToString();
            UIEventListener.Get(m_ItemFrame[itemCnt].gameObject).onPress = OnItemPress;
            itemCnt++;
        }
        // Hides the remaining slots, so a reused row shows no earlier rewards.
        for (; itemCnt < m_ItemFrame.Length; itemCnt++)
        {
            CommonTools.SetRenderActive(m_ItemFrame[itemCnt].transform, false);
        }

        bool bFlagRet = OperationalActivityMgr.Instance.DAFlag(task.id);
        bool bAwardRet = OperationalActivityMgr.Instance.DAAward(task.id);
        // A reached, unclaimed task gets a white, clickable "领取" button; a reached, claimed task
        // gets a gray, disabled one. An unreached task leaves the button unchanged, since it is
        // hidden below.
        if (bFlagRet && !bAwardRet)
        {
            m_GetBtnLabel.text = "领取";
            m_GetBtn.color = Color.white;
            m_GetBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else if (bFlagRet)
        {
            if (bAwardRet)
            {
                m_GetBtnLabel.text = "已领取";
                m_GetBtn.color = Color.gray;
                m_GetBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // Until the flag is set, the charge area and progress show instead of the button; once
        // set, only the button shows.
        if (!bFlagRet)
        {
            CommonTools.SetRenderActive(m_ChargeTransform, true);
            CommonTools.SetRenderActive(m_GetBtn.transform, false);
            CommonTools.SetRenderActive(m_ProgressLabel.transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_ChargeTransform, false);
            CommonTools.SetRenderActive(m_GetBtn.transform, true);
            CommonTools.SetRenderActive(m_ProgressLabel.transform, false);
        }
        // Stored last; OnClickGetBtn and OnClickGotoBtn read it.
        m_Task = task;
    }

    private void OnItemPress(GameObject obj, bool state)
    {
        // Pressing shows the tooltip at the slot's world position, and releasing hides it.
        if (state)
        {
            ItemTips panel = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            // int.Parse reads the item id that InitData wrote into the slot's name.
            panel.SetDetail(new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z), int.Parse(obj.name));
        }
        else
            MainPanelMgr.Instance.HideDialog("ItemTips");
    }

    public void OnClickGetBtn()
    {
        if (m_GetCallback != null)
        {
            m_GetCallback(m_Task.id);
        }
    }

    public void OnClickGotoBtn()
    {
        // An empty goto page leaves the click with no effect.
        if (!string.IsNullOrEmpty(m_Task.gotopage))
        {
            MainPanelMgr.Instance.ShowPanel(m_Task.gotopage);
        }
    }
}
