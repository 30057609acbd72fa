/*
 * Shows the guilds signed up to attack one city in bid order, the player's own guild's rank, and a
 * bid button for a guild that is on that list. InitData stores the city id, sets the city icon and
 * sends a city info request. While the dialog is enabled, sign-up list events rebuild the rows,
 * and a successful bid result sends a fresh request for the same id. OnEnable clears the previous
 * contents and OnDisable removes both listeners, so the handlers run only while the dialog is
 * shown. Closing tweens the small background out and hides the dialog once the tween ends.
 */
using UnityEngine;

using RENNOTIA;
using Configs;

public class CorpsBattleBidUI : PanelBase
{
    private UIButton m_ButtonReturn;
    private UIButton m_ButtonBid;
    private UIGrid m_Grid;
    private UILabel m_LabelRank;
    private UILabel m_LabelPrice;
    private UISprite m_SpriteIcon;
    private GameObject m_SmallBG;
    private GameObject m_BigBG;
    private UILabel m_LabelNoCorps;

    /// <summary>
    /// City id from InitData; BidResult reuses it to request the list again after a successful bid.
    /// </summary>
    private int m_Id;

    void Awake()
    {
        m_ButtonReturn = this.FindComponentDeepSearch<UIButton>("ButtonReturn");
        m_ButtonBid = this.FindComponentDeepSearch<UIButton>("ButtonBid");
        m_Grid = this.FindComponentDeepSearch<UIGrid>("Grid");
        m_LabelRank = this.FindComponentDeepSearch<UILabel>("LabelRank");
        m_LabelPrice = this.FindComponentDeepSearch<UILabel>("LabelPrice");
        m_SpriteIcon = this.FindComponentDeepSearch<UISprite>("SpriteIcon");
        // Both backgrounds are looked up as sprites but kept as GameObjects, because they are only
        // tweened and given click handlers.
        m_SmallBG = this.FindComponentDeepSearch<UISprite>("小黄背景").gameObject;
        m_BigBG = this.FindComponentDeepSearch<UISprite>("大黑背景").gameObject;
        m_LabelNoCorps = this.FindComponentDeepSearch<UILabel>("LabelNoCorps");
    }

    // Use this for initialization
    void Start()
    {
        // Clicking the large background behind the dialog closes it the same way as the return
        // button.
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonReturn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_ButtonBid.gameObject).onClick = OnBidClick;

        GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.StartAt;
        // With RenderQueue.StartAt this panel draws from 3600, above the entry panel (which starts
        // at 3500 and opens this dialog).
        GetComponent<UIPanel>().startingRenderQueue = 3600;
    }

    void OnEnable()
    {
        StartTweenScaleShow(m_SmallBG, null);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, GetCitySignUpList);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_BID_RESULT, BidResult);
        // Reset before any reply arrives, so a previous city's rows, rank and bid button are not
        // shown for the new one.
        m_ButtonBid.gameObject.SetActive(false);
        m_Grid.DestroyAll();
        m_LabelRank.text = string.Empty;
        m_LabelNoCorps.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, GetCitySignUpList);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_BID_RESULT, BidResult);
    }

    public void InitData(int id)
    {
        m_Id = id;
        GuildFight data = CsvLoader.GetRecordGuildFight(id);
        m_SpriteIcon.spriteName = data.CityIcon;
        NetLogicGame.Instance.sendRequestCityEnteredInfo(id);
    }

    private void GetCitySignUpList(GameEvent ge, EventParameter paramter)
    {
        MsgData_sRetGuildWarSignUpList msg = paramter.msgParameter as MsgData_sRetGuildWarSignUpList;
        // The rank text is cleared first because the check after the loop treats an empty label as
        // the own guild not being listed.
        m_LabelRank.text = string.Empty;
        m_Grid.DestroyAll();
        m_LabelNoCorps.gameObject.SetActive(msg.info.Count <= 0);
        for(int i = 0; i < msg.info.Count; i++)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/EnteredCorpsItem", typeof(GameObject), 0f, string.Empty));
            go.GetComponent<UILabel>().text = string.Format("[aeccff]{0}.[00cd12]{1}[-]  (粮草：{2})", i + 1, msg.info[i].guildname, msg.info[i].food);
            // List order is the rank: if the own guild is the third entry (i = 2), the label shows
            // rank 3 and the bid button appears.
            if(msg.info[i].id == MainRole.Instance.guildid)
            {
                m_LabelRank.text = "您的军团在竞价中排名第" + (i + 1) + "位";
                m_ButtonBid.gameObject.SetActive(true);
            }
        }

        m_Grid.Reposition();

        if(m_LabelRank.text == string.Empty)
        {
            m_LabelRank.text = "您的军团尚未报名攻打该城池";
            m_ButtonBid.gameObject.SetActive(false);
        }
    }

    private void OnBidClick(GameObject obj)
    {
        // Checks run in order: members in the guild_general position are refused, then bidding is
        // allowed only in the sign-up state, then the amount is checked against guild food.
        if(GuildDataMgr.Instance.GuildInfo.mypos == (int)GuildDataMgr.Guild_Pos.guild_general)
        {
            Tips.SetTipsText("你的权限不足", "OnBidClick");
            return;
        }
        if(CorpsBattleMgr.GetGuildBattleState() != GWGameState.GWGAMESTATE_SIGN_UP)
        {
            Tips.SetTipsText("军团报名阶段才可竞价", "OnEnteredClick");
            return;
        }
        //军团粮草
        int val = int.Parse(m_LabelPrice.text);
        // The bid amount is parsed from the price label text, so that label must hold a whole
        // number; it may not exceed the guild's current food.
        if(val > GuildDataMgr.Instance.GuildInfo.food)
        {
            Tips.SetTipsText("军团粮草不足", "OnBidClick");
            return;
        }
        NetLogicGame.Instance.sendGuildWarBid(val);
    }

    private void BidResult(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGuildWarBidResult msg = paramter.msgParameter as MsgData_sGuildWarBidResult;
        // Only result 0 gives feedback; any other result leaves the dialog unchanged.
        if(msg.result == 0)
        {
            Tips.SetTipsText("竞价成功", "BidResult");
            NetLogicGame.Instance.sendRequestCityEnteredInfo(m_Id);
        }
    }

    private void OnReturnClick(GameObject obj)
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);
    }

    private void OnHideFinish(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("CorpsBattleBidUI");
    }
}
