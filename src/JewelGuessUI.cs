/*
 * Runs a guessing game against four opponents, taken from FingerGuessing records 1 to 4. Awake
 * finds the child widgets, builds the opponent list and wires up the clicks. OnEnable subscribes
 * to the NPC and result events and redraws the panel through ShowInfo. A manual guess checks cost,
 * balance and jewel bag room, then sends sendReqStoneGuess. The result event then either opens
 * JewelGuessProcessUI with this panel, which exposes stoneGuessResult, or in auto mode shows a
 * toast. Auto mode is a coroutine that sends one request every half second until its flag clears
 * or a check fails.
 */
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

public class JewelGuessUI : PanelBase
{
	public UILabel m_LabelMoney;
	public UILabel m_Labelyuanbao;
	public UILabel m_LabelPanelName;
    public GameObject	m_ReturnBtn;
    public UILabel m_labelName;
    public UISprite m_SpritePlayerIcon;

    public UILabel m_labelJoinerName;
    public UISprite m_SpriteJoinerIcon;
    public UISprite m_SpriteQuaityJoinerIcon;

    public GameObject m_dialogjoinerspeech;
    public UILabel m_speechLabel;


    public UIGrid m_JoinGrid;
    public JeweljoinerItem[] m_joinitems;
    
    public GameObject m_guessCenterContainer;
    public GameObject m_guessGift;

    public JewelguessStartItem[] m_GuessStartitems;

    public GameObject m_autoGuessBtn;
    public UILabel m_LabelGuess;


    public GameObject m_guessMoneyContainer;

    public UILabel m_LabelFreeguess;
    public UILabel m_LabelGuessMoney;

    public UILabel m_LabelGuessyuanbao;



    /// <summary>
    /// Last result received by onStoneGuessResult; stoneGuessResult reads it later, so a result
    /// must have arrived before that call.
    /// </summary>
    public MsgData_sStoneGuessResult m_guessResult;
 

    /// <summary>
    /// Type of the last start item clicked, 0 to 3; type 3 is paid from yuanbao and sent as request
    /// byte 1.
    /// </summary>
    public int m_guesstype;

    /// <summary>
    /// Set to the current NPC id on each start item click.
    /// </summary>
    public int m_Jeweljoiner;

    /// <summary>
    /// Values are positions in a FingerGuessing record's dialogue array, so changing a number
    /// changes which line is shown.
    /// </summary>
    public enum DialogType
    {
        EnterGame = 0,
        StartGuess = 1,
        Guess_vectory = 2,
        Guess_fail = 3,
        Guess_draw = 4,
    }

    void Awake()
    {
        // Every widget reference is looked up by hierarchy path here and replaces any inspector
        // value, so the prefab layout must keep these paths.
        m_labelName = transform.FindChild("PlayerIconContainer/nameLabel").GetComponent<UILabel>();
        m_SpritePlayerIcon = transform.FindChild("PlayerIconContainer/iconSprite").GetComponent<UISprite>();

        m_SpriteJoinerIcon = transform.FindChild("joinerSelectContainer/iconSprite").GetComponent<UISprite>();
        m_SpriteQuaityJoinerIcon = transform.FindChild("joinerSelectContainer/BgSprite").GetComponent<UISprite>();

        m_labelJoinerName = transform.FindChild("joinerSelectContainer/nameLabel").GetComponent<UILabel>();
        m_dialogjoinerspeech = transform.FindChild("joinerSelectContainer/dialogjoinerspeech").gameObject;
        m_speechLabel = m_dialogjoinerspeech.transform.FindChild("speechLabel").GetComponent<UILabel>();
        
        m_JoinGrid = transform.FindChild("joinerlistContainer/Grid").GetComponent<UIGrid>();
        
        m_guessCenterContainer = transform.FindChild("guessCenterContainer").gameObject;
        m_guessGift = m_guessCenterContainer.transform.FindChild("guessGift").gameObject;
        
        m_autoGuessBtn = m_guessCenterContainer.transform.FindChild("guessStart/autoguessBtn").gameObject;
        m_LabelGuess = m_autoGuessBtn.transform.FindChild("Label").GetComponent<UILabel>();
        m_LabelGuessMoney = m_guessCenterContainer.transform.FindChild("guessStart/moneyBg1/Label1").GetComponent<UILabel>();
        m_LabelGuessyuanbao = m_guessCenterContainer.transform.FindChild("guessStart/yuanbaoBg1/Label1").GetComponent<UILabel>();
        m_guessMoneyContainer = m_guessCenterContainer.transform.FindChild("guessStart/moneyBg1").gameObject;
        m_LabelFreeguess = m_guessCenterContainer.transform.FindChild("guessStart/freeguess").GetComponent<UILabel>();

        // The start items must be named guessStartItem0 to guessStartItem3; m_type takes the loop
        // index, so item 3 becomes the yuanbao guess.
        m_GuessStartitems = new JewelguessStartItem[4];

        for (int i = 0; i < 4; i++)
        {
            m_GuessStartitems[i] = m_guessCenterContainer.transform.FindChild("guessStart/guessStartItem" + i).GetComponent<JewelguessStartItem>();
            m_GuessStartitems[i].m_type = i;
        }


        UIEventListener.Get(m_guessGift).onClick = OnGuessGift;
 

        for (int i = 0; i < 4; i++)
        {
            UIEventListener.Get(m_GuessStartitems[i].gameObject).onClick = OnGuessStartItemClick;
        }

        UIEventListener.Get(m_autoGuessBtn).onClick = OnAutoGuessBtn;

        m_joinitems = new JeweljoinerItem[4];

		// Record id i fills slot i-1, so slots 0 to 3 hold records 1 to 4; if the record or the
		// prefab load is missing, the slot stays null.
		for(int i = 1; i <= 4; i++)
		{
            Configs.FingerGuessing cfg = Configs.CsvLoader.GetRecordFingerGuessing(i);
            GameObject Iteminfo = NGUITools.AddChild(m_JoinGrid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/Jewel/JeweljoinerItem"));

			if(Iteminfo != null && cfg != null)
			{
				JeweljoinerItem script = Iteminfo.GetComponent<JeweljoinerItem>();
				script.GetControl();
				// The quality colour is i+1, so record 1 shows quality 2 and record 4 shows
				// quality 5; ShowInfo uses the same offset for the selected opponent.
				script.m_typeLabel.text = ItemCommonFunc.GetItemColorString(1,i+1) + cfg.npcname;
				m_joinitems[i-1] = script;
				
				ItemCommonFunc.SetIconBySplitName(ref script.m_IconSprite, cfg.npcicon);

				ItemCommonFunc.SetIconBySplitName(ref script.m_QualitySprite, "UI/Atlas/common/common|" + (i + 1).ToString());

                script.m_SelectSprite.gameObject.SetActive(false);
                script.m_vectorSprite.SetActive(false);
                // The last opponent has nothing after it, so its arrow is hidden.
                if (i == 4)
                {
                    script.m_arrowsprite.gameObject.SetActive(false);
                }
			}
		}
        // Asks the grid to lay out the newly added children on its next update.
        m_JoinGrid.repositionNow = true;

        for (int i = 0; i < 4; i++)
        {
            m_GuessStartitems[i].m_SelectSprite.SetActive(false);
        }
	}


    /// <summary>
    /// Listeners are added here and removed in OnDisable, so a hidden panel ignores guess events;
    /// both flags start false on every enable.
    /// </summary>
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_STONE_GUESS_NPC, onStoneNPC);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_BAG_STONE_GUESS_RESULT, onStoneGuessResult);

        // The top bar opens a tenth of a second later through DelayShowTopBar, which also notifies
        // the guide manager.
        Invoke("DelayShowTopBar", 0.1f);

        ShowInfo();
        ShowJoinerSpeech();
        m_bAutoGuess = false;
        m_bGuessItemClick = false;
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_STONE_GUESS_NPC, onStoneNPC);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_BAG_STONE_GUESS_RESULT, onStoneGuessResult);

        m_bAutoGuess = false;
        m_bGuessItemClick = false;
    }

    /// <summary>
    /// Redraws only in auto mode; after a manual guess the redraw happens in stoneGuessResult.
    /// </summary>
    public void onStoneNPC(GameEvent ge, EventParameter param)
    {
        if (m_bAutoGuess)
        {
            ShowInfo();
        }
    }

	// 猜宝
    void onStoneGuessResult(GameEvent ge,EventParameter param)
    {
        // The cast gives null for any other message type; the result is kept for stoneGuessResult.
        MsgData_sStoneGuessResult resultAttrs = param.msgParameter as MsgData_sStoneGuessResult;
        m_guessResult = resultAttrs;
        
        // A manual guess opens the process dialog and passes this panel to it; an auto guess skips
        // the dialog and only toasts the reward.
        if (!m_bAutoGuess)
        {
            JewelGuessProcessUI gui = MainPanelMgr.Instance.ShowDialog("JewelGuessProcessUI") as JewelGuessProcessUI;
            gui.Initdata(this);
        }
        else
        {
            FingerGuessing JewelGuesscfg = CsvLoader.GetRecordFingerGuessing(JewelGuessMgr.Instance.GetThreadNpc());

            // Result 0 toasts the item id sent with the result and result 1 the record's tieward
            // item; any other result keeps id 0.
            int itemIndex = 0;
            if (resultAttrs.result == 0)
                itemIndex = resultAttrs.itemid;
            else if (resultAttrs.result == 1)
                itemIndex = JewelGuesscfg.tieward;

            ItemDataInfo itemdata = BagMgr.GetItemFromItemDescConfig(itemIndex);
            if (itemdata != null)
            {
                CoreEntry.gAudioMgr.PlayUISound(100045);

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("获得:{0}{1}", ItemCommonFunc.GetItemColorString(itemdata.Category, itemdata.ItemQuality), itemdata.ItemName);
                TextToast.SetText(sb.ToString());
            }
        }
    }

    /// <summary>
    /// Turns the stored m_guessResult into a one-entry award list for GetItemTips, sets the
    /// opponent's reaction line, then redraws. On a draw, the message's itemid is used as the
    /// count: with itemid 3 and tieward 500, the tip shows item 500 times 3.
    /// </summary>
    public void stoneGuessResult()
    {
        MsgData_sStoneGuessResult resultAttrs = m_guessResult;
        MsgData_sUseItemResult useItemResult = new MsgData_sUseItemResult();
        useItemResult.items = new List<MsgData_sAwardItem>();
 
        FingerGuessing JewelGuesscfg = CsvLoader.GetRecordFingerGuessing(JewelGuessMgr.Instance.GetThreadNpc());
        if (resultAttrs.result == 0)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = resultAttrs.itemid;
            item.itemcnt = 1;
            useItemResult.items.Add(item);
            GetItemTips.SetTipsItem(useItemResult.items, "", null);
        }
        else if (resultAttrs.result == 1)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            if (JewelGuesscfg != null)
                item.itemid = JewelGuesscfg.tieward;
            item.itemcnt = resultAttrs.itemid;
            useItemResult.items.Add(item);
            GetItemTips.SetTipsItem(useItemResult.items, "", null);
        }

        if (JewelGuesscfg != null)
        {
            // The cases map result 0, 1 and 2 to the Guess_vectory, Guess_draw and Guess_fail
            // dialogue slots; any other result leaves the text unchanged.
            switch (resultAttrs.result)
            {
                case 0:
                    m_speechLabel.text = JewelGuesscfg.dialogue[(int)DialogType.Guess_vectory];
                    break;
                case 1:
                    m_speechLabel.text = JewelGuesscfg.dialogue[(int)DialogType.Guess_draw];
                    break;
                case 2:
                    m_speechLabel.text = JewelGuesscfg.dialogue[(int)DialogType.Guess_fail];
                    break;
            }
        }
        ShowJoinerSpeech();
        ShowInfo();
    }


    /// <summary>
    /// Each call schedules another hide two seconds later and leaves earlier pending hides in
    /// place, so quick repeated calls can hide the bubble sooner than two seconds after the latest
    /// one.
    /// </summary>
    void ShowJoinerSpeech()
    {
        m_dialogjoinerspeech.SetActive(true);
        Invoke("HideJoinerSpeech", 2f);
    }

    void HideJoinerSpeech()
    {
        m_dialogjoinerspeech.SetActive(false);
    }



    /// <summary>
    /// Redraws from current state: player portrait, auto button, opponent list and cost area. The
    /// NPC id from GetThreadNpc drives the indexing and is expected to be 1 to 4. With id 3, slots
    /// 0 and 1 show the victory mark, slots 2 and 3 clear it, and slot 2 is selected.
    /// </summary>
    public void ShowInfo()
    {
		// Sex 1 picks ZY_tx1; any other value picks ZY_tx2.
		if(CardMgr.Instance.GetSex() == 1)
		{
            m_SpritePlayerIcon.spriteName = "ZY_tx1";
		}
		else
		{
            m_SpritePlayerIcon.spriteName = "ZY_tx2";
		}

        if (!m_bAutoGuess)
        {
            m_autoGuessBtn.GetComponent<UISprite>().spriteName = "BS_CB_Icon_05";
            m_LabelGuess.text = "一键猜宝";
            m_LabelGuess.gameObject.SetActive(false);

            // Below the configured VIP level the label turns visible and names the level needed;
            // at or above it, the label stays hidden.
            if (MainRole.Instance.viplevel < CsvMgr.GetGlobalConfig().FingerGuessingvip)
            {
                m_LabelGuess.gameObject.SetActive(true);
                m_LabelGuess.text = string.Format("(VIP{0})开启一键猜宝", CsvMgr.GetGlobalConfig().FingerGuessingvip);
            }
        }
        else
        {
            m_autoGuessBtn.GetComponent<UISprite>().spriteName = "BS_CB_Icon_06";
        }

        m_labelName.text = MainRole.Instance.name;
        int jeweljoiner = JewelGuessMgr.Instance.GetThreadNpc();
        for (int i = 1; i < jeweljoiner; i++)
        {
            JeweljoinerItem script = m_joinitems[i - 1];
            script.m_SelectSprite.SetActive(false);
            script.m_vectorSprite.gameObject.SetActive(true);
        }

        for (int i = jeweljoiner; i <= 4; i++)
        {
            JeweljoinerItem script = m_joinitems[i - 1];
            script.m_SelectSprite.SetActive(false);
            script.m_vectorSprite.gameObject.SetActive(false);
        }

        m_joinitems[jeweljoiner - 1].m_SelectSprite.SetActive(true);
        FingerGuessing JewelGuesscfg = CsvLoader.GetRecordFingerGuessing(jeweljoiner);
        if (JewelGuesscfg != null)
        {
            ItemCommonFunc.SetIconBySplitName(ref m_SpriteJoinerIcon, JewelGuesscfg.npcicon);
            // The yuanbao price shown is the record's always_wins, the same value checked against
            // the balance when item 3 is clicked.
            m_LabelGuessyuanbao.text = JewelGuesscfg.always_wins.ToString();
            m_labelJoinerName.text = ItemCommonFunc.GetItemColorString(1, jeweljoiner + 1) + JewelGuesscfg.npcname;

            ItemCommonFunc.SetIconBySplitName(ref m_SpriteQuaityJoinerIcon, "UI/Atlas/common/common|" + (jeweljoiner + 1).ToString());
            m_speechLabel.text = JewelGuesscfg.dialogue[(int)DialogType.EnterGame];
        }

        // IsHintMainUI switches between the two cost displays: when true the free count shows and
        // the gold cost hides, otherwise the reverse.
        m_guessMoneyContainer.SetActive(!JewelGuessMgr.Instance.IsHintMainUI());
        m_LabelFreeguess.text = string.Format("免费{0}次", JewelGuessMgr.Instance.GuessCount);
        m_LabelFreeguess.gameObject.SetActive(JewelGuessMgr.Instance.IsHintMainUI());
        m_LabelGuessMoney.text = CsvMgr.GetGlobalConfig().FingerGuessingCost.ToString();
    }

    void OnReturnBtn(GameObject obj)
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("JewelUI");
        }
    }

    /// <summary>
    /// The awards dialog receives the current NPC id plus one.
    /// </summary>
    void OnGuessGift(GameObject obj)
    {
		LogMgr.UnityLog("GuessGift");
        JewelGuessAwardsUI gui = MainPanelMgr.Instance.ShowDialog("JewelGuessAwardsUI") as JewelGuessAwardsUI;
        gui.InitData(JewelGuessMgr.Instance.GetThreadNpc() + 1);
    }

    /// <summary>
    /// Debounce flag: set after each manual request and cleared by resetGuessItemClick 1.5 s later,
    /// so clicks in that window are ignored.
    /// </summary>
    bool m_bGuessItemClick;

    void resetGuessItemClick()
    {
        m_bGuessItemClick = false;
    }

	/// <summary>
	/// Validates and sends one manual guess. It returns silently while auto mode or the debounce is
	/// active, then runs the balance checks and the bag check in turn. Each failing check stops
	/// with its own message.
	/// </summary>
	void OnGuessStartItemClick(GameObject obj)
	{
        if (m_bAutoGuess)
        {
            return;
        }
		if(m_bGuessItemClick)
		{
            return;
		}

		m_Jeweljoiner = JewelGuessMgr.Instance.GetThreadNpc();
		LogMgr.UnityLog("GuessStartitemClick");

		for(int i = 0; i < 4; i++)
		{
            m_GuessStartitems[i].m_SelectSprite.SetActive(false);
		}

		// The highlight moves to the clicked item before the checks, so it stays on even when a
		// check returns early.
		JewelguessStartItem script = obj.GetComponent<JewelguessStartItem>();
		script.m_SelectSprite.SetActive(true);
		
		FingerGuessing JewelGuesscfg = CsvLoader.GetRecordFingerGuessing(JewelGuessMgr.Instance.GetThreadNpc());

        // 元宝
        if (script.m_type == 3 && JewelGuesscfg != null && JewelGuesscfg.always_wins > MainRole.Instance.yuanbao)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }

        // Only paid gold guesses are checked: free guesses and type 3 skip this. Example:
        // GuessCount 0, cost 1000, money 800 shows the tip and returns.
        if (JewelGuessMgr.Instance.GuessCount <= 0 && (script.m_type != 3) && CsvMgr.GetGlobalConfig().FingerGuessingCost > MainRole.Instance.money)
        {
            Tips.SetTipsText("金币不足!", "OnGuessStartItemClick");
            return;
        }

		Dictionary<BAG_TYPE, int> baginfos = BagMgr.Instance.GetBagItemsCount();
        
		// Keeps five slots spare: with a limit of 200, up to 195 jewels are allowed and 196 is
		// refused.
		if (baginfos[BAG_TYPE.JEWEL] > CsvMgr.GetGlobalConfig().BagCountLimitJewel-5)
		{
			ItemCommonFunc.FullJewelTips();
			return;
		}

        m_guesstype = script.m_type;
		if(JewelGuesscfg != null)
		{
			m_speechLabel.text = JewelGuesscfg.dialogue[(int)DialogType.StartGuess];
		}
		ShowJoinerSpeech();

        // The spend and the balance left after it are logged before the request is sent.
        if (m_guesstype == 3)
        {
            DataAnalyser.instance.Coin_Use("猜宝", DataEvent.DE_YUANBAO, JewelGuesscfg.always_wins, MainRole.Instance.yuanbao - JewelGuesscfg.always_wins);
        }
        else
        {
            DataAnalyser.instance.Coin_Use("猜宝", DataEvent.DE_GOLD, CsvMgr.GetGlobalConfig().FingerGuessingCost, MainRole.Instance.money - CsvMgr.GetGlobalConfig().FingerGuessingCost);
        }

		// Byte 1 marks the yuanbao guess and byte 0 the gold or free guess.
		NetLogicGame.Instance.sendReqStoneGuess(script.m_type == 3? (byte)1:(byte)0);

        m_bGuessItemClick = true;
        Invoke("resetGuessItemClick", 1.5f);
	}


    /// <summary>
    /// Auto mode flag; StartAutoGuess loops while it is true, so clearing it ends the loop after
    /// the current wait.
    /// </summary>
    bool m_bAutoGuess;

	/// <summary>
	/// Toggles auto mode after the VIP and bag checks. Turning it on starts StartAutoGuess; turning
	/// it off only clears the flag, and the running coroutine exits at its next loop check.
	/// </summary>
	void OnAutoGuessBtn(GameObject obj)
	{

        if (MainRole.Instance.viplevel < CsvMgr.GetGlobalConfig().FingerGuessingvip)
        {
            Tips.SetTipsText("VIP等级不足!", "OnAutoGuessBtn"); 
            return;
        }

        Dictionary<BAG_TYPE, int> baginfos = BagMgr.Instance.GetBagItemsCount();
        
		if (baginfos[BAG_TYPE.JEWEL] > CsvMgr.GetGlobalConfig().BagCountLimitJewel-5)
		{
			ItemCommonFunc.FullJewelTips();
            return;
		}

        m_bAutoGuess = !m_bAutoGuess;

        if (m_bAutoGuess)
        {
            StartCoroutine("StartAutoGuess");
        }

		m_autoGuessBtn.GetComponent<UISprite>().spriteName = "BS_CB_Icon_05";

		if(m_bAutoGuess)
		{
			m_autoGuessBtn.GetComponent<UISprite>().spriteName = "BS_CB_Icon_06";
		}
		LogMgr.UnityLog("autoGuessBtn");
	}

    /// <summary>
    /// Each pass rechecks gold and bag room, sends a type 0 request, then waits 0.5 s; replies
    /// arrive through onStoneGuessResult and onStoneNPC. Yuanbao is never checked here because only
    /// type 0 is sent. Whichever way the loop ends, the flag and button sprite are reset.
    /// </summary>
    IEnumerator StartAutoGuess()
    {
        while(m_bAutoGuess)
        {
            int threadid = JewelGuessMgr.Instance.GetThreadNpc();
            FingerGuessing cfg = CsvLoader.GetRecordFingerGuessing(threadid);
            if (JewelGuessMgr.Instance.GuessCount <= 0 && CsvMgr.GetGlobalConfig().FingerGuessingCost > MainRole.Instance.money)
            {
                Tips.SetTipsText("金币不足!", "OnGuessStartItemClick");
                break;
            }

            Dictionary<BAG_TYPE, int> bCounts = BagMgr.Instance.GetBagItemsCount();
            if (bCounts[BAG_TYPE.JEWEL] > CsvMgr.GetGlobalConfig().BagCountLimitJewel - 5)
            {
                ItemCommonFunc.FullJewelTips();
                break;
            }

            NetLogicGame.Instance.sendReqStoneGuess(0);
            yield return new WaitForSeconds(0.5f);
        }

        m_bAutoGuess = false;
        m_autoGuessBtn.GetComponent<UISprite>().spriteName = "BS_CB_Icon_05";
    }

    public override string getPanelName()
    {
        return "猜宝";
    }

    public CommonTopBar m_CommonTopBar;

    /// <summary>
    /// Keeps the top bar reference, which OnReturnPrePanel needs to play the leave animation.
    /// </summary>
    void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
        GuidDataMgr.SendMsgToGuideMgr( "JewelGuessUI" );
    }

    /// <summary>
    /// Plays the top bar's leave animation, then returns after PanelMainUI.ANIM_TIME; DelayReturn
    /// opens JewelUI when there is no previous panel.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            MainPanelMgr.Instance.ShowPanel("JewelUI");
        }
    }

}
