/*
 * Shows one daily task with its rewards and a single button that either jumps to where the task is
 * done or claims its reward. InitData stores the task id and fills the labels and reward grid;
 * OnOptClick reads that id again, so InitData has to run first, and it picks its action by
 * comparing the button text with "前往".
 */
using RENNOTIA;
using UnityEngine;

public class GirlTaskUI : PanelBase
{
    public UIButton m_ButtonReturn;
    public UIButton m_ButtonOpt;
    public UIGrid m_Grid;
    public UILabel m_LabelButton;
    public UILabel m_LabelName;
    public UILabel m_LabelDesc;

    int m_TaskId;



    void Start()
    {
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonOpt.gameObject).onClick = OnOptClick;
    }

    public void InitData(int id)
    {
        m_TaskId = id;

        Configs.DailyTask desc = Configs.CsvLoader.GetRecordDailyTask(id);
        m_LabelDesc.text = desc.taskDesc;

        // Not done: plain name and the "前往" button. Done but not yet claimed: name marked "(已完成)"
        // and the claim button. When both flags are set neither branch runs and the labels keep
        // their previous text.
        if (!DailyTaskMgr.Instance.GetFlag((byte)desc.id))
        {
            m_LabelName.text = desc.name;
            m_LabelButton.text = "前往";
        }
        if (DailyTaskMgr.Instance.GetFlag((byte)desc.id)
            && !DailyTaskMgr.Instance.GetAward((byte)desc.id))
        {
            m_LabelName.text = desc.name + "(已完成)";
            m_LabelButton.text = "领取奖励";
        }

        m_Grid.DestroyAll();
        // One reward item is added per non-zero amount, so the grid holds zero to four items.
        if (desc.exp > 0)
        {
            GameObject goItem = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", 0, string.Empty, true) as GameObject);
            SimpleItem item = goItem.GetComponent<SimpleItem>();
            item.Init(3, desc.exp);
        }
        if (desc.gold > 0)
        {
            GameObject goItem = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", 0, string.Empty, true) as GameObject);
            SimpleItem item = goItem.GetComponent<SimpleItem>();
            item.Init(1, desc.gold);
        }
        if (desc.yuanbao > 0)
        {
            GameObject goItem = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", 0, string.Empty, true) as GameObject);
            SimpleItem item = goItem.GetComponent<SimpleItem>();
            item.Init(2, desc.yuanbao);
        }
        if (desc.itemid > 0)
        {
            GameObject goItem = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", 0, string.Empty, true) as GameObject);
            SimpleItem item = goItem.GetComponent<SimpleItem>();
            item.Init(desc.itemid, desc.itemcnt);
        }

        m_Grid.Reposition();
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlTaskUI", true);
    }

    void OnOptClick(GameObject obj)
    {
        Configs.DailyTask desc = Configs.CsvLoader.GetRecordDailyTask(m_TaskId);

        if (m_LabelButton.text.Equals("前往"))
        {
            AchieveMgr.Instance.OnGoToActiveTarget(desc.gotopage);
        }
        else
        {
            // The id is cast to byte, so ids above 255 wrap, e.g. 300 becomes 44.
            NetLogicGame.Instance.sendDailyTaskGetAward((byte)m_TaskId);
        }

        MainPanelMgr.Instance.HideDialog("GirlTaskUI", true);
    }
}
