/*
 * Shows one city's guild-war details: name, icon, required guild level, occupying guild, prize
 * items, and the sign-up and attack schedule. A main button either signs the guild up or opens the
 * bid dialog. InitData fills everything from the GuildFight, Activity and item records plus
 * CorpsBattleMgr's occupation data, and it sends a city info request. While the panel is enabled,
 * a sign-up list event sets the main button's caption and a sign-up result event refreshes the
 * data. OnEnteredClick then reads that caption to choose between signing up and bidding, so the
 * caption text acts as shared state.
 */
using UnityEngine;
using System.Collections.Generic;

using RENNOTIA;
using Configs;

public class CorpsBattleEnteredUI : PanelBase 
{
	private UILabel m_LabelCityName;
    private UIButton m_ButtonReturn;
    private UIGrid m_GridAward;
    private UIButton m_ButtonLastRecord;
    private UILabel m_LabelCorps;
    private UILabel m_LabelCorpsName;
    private UIButton m_ButtonView;
    private UILabel m_LabelPower;
    private UILabel m_LabelDays;
    private UIButton m_ButtonEntered;
    private UILabel m_LabelButtonText;
    private UILabel m_LabelTime;
    private UISprite m_SpriteIcon;
    private UILabel m_LabelLevel;
    private GameObject m_SmallBG;
    private GameObject m_BigBG;

    /// <summary>
    /// City id set by InitData; every click and result handler uses it to look up records and send
    /// requests.
    /// </summary>
    private int m_Id;

    /// <summary>
    /// Day names indexed by a flag's position in an Activity week array, starting with 日 at index
    /// 0; InitData maps each set flag through this table.
    /// </summary>
    private string[] m_NumberArray = { "日", "一", "二", "三", "四", "五", "六" };

    void Awake()
    {
        m_LabelCityName = this.FindComponentDeepSearch<UILabel>("LabelCityName");
        m_ButtonReturn = this.FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_GridAward = this.FindComponentDeepSearch<UIGrid>("GridAward");
        m_ButtonLastRecord = this.FindComponentDeepSearch<UIButton>("ButtonLastRecord");
        m_LabelCorps = this.FindComponentDeepSearch<UILabel>("LabelCorps");
        m_LabelCorpsName = this.FindComponentDeepSearch<UILabel>("LabelCorpsName");
        m_ButtonView = this.FindComponentDeepSearch<UIButton>("ButtonView");
        m_LabelPower = this.FindComponentDeepSearch<UILabel>("LabelPower");
        m_LabelDays = this.FindComponentDeepSearch<UILabel>("LabelDays");
        m_ButtonEntered = this.FindComponentDeepSearch<UIButton>("ButtonEntered");
        m_LabelButtonText = this.FindComponentDeepSearch<UILabel>("LabelButtonText");
        m_LabelTime = this.FindComponentDeepSearch<UILabel>("LabelTime");
        m_SpriteIcon = this.FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_LabelLevel = this.FindComponentDeepSearch<UILabel>("LabelLevel");
        m_SmallBG = this.FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_BigBG = this.FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        // The occupation-days label stays hidden for the panel's lifetime, although InitData still
        // writes its text.
        m_LabelDays.gameObject.SetActive(false);
    }

    public void InitData(int id)
    {
        m_Id = id;

        NetLogicGame.Instance.sendRequestCityEnteredInfo(id);
        GuildFight data = CsvLoader.GetRecordGuildFight(id);
        string qualityColor = ItemCommonFunc.GetItemColorString((int)QualityEnum.ORANGE, data.CityLevel);
        m_LabelCityName.text = data.CityName;
        m_SpriteIcon.spriteName = data.CityIcon;
        // The button is shown by default and is hidden below only when the player's own guild
        // already occupies this city.
        m_ButtonEntered.gameObject.SetActive(true);
        m_LabelLevel.text = "军团等级达到" + data.Level + "级可申请攻打";

        // A city missing from GuildTroopsDict is treated as unoccupied, and its occupier fields
        // are cleared.
        if(CorpsBattleMgr.Instance.GuildTroopsDict.ContainsKey(id))
        {
            MsgData_stGuildTroopsInfoItem troopData = CorpsBattleMgr.Instance.GuildTroopsDict[id];
            m_LabelCorps.text = "占领军团:";
            m_LabelPower.text = "战力: " + troopData.power;
            m_LabelDays.text = "占领天数: " + troopData.days;
            m_LabelCorpsName.text = troopData.guildname;
            if(troopData.id == MainRole.Instance.guildid)
            {
                m_ButtonEntered.gameObject.SetActive(false);
            }
        }
        else
        {
            m_LabelCorps.text = "该城池未被占领";
            m_LabelPower.text = string.Empty;
            m_LabelDays.text = string.Empty;
            m_LabelCorpsName.text = string.Empty;
        }
       
        
        m_GridAward.DestroyAll();

        // PrizeID and PrizeNum are read as parallel arrays; an id with no ItemDesc is skipped
        // without breaking the pairing, since i still indexes both.
        for(int i = 0; i < data.PrizeID.Length; i++)
        {
            ItemDesc itemData = CsvLoader.GetRecordItemDesc(data.PrizeID[i]);
            if(itemData == null)
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(m_GridAward.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", typeof(GameObject), 0f, string.Empty));
            SimpleItem item = go.GetComponent<SimpleItem>();
            item.Init(itemData.itemID, data.PrizeNum[i]);
        }
        // Reposition lays out the award items just added to the grid.
        m_GridAward.Reposition();

        Configs.Activity record = CsvLoader.GetRecordActivity((int)ActivityRealmEnum.REALM_GUILD_ENTER);
        Configs.Activity attacRecord = CsvLoader.GetRecordActivity((int)ActivityRealmEnum.REALM_GUILD_ATTACK);

        // Builds a format string with one numbered placeholder per set week flag, joined by 、, and
        // fills an array with the matching day names. Example: week = {0,1,0,1,0,0,0} yields
        // "{0}、{1}" with array[0] = 一 and array[1] = 三.
        string week = string.Empty;
        int number = 0;
        // Seven slots, one per day; week arrays are expected to hold at most seven flags, matching
        // m_NumberArray.
        string[] array = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        for(int i = 0; i < record.week.Length; i++)
        {
            if(record.week[i] == 1)
            {
                if(number == 0)
                {
                    week = week + "{" + number + "}";
                }
                else
                {
                    week = week + "、" + "{" + number + "}";
                }
                array[number] = m_NumberArray[i];
                number += 1;
            }
        }
        // With no flags set, week stays empty and only the prefix text is shown.
        m_LabelTime.text = string.Format("报名时间: 每周" + week, array);

        // The same placeholder build runs for the attack activity, using its own array so the
        // sign-up day names are not carried over.
        week = string.Empty;
        number = 0;
        string[] array2 = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        for(int i = 0; i < attacRecord.week.Length; i++)
        {
            if(attacRecord.week[i] == 1)
            {
                if(number == 0)
                {
                    week = week + "{" + number + "}";
                }
                else
                {
                    week = week + "、" + "{" + number + "}";
                }
                array2[number] = m_NumberArray[i];
                number += 1;
            }
        }

        string time = string.Empty;
        time = string.Format("\n攻打时间: 每周" + week, array2);
        // Only the first start and close entries are used, and the numbers are joined as they are,
        // so hour 20 with minute 0 reads 20:0.
        time = time + " " + attacRecord.startHour[0] + ":" + attacRecord.startMin[0] + " - " + attacRecord.closeHour[0] + ":" + attacRecord.closeMin[0];
        m_LabelTime.text += time;
    }

    private void GetCitySignUpList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetGuildWarSignUpList msg = paramter.msgParameter as MsgData_sRetGuildWarSignUpList;

        // A BaseInfo.state of 0 shows the sign-up caption regardless of the list; otherwise the
        // bid caption appears only if the own guild's id is in the received list.
        if(CorpsBattleMgr.Instance.BaseInfo.state == 0)
        {
            m_LabelButtonText.text = "报名攻打";
        }
        else
        {
            List<int> array = new List<int>();
            for(int i = 0; i < msg.info.Count; i++)
            {
                array.Add((int)msg.info[i].id);
            }
            if(array.Contains(MainRole.Instance.guildid))
            {
                m_LabelButtonText.text = "竞价";
            }
            else
            {
                m_LabelButtonText.text = "报名攻打"; 
            }
        }
    }

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonEntered.gameObject).onClick = OnEnteredClick;
        UIEventListener.Get(m_ButtonLastRecord.gameObject).onClick = OnLastRecordClick;
        UIEventListener.Get(m_ButtonView.gameObject).onClick = OnViewClick;
        GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
        // Draws from 3500, below the bid dialog's 3600, so the bid dialog opened from here appears
        // on top.
        GetComponent<UIPanel>().startingRenderQueue = 3500;
	}

    private void OnEnteredClick(GameObject obj)
    {
        // Common checks come first: members in the guild_general position are refused, then the
        // guild level must reach the city's required level.
        if(GuildDataMgr.Instance.GuildInfo.mypos == (int)GuildDataMgr.Guild_Pos.guild_general)
        {
            Tips.SetTipsText("你的权限不足", "OnEnteredClick");
            return;
        }
        GuildFight record = CsvLoader.GetRecordGuildFight(m_Id);
        if(GuildDataMgr.Instance.GuildInfo.level < record.Level)
        {
            Tips.SetTipsText("军团等级不足", "OnEnteredClick");
            return;
        }
        //已占领其他城池
        if(CorpsBattleMgr.Instance.BaseInfo.id.Count > 0)
        {
            // A non-empty BaseInfo.id list takes this branch. After the sign-up-state and
            // already-signed-up (state above 0) checks, the confirm text warns that the guild
            // gives up its held city; confirming goes through the same ConfirmEntered sign-up as
            // below.
            if(CorpsBattleMgr.GetGuildBattleState() != GWGameState.GWGAMESTATE_SIGN_UP)
            {
                Tips.SetTipsText("当前不是报名时间", "OnEnteredClick");
                return;
            }
            if(CorpsBattleMgr.Instance.BaseInfo.state > 0)
            {
                Tips.SetTipsText("您已报名攻城", "OnEnteredClick");
                return;
            }
            ConfirmTips tips = MainPanelMgr.Instance.ShowDialog("ConfirmTips") as ConfirmTips;
            ConfirmTips.SetTips("您的军团已经占领其他城池\n确定弃城攻打" + m_LabelCityName.text + "?", ConfirmEntered);
        }
        else
        {
            // This comparison depends on GetCitySignUpList having set the caption. The sign-up
            // caption leads to a confirm dialog; any other caption opens the bid dialog for this
            // city.
            if(m_LabelButtonText.text == "报名攻打")
            {
                if(CorpsBattleMgr.GetGuildBattleState() != GWGameState.GWGAMESTATE_SIGN_UP)
                {
                    Tips.SetTipsText("当前不是报名时间", "OnEnteredClick");
                    return;
                }
                if(CorpsBattleMgr.Instance.BaseInfo.state > 0)
                {
                    Tips.SetTipsText("您已报名攻城", "OnEnteredClick");
                    return;
                }
                ConfirmTips tips = MainPanelMgr.Instance.ShowDialog("ConfirmTips") as ConfirmTips;
                ConfirmTips.SetTips("确定报名攻打" + m_LabelCityName.text + "?\n只有本轮阶段粮草捐献第一的军团才能获得攻打资格,报名成功后无法取消.", ConfirmEntered);
            }
            else
            {
                if(CorpsBattleMgr.GetGuildBattleState() != GWGameState.GWGAMESTATE_SIGN_UP)
                {
                    Tips.SetTipsText("竞价时间已过", "OnEnteredClick");
                    return;
                }
                CorpsBattleBidUI ui = MainPanelMgr.Instance.ShowDialog("CorpsBattleBidUI") as CorpsBattleBidUI;
                ui.InitData(m_Id);
            }
        }
    }

    private void ConfirmEntered(GameObject obj)
    {
        GlobalConfigure data = CsvMgr.GetGlobalConfig();
        // The guild's member count must reach the configured gongchengzhanbaoming minimum before
        // the sign-up request for m_Id is sent.
        if(GuildDataMgr.Instance.GuildInfo.member < data.gongchengzhanbaoming)
        {
            Tips.SetTipsText("军团成员不足" + data.gongchengzhanbaoming + "人", "ConfirmEntered");
            return;
        }
        NetLogicGame.Instance.sendGuildWarSignUp(m_Id);
    }

    private void GetCitySignUpResult(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGuildWarSignUpResult msg = paramter.msgParameter as MsgData_sGuildWarSignUpResult;
        if(msg.result == 0)
        {
            Tips.SetTipsText("报名成功", "GetCitySignUpResult");
            // On success, both base info and this city's info are requested again; the checks in
            // OnEnteredClick read BaseInfo.state and the caption.
            NetLogicGame.Instance.sendGuildWarBaseInfo();
            NetLogicGame.Instance.sendRequestCityEnteredInfo(m_Id);
        }
        else
        {
            Tips.SetTipsText("报名失败", "GetCitySignUpResult");
        }
    }

    private void OnLastRecordClick(GameObject obj)
    {
        if(CorpsBattleMgr.Instance.GuildTroopsDict.ContainsKey(m_Id))
        {
            MsgData_stGuildTroopsInfoItem data = CorpsBattleMgr.Instance.GuildTroopsDict[m_Id];
            // An empty lastname means no previous guild was defeated, so only the occupier is
            // named.
            if(data.lastname == string.Empty)
            {
                Tips.SetTipsText(data.guildname + "军团驻扎于该城池", "OnLastRecordClick");
            }
            else
            {
                Tips.SetTipsText(data.guildname + "军团战胜了" + data.lastname + "军团\n获得了该城池的控制权", "OnLastRecordClick");
            }
           
        }
        else
        {
            Tips.SetTipsText("城池未被占领", "OnLastRecordClick");
        }
    }

    private void OnViewClick(GameObject obj)
    {
        // Unlike the main button, viewing the bid list needs no state, level or permission check.
        CorpsBattleBidUI ui = MainPanelMgr.Instance.ShowDialog("CorpsBattleBidUI") as CorpsBattleBidUI;
        ui.InitData(m_Id);
    }

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, null);
        // Listeners are added here and removed in OnDisable, so list and result events reach this
        // panel only while it is shown.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, GetCitySignUpList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_RESULT, GetCitySignUpResult);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, GetCitySignUpList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_RESULT, GetCitySignUpResult);
    }

    private void OnReturnClick(GameObject obj)
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    private void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("CorpsBattleEnteredUI");
    }
}
