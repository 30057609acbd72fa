/*
 * Lists the team boss stages from the TeamBossUIPanel table and controls entry to each. Every
 * enable rebuilds the grid, greys out locked entries with a grey atlas that OnDisable frees, and
 * requests the used challenge count, which onGetData shows as remaining over MaxTimes. A click
 * checks level and remaining attempts, passes the record through TeamBossMatching.InterPanelData
 * and opens the panel the record names. The static helpers FormatChallengingTimes and
 * IsChallengingTimesOver are shared with the matching panel.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

public class TeamBossUIPanel : PanelBase
{
    /// <summary>
    /// Attempt limit used by both static helpers; with 1 attempt used, the display reads 1/2.
    /// </summary>
    public const int MaxTimes = 2;

	public UILabel LabelTimes;
	public UIGrid ItemGrid;
	public UILabel LabelMoney;

	private CommonTopBar m_CommonTopBar;
	private UIAtlas m_AtlasGrey;
	private MsgData_sTeamBossData m_Data;

	void Awake ()
	{
		LabelTimes = FindComponentDeepSearch<UILabel>("LabelTimes");
		ItemGrid = FindComponentDeepSearch<UIGrid>("ItemGrid");
		LabelMoney = FindComponentDeepSearch<UILabel>("LabelMoney");
		LabelTimes.text = FormatChallengingTimes(MaxTimes);

	}

	void OnEnable()
	{
		// A grey copy of the item atlas is made on each enable and released in OnDisable.
		m_AtlasGrey = CreateGreyAtlas("UI/Prefabs/KofPanel/TeamBossUIItem");

		Invoke("DelayShowTopBar", 0.1f);

		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_DATA, this.onGetData);
		NetLogicGame.Instance.sendReqTeamBossData();

		CsvTable table = CsvMgr.Instance.loadFile("TeamBossUIPanel");
		// Old items are destroyed first, so re-enabling does not duplicate entries.
		ItemGrid.DestroyAll();
		for (int i = 0; i < table.Count; ++i)
		{
			Configs.TeamBossUIPanel cfg = table.mList[i] as Configs.TeamBossUIPanel;
			GameObject go = NGUITools.AddChild(ItemGrid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/KofPanel/TeamBossUIItem",0,string.Empty,true) as GameObject) as GameObject;
			// The object's name holds the config id, which OnItemClick parses back to look up the
			// record.
			go.name = cfg.id.ToString();
			UIEventListener.Get(go).onClick = this.OnItemClick;

			TeamBossUIItem item = go.GetComponent<TeamBossUIItem>();
			SetLabelText(item.LabelDesc, cfg.desc);
			SetLabelText(item.LabelLevel, cfg.level + "级开启");
			// Only the first open window is shown, zero-padded: start 9:05 and close 21:30 display
			// as 09:05~21:30.
			SetLabelText(item.Label_OpenTime, cfg.startHour[0].ToString("D2") + ":" + cfg.startMin[0].ToString("D2") + "~" 
				+ cfg.closeHour[0].ToString("D2") + ":" + cfg.closeMin[0].ToString("D2")); 

			SetSpriteName(item.SpriteIcon, cfg.icon);
			// Entries above the role's level show their level label and switch to the grey atlas;
			// unlocked entries hide the level label.
			if (cfg.level > MainRole.Instance.level)
			{
				item.LabelLevel.gameObject.SetActive(true);
				item.SpriteIcon.atlas = m_AtlasGrey;
			}
			else
			{
				item.LabelLevel.gameObject.SetActive(false);
			}
		}
		ItemGrid.Reposition();
	}

    void OnDisable()
    {
        DeleteGreyAtlas(m_AtlasGrey);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_DATA, this.onGetData);
    }

    public void OnShopClick()
    {
    }

	private void onGetData(GameEvent ge, EventParameter parameter)
	{
		m_Data = parameter.msgParameter as MsgData_sTeamBossData;
		SetLabelText(LabelTimes, FormatChallengingTimes(m_Data.times));
	}

	/// <summary>
	/// One-shot handler that CallRedHintInfo registers. It reports whether the mode is open (isopen
	/// non-zero) and then unsubscribes itself, so later data events do not reach it.
	/// </summary>
	private void onGetDataForRedHint(GameEvent ge, EventParameter parameter)
	{
        m_Data = parameter.msgParameter as MsgData_sTeamBossData;
        if (ShouldConsumeRedHintInfoData())
        {
            if (m_Data.isopen != 0)
            {
                ComsuneRedHintInfoData(true);
            }
            else
            {
                ComsuneRedHintInfoData(false);
            }
        }

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_DATA, this.onGetDataForRedHint);
	}

	private void OnItemClick(GameObject obj)
	{
		int mapId = int.Parse(obj.name);
        Configs.TeamBossUIPanel record = CsvLoader.GetRecordTeamBossUIPanel(mapId);

		if(MainRole.Instance.level < record.level)
		{
            Tips.SetTipsText("等级不足", "OnItemClick");
			return;
		}

        // Uses the used count from the most recent onGetData.
        if (IsChallengingTimesOver(m_Data.times, true))
		{
			return;
		}

		// The record must be set before ShowPanel, because TeamBossMatching.Show reads it when the
		// panel is shown.
		TeamBossMatching.InterPanelData = record;

		PanelMgr.ShowPanel(record.panelName);
	}

    public static string FormatChallengingTimes(int times)
    {
        // The remaining count is clamped at zero: 0 used gives 2/2, and 3 used gives 0/2.
        int result = MaxTimes - times;
        if (result < 0)
        {
            result = 0;
        }
        return result + "/" + MaxTimes.ToString();
    }

    public static bool IsChallengingTimesOver(int times, bool shouldTakeTips)
    {
        // Attempts are over when fewer than one remains, for example 2 used with MaxTimes 2. Debug
        // mode always returns false, and shouldTakeTips decides whether the tip is shown.
        if (!OnlineGameMgr.isDebug && (MaxTimes - times) < 1)
        {
            if (shouldTakeTips)
            {
                Tips.SetTipsText("今日挑战次数用完", "OnItemClick");
            }
            return true;
        }
        return false;
    }

	public override void CallRedHintInfo(OnGetRedHintInfo OnGetRedHintInfoHandle, string panelName, int index, int id)
	{
        base.CallRedHintInfo(OnGetRedHintInfoHandle, panelName, index, id);
        // Requests fresh data; onGetDataForRedHint answers once and then removes itself.
        NetLogicGame.Instance.sendReqTeamBossData();
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_DATA, this.onGetDataForRedHint);
    }

	public override string getPanelName()
	{
		return "神兽殿";
	}

	void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		// Plays the top bar's leave animation and then returns to the PK panel after
		// PanelMainUI.ANIM_TIME.
		m_CommonTopBar.playLeaveAnimation();
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	void DelayReturn()
	{
        PanelMgr.ShowPanel("PKPanel");
	}
}
