/*
 * Runs the card-flip reward panel shown after a won challenge. OnEnable turns every card
 * face-down, switches on its shimmer effect and wires its click. InitAndShow stores the won item
 * and the list of items not chosen. The first card click starts a coroutine that reveals the won
 * item on that card, then flips the remaining cards and fills them from the not-chosen list.
 * Finally it lets the player leave the challenge result scene and runs the finish callback.
 * InitAndShow must be called before a click, because the coroutine reads both stored items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

/// @class $FanPai
/// @brief 挑战胜利后显示战报前的翻牌界面
///
/// 玩家挑战某个英雄并胜利后，战报前会有一个翻牌奖励界面，
/// 显示玩家挑战胜利后获取的奖励和没有选择的奖励的列表
public class FanPai : MonoBehaviour {
	/// m_CardGrid 排放5张牌的GRID组件
	public UIGrid m_CardGrid = null ;
	/// m_TweenPosition  隐藏界面的动画效果
	public TweenPosition m_TweenPosition = null ;
	MsgData_sAwardItem m_GetItem = null;
	/// <summary>
	/// Needs at least one entry for each card other than the clicked one, because the coroutine
	/// indexes it in card order.
	/// </summary>
	List<MsgData_sAwardItem> m_NotGetItem = null;
	/// m_PaiItems 排放5张道具卡片的数组
	public PaiItem[] m_PaiItems = null;
	public ChallengeResult m_ChallengeResult = null;

	/// <summary>
	/// Latch that stops later clicks from starting a second animation. OnEnable clears it so a
	/// reused panel accepts a click again.
	/// </summary>
	bool m_AlreadyChoose = false;
	public delegate void ItemOnClickDelegate(object obj);
	public object m_FinishCallbackArg = null;
	/// <summary>
	/// Called with m_FinishCallbackArg as the very last step of the reveal.
	/// </summary>
	public ItemOnClickDelegate m_FinishCallback = null;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
        m_AlreadyChoose = false;

		for(int i = 0; i < m_PaiItems.Length; i ++)
		{
			m_PaiItems[i].m_Award.SetActive(false);
			m_PaiItems[i].m_Effect.SetActive(true);
			/// 点击卡牌时回调 OnCardClick ；
			UIEventListener.Get(m_PaiItems[i].gameObject).onClick = OnCardClick;
			/// 界面显示的时候，卡牌是背面的；

			m_PaiItems[i].gameObject.transform.localRotation = Quaternion.identity;

		}

	}

	/// @fn InitAndShow(MsgData_sAwardItem getItem, List<MsgData_sAwardItem> notGetItem)
	/// @brief 界面初始化
	/// @param getItem  获取的道具数据信息
	/// @param notGetItem  没有选择的道具数据信息
	public void InitAndShow(MsgData_sAwardItem getItem,List<MsgData_sAwardItem> notGetItem)
	{
			m_GetItem = getItem;
			m_NotGetItem = notGetItem;
	}

    /// <summary>
    /// Only the first click after OnEnable gets through; every card shares this handler.
    /// </summary>
    private void OnCardClick(GameObject cardObj)
    {
        if (m_AlreadyChoose)
        {
            return;
        }

        m_AlreadyChoose = true;

        StartCoroutine(FanPaiAnimation(cardObj));
    }

    private IEnumerator FanPaiAnimation(GameObject cardObj)
    {
        for (int i = 0; i < m_PaiItems.Length; i++)
        {
            m_PaiItems[i].m_Effect.SetActive(false);
        }

        TweenRotation.Begin(cardObj, 0.3f, Quaternion.LookRotation(new Vector3(0, 0, 1)));
        yield return new WaitForSeconds(0.3f);

        // Turns the card 180 degrees about Y over 0.3 s. The wait is only 0.15 s, so the card is
        // edge-on when its face content is switched on below.
        TweenRotation.Begin(cardObj, 0.3f, Quaternion.LookRotation(new Vector3(0, 0, -1)));
        yield return new WaitForSeconds(0.15f);

        Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(m_GetItem.itemid);
        PaiItem script = cardObj.GetComponent<PaiItem>();
        script.m_Award.SetActive(true);
        ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, itemDesc.itemIcon);
        ItemCommonFunc.setQuartyByItemDataInfo(ref script.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(m_GetItem.itemid));
        script.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
        script.m_LabelNumber.text = m_GetItem.itemcnt.ToString();
        script.m_LabelNumber.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        // The other cards repeat the same rotate, half-wait and fill pattern after the won item
        // has been shown for 1 s.
        for (int i = 0; i < m_PaiItems.Length; i++)
        {
            if (m_PaiItems[i].gameObject != cardObj )
            {
                TweenRotation.Begin(m_PaiItems[i].gameObject, 0.3f, Quaternion.LookRotation(new Vector3(0, 0, 1)));
            }
        }

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < m_PaiItems.Length; i++)
        {
            if (m_PaiItems[i].gameObject != cardObj)
            {
                TweenRotation.Begin(m_PaiItems[i].gameObject, 0.3f, Quaternion.LookRotation(new Vector3(0, 0, -1)));
            }
        }

        yield return new WaitForSeconds(0.15f);

        // Advances only on cards that were not clicked. With five cards and the third one clicked,
        // cards 1, 2, 4 and 5 take entries 0 to 3.
        int notGetItemIndex = 0;

        for (int i = 0; i < m_PaiItems.Length; i++)
        {
            if (m_PaiItems[i].gameObject != cardObj)
            {
                script = m_PaiItems[i].gameObject.GetComponent<PaiItem>();
                script.m_Award.SetActive(true);
                itemDesc = Configs.CsvLoader.GetRecordItemDesc(m_NotGetItem[notGetItemIndex].itemid);
                ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, itemDesc.itemIcon);
                ItemCommonFunc.setQuartyByItemDataInfo(ref script.m_SpriteQuality, BagMgr.GetItemFromItemDescConfig(m_NotGetItem[notGetItemIndex].itemid));
                script.m_LabelName.text = ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
                script.m_LabelNumber.text = m_NotGetItem[notGetItemIndex].itemcnt.ToString();
                script.m_LabelNumber.gameObject.SetActive(true);
                notGetItemIndex++;
            }
        }

        // Skipped when no result panel is linked; otherwise leaving is unlocked and the guide
        // system is told the result panel is ready.
        if (m_ChallengeResult != null)
        {
            m_ChallengeResult.m_AllowLeaveScene = true;
            GuidDataMgr.SendMsgToGuideMgr("ArenaPanel/ChallengeResult");
        }

        if (m_FinishCallback != null)
        {
            m_FinishCallback(m_FinishCallbackArg);
        }
    }

};
