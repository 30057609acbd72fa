/*
 * Fills one row of the PvP ranking list. Show stores the page entry, sets rank, score, name and
 * level, swaps the rank number for a title sprite on ranks 1 to 3, and then builds card icons
 * under the icon root. SetHeadIcon picks where those icons come from: IDs no larger than the robot
 * table's row count are read as robots, IDs cached in RankData use the cached actor data, and any
 * other ID is requested. UpdateActorData handles the reply event only when its ID matches the
 * stored entry, so each row redraws just its own icons.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

public class PvpRankItem : BaseRankChild
{
    /// <summary>
    /// 排行数字背景
    /// </summary>
    private GameObject m_RankBg;
    /// <summary>
    /// 数据显示
    /// </summary>
    private UILabel m_ScoreLabel;
    /// <summary>
    /// 姓名显示
    /// </summary>
    private UILabel m_NameLabel;
    /// <summary>
    /// 等级显示
    /// </summary>
    private UILabel m_LevelLabel;
    /// <summary>
    /// 获取段位称号
    /// </summary>
    private string[] m_TitleName = new string[] { "Sj__Panel_7", "Sj__Panel_8", "Sj__Panel_9" };
    /// <summary>
    /// Shown in place of the rank number for ranks 1 to 3; its sprite name comes from m_TitleName
    /// at rank minus one.
    /// </summary>
    private UISprite m_TitleIcon;
    /// <summary>
    /// Parent of the card icons; Show clears its children before each redraw.
    /// </summary>
    private Transform m_IconRoot;

    private GameObject IconGameObject
    {
        // Loads the card icon prefab on every access; each icon created in this class goes through
        // this getter.
        get { return (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem"); }
    }


    public override void Awake()
    {
        // The base Awake finds the rank sprite and label that ShowRankNum uses.
        base.Awake();
        // This is the same Label_RankNum child that BaseRankChild holds as its rank label, so
        // hiding it for ranks 1 to 3 also hides the number.
        m_RankBg = transform.FindChild("Label_RankNum").gameObject;
        m_ScoreLabel = transform.FindChild("Label_Score").GetComponent<UILabel>();
        m_NameLabel = transform.FindChild("LabelBg/Label_Name").GetComponent<UILabel>();
        m_LevelLabel = transform.FindChild("LabelBg/Label_LV").GetComponent<UILabel>();
        m_TitleIcon = transform.FindChild("TitleIcon").GetComponent<UISprite>();
        m_IconRoot = transform.FindChild("IconRoot");
        // Stays subscribed until OnDestroy; the handler filters events by the entry's ID.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
    }
    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
    }

    private void UpdateActorData(GameEvent ge, EventParameter data)
    {
        // Ignores events that arrive before Show has run and events for other actors; the event's
        // int parameter is the actor ID and also the key into mActorDataDic.
        if (m_PageData == null || m_PageData.ID != data.intParameter)
            return;
        MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[data.intParameter];
        SetActorIcon(actorData);
    }

    private void SetActorIcon(MsgData_sActorViewActorDataSimple data)
    {
        // i walks every pet while j counts only pets with a card record, so skipped pets leave no
        // gap: for found, missing, found, the icons land at x 0 and 100.
        for (int i = 0, j = 0; i < data.pets.Count; i++)
        {
            Card card = CsvLoader.GetRecordCard(data.pets[i].petid);
            if (card == null)
                continue;
            CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);

            //创建显示卡牌Icon
            GameObject item = NGUITools.AddChild(m_IconRoot.gameObject, IconGameObject);
            item.transform.localPosition = new Vector3(j * 100, 0, 0);
            ArenaTeamItem mItem = item.GetComponent<ArenaTeamItem>();
            ItemCommonFunc.SetIconBySplitName(ref mItem.m_SpriteIcon, creatureDisplay.headIcon);
            // Quality sprite name is the card quality plus one, e.g. quality 2 gives sprite "3".
            mItem.m_SpriteQuality.spriteName = (card.quality + 1).ToString();
            // The m_JuexingLevel label is shown only from star 8 upward, though its text is set
            // either way.
            mItem.m_JuexingLevel.gameObject.SetActive(data.pets[i].star >= 8);
            mItem.m_JuexingLevel.text = data.pets[i].juexinglevel.ToString();
            mItem.m_LabelLevel.text = data.pets[i].level.ToString();
            mItem.m_StarProgress.CurValue = data.pets[i].star;
            j++;
        }
    }

    private void SetRobotIcon(int robotID)
    {
        // A robot always has three card slots; here both the quality sprite and the star-8 check
        // come from starlevel, and the m_JuexingLevel text is fixed to 0.
        robot robotData = CsvLoader.GetRecordrobot(robotID);

        for (int i = 0, j = 0; i < 3; i++)
        {
            Card card = CsvLoader.GetRecordCard(robotData.cardId[i]);
            if (card == null)
                continue;
            CreatureDisplayDesc creatureDisplay = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);

            //创建显示卡牌Icon
            GameObject item = NGUITools.AddChild(m_IconRoot.gameObject, IconGameObject);
            item.transform.localPosition = new Vector3(j * 100, 0, 0);
            ArenaTeamItem mItem = item.GetComponent<ArenaTeamItem>();
            ItemCommonFunc.SetIconBySplitName(ref mItem.m_SpriteIcon, creatureDisplay.headIcon);
            mItem.m_SpriteQuality.spriteName = (robotData.starlevel[i] + 1).ToString();
            mItem.m_JuexingLevel.gameObject.SetActive(robotData.starlevel[i] >= 8);
            mItem.m_JuexingLevel.text = "0";
            j++;
        }
    }
    /// <summary>
    /// Entry currently shown; null until Show is first called, which UpdateActorData checks.
    /// </summary>
    MsgData_sRankingPageInfo m_PageData;
    public void Show(MsgData_sRankingPageInfo data)
    {
        // Clearing first keeps icons of a reused row's earlier entry out of the new one.
        CommonTools.CleanUpChild(m_IconRoot);
        m_PageData = data;
        ShowRankNum(data.index);
        m_ScoreLabel.text = data.Point.ToString();
        m_NameLabel.text = data.name;
        m_LevelLabel.text = string.Format("Lv.{0}", data.level.ToString());
        // index is the 1-based rank: ranks 1, 2 and 3 use m_TitleName[0], [1] and [2].
        if (data.index < 4)
        {
            m_TitleIcon.spriteName = m_TitleName[data.index - 1];
            m_TitleIcon.MakePixelPerfect();
            m_TitleIcon.gameObject.SetActive(true);
            m_RankBg.SetActive(false);
        }
        else
        {
            m_TitleIcon.gameObject.SetActive(false);
            m_RankBg.SetActive(true);
        }

        SetHeadIcon();
    }

    // 设置Icon
    private void SetHeadIcon()
    {

        int headID = (int)m_PageData.ID;

        CsvTable tbl = CsvMgr.Instance.loadFile("robot");
        // IDs up to the robot table's row count are treated as robot IDs; e.g. with 50 robot rows,
        // ID 50 is a robot and ID 51 is looked up as a player.
        if (headID <= tbl.mList.Count)
        {
            SetRobotIcon(headID);
        }
        else if (RankData.Instance.mActorDataDic.ContainsKey(headID))
        {
            SetActorIcon(RankData.Instance.mActorDataDic[headID]);
        }
        else
        {
            // Asks RankData for the data; UpdateActorData draws the icons when a GE_RANK_ACTORDATA
            // event with this ID arrives.
            RankData.Instance.GetActorData(m_PageData.ID, 1, null);
        }
    }
}
