/*
 * Draws one ranking row. Show fills the score, name, level and rank badge from a page entry, then
 * SetHeadIcon picks how to draw the team. IDs up to the robot table's row count are read as robot
 * IDs and drawn from the robot record. Larger IDs are drawn from RankData's actor cache, or a
 * request is sent for them. The GE_RANK_ACTORDATA event that follows reaches UpdateActorData,
 * which draws icons only for the row whose ID matches. Icons sit 100 units apart under IconRoot.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class ConquerRankItem : BaseRankChild 
{
	private GameObject m_RankBg;
	private UILabel m_ScoreLabel;
	private UILabel m_NameLabel;
	private UILabel m_LevelLabel;
	private UISprite m_TitleIcon;
	private Transform m_IconRoot;
	private MsgData_sRankingPageInfo m_PageData;

	/// <summary>
	/// Title sprites for ranks 1 to 3, indexed by rank minus one.
	/// </summary>
	private string[] m_TitleName = { "Sj__Panel_7", "Sj__Panel_8", "Sj__Panel_9" };

	private GameObject IconGameObject
	{
		get
		{
			// Loads the icon prefab on each access; it serves only as the template passed to
			// NGUITools.AddChild.
			return (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem", 0, "", true);
		}
	}

	public override void Awake()
	{
		base.Awake();
		m_RankBg = transform.FindChild("Label_RankNum").gameObject;
		m_ScoreLabel = transform.FindChild("Label_Score").GetComponent<UILabel>();
		m_NameLabel = transform.FindChild("LabelBg/Label_Name").GetComponent<UILabel>();
		m_LevelLabel = transform.FindChild("LabelBg/Label_LV").GetComponent<UILabel>();
		m_TitleIcon = transform.FindChild("TitleIcon").GetComponent<UISprite>();
		m_IconRoot = transform.FindChild("IconRoot");
		// The listener lives from Awake to OnDestroy, so every row hears every actor-data event
		// and filters by ID.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
	}

	void OnDestroy()
	{
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, UpdateActorData);
	}

	private void UpdateActorData(GameEvent ge, EventParameter data)
	{
		// Ignores events for other rows, and any event that arrives before Show has set page data.
		if (m_PageData == null || m_PageData.ID != data.intParameter)
		{
			return;
		}
		MsgData_sActorViewActorDataSimple actorData = RankData.Instance.mActorDataDic[data.intParameter];
		SetActorIcon(actorData);
	}

	private void SetActorIcon(MsgData_sActorViewActorDataSimple data)
	{
		// idx counts only placed icons, so skipped cards leave no gap: if only pets 0 and 2 have
		// records, they land at x = 0 and x = 100.
		int idx = 0;
		for (int i = 0; i < data.pets.Count; i++)
		{
	        Card card = CsvLoader.GetRecordCard(data.pets[i].petid);
	        if (card == null)
	        {
	            continue;
	        }
		    CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
		    GameObject iconObj = (GameObject)NGUITools.AddChild(m_IconRoot.gameObject, IconGameObject);
			iconObj.transform.localPosition = new Vector3(idx * 100, 0, 0);
			ArenaTeamItem item = iconObj.GetComponent<ArenaTeamItem>();
			ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, displayDesc.headIcon);
			// The quality sprite name is quality plus one; quality 2 gives sprite "3".
			item.m_SpriteQuality.spriteName = (card.quality + 1).ToString();
			// The awaken label shows only from star 8 up.
			item.m_JuexingLevel.transform.gameObject.SetActive(data.pets[i].star >= 8);
			item.m_JuexingLevel.text = data.pets[i].juexinglevel.ToString();
			item.m_StarProgress.CurValue = data.pets[i].star;
			item.m_LabelLevel.text = string.Format("Lv.{0}", data.pets[i].level);
			idx++;
		}
	}

	private void SetRobotIcon(int robotID)
	{
		robot ri = CsvLoader.GetRecordrobot(robotID);
		int idx = 0;
		// A robot record always supplies three card slots; slots without a card record are
		// skipped.
		for (int i = 0; i < 3; i++) 
		{
			Card card = CsvLoader.GetRecordCard(ri.cardId[i]);
			if (card == null) {
				continue;
			}
			CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
			GameObject iconObj = (GameObject)NGUITools.AddChild(m_IconRoot.gameObject, IconGameObject);
			iconObj.transform.localPosition = new Vector3(idx * 100, 0, 0);
			ArenaTeamItem item = iconObj.GetComponent<ArenaTeamItem>();
			ItemCommonFunc.SetIconBySplitName(ref item.m_SpriteIcon, displayDesc.headIcon);
			// Robots have no quality field here, so star level plus one picks the quality sprite,
			// and star level also drives the star bar.
			item.m_SpriteQuality.spriteName = (ri.starlevel[i] + 1).ToString();
			item.m_JuexingLevel.transform.gameObject.SetActive(ri.starlevel[i] >= 8);
			// Robots carry no awaken level, so the label reads 0.
			item.m_JuexingLevel.text = "0";
			item.m_StarProgress.CurValue = ri.starlevel[i];
			item.m_LabelLevel.text = string.Format("Lv.{0}", ri.robotLevel);
			idx++;
		}
	}

	public void Show(MsgData_sRankingPageInfo data)
	{
		// Rows can be shown again with new data, so old icons are cleared before any are added.
		CommonTools.CleanUpChild(m_IconRoot);
		m_PageData = data;
		ShowRankNum(data.index);
		m_ScoreLabel.text = data.Point.ToString();
		m_NameLabel.text = data.name;
		m_LevelLabel.text = string.Format("Lv.{0}", data.level.ToString());
		
		// index is 1-based: index 2 shows sprite "Sj__Panel_8" and hides the numeric rank
		// background, while index 4 and above use the numeric background.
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

	private void SetHeadIcon()
	{
		int type = (int)m_PageData.ID;
		CsvTable robotTable = CsvMgr.Instance.loadFile("robot");
		// With 50 robot rows, ID 50 is treated as a robot and ID 51 as a player.
		if (type <= robotTable.mList.Count)
		{
			SetRobotIcon(type);
		}
		else
		{
			if (RankData.Instance.mActorDataDic.ContainsKey(type))
			{
				SetActorIcon(RankData.Instance.mActorDataDic[type]);
			}
			else 
			{
				// The answer arrives later through GE_RANK_ACTORDATA and is drawn by
				// UpdateActorData.
				RankData.Instance.GetActorData(m_PageData.ID, 1);
			}
		}
	}
}
