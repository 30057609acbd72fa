/*
 * Builds the siege mode list from the GongChengZhan table each time the panel is enabled, and
 * shows the remaining full-reward runs once the server answers. OnEnable clones the item prefab's
 * atlas with a grey shader for locked entries, registers the data listener, sends the request,
 * sorts the rows and fills the grid. OnDisable destroys the clone and removes the listener, so the
 * two methods must stay paired. Clicking an entry opens the panel named in its row if the role's
 * level is high enough. Returning plays the top bar's exit animation before the PK panel is shown.
 */
using UnityEngine;
using RENNOTIA;
using Configs;


/// <summary>
/// 攻城战UI
/// </summary>
public class GongChengUI : PanelBase 
{
	public UILabel m_LabelTimes;

	public UIGrid m_Grid;

	public UIButton m_ButtonShop;

	public Transform m_ButtonRank;

	private MsgData_sZhanchangData m_Data;

	private UIAtlas m_AtlasGrey; 

	private CommonTopBar m_CommonTopBar;

	void Awake() {
		m_ButtonShop = this.FindComponentDeepSearch<UIButton>("ButtonShop");
		m_ButtonRank = this.FindComponentDeepSearch<Transform>("ButtonRank");
	}
	
	new void Start () {
		UIEventListener.Get(m_ButtonShop.gameObject).onClick = OnShopClick;
		UIEventListener.Get(m_ButtonRank.gameObject).onClick = OnRankClick;
	}

	void OnShopClick(GameObject obj){
		CommonMallUI.m_StoreType = 4;
		MainPanelMgr.Instance.ShowPanel("CommonMallUI");
	}

	public void OnRankClick(GameObject obj) {
		MainPanelMgr.Instance.ShowPanel("PvpRankPanel");
	}
	
	void OnEnable()
	{
		GameObject tmpObj = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/GongChengItem");
		UISprite tmpSprite = tmpObj.GetComponent<UISprite>();
		m_AtlasGrey = Object.Instantiate(tmpSprite.atlas) as UIAtlas;
		// The grey material keeps the atlas texture and, when present, its mask texture, so grey
		// icons use the same sprites and mask.
		Material tmpMat = new Material(Shader.Find("Unlit/Transparent Colored Mask Grey"));
		tmpMat.mainTexture = tmpSprite.atlas.spriteMaterial.mainTexture;
		if(tmpSprite.atlas.spriteMaterial.HasProperty("_MaskTex"))
			tmpMat.SetTexture("_MaskTex", tmpSprite.atlas.spriteMaterial.GetTexture("_MaskTex"));
		m_AtlasGrey.spriteMaterial = tmpMat;

		Invoke("DelayShowTopBar", 0.1f);
		// Added before the request goes out, so a reply that arrives right after
		// sendReqZhanchangData is not missed.
		CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetGongChengData);
		NetLogicGame.Instance.sendReqZhanchangData();


		var tmpAllGongChengData = CsvMgr.Instance.loadFile("GongChengZhan");
		// Bubble sort of the rows by ascending order field.
		for(int i1 = tmpAllGongChengData.mList.Count; i1 > 0; i1--)
    	{
    	    for(int i2 = 0; i2 < i1-1;i2++)
    	    {
        		GongChengZhan t_CVSResult1 = tmpAllGongChengData.mList[i2] as Configs.GongChengZhan;
        		GongChengZhan t_CVSResult2 = tmpAllGongChengData.mList[i2+1] as Configs.GongChengZhan;
        	if (t_CVSResult1.order > t_CVSResult2.order)
        	{
        		var temp = tmpAllGongChengData.mList[i2+1];
        		tmpAllGongChengData.mList[i2+1] = tmpAllGongChengData.mList[i2];
        		tmpAllGongChengData.mList[i2] = temp;
        	    }
    	    }
    	}


		// A second bubble pass swaps neighbours when the role's level is below the first row's
		// requirement but meets the second's, which moves open entries ahead of locked ones. For
		// example, with a role at level 20, neighbours needing 30 then 10 are swapped so the
		// level-10 entry comes first; a pair needing 10 then 30 stays as is.
		for(int i1 = tmpAllGongChengData.mList.Count; i1 > 0; i1--)
    	{
    	    for(int i2 = 0; i2 < i1-1; i2++)
    	    {
        		GongChengZhan t_CVSResult1 = tmpAllGongChengData.mList[i2] as Configs.GongChengZhan;
        		GongChengZhan t_CVSResult2 = tmpAllGongChengData.mList[i2+1] as Configs.GongChengZhan;

        		if (RENNOTIA.MainRole.Instance.level < t_CVSResult1.level && RENNOTIA.MainRole.Instance.level >= t_CVSResult2.level)
        		{
        			var temp = tmpAllGongChengData.mList[i2+1];
        			tmpAllGongChengData.mList[i2+1] = tmpAllGongChengData.mList[i2];
        			tmpAllGongChengData.mList[i2] = temp;
        	    }
    	    }
    	}
		
		m_Grid.DestroyAll ();

		for (int i=0; i<tmpAllGongChengData.Count; i++) 
		{
			GongChengZhan gongChengData = tmpAllGongChengData.mList[i] as Configs.GongChengZhan;

			// Rows with order 0 stay in the table but get no list item.
			if(gongChengData.order == 0)
			{
				continue;
			}

			GameObject obj = NGUITools.AddChild (m_Grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/GongChengItem"));


			// Clicks read the row id from GongChengItem.m_Id, not from this name.
			obj.name = "a" + gongChengData.id.ToString();
			UIEventListener.Get(obj).onClick = OnGongChengItemClick;

			GongChengItem item = obj.GetComponent<GongChengItem> ();
			item.m_Id = gongChengData.id;
			item.m_LabelDesc.text = gongChengData.desc;
			item.m_LabelLevel.text = gongChengData.level.ToString() + "级开启";

			// Any level above 99 replaces the "level N opens" text with a coming-soon notice.
			if (gongChengData.level > 99) {
				item.m_LabelLevel.text = "敬请期待";
			}
			item.m_SpriteIcon.spriteName = gongChengData.icon;


			// Locked entries keep their level label and take the grey atlas. Unlocked entries hide
			// the label and keep the prefab's atlas.
			if (gongChengData.level > MainRole.Instance.level)
			{
				item.m_LabelLevel.gameObject.SetActive(true);
				item.m_SpriteIcon.atlas = m_AtlasGrey;
			}
			else
			{
				item.m_LabelLevel.gameObject.SetActive(false);
			}

			// A tobe of 0 hides all three opening-time labels. Otherwise each time array must hold
			// entries at indexes 0 and 1, which are formatted as zero-padded HH:MM - HH:MM; for
			// example, 9 and 5 give "09:05".
			if ( gongChengData.tobe == 0)
			{
				item.m_LabelOpenTime1.gameObject.SetActive(false);
				item.m_LabelOpenTime2.gameObject.SetActive(false);
				item.m_LabelOpenDesc.gameObject.SetActive(false);
			}
			else
			{
				item.m_LabelOpenTime1.gameObject.SetActive(true);
				item.m_LabelOpenTime2.gameObject.SetActive(true);
				item.m_LabelOpenDesc.gameObject.SetActive(true);
				int startStamp1 = gongChengData.startHour[0] * 3600 + gongChengData.startMin[0] * 60;
				int startStamp2 = gongChengData.startHour[1] * 3600 + gongChengData.startMin[1] * 60;

				item.m_LabelOpenTime1.text = string.Format("{0}:{1} - {2}:{3}", 
				                                           gongChengData.startHour[0].ToString("D2"), 
				                                           gongChengData.startMin[0].ToString("D2"),
				                                           gongChengData.closeHour[0].ToString("D2"),
				                                           gongChengData.closeMin[0].ToString("D2"));

				item.m_LabelOpenTime2.text = string.Format("{0}:{1} - {2}:{3}", 
				                                           gongChengData.startHour[1].ToString("D2"), 
				                                           gongChengData.startMin[1].ToString("D2"),
				                                           gongChengData.closeHour[1].ToString("D2"),
				                                           gongChengData.closeMin[1].ToString("D2"));
			}

		}

		m_Grid.Reposition();
	}

	void OnDisable()
	{
		UnityEngine.Object.Destroy(m_AtlasGrey.gameObject);
		CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetGongChengData);
	}

	void onGetGongChengData(GameEvent ge, EventParameter parameter)
	{
		m_Data = parameter.msgParameter as MsgData_sZhanchangData;

		GlobalConfigure config = CsvMgr.GetGlobalConfig ();

		// With siege 5 and times 2 the label reads 3/5. Once times reaches siege, the coin-reward
		// text is shown instead.
		if (m_Data.times < config.siege) 
		{
			m_LabelTimes.text = string.Format("剩余全额奖励次数:{0}/{1}", config.siege - m_Data.times, config.siege);

		}
		else
		{
			m_LabelTimes.text = "继续游戏可以获得金币奖励";
		}

	}

	void OnGongChengItemClick(GameObject obj)
	{
		GongChengItem item = obj.GetComponent<GongChengItem> ();
		int id = item.m_Id;

		GongChengZhan data = CsvLoader.GetRecordGongChengZhan (id);

		// Locked entries stay clickable; the level is checked again here and only a tip is shown.
		if (MainRole.Instance.level < data.level)
		{
			Tips.SetTipsText("等级不足", "OnGongChengItemClick");
			return;
		}

		PanelMgr.ShowPanel(data.panelName);

	}

	public override string getPanelName ()
	{
		return "攻城战";
	}
	
	/// <summary>
	/// Runs 0.1 seconds after enabling and stores the top bar that OnReturnPrePanel later animates
	/// out.
	/// </summary>
	void DelayShowTopBar()
	{
		m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
		GuidDataMgr.SendMsgToGuideMgr("GongChengUI");
	}

	public override void OnReturnPrePanel (bool hasEffect)
	{
		m_CommonTopBar.playLeaveAnimation();

		// Waits for the main panel's animation time so the top bar's exit animation can play
		// before the PK panel replaces this one.
		Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
	}

	void DelayReturn()
	{
		PanelMgr.ShowPanel("PKPanel");
	}
}
