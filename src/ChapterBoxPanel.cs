/*
 * Shows a chapter's star progress and three reward boxes, and lets the player claim a box once
 * enough stars are earned. Start asks the server for award info, and the GE_MSG_CHAPTER_INFO reply
 * re-runs InitBoxPanel with the stored map description, which rebuilds the counts and box sprites.
 * Clicking a box opens an item tip built by reflection from the ChapterAward record, and its OK
 * button sends a take request. The GE_MSG_CHAPTER_RESULT reply logs currency gains, shows the
 * obtained items, then requests award info again so the boxes redraw. Both listeners are attached
 * only while the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class ChapterBoxPanel : MonoBehaviour {

    public ChapterBox[] m_ChapterBoxes;
    public UILabel m_TotalNum;
    public UISliderEx m_SliderStars;
    public TeamSetItem_Simple m_HeroItem;

    /// <summary>
    /// Stars earned over the chapter's stages and the chapter maximum; both are reset and
    /// recomputed by every successful InitBoxPanel call.
    /// </summary>
    private int m_CurrentStarNum = 0;
    private int m_TotalStarNum = 0;
    /// <summary>
    /// Last map description accepted by InitBoxPanel; the info event and box clicks read the
    /// chapter from it, so InitBoxPanel must have succeeded once before a box is clicked.
    /// </summary>
    private Configs.MapDesc m_ChapterMapDesc;
    /// <summary>
    /// Box last clicked; OnTakeClick sends its m_Index as the box to claim.
    /// </summary>
    private ChapterBox m_CurrentChapterBox = null;

    public PanelChooseStage m_PanelChooseStage;
    /// <summary>
    /// Item id of a card-chip item from the last successful claim, or 0; OnTipsClose opens the card
    /// collection only when it is positive.
    /// </summary>
    private int cardItemID;
    /// <summary>
    /// Boxes with index above 1 use these names with "_bai" appended, so OnBoxClick compares
    /// against both forms to tell claimed from unclaimed boxes.
    /// </summary>
    private string OPEN_SPRITE = "box_open";
    private string CLOSE_SPRITE = "box_close";
	/// <summary>
	/// Only requests award state; the panel is drawn when the info event comes back.
	/// </summary>
	void Start () {
        NetLogicGame.Instance.sendGetChapterAwardInfo();
	}

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CHAPTER_RESULT, OnTakeChapterAward);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CHAPTER_INFO, OnChapterAwardInfo);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CHAPTER_RESULT, OnTakeChapterAward);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CHAPTER_INFO, OnChapterAwardInfo);
    }

    private void OnChapterAwardInfo(GameEvent ge, EventParameter parameter)
    {
        // Before any map is stored this passes null and InitBoxPanel returns without changes.
        InitBoxPanel(m_ChapterMapDesc);
    }

    /// <summary>
    /// Returns without touching any state when the map or its chapter award record is missing.
    /// </summary>
    public void InitBoxPanel(Configs.MapDesc mapDesc)
    {
        if (mapDesc == null)
        {
            return;
        }

        int chapter = mapDesc.chapter;

        int clientChapter = mapDesc.clientChapter;

        Configs.ChapterAward tempAward = Configs.CsvLoader.GetRecordChapterAward(chapter);

        if (tempAward == null)
        {
            return;
        }

        // Reset before summing so repeated calls, such as after each claim, do not accumulate
        // stars.
        m_CurrentStarNum = 0;
        m_TotalStarNum = 0;

        m_ChapterMapDesc = mapDesc;

        // Sums stars over sections 1 to 10 of the client chapter for the current stage type;
        // sections with no map record or no pass data add nothing. Three cleared stages with 3, 2
        // and 1 stars give 6.
        for (int i = 1; i <= 10; i++)
        {
            Configs.MapDesc map = ChapterCtrl.findMapDesc(clientChapter, i, (int)PanelChooseStage.StageType);
            if (map == null) continue;

            PassData tempPassData = FbPassMgr.Instance.GetPassData(map.iD);

            if (tempPassData != null && map != null)
                m_CurrentStarNum += tempPassData.starCount;
        }

        // star_2 is the third box's threshold and serves as the bar maximum; with star_2 = 30 and
        // 6 stars earned the label reads 6/30.
        m_TotalStarNum = tempAward.star_2;

        m_SliderStars.MaxValue = m_TotalStarNum;
        m_SliderStars.CurValue = m_CurrentStarNum;

        m_TotalNum.text = string.Format("{0}/{1}", m_CurrentStarNum, m_TotalStarNum);

        for (int i = 0; i < 3; i++)
        {
            // Expects at least three boxes; box i reads its threshold from the award field named
            // star_i, so those record field names must stay as written.
            UIEventListener.Get(m_ChapterBoxes[i].gameObject).onClick = OnBoxClick;

            //点击状态下的数据反射
            int starNum = (int)tempAward.GetType().GetField("star_" +i).GetValue(tempAward);
            m_ChapterBoxes[i].m_LabelNum.text = starNum.ToString();

            // Kept so OnBoxClick can build the reflected field names for this box.
            m_ChapterBoxes[i].m_Index = i;


            // A claimed box shows the open sprite with its effect hidden, whatever the star count.
            if (FbPassMgr.Instance.isChapterAwardGet(chapter, i))
            {
                m_ChapterBoxes[i].m_Effect.SetActive(false);
                if (i > 1)
                {
                    m_ChapterBoxes[i].m_SpriteBox.spriteName = OPEN_SPRITE+"_bai";
                }
                else
                {
                    m_ChapterBoxes[i].m_SpriteBox.spriteName = OPEN_SPRITE;
                }
            }
            else
            {
                if (i > 1)
                {
                    m_ChapterBoxes[i].m_SpriteBox.spriteName = CLOSE_SPRITE+ "_bai";
                }
                else
                {
                    m_ChapterBoxes[i].m_SpriteBox.spriteName = CLOSE_SPRITE;
                }


                // An unclaimed box lights its effect only when stars reach its threshold: 6 stars
                // against a threshold of 5 lights it, against 10 it does not.
                if (m_CurrentStarNum >= starNum)
                {
                    m_ChapterBoxes[i].m_Effect.SetActive(true);
                }
                else
                {
                    m_ChapterBoxes[i].m_Effect.SetActive(false);
                }
            }
        }

    }


    /// <summary>
    /// Builds the reward list from the parallel arrays starNitemid and starNitemcnt read by name;
    /// itemcnts must be at least as long as itemids.
    /// </summary>
    private void OnBoxClick(GameObject obj)
    {
        m_CurrentChapterBox = obj.GetComponent<ChapterBox>();


        int chapter = m_ChapterMapDesc.chapter;

        Configs.ChapterAward tempAward = Configs.CsvLoader.GetRecordChapterAward(chapter);
        int[] itemids = (int[])tempAward.GetType().GetField("star" + m_CurrentChapterBox.m_Index + "itemid").GetValue(tempAward);
        int[] itemcnts = (int[])tempAward.GetType().GetField("star" + m_CurrentChapterBox.m_Index + "itemcnt").GetValue(tempAward);
        List<MsgData_sAwardItem> items = new List<MsgData_sAwardItem>();

        for (int i = 0; i < itemids.Length; i++)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = itemids[i];
            item.itemcnt = itemcnts[i];
            items.Add(item);
        }
        int needStarNum = (int)tempAward.GetType().GetField("star_" + m_CurrentChapterBox.m_Index).GetValue(tempAward);
        string content = string.Format("章节星级达到{0}星可获得奖励", needStarNum);

        // OnTakeClick becomes the tip's confirm callback.
        GetItemTipsEx tip=GetItemTipsEx.SetTipsItem(items, content, OnTakeClick);
        
        // The sprite name is the claimed state set by InitBoxPanel; OK is disabled when stars are
        // short or the box already shows an open sprite.
        if (m_CurrentStarNum < needStarNum || m_CurrentChapterBox.m_SpriteBox.spriteName== OPEN_SPRITE || m_CurrentChapterBox.m_SpriteBox.spriteName == OPEN_SPRITE+ "_bai")
        {
            tip.m_ButtonOK.state = UIButtonColor.State.Disabled;
        }
        else
        {
            tip.m_ButtonOK.state = UIButtonColor.State.Normal;
        }

        if (m_CurrentStarNum >= needStarNum)
        {
            if (m_CurrentChapterBox.m_SpriteBox.spriteName == CLOSE_SPRITE || m_CurrentChapterBox.m_SpriteBox.spriteName == CLOSE_SPRITE+ "_bai")
            {
                content = "可以领取奖励";
            }
        }

        if (m_CurrentChapterBox.m_SpriteBox.spriteName == OPEN_SPRITE || m_CurrentChapterBox.m_SpriteBox.spriteName == OPEN_SPRITE+ "_bai")
        {
            content = "奖励已领取";
        }


    }


    private void OnTakeClick(GameObject obj)
    {
        // Sends the chapter and the clicked box index; the refreshed state arrives later through
        // the result and info events.
        if (m_CurrentChapterBox != null)
        {
            NetLogicGame.Instance.sendTakeChapterAward((byte)m_ChapterMapDesc.chapter, (byte)m_CurrentChapterBox.m_Index);
        }
    }


    private void OnTakeChapterAward(GameEvent ge, EventParameter parameter)
    {
        // A nonzero result leaves everything unchanged.
        MsgData_sTakeChapterAward instance = parameter.msgParameter as MsgData_sTakeChapterAward;

        if (instance.result != 0)
            return;

        // Analytics only: item id 2 is reported as yuanbao and id 1 as gold, each with the role's
        // current balance.
        for (int i = 0; i < instance.items.Count; i++) {
            if (instance.items[i].itemid == 2) {
                DataAnalyser.instance.Coin_Get("副本宝箱", DataEvent.DE_YUANBAO,
                    instance.items[i].count, 0, MainRole.Instance.yuanbao);
            } else if (instance.items[i].itemid == 1) {
                DataAnalyser.instance.Coin_Get("副本宝箱", DataEvent.DE_GOLD,
                    instance.items[i].count, 0, MainRole.Instance.money);
            }
        }

        // Reset per claim; if several card-chip items arrive, the last one is kept.
        cardItemID = 0;
        List<MsgData_sAwardItem> items = new List<MsgData_sAwardItem>();
        for (int i = 0; i < instance.items.Count; i++) {
            MsgData_sAwardItem msAwardItem = new MsgData_sAwardItem();
            msAwardItem.itemid = instance.items[i].itemid;
            msAwardItem.itemcnt = instance.items[i].count;
            items.Add(msAwardItem);

            // Items with no ItemDesc record are still shown but skipped for the card-chip check.
            Configs.ItemDesc item = Configs.CsvLoader.GetRecordItemDesc(msAwardItem.itemid);
            if (item == null) {
                Debug.Log("GetItemTips:存在无效的物品id " + msAwardItem.itemid);
                continue;
            }
            if (item.category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP) {
                cardItemID = msAwardItem.itemid;
            } 
        }

        // OnTipsClose runs when this tip closes and may open the card collection.
        GetItemTips.SetTipsItem(items, "获得奖励", OnTipsClose);

        CoreEntry.gAudioMgr.PlayUISound(100061, null);

        // Re-requesting info makes OnChapterAwardInfo redraw the boxes with the new claimed state.
        RENNOTIA.NetLogicGame.Instance.sendGetChapterAwardInfo();
    }

    private void OnTipsClose(GameObject go)
    {
        if (cardItemID > 0) {
            DialogCardCollect.showPanel(cardItemID);
        }
    }



}
