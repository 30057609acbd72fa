/*
 * Shows the team boss reward screen after a won fight. A static listener, attached through
 * StaticEventRegister, opens the panel on the finish event when iswin is 1 and hands the message
 * to Finish. Finish fills in the tier title, the top three names with their gift packs, the
 * last-hit award and any extra award. Rewards come from the Teamboss config row for
 * TeamBossHallUI.MapId and from Libao packs, and AddItemsToGrid turns each pack into item icons.
 * The return button closes the screen and calls GameMgr.QuitGame.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class TeamBossBalanceUI : PanelBase
{
    UILabel m_LabelAward;
    UIGrid m_GridAwardExtra;
    public UIGrid m_GridAwardLastHit;
    public UILabel m_LabelLastHitName;

    UILabel[] m_LabelName = new UILabel[3];
    UIGrid[] m_GridAward = new UIGrid[3];
    GameObject m_ButtonReturn;
    /// <summary>
    /// Title for each award tier, indexed by the message's ntype.
    /// </summary>
    string[] AwardLevelStr = new string[3] { "白金奖励", "黄金奖励", "白银奖励" };
    void Awake()
    {
        // Clears the names and grids left in the prefab, so only what Finish fills is shown.
        // m_GridAwardLastHit is not looked up here and must be set in the inspector.
        m_LabelAward = FindComponentDeepSearch<UILabel>("LabelAward");
        for (int i = 0; i < 3; i++)
        {
            m_LabelName[i] = FindComponentDeepSearch<UILabel>("LabelName" + i);
            m_LabelName[i].text = string.Empty;
            m_GridAward[i] = FindComponentDeepSearch<UIGrid>("GridAward" + i);
            m_GridAward[i].DestroyAll();
        }
        m_GridAwardExtra = FindComponentDeepSearch<UIGrid>("GridAwardExtra");
        m_GridAwardExtra.DestroyAll();
        m_GridAwardLastHit.DestroyAll();

        // 退出按钮
        m_ButtonReturn = FindComponentDeepSearch<Transform>("ButtonReturn").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonReturn).onClick = OnReturnClick;
    }

    void OnEnable()
    {

    }

    public static void StaticEventRegister()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_FINISH, onFinish);
    }

    public static void StaticEventUnRegister()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_TEAMBOSS_FINISH, onFinish);
    }

    /// <summary>
    /// Static so the screen can be opened when no instance exists yet; a lost fight shows nothing.
    /// </summary>
    static void onFinish(GameEvent ge, EventParameter paramter)
    {
        if (paramter == null)
            return;

        MsgData_sTeamBossFinish msg = paramter.msgParameter as MsgData_sTeamBossFinish;
        if (msg.iswin != 1)
            return;

        TeamBossBalanceUI panel = ShowPanel();
        if (panel == null)
            return;
        panel.Finish(ge, paramter);
    }

    public void Finish(GameEvent ge, EventParameter paramter)
    {
        if (paramter == null)
            return;

        MsgData_sTeamBossFinish msg = paramter.msgParameter as MsgData_sTeamBossFinish;
        if (msg == null)
            return;

        // ntype picks the tier, so 1 gives the gold title; it must stay within the three titles.
        m_LabelAward.text = AwardLevelStr[msg.ntype];

        Teamboss teambossData = null;
        CsvTable cfg = CsvMgr.Instance.loadFile("Teamboss");
        // Linear scan for the current map's config row; without a match no award is shown.
        for (int i = 0; i < cfg.Count; i++)
        {
            if ((cfg.mList[i] as Teamboss).mapId == TeamBossHallUI.MapId)
            {
                teambossData = cfg.mList[i] as Teamboss;
                break;
            }
        }

        if (teambossData == null)
            return;

        // An empty name leaves that rank's label blank and its grid empty.
        if (msg.name1 != string.Empty)
        {
            m_LabelName[0].text = "第一名:" + msg.name1;
            // AwrdID holds three packs per tier, ranked first to third, so ntype 1 with second
            // place reads index 4.
            int AwardId = teambossData.AwrdID[msg.ntype * 3 + 0];
            Libao libaoData = Configs.CsvLoader.GetRecordLibao(AwardId);
            AddItemsToGrid(libaoData.itemid, libaoData.itemcnt, m_GridAward[0]);
        }
        if (msg.name2 != string.Empty)
        {
            m_LabelName[1].text = "第二名:" + msg.name2;
            int AwardId = teambossData.AwrdID[msg.ntype * 3 + 1];
            Libao libaoData = Configs.CsvLoader.GetRecordLibao(AwardId);
            AddItemsToGrid(libaoData.itemid, libaoData.itemcnt, m_GridAward[1]);
        }
        if (msg.name3 != string.Empty)
        {
            m_LabelName[2].text = "第三名:" + msg.name3;
            int AwardId = teambossData.AwrdID[msg.ntype * 3 + 2];
            Libao libaoData = Configs.CsvLoader.GetRecordLibao(AwardId);
            AddItemsToGrid(libaoData.itemid, libaoData.itemcnt, m_GridAward[2]);

        }
        if (msg.namelast != null)
        {
            m_LabelLastHitName.text = "最后一击:" + msg.namelast;
            int AwardId = teambossData.LaststrawAwrdID;
            Libao libaoData = Configs.CsvLoader.GetRecordLibao(AwardId);
            AddItemsToGrid(libaoData.itemid, libaoData.itemcnt, m_GridAwardLastHit);
        }
        // The extra award pack is shown only when the server sets this to a positive value.
        if (msg.ExtraAwrd > 0)
        {
            int AwardId = teambossData.ExtraAwrdID;
            Libao libaoData = Configs.CsvLoader.GetRecordLibao(AwardId);
            AddItemsToGrid(libaoData.itemid, libaoData.itemcnt, m_GridAwardExtra);
        }
    }

    void AddItemsToGrid(int[] ids, int[] cnts, UIGrid gird)
    {
        // Clears the grid first so a repeated call does not stack icons; entries with id 0 are
        // skipped.
        gird.DestroyAll();
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i] == 0) continue;

            ItemDesc itemDescConfig = CsvLoader.GetRecordItemDesc(ids[i]);
            if (itemDescConfig == null)
            {
                return;
            }

            // Each item is a SimpleItem prefab instance, scaled to 70% and filled with the id and
            // count at the same index.
            GameObject newitem = NGUITools.AddChild(gird.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/SimpleItem", typeof(GameObject)) as GameObject);
            newitem.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
            SimpleItem itemscript = newitem.GetComponent<SimpleItem>();
            itemscript.Init(ids[i], cnts[i]);
        }
        // Reposition lays out the new children after all of them are added.
        gird.Reposition();
    }

    public static TeamBossBalanceUI ShowPanel()
    {
        // Loaded at the top frame strata with every other UI hidden, so the results cover the
        // screen. Null is returned if the frame cannot be found after loading.
        FrameManager.FM.LoadUIWithName("Balance/TeamBossBalanceUI", FRAMESTRATA_T.FS_MAX_STRATA, true, false);
        FrameManager.FM.ShowUIByName("Balance/TeamBossBalanceUI");
        FrameManager.FM.HideAllUIExceptFrame("Balance/TeamBossBalanceUI");

        GameObject obj = null;
        if (!FrameManager.FM.QueryFrameWithName("Balance/TeamBossBalanceUI", out obj))
        {
            return null;
        }

        TeamBossBalanceUI panel = obj.GetComponent<TeamBossBalanceUI>();

        return panel;
    }


    // 继续按钮
    public void OnReturnClick(GameObject obj)
    {
        // Hides both the frame and this object before calling GameMgr.QuitGame.
        FrameManager.FM.HideUIByName("Balance/TeamBossBalanceUI");
        gameObject.SetActive(false);

        GameMgr.QuitGame();
    }

}
