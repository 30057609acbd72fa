/*
 * Shows the league prize pool. Fixed rewards from LeagueAward record 1 are filled when the panel
 * opens. The champion gold and the terminator share are filled once the server answers the
 * champion-pool request. Show registers the GE_MSG_LEAGUE_CHAMPION listener, fills the fixed
 * entries, plays the open tween, opens a wait dialog with a 10-second timeout and sends the
 * request; the handler closes the wait. Each reward slot shows an item icon and a count, hides the
 * icon when the item id has no ItemDesc, and names the icon's GameObject with the item id, the
 * convention ItemPress parses.
 */
using Configs;
using RENNOTIA;
using UnityEngine;
using Extension;

public class LeaguePoolPanel : PanelBase
{ 
    public GameObject m_BG;
    public UISprite m_ChpIcon;
    public UILabel m_ChpLabel;
    public Transform m_ChpGoldTran;
    public UILabel m_ChpGoldLabel;
    public UILabel m_CHpContinueLabel;
    public UISprite m_ScdIcon;
    public UILabel m_ScdLabel;
    public UILabel OthersGoldLabel;
    public UILabel TerGoldLabel;
    public UISprite m_16Icon;
    public UILabel m_16Label;
    public UISprite[] m_16WinIcon;
    public UILabel[] m_16WinLabel;
    public UISprite m_HaiIcon;
    public UILabel m_HaiLabel;
    public UISprite m_HaiEachIcon;
    public UILabel m_HaiEachLabel;
    public UISprite m_GuessChpIcon;
    public UILabel m_GuessChpLabel;
    public UISprite[] m_GuessIcon;
    public UILabel[] m_GuessLabel;

    /// <summary>
    /// Returns without touching any widget when record 1 is missing, so all slots keep their scene
    /// values.
    /// </summary>
    private void ShowInfo() 
    {
        LeagueAward record = CsvLoader.GetRecordLeagueAward(1);
        if (record == null) return;
        m_CHpContinueLabel.text = record.WonAddBonus.ToString();
        ItemDesc item = CsvLoader.GetRecordItemDesc(record.TopTwoReward);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_ScdIcon, item.itemIcon);
            m_ScdIcon.gameObject.name = item.itemID.ToString();
            m_ScdLabel.text = record.TTcount.ToString();
            CommonTools.SetRenderActive(m_ScdIcon.transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_ScdIcon.transform, false);
        }
        // TopOneBonus is the champion's percent of TopOneBonusBase; the remainder is split over
        // seven with truncation. Base 14000 at 50 gives 14000 minus 7000, so 7000, then 1000 each.
        float other = record.TopOneBonus * 0.01f;
        int goldOther = (int)(record.TopOneBonusBase - record.TopOneBonusBase * other);
        goldOther /= 7;
        OthersGoldLabel.text = goldOther.ToString();
        item = CsvLoader.GetRecordItemDesc(record.ShootOutReward);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_16Icon, item.itemIcon);
            m_16Icon.gameObject.name = item.itemID.ToString();
            m_16Label.text = record.SOcount.ToString();
            CommonTools.SetRenderActive(m_16Icon.transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_16Icon.transform, false);
        }
        // Exactly two entries are read, so Win16item, Win16count, m_16WinIcon and m_16WinLabel
        // each need at least two.
        for (int i = 0; i < 2; ++i)
        {
            item = CsvLoader.GetRecordItemDesc(record.Win16item[i]);
            if (item != null)
            {
                ItemCommonFunc.SetIconBySplitName(ref m_16WinIcon[i], item.itemIcon);
                m_16WinIcon[i].gameObject.name = item.itemID.ToString();
                m_16WinLabel[i].text = record.Win16count[i].ToString();
                CommonTools.SetRenderActive(m_16WinIcon[i].transform, true);
            }
            else
            {
                CommonTools.SetRenderActive(m_16WinIcon[i].transform, false);
            }
        }
        item = CsvLoader.GetRecordItemDesc(record.AuditionReward);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_HaiIcon, item.itemIcon);
            m_HaiIcon.gameObject.name = item.itemID.ToString();
            m_HaiLabel.text = record.ARcount.ToString();
            CommonTools.SetRenderActive(m_HaiIcon.transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_HaiIcon.transform, false);
        }
        item = CsvLoader.GetRecordItemDesc(record.AuditionWinReward);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_HaiEachIcon, item.itemIcon);
            m_HaiEachIcon.gameObject.name = item.itemID.ToString();
            m_HaiEachLabel.text = record.Awcont.ToString();
            CommonTools.SetRenderActive(m_HaiEachIcon.transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_HaiEachIcon.transform, false);
        }
        item = CsvLoader.GetRecordItemDesc(record.BetTopOne);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_GuessChpIcon, item.itemIcon);
            m_GuessChpIcon.gameObject.name = item.itemID.ToString();
            m_GuessChpLabel.text = record.BTcount.ToString();
            CommonTools.SetRenderActive(m_GuessChpIcon.transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_GuessChpIcon.transform, false);
        }
        // The two bet rewards use fixed indexes 0 and 1 of Bet, Bcount, m_GuessIcon and
        // m_GuessLabel.
        item = CsvLoader.GetRecordItemDesc(record.Bet[0]);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_GuessIcon[0], item.itemIcon);
            m_GuessIcon[0].gameObject.name = item.itemID.ToString();
            m_GuessLabel[0].text = record.Bcount[0].ToString();
            CommonTools.SetRenderActive(m_GuessIcon[0].transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_GuessIcon[0].transform, false);
        }
        item = CsvLoader.GetRecordItemDesc(record.Bet[1]);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_GuessIcon[1], item.itemIcon);
            m_GuessIcon[1].gameObject.name = item.itemID.ToString();
            m_GuessLabel[1].text = record.Bcount[1].ToString();
            CommonTools.SetRenderActive(m_GuessIcon[1].transform, true);
        }
        else
        {
            CommonTools.SetRenderActive(m_GuessIcon[1].transform, false);
        }
    }

    public override void Show(bool active)
    {
        base.Show(active);
        CommonTools.SetRenderActive(transform, true);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_CHAMPION, GE_MSG_LEAGUE_CHAMPION);
        ShowInfo();
        TweenShowDialogAnim(m_BG, null);
        ConnectStart();
        // The request goes out after the listener is registered, so the reply cannot be missed.
        NetLogicGame.Instance.sendReqLeagueChampionPoolInfo();
    }

    public override void Hide(bool disable)
    {
        base.Hide(false);
        CommonTools.SetRenderActive(transform, false);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_CHAMPION, GE_MSG_LEAGUE_CHAMPION);
    }

    private void GE_MSG_LEAGUE_CHAMPION(GameEvent ge, EventParameter parameter)
    {
        MsgData_sLiansaiWinActor data = parameter.msgParameter as MsgData_sLiansaiWinActor;
        ConnectSuccess();
        LeagueAward record = CsvLoader.GetRecordLeagueAward(1);
        if (record == null) return;

        float other = record.TopOneBonus * 0.01f;
        // Champion gold is the base times the percent plus WonAddBonus per win, truncated. Base
        // 14000, 50 percent, WonAddBonus 100 and 3 wins give 7000 + 300 = 7300.
        int chpBase = (int)(record.TopOneBonusBase * other + record.WonAddBonus * data.wincount);
        ItemDesc item = CsvLoader.GetRecordItemDesc(record.TopOneReward);
        if (item != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_ChpIcon, item.itemIcon);
            m_ChpIcon.gameObject.name = item.itemID.ToString();
            m_ChpLabel.text = record.TOcount.ToString();
            CommonTools.SetRenderActive(m_ChpIcon.transform, true);
            // The gold block sits at x 450 beside a shown item icon and moves to x 223 when the
            // icon is hidden.
            m_ChpGoldTran.transform.localPosition = new Vector3(450, 0, 0);
            m_ChpGoldLabel.text = chpBase.ToString();
        }
        else
        {
            CommonTools.SetRenderActive(m_ChpIcon.transform, false);
            m_ChpGoldTran.transform.localPosition = new Vector3(223, 0, 0);
            m_ChpGoldLabel.text = chpBase.ToString();
        }
        other = record.TerminatorRatio * 0.01f;
        // The terminator amount is the champion gold times TerminatorRatio percent, truncated;
        // 7300 at 10 gives 730, shown as the amount plus the ratio of the champion's share.
        int terBase = (int)(chpBase * other);
        TerGoldLabel.text = string.Format("{0}(冠军的{1}%)", terBase, record.TerminatorRatio);
    }

    public void ConnectStart()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
        this.Invoke("ConnectTimeOut", 10.0f);
    }

    public void ConnectSuccess()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        this.CancelInvoke("ConnectTimeOut");
    }

    /// <summary>
    /// Called by name through Invoke after 10 seconds unless ConnectSuccess cancels it first.
    /// </summary>
    public void ConnectTimeOut()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        Tips.SetTipsText("获取冠军数据失败", "ConnectTimeOut");
    }

    public void OnClickClose()
    {
        MainPanelMgr.Instance.HideDialog("LeaguePoolPanel", true);
    }
}
