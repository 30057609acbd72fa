/*
 * Shows the list of opponents that the player can take the item `itemid` from, and lets the player
 * attack one of them. `Show(true)` registers three event handlers and requests the target list,
 * and `Hide(true)` removes the same three. `onDuoBaoTarget` fills each enemy slot. Robot opponents
 * get their hero cards from the robot config. Any other opponent triggers a view-data request,
 * whose reply `onViewActor` uses to place that opponent's cards. `OnQiangDuoBtn` takes 2 huoli and
 * sends the attack, and `onDuoBaoResult` passes the outcome to a win or a fail panel.
 */
using UnityEngine;
using RENNOTIA;
// 夺宝抢夺界面
public class IndianaFight : PanelBase
{
    /// <summary>
    /// Slot `i` lines up with `data.items[i]` in the target list and with `m_HD_ggl_word[i]`.
    /// </summary>
    public IndianaEnemyItem[] m_EnemyItem;

    /// <summary>
    /// `Init` rebuilds this from each slot's "HD_ggl_word" child, so its length always equals
    /// `m_EnemyItem.Length`.
    /// </summary>
    public UISprite[] m_HD_ggl_word;

    /// <summary>
    /// When this is 0, `Show` sends no target request.
    /// </summary>
    public int				itemid;	// 道具的id

    UILabel nailiValue;

	private CommonTopBar m_CommonTopBar;

    /// <summary>
    /// This runs 0.1 s after `Show`. `OnReturnPrePanel` uses the bar stored here, so it relies on
    /// this having run.
    /// </summary>
    void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
		m_CommonTopBar.playLeaveAnimation();

        // Closing waits `ANIM_TIME` so the top bar's leave animation can play before `OnClose`
        // switches panels.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    private void DelayReturn()
    {
        OnClose();
    }
	public override void Init ()
	{
		base.Init ();

		m_HD_ggl_word = new UISprite[m_EnemyItem.Length];
		for(int i = 0; i < m_EnemyItem.Length; i++)
		{
			m_HD_ggl_word[i] = m_EnemyItem[i].transform.FindChild("HD_ggl_word").GetComponent<UISprite>();
		}
	}
    public override void Show(bool enable)
    {
        base.Show(enable);

        if (enable)
        {
            Invoke("DelayShowTopBar", 0.1f);
            // `Hide(true)` removes these same three listeners, so calls to `Show(true)` and
            // `Hide(true)` should stay paired.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_RESULT, onDuoBaoResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_TARGETLIST, onDuoBaoTarget);//橙色抢夺
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, onViewActor);

			if(itemid != 0)
			{
				NetLogicGame.Instance.sendReqDuoBaoTarget(itemid);
			}
        }
    }
    public override void Hide(bool disable)
    {
        base.Hide(disable);

        if (disable)
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_RESULT, onDuoBaoResult);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_DUOBAO_TARGETLIST, onDuoBaoTarget);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, onViewActor);
        }
    }
	void Awake(){

	}
	void Update() {
	}

    /// <summary>
    /// Asks again for the same item. The reply goes through `onDuoBaoTarget` and overwrites the
    /// slots.
    /// </summary>
    public void OnHuanYiPiBtn()
    {
		NetLogicGame.Instance.sendReqDuoBaoTarget(itemid);
    }
    public void goChongzhi()
    {
        TipsBuyMgr.Inistance.preGoChongzhiDialog();
    }
    // 抢夺玩家
    public void OnQiangDuoBtn(GameObject obj)
    {
        // Each attack costs 2 huoli, taken locally before any server reply. The label refreshes
        // only when `nailiValue` is set.
        if (MainRole.Instance.huoli < 2)
        {
            TipsDialog.SetTipsText("活力不足!", goChongzhi, null);
            return;
        }
        MainRole.Instance.huoli -= 2;
        if (nailiValue != null)
        {
            nailiValue.text = MainRole.Instance.huoli.ToString() + "/" + MainRole.Instance.huoli_max.ToString();
        }

        // 抢谁
        for (int i = 0; i < m_EnemyItem.Length; i++)
        {
            if (m_EnemyItem[i].gameObject == obj)
            {
                NetLogicGame.Instance.sendReqDuoBao(itemid, m_EnemyItem[i].actorid);
                break;
            }
        }
    }

    // 收到目标列表
    public void onDuoBaoTarget(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoTarget data = paramter.msgParameter as MsgData_sDuoBaoTarget;

        CsvTable m_table = CsvMgr.Instance.loadFile("robot");
        // For example, 3 slots and 5 entries fill 3 slots. With 2 entries, the third slot keeps
        // its earlier contents.
        int limit = Mathf.Min(m_EnemyItem.Length, data.count);
        for (int i = 0; i < limit; i++)
        {
            UILabel name = m_EnemyItem[i].transform.FindChild("PlayerNameLabel").GetComponent<UILabel>();
            UILabel power = m_EnemyItem[i].transform.FindChild("PowerLabel").GetComponent<UILabel>();
            UISprite _headIcon = m_EnemyItem[i].transform.FindChild("HeadIcon Big").GetComponent<UISprite>();
            UILabel level = _headIcon.transform.FindChild("level").GetComponent<UILabel>();

            m_EnemyItem[i].actorid = data.items[i].actorid;
            name.text = data.items[i].name;
            power.text = data.items[i].power.ToString();
            level.text = data.items[i].level.ToString();

            CsvTable robotTable = CsvMgr.Instance.loadFile("robot");
            // Actor ids from 1 up to the robot table's row count count as robots. With 50 rows,
            // ids 1–50 are robots and id 51 is a real player.
            if (data.items[i].actorid < robotTable.mList.Count + 1)
            {
                m_HD_ggl_word[i].spriteName = "DBQB_dgl";
            }
            else
            {
                m_HD_ggl_word[i].spriteName = "DBQB_ggl";
            }

            // For robots, the sum of the hero powers replaces the server power text further down.
            int cardPower = 0;
            for (int j = 0; j < 3; j++)
            {
                //机器人
                if (data.items[i].actorid < m_table.mList.Count + 1)
                {
                    Configs.robot tableData = Configs.CsvLoader.GetRecordrobot(data.items[i].actorid);
                    PlayerAttr playerAtt = new PlayerAttr(tableData.cardId[j]);
                    // A card id of 0 hides that hero slot and adds nothing to `cardPower`.
                    if (tableData.cardId[j] == 0 || playerAtt == null)
                    {
                        m_EnemyItem[i].m_HeroCard[j].SetActive(false);
                        continue;
                    }
                    cardPower += playerAtt.GetPower();
                    UISprite SheadIcon = m_EnemyItem[i].m_HeroCard[j].transform.FindChild("headIcon").GetComponent<UISprite>();
                    UISprite SheadFrame = m_EnemyItem[i].m_HeroCard[j].transform.FindChild("headFrame").GetComponent<UISprite>();
                    ItemCommonFunc.SetIconBySplitName(ref SheadIcon, playerAtt.CreatureDisplayDesc.headIcon);
                    SheadFrame.spriteName = playerAtt.CardRecord.baseStarLevel.ToString();
                    m_EnemyItem[i].m_HeroCard[j].SetActive(true);
                }
                else
                {
                    // The robot check does not depend on `j`, so this branch runs at `j` = 0. It
                    // hides all three cards, then requests view data, whose reply `onViewActor`
                    // uses to show the cards in use.
                    for (int k = j; k < 3; k++)
                    {
                        m_EnemyItem[i].m_HeroCard[k].SetActive(false);
                    }
                    NetLogicGame.Instance.sendReqActorViewData((uint)data.items[i].actorid, eActorViewActorDataReqType.OnClickLook);
                    break;
                }
            }

            if (data.items[i].actorid < m_table.mList.Count + 1)
            {
                power.text = cardPower.ToString();
            }

        }

        if (nailiValue != null)
        {
            nailiValue.text = MainRole.Instance.huoli.ToString() + "/" + MainRole.Instance.huoli_max.ToString();
        }

    }

    // 收到抢夺结果
    public void onDuoBaoResult(GameEvent ge, EventParameter paramter)
    {
        MsgData_sDuoBaoResult data = paramter.msgParameter as MsgData_sDuoBaoResult;
        if (data == null)
        {
            return;
        }

		// An `iswin` of 1 opens `IndianaResult`, and any other value opens `IndianaResultFail`.
		// Both receive the same event and parameter.
		if(data.iswin == 1) {
			IndianaResult dlg = PanelMgr.GetPanel("IndianaResult") as IndianaResult;
			dlg.onDuoBaoResult(ge, paramter);
		}
		else {
			IndianaResultFail dlg = PanelMgr.GetPanel("IndianaResultFail") as IndianaResultFail;
			dlg.onDuoBaoResult(ge, paramter);
		}
		
    }
    
    // 玩家缩略数据
    public void onViewActor(GameEvent ge, EventParameter paramter)
    {
        MsgData_sActorViewActorData data = paramter.msgParameter as MsgData_sActorViewActorData;

        int pos = 0;
        for (int i = 0; i < m_EnemyItem.Length; i++)
        {
            // Every slot holding this actor id is updated.
            if (m_EnemyItem[i].actorid == data.actorid)
            {
                for (int j = 0; j < data.pets.Count; j++)
                {
                    // `teamPos[0]` is a 1-based team position, and 0 means the pet is not in the
                    // team. For example, a `teamPos[0]` of 2 fills `m_HeroCard[1]`.
                    byte[] teamPos = NetLogicGame.Instance.getTeamPos(data.pets[j].teamlist);
                    if (teamPos[0] != 0)
                    {
                        pos = teamPos[0] - 1;
                        UISprite sp_headIcon = m_EnemyItem[i].m_HeroCard[pos].transform.FindChild("headIcon").GetComponent<UISprite>();
                        UISprite sp_headFrame = m_EnemyItem[i].m_HeroCard[pos].transform.FindChild("headFrame").GetComponent<UISprite>();
                        BaseAttr battr = CardMgr.Instance.getCardByUID(data.pets[j].petid);
                        ItemCommonFunc.SetIconBySplitName(ref sp_headIcon, battr.CreatureDisplayDesc.headIcon);
                        sp_headFrame.spriteName = battr.StarLevelView.ToString();
                        m_EnemyItem[i].m_HeroCard[pos].SetActive(true);
                    }
                }
            }

        }
    }
    /// <summary>
    /// Reached through `DelayReturn` after the return animation.
    /// </summary>
    public void OnClose()
    {
        PanelMgr.ShowPanel("IndianaPanel");
    }

    /// <summary>
    /// 获取界面名称
    /// </summary>
    /// <returns></returns>
    public override string getPanelName()
    {
        return "夺宝抢夺";
    }
}
