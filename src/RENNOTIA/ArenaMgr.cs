/*
 * Holds the client-side state of the ranked arena and reacts to its server messages. After
 * RegisterNetMsg binds the handlers, each handler stores the latest message in a field and
 * refreshes any arena panels that are open, which it finds by searching the scene. A challenge
 * runs in steps. The rank list triggers view-data requests for the listed actors. View data that
 * arrives while m_bChallenging is set sends the challenge request. A successful reply sets
 * m_canEnterFuben, and the next arena scene-entry message uses up that flag to load the fight
 * scene with the opponent's data. Query helpers read reward bits and points from the last
 * battle-state message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;
using Configs;

namespace RENNOTIA
{
    public class ArenaMgr
    {
        /// <summary>
        /// Backing field for the lazily created singleton.
        /// </summary>
        private static ArenaMgr mInstance;
        /// <summary>
        /// Copied into PvpPlayerDataSource.IsRealPlayer when the fight scene is entered.
        /// </summary>
        public bool m_bChallengPlayer = true;
        public robot m_RobotPlayerDesc;
        public MsgData_sSkyLadderRankList m_RankListData;
        public MsgData_sSkyLadderExchangeItemList m_ShopItemListData;
        public MsgData_sSkyLadderChallengeList m_ChallengeListData;
        /// <summary>
        /// Last view data received per actor id; a later message for the same actor replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<uint, MsgData_sActorViewActorData> m_ViewDict = new Dictionary<uint, MsgData_sActorViewActorData>();

        public MsgData_sActorViewActorData m_ActorContext;
        public MsgData_sSkyLadderBattleState m_ArenaState;
        public MsgData_sMainactorPropertyChange m_MainRoleProperty;
        public MsgData_sSkyLadderResult m_ChallengeResult;

        /// <summary>
        /// While set, the next view-data message sends a challenge request; onGetActorContext
        /// clears it after one use.
        /// </summary>
        public bool m_bChallenging;
        /// <summary>
        /// Set by a successful challenge reply and cleared by onEnterChallengeScene, so one reply
        /// allows one scene entry.
        /// </summary>
        public bool m_canEnterFuben;

        CsvTable m_ArenaAwardTable;
        public int m_ChallengerRank;
        public int m_PlayerRank;

        /// <summary>
        /// Reset to false each time an arena fight scene is entered.
        /// </summary>
        public bool m_AlreadyWin;

        public ArenaMgr()
        {
            m_bChallenging = false;
            // The award table is fetched once here; GetAwardId takes its record count from this
            // instance.
            m_ArenaAwardTable = CsvMgr.Instance.getTable("ArenaAward");
        }

        /// <summary>
        /// Created on first access with no locking.
        /// </summary>
        public static ArenaMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ArenaMgr();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Scans award ids from the table's record count down to 1 and returns the first record
        /// whose rank_down..rank range contains the rank, so where ranges overlap the higher id
        /// wins. If record 3 covers 11 to 20, rank 15 returns 3. Returns 0 when no record matches.
        /// </summary>
        public int GetAwardId(int rank)
        {
            for (int i = m_ArenaAwardTable.Count; i > 0; i--)
            {
                ArenaAward awardData = CsvLoader.GetRecordArenaAward(i);
                if (awardData != null)
                {

                    if (rank >= awardData.rank_down && rank <= awardData.rank)
                    {
                        return i;
                    }
                }
            }
            return 0;
        }

        public void RegisterNetMsg()
        {
            // Every handler is bound through Instance, so the singleton's methods receive the
            // events whichever object this is called on.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_CHALLENGELIST, new EventMgr.EventFunction(Instance.onGetChallengeList));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_RANKLIST, new EventMgr.EventFunction(Instance.onGetRankList));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_EXCHANGEITEMLIST, new EventMgr.EventFunction(Instance.onGetShopItemList));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventMgr.EventFunction(Instance.onEnterChallengeScene));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, new EventMgr.EventFunction(Instance.onGetActorContext));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_CHALLENGE_RESULT, new EventMgr.EventFunction(Instance.onGetRequestChallengeResult));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_STATE, new EventMgr.EventFunction(Instance.onGetState));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_RESULT, new EventMgr.EventFunction(Instance.onChallengeOver));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, new EventMgr.EventFunction(Instance.onMainRolePropertyChange));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_EXCHANGEITEM, new EventMgr.EventFunction(Instance.onExchangeItem));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_SELF_RANK_CHANGE, new EventMgr.EventFunction(Instance.onSelfRankChange));
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SKYLADDER_BUYTIMES, new EventMgr.EventFunction(Instance.onBuyTimes)); 
        }

        public void onBuyTimes(GameEvent ge, EventParameter parameter)
        {
            MsgData_sSkyLadderBuyTimes msgData_s = parameter.msgParameter as MsgData_sSkyLadderBuyTimes;
            // Only refreshes the challenge list of the PK panel, if one is open.
            SubPanelPK ap = UnityEngine.Object.FindObjectOfType<SubPanelPK>();
            if (ap != null)
            {
                ap.UpdataChallengeList();

            }
        }

        public void onSelfRankChange(GameEvent ge, EventParameter parameter)
        {
            // Asks the server for a fresh challenge list; the reply arrives in onGetChallengeList.
            NetLogicGame.Instance.sendReqSkyLadderChallengeList();
        }

        public void onExchangeItem(GameEvent ge, EventParameter parameter)
        {
            MsgData_sSkyLadderExchangeItem msgData_s = parameter.msgParameter as MsgData_sSkyLadderExchangeItem;
            // A failed exchange leaves local data untouched and shows no tip.
            if (msgData_s.result != (byte)ERROR_STATE.SUC)
            {
                return;
            }
            // Adds the bought count to the first shop entry with the same config id, so the local
            // list stays in step without a refetch.
            for (int i = 0; i < m_ShopItemListData.items.Count; i++)
            {
                if (m_ShopItemListData.items[i].configid == msgData_s.configid)
                {
                    m_ShopItemListData.items[i].times += (byte)msgData_s.count;
                    break;
                }
            }

            // Builds a one-entry award list for the item tip; the item id stays at its default
            // when the item description is missing.
            ArenaExchangeItem itemShopData = CsvLoader.GetRecordArenaExchangeItem(msgData_s.configid);
            if (itemShopData != null)
            {
                ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(itemShopData.itemid);
                List<MsgData_sAwardItem> awardItems = new List<MsgData_sAwardItem>();
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                if (itemDesc != null)
                {
                    item.itemid = itemDesc.itemID;
                }
                item.itemcnt = msgData_s.count;
                awardItems.Add(item);
                GetItemTips.SetTipsItem(awardItems, "你获得了" + ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName);
                // Compares the item id with the coin enum values so that gold and yuanbao gains
                // are logged with the player's current balance.
                if (itemDesc.itemID == (byte)COIN_TYPE.GOLD)
                {
                    DataAnalyser.instance.Coin_Get("竞技场兑换", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
                }
                else if (itemDesc.itemID == (byte)COIN_TYPE.YUANBAO)
                {
                    DataAnalyser.instance.Coin_Get("竞技场兑换", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
                }
            }
        }

        public void onGetShopItemList(GameEvent ge, EventParameter parameter)
        {
            // Replaces the whole list; onExchangeItem later edits this object in place.
            m_ShopItemListData = parameter.msgParameter as MsgData_sSkyLadderExchangeItemList;
        }

        public void onMainRolePropertyChange(GameEvent ge, EventParameter parameter)
        {
            // Each open panel is refreshed independently; a missing panel is simply skipped.
            SubPanelPK ap = UnityEngine.Object.FindObjectOfType<SubPanelPK>();
            if (ap != null)
            {
                ap.UpdateMainRoleProperty();
            }

            ArenaUI arenaUI = UnityEngine.Object.FindObjectOfType<ArenaUI>();
            if (arenaUI != null)
            {
                arenaUI.UpdateShengWang();
            }
        }

        public void onGetChallengeList(GameEvent ge,EventParameter parameter)
    	{
    		m_ChallengeListData = parameter.msgParameter as MsgData_sSkyLadderChallengeList;

            // The list's index field becomes the main role's current ladder rank.
            MainRole.Instance.skyladderCurrentRank = m_ChallengeListData.index;

    		SubPanelPK ap = UnityEngine.Object.FindObjectOfType<SubPanelPK>();
            if (ap != null)
            {
                ap.UpdataChallengeList();
                ap.UpdateMainRoleProperty();
            }

            ArenaUI arenaUI = UnityEngine.Object.FindObjectOfType<ArenaUI>();
            if (arenaUI != null)
            {
                // The list has arrived, so the arena panel's wait dialog is closed.
                arenaUI.DelayHideWaitDialog();
            }
        }

        public void onChallengeOver(GameEvent ge, EventParameter parameter)
        {
            // Only stored here; nothing in this class reads it.
            m_ChallengeResult = parameter.msgParameter as MsgData_sSkyLadderResult;
        }
        public void onGetState(GameEvent ge, EventParameter parameter)
        {
            // The stored state feeds IsAlreadyReceive, IsReached and GetSkyLaddyPoint.
            m_ArenaState = parameter.msgParameter as MsgData_sSkyLadderBattleState;
            SubPanelPK ap = UnityEngine.Object.FindObjectOfType<SubPanelPK>();
            if (ap != null)
            {
                ap.UpdateState();
            }
        }

        public void onGetRankList(GameEvent ge,EventParameter parameter)
    	{
    		m_RankListData = parameter.msgParameter as MsgData_sSkyLadderRankList;
    		// Requests arena view data for each ranked actor; the replies arrive in
    		// onGetActorContext and fill m_ViewDict.
    		for(int i=0;i<m_RankListData.szActor.Count;i++)
    		{
                NetLogicGame.Instance.sendReqActorViewData((uint)m_RankListData.szActor[i].actorid, (byte)ViewDataType.VIEWDATATYPE_SKYLADDER);
    		}
    	
    	}

        public void onGetRequestChallengeResult(GameEvent ge, EventParameter parameter)
        {
            MsgData_sReqSkyLadderDekaron msgData_s = parameter.msgParameter as MsgData_sReqSkyLadderDekaron;
            // Only a success sets the entry flag; a failure leaves it as it was.
            if (msgData_s.result == (byte)ERROR_STATE.SUC)
            {
                m_canEnterFuben = true;
            }
        }

		public void onEnterChallengeScene(GameEvent ge,EventParameter parameter)
		{
            // Entry proceeds only with the arena panel open and the flag set.
            ArenaUI ap = UnityEngine.Object.FindObjectOfType<ArenaUI>();
            if (ap == null)
            {
                return;
            }

            if (!m_canEnterFuben)
			{
				return;
			}
			// The flag is cleared before the message and map checks, so any scene entry after a
			// successful reply uses it up, even one that then turns out not to be an arena map.
			m_canEnterFuben = false;

            MsgData_sEnterScene enterMsg = parameter.msgParameter as MsgData_sEnterScene;
			if(enterMsg == null)
			{
				return;
			}
			MapDesc mapDesc = CsvLoader.GetRecordMapDesc(enterMsg.mapid);
            if (mapDesc != null)
            {
                // A map whose function system is not the arena ends the handling here.
                if (mapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.ARENA)
                {
                    return;
                }
            }


            // Copies the opponent (robot description, last viewed actor data, and whether it is a
            // real player) into the shared PvP data holder before the scene load starts.
            PvpPlayerDataSource.Instance.RobotPlayerDesc = m_RobotPlayerDesc;
            PvpPlayerDataSource.Instance.ViewActorData = m_ActorContext;
            PvpPlayerDataSource.Instance.IsRealPlayer = m_bChallengPlayer;
            PvpPlayerDataSource.Instance.FightStart = false;

            m_AlreadyWin = false;
     
			// Switches to the game page, initialises the core, enters fight mode, and records
			// ArenaUI as the panel to return to and arena as the PvP type before loading the map's
			// scene.
			CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
			CoreEntry.CoreInit();
			CoreEntry.enterFight();
            CoreEntry.GameStart = false;
            CoreEntry.PanelNameBeforeEnterGame = "ArenaUI";
            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_ARENA;
            LoadingWindowImpl.LoadScene(mapDesc.sceneName);
            // Sends an analytics event with the actor and map details.
            Dictionary<string, string> customData = new Dictionary<string, string>();
            customData["actorId"] = MainRole.Instance.actorid.ToString();
            customData["actorName"] = MainRole.Instance.name;
            customData["mapId"] = mapDesc.iD.ToString();
            customData["mapName"] = mapDesc.name;
            customData["state"] = "挑战";
            DataAnalyser.instance.OnEvent("比武场", customData);
    	}

        /// <summary>
        /// Returns the live dictionary, so changes made by callers affect this manager.
        /// </summary>
        public Dictionary<uint, MsgData_sActorViewActorData> ViewDict
        {
            get
            {
                return m_ViewDict;
            }
        }

        public void onGetActorContext(GameEvent ge,EventParameter parameter)
        {
            m_ActorContext = parameter.msgParameter as MsgData_sActorViewActorData;

            // Inserts or overwrites the entry for the actor; m_ActorContext always holds the
            // latest message, whichever actor it describes.
            if (m_ViewDict.ContainsKey((uint)m_ActorContext.actorid))
            {
                m_ViewDict[(uint)m_ActorContext.actorid] = m_ActorContext;
            }
            else
            {
                m_ViewDict.Add((uint)m_ActorContext.actorid, m_ActorContext);
            }


            ArenaUI arenaUI = UnityEngine.Object.FindObjectOfType<ArenaUI>();
            if (arenaUI == null)
            {
                return;
            }

            // Outside a pending challenge the data is only cached.
            if (!this.m_bChallenging)
            {
                return;
            }

            // Looks for the viewed actor in the current challenge list and sends its id, slot
            // index and name. If the actor is not listed, nothing is sent, but the pending flag is
            // still cleared.
            for (int i = 0; i < m_ChallengeListData.szActor.Count; i++)
            {
                if (m_ChallengeListData.szActor[i].actorid == m_ActorContext.actorid)
                {
                    NetLogicGame.Instance.sendSkyLadderChallengeActor(
                        m_ActorContext.actorid,
                        (byte)(m_ChallengeListData.szActor[i].index),
                        m_ActorContext.actorname
                    );
                    break;
                }
            }
            m_bChallenging = false;
        }

        /// <summary>
        /// Builds one PlayerAttr per non-empty card slot of a robot. Level and star come from the
        /// robot's parallel arrays at the same index, and each card's initial equipment is added at
        /// the robot's single equipment level with star level 0.
        /// </summary>
        public static PlayerAttr[] CalculatePlayerAttr(robot robotDesc)
        {
            List<PlayerAttr> playerAttrList = new List<PlayerAttr>();
            for (int i = 0; i < robotDesc.cardId.Length; i++)
            {

                // A zero card id marks an empty slot, so the result can be shorter than the cardId
                // array.
                if (robotDesc.cardId[i] == 0)
                {
                    continue;
                }
                int cardId = 0;
                Configs.Card cardData = CsvLoader.GetRecordCard(robotDesc.cardId[i]);
                if (cardData != null)
                {
                    cardId = cardData.id;
                }
                PlayerAttr playerAttr = new PlayerAttr(cardId);
                playerAttr.SetLevel((int)(robotDesc.cardlev[i]));
                playerAttr.SetStarLevel((int)(robotDesc.starlevel[i]));
                List<ItemDataInfo> itemDataInfoList = new List<ItemDataInfo>();
                for (int j = 0; j < cardData.initequip.Length; j++)
                {
                    int itemId = cardData.initequip[j];
                    int mLevel = robotDesc.equiplevel;
                    int mStarLevel = 0;
                    ItemDataInfo itemDataInfo = new ItemDataInfo();
                    itemDataInfo.ItemID = itemId;
                    itemDataInfo.ItemConfig = CsvLoader.GetRecordItemDesc(itemId);
                    if (itemDataInfo.ItemConfig != null)
                    {
                        // Equipment gets both level and star level; treasures get only the star
                        // level; other items are added with default attributes.
                        if (itemDataInfo.ItemConfig.category == (int)ITEM_CATEGORY.ITEM_CATEGORY_EQUIP)
                        {
                            itemDataInfo.ItemEquipAttr.mLevel = mLevel;
                            itemDataInfo.ItemEquipAttr.mStarLevel = mStarLevel;
                        }
                        else if (itemDataInfo.ItemConfig.category == (int)ITEM_CATEGORY.ITEM_CATEGORY_TREASURE)
                        {
                            itemDataInfo.ItemEquipAttr.mStarLevel = mStarLevel;
                        }
                    }
                    itemDataInfoList.Add(itemDataInfo);
                }
                playerAttr.setAllEquipInfo(itemDataInfoList);
                playerAttrList.Add(playerAttr);
            }
            return playerAttrList.ToArray();
        }

        public static PlayerAttr[] CalculatePlayerAttr(MsgData_sActorViewActorData playerDesc)
        {
            return null;
        }

        /// <summary>
        /// Returns true when bit id of jifenAwardInfo is clear, and false for ids outside 1 to 31
        /// or before any state message. For jifenAwardInfo 0b0110, id 1 gives false (bit set) and
        /// id 3 gives true (bit clear).
        /// </summary>
        public bool IsAlreadyReceive(int id)
        {
            if (m_ArenaState == null)
            {
                return false;
            }

            if (id < 1 || id > 31)
            {
                return false;
            }

            return ((m_ArenaState.jifenAwardInfo >> id) & 1) == 0;
        }

        /// <summary>
        /// True once the current points reach the rank value of the award record with this id; a
        /// missing record or state gives false.
        /// </summary>
        public bool IsReached(int id)
        {
            if (m_ArenaState == null)
            {
                return false;
            }

            if (id < 1)
            {
                return false;
            }

            BiwuDayAward data = CsvLoader.GetRecordBiwuDayAward(id);
            if (data == null)
            {
                return false;
            }

            return m_ArenaState.jifen >= data.rank;
        }

        /// <summary>
        /// Returns 0 until a battle-state message has been received.
        /// </summary>
        public int GetSkyLaddyPoint()
        {
            if (m_ArenaState == null)
            {
                return 0;
            }

            return m_ArenaState.jifen;
        }

        /// <summary>
        /// Scans every BiwuDayAward record in table order and stops at the first one that is both
        /// reached and has its bit clear. Records with ids above 31 can never count, because
        /// IsAlreadyReceive rejects them.
        /// </summary>
        public bool GetSkyLaddyPointHint()
        {
            var t = CsvMgr.Instance.getTable("BiwuDayAward");

            bool ret = false;

            foreach (var it in t.mList)
            {
                BiwuDayAward data = it as BiwuDayAward;
                int id = data.id;

                bool already = Instance.IsAlreadyReceive(id);
                bool reached = Instance.IsReached(id);

                // 未领取且达到要求的提示
                if (reached && already)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
    }
}
