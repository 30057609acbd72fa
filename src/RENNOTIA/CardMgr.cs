/*
 * Keeps the local player's card roster, four three-slot teams and the per-card lookup tables
 * loaded from CSV config, all through a lazily created singleton. Creating the singleton through
 * Instance registers the network event listeners and loads six tables. Server messages arrive
 * through the event manager. The init-list handler rebuilds the roster and every team from
 * scratch, while the add, exp, star, wakeup and team-change handlers find cards by server UID and
 * update them in place. When ChangeCurTeam, GetDefaultTeam or the reset code sets mCurTeam, it is
 * the same array stored in mTeamDict, so slot writes to that team show through CurTeam.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class CardMgr
    {
        //本地玩家卡牌信息
        private List<BaseAttr> mCardList = new List<BaseAttr>();
        /// <summary>
        /// Points at one of the arrays in mTeamDict. The constructor sets it to team 1's array, so
        /// it is not null once construction ends.
        /// </summary>
        private BaseAttr[] mCurTeam;
        /// <summary>
        /// Maps team ID (1 to TEAM_COUNT) to a fixed array of three slots. A null slot is empty,
        /// and a slot's index is the server's 1-based position minus one.
        /// </summary>
        private Dictionary<int, BaseAttr[]> mTeamDict = new Dictionary<int, BaseAttr[]>();

        /// <summary>
        /// Changes only through ChangeCurTeam. ClearData and onCardInitList point CurTeam back at
        /// team 1 without touching this value.
        /// </summary>
        private int mCurTeamID = 1;

        /// <summary>
        /// Zero or any negative value counts as unset, and the CurCardItemID getter then fills it
        /// from the first card of the current team.
        /// </summary>
        private int mCurCardItemID = -1;

        //等级排序
        public List<int> m_curSortCardIDList = new List<int>();

        private static CardMgr mInstance;
        public static readonly int TEAM_COUNT = 4;

        public static int MAX_STAR_LEVEL = 8;

        /// <summary>
        /// Maps card ID to 20 rows indexed by star level minus one; loadCardBase fills it.
        /// </summary>
        private Dictionary<int, CardBase[]> m_cardBaseMap = new Dictionary<int, CardBase[]>();

        /// <summary>
        /// Maps upgrade type to 120 rows indexed by level minus one.
        /// </summary>
        private Dictionary<int, CardUpgrade[]> m_cardUpgradeMap = new Dictionary<int, CardUpgrade[]>();

        /// <summary>
        /// Maps card type to 20 rows indexed directly by breakthrough level, so level 0 sits at
        /// index 0.
        /// </summary>
        private Dictionary<int, CardBreakthrough[]> m_cardBreakthroughMap = new Dictionary<int, CardBreakthrough[]>();

        /// <summary>
        /// Maps skill ID to 20 rows indexed by skill level minus one.
        /// </summary>
        private Dictionary<int, SkillUpgrade[]> m_SkillUpgrade = new Dictionary<int, SkillUpgrade[]>();

        /// <summary>
        /// Maps card ID to 20 rows indexed by breakthrough level minus one.
        /// </summary>
        private Dictionary<int, CardBreakthroughSpecial[]> m_cardBreakthroughSpecial = new Dictionary<int, CardBreakthroughSpecial[]>();

        //羁绊
        private Dictionary<int, CardRelationship[]> m_dictQingYuan = new Dictionary<int, CardRelationship[]>();

        /// <summary>
        /// Creates teams 1 through TEAM_COUNT, each with three empty slots. It then selects team 1
        /// through the CurTeamID setter, which sets mCurTeam to that team's array.
        /// </summary>
        public CardMgr()
        {
            for (int i = 1; i < TEAM_COUNT + 1; ++i)
            {
                mTeamDict.Add(i, new BaseAttr[3]);
            }

            CurTeamID = 1;
        }

        public List<BaseAttr> CardList
        {
            get
            {
                return mCardList;
            }

            set
            {
                mCardList = value;
            }
        }

        public BaseAttr[] CurTeam
        {
            get
            {
                return mCurTeam;
            }

            set
            {
                mCurTeam = value;
            }
        }

        /// <summary>
        /// Counts the filled slots of the current team. It reads exactly slots 0 to 2, matching the
        /// three-slot arrays the constructor creates.
        /// </summary>
        public int getCurTeamLen()
        {
            int mLen = 0;
            for (int i = 0; i < 3; i++)
            {
                if (mCurTeam[i] != null)
                {
                    mLen++;
                }
            }
            return mLen;
        }

        public Dictionary<int, BaseAttr[]> TeamDict
        {
            get
            {
                return mTeamDict;
            }

            set
            {
                mTeamDict = value;
            }
        }

        /// <summary>
        /// Returns how many slots of the team hold a card with this ResID, skipping null slots.
        /// </summary>
        private int findCount(BaseAttr[] team, int resID)
        {
            int count = 0;
            foreach (BaseAttr baseAttr in team)
            {
                if (baseAttr != null && baseAttr.ResID == resID)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Clears duplicate cards within each team and returns whether it cleared any. Slots are
        /// checked left to right, and the count is taken again after each clear. For a team [A, A,
        /// B], slot 0 sees a count of 2 and is cleared; slot 1 then sees a count of 1 and keeps A,
        /// so the last copy survives. The same card placed in different teams is left alone.
        /// </summary>
        public bool checkTeamDictError()
        {
            bool hasError = false;
            foreach (var team in TeamDict.Values)
            {
                for (int i = 0; i < team.Length; i++)
                {
                    if (team[i] != null && findCount(team, team[i].ResID) >= 2)
                    {
                        team[i] = null;
                        hasError = true;
                    }
                }
            }
            return hasError;
        }

        /// <summary>
        /// A read returns the stored ID. A write goes through ChangeCurTeam, so an ID that is not
        /// in mTeamDict is ignored and the current team stays as it was.
        /// </summary>
        public int CurTeamID
        {
            get
            {
                return mCurTeamID;
            }

            set
            {
                this.ChangeCurTeam(value);

            }
        }

        /// <summary>
        /// Switches to an existing team and returns its slot array, the same object held in
        /// mTeamDict. For an ID that is not a key, such as 0 or 5, it returns null and changes
        /// nothing.
        /// </summary>
        public BaseAttr[] ChangeCurTeam(int teamID)
        {
            if (mTeamDict.ContainsKey(teamID))
            {
                mCurTeamID = teamID;
                this.CurTeam = mTeamDict[teamID];
                return CurTeam;
            }
            return null;
        }

        /// <summary>
        /// Points CurTeam back at the team stored under mCurTeamID and returns it. The key lookup
        /// is unchecked, so mCurTeamID must be an ID present in the dictionary.
        /// </summary>
        public BaseAttr[] GetDefaultTeam()
        {
            this.CurTeam = mTeamDict[mCurTeamID];
            return CurTeam;
        }

        /// <summary>
        /// Returns the ResID of the first filled slot of the current team, scanning upward from
        /// slot 0. When every slot is empty it logs an error and returns -1.
        /// </summary>
        public int GetDefaultResID()
        {
            int petResID = -1;
            BaseAttr resMsg = null;

            foreach (BaseAttr msg in GetDefaultTeam())
            {
                resMsg = msg;
                if (resMsg != null)
                {
                    petResID = resMsg.ResID;
                    break;
                }
            }
            if (petResID == -1)
            {
                Debug.LogError("没有找到已上阵卡牌!!!");
            }
            return petResID;
        }

        /// <summary>
        /// Matches on the creature ID of the card's config record, not on ResID, and returns null
        /// when no slot matches.
        /// </summary>
        public BaseAttr getTeamCard(int creatureResId)
        {
            for (int i = 0; i < mCurTeam.Length; ++i)
            {
                if (mCurTeam[i] != null && mCurTeam[i].CardRecord.creatureID == creatureResId)
                {
                    return mCurTeam[i];
                }
            }

            return null;
        }

        public static CardMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CardMgr();
                    mInstance.RegisterNetMsg();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// 获得当前角色的性别
        /// </summary>
        public int GetSex()
        {
            // Reads the roster through the singleton rather than through this instance. The result
            // is 0 only when the card with the lowest ServerID has a config record whose id is 12.
            // Every other case returns 1, including an empty list.
            List<BaseAttr> lstCard = CardMgr.Instance.CardList;
            if (lstCard == null)
            {
                return 1;
            }
            // Starting bound for the search for the lowest ServerID. If no card has a ServerID at
            // or below it, the lookup below finds nothing and the method returns 1.
            int firstCardId = 100000000;

            for (int i = 0; i < lstCard.Count; i++)
            {
                if (firstCardId > lstCard[i].ServerID)
                {
                    firstCardId = lstCard[i].ServerID;
                }
            }

            BaseAttr firstCard = getCardByUID(firstCardId);
            if (firstCard != null && firstCard.CardRecord != null &&
                firstCard.CardRecord.id == 12)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Empties the roster and every team slot in place, keeping the same arrays so any holder
        /// of a team array sees the cleared slots. It then points CurTeam at team 1 and leaves
        /// mCurTeamID unchanged.
        /// </summary>
        public void ClearData()
        {
            mCardList.Clear();
            foreach (BaseAttr[] msg in mTeamDict.Values)
            {
                for (int i = 0; i < 3; i++)
                {
                    msg[i] = null;
                }
            }
            CurTeam = mTeamDict[1];
        }

        /// <summary>
        /// Returns the first card with this ResID, cast to PlayerAttr. An entry of some other
        /// BaseAttr type yields null, the same as a miss.
        /// </summary>
        public PlayerAttr getCard(int resId)
        {
            for (int i = 0; i < mCardList.Count; ++i)
            {
                if (mCardList[i].ResID == resId)
                {
                    return mCardList[i] as PlayerAttr;
                }
            }

            return null;
        }

        /// <summary>
        /// Same as getCard, but matches the server-side unique ID that network messages carry.
        /// </summary>
        public PlayerAttr getCardByUID(int petUID)
        {
            for (int i = 0; i < mCardList.Count; ++i)
            {
                if (mCardList[i].ServerID == petUID)
                {
                    return mCardList[i] as PlayerAttr;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the card unless a card with the same config-record name is already listed. When
        /// either record is null, the predicate logs the new card's ResID and treats the pair as
        /// different, so a card without a record is still added. MapMgr.BEnterGame is set before
        /// the check, so it is set even when the card is rejected.
        /// </summary>
        public void addCard(PlayerAttr card)
        {
            MapMgr.BEnterGame = true;
            if (!mCardList.Exists(
                delegate (BaseAttr param)
                {
                    if (param.CardRecord == null || card.CardRecord == null)
                    {
                        LogMgr.UnityError(string.Format("添加错误卡牌id为: {0}", card.ResID));
                        return false;
                    }
                    return param.CardRecord.name == card.CardRecord.name;
                }
            ))
            {
                mCardList.Add(card as BaseAttr);
            }
            else
            {
                Debug.LogError("添加重名卡牌" + card.CardRecord.name);
            }
        }

        public void initTestData()
        {

        }

        /// <summary>
        /// A read fills an unset value (zero or less) from GetDefaultResID, which itself gives -1
        /// when the team is empty. Both reads and writes push the value into EquipDataMgr and
        /// BSDataMgr, keeping those managers in step with this one.
        /// </summary>
        public int CurCardItemID
        {
            get
            {
                if (mCurCardItemID <= 0 )
                {
                    mCurCardItemID = Instance.GetDefaultResID();
                }
                EquipDataMgr.Instance.CurCardItemID = mCurCardItemID;
                BSDataMgr.Instance.CurCardItemID = mCurCardItemID;
                return mCurCardItemID;
            }
            set
            {
                mCurCardItemID = value;
                EquipDataMgr.Instance.CurCardItemID = mCurCardItemID;
                BSDataMgr.Instance.CurCardItemID = mCurCardItemID;

                if (value == -1)
                {
                    LogMgr.UnityLog(string.Empty);
                }
            }
        }



        /// <summary>
        /// Refills the cached order from PanelCardTeam only while the cache is empty. A non-empty
        /// list is returned as is until something replaces or clears the public field.
        /// </summary>
        public List<int> CurSortCardIDList
        {
            get
            {
                if (m_curSortCardIDList.Count == 0)
                {
                    m_curSortCardIDList = PanelCardTeam.GetSortCardList();
                }
                return m_curSortCardIDList;
            }
        }
        #region 卡牌数据转移
        /// <summary>
        /// Hooks the card message events, then loads every config table. The Instance getter
        /// assigns mInstance before calling this method, so the Instance references here return the
        /// object being set up instead of creating another one.
        /// </summary>
        public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_INITLIST, Instance.onCardInitList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_ADD, Instance.OnNetCardAdd);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_EXP, Instance.OnNetCardExp);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_UPSTAR, Instance.OnNetCardUpStar);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_CHANGETEAM, Instance.OnNetChangeTeam);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_WAKEUP_LEVEL, Instance.OnCardWakeupLevel);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_HANDLE_WAKEUP_STONE, OnHandleWakeupStone);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CARD_SAVE_REFRESH_WAKEUP, OnSaveRefreshWakeup);
            loadCardBase();
            loadCardUpgrade();
            loadSkillUpgrade();
            loadCardBreakthrough();
            loadCardBreakthroughSpecial();
            loadCardRelationship();
        }

        /// <summary>
        /// Applies the new wakeup level to the card with this server UID. When the level becomes 1,
        /// it also sets all 27 wakeup property percentages to 100, the same values OnNetCardAdd
        /// gives a new card.
        /// </summary>
        private void OnCardWakeupLevel(GameEvent ge, EventParameter parameter)
        {
            MsgData_sPetJueXing msg = parameter.msgParameter as MsgData_sPetJueXing;

            PlayerAttr card = Instance.getCardByUID(msg.petuid);
            card.SetWakeupLevel(msg.newstar);
            if (msg.newstar == 1)
            {
                card.WakeupPropPercentList = new List<ushort>
                {
                    100, 100, 100, 100, 100, 100, 100, 100, 100,
                    100, 100, 100, 100, 100, 100, 100, 100, 100,
                    100, 100, 100, 100, 100, 100, 100, 100, 100
                };  //录新卡时,初始觉醒属性全都是最大值  为了提示玩家去洗练
            }
        }

        /// <summary>
        /// Replaces the card's wakeup percentages with the saved values from the message, then
        /// recomputes its attributes so the new percentages take effect.
        /// </summary>
        private void OnSaveRefreshWakeup(GameEvent ge, EventParameter parameter)
        {
            MsgData_sAptRandSave msg = parameter.msgParameter as MsgData_sAptRandSave;

            PlayerAttr card = Instance.getCardByUID(msg.petid);
            card.WakeupPropPercentList = msg.juexingprop;
            card.refreshAttrs();
        }
        /// <summary>
        /// 1- 四个栏目
        /// </summary>
        private void OnHandleWakeupStone(GameEvent ge, EventParameter parameter)
        {
            MsgData_sPetDoJuexing msg = parameter.msgParameter as MsgData_sPetDoJuexing;
            // Maps item quality to one of four buff slots. Qualities 0 to 3 share slot 0, and
            // qualities 4, 5 and 6 go to slots 1, 2 and 3, so a quality-5 stone lands in
            // WakeupBuffList[2]. The quality must be 0 to 6 for this lookup to stay in range.
            int[] qualityMapIndex = new int[] { 0, 0, 0, 0, 1, 2, 3 };
            PlayerAttr card = Instance.getCardByUID(msg.petid);

            // An unknown item ID ends the handler with no change.
            Configs.ItemDesc itemDes = Configs.CsvLoader.GetRecordItemDesc((int)msg.itemid);
            if (itemDes == null) return;

            // When ntype is 1, the stone's buff is written into its slot; any other value resets
            // that slot to 0.
            if (msg.ntype == 1)//1是使用 2是卸载
            {
                card.WakeupBuffList[qualityMapIndex[itemDes.itemQuality]] = HeroWakeupMgr.GetBuffByItem((int)msg.itemid);
            }
            else
            {
                card.WakeupBuffList[qualityMapIndex[itemDes.itemQuality]] = 0;
            }
        }
        /// <summary>
        /// Moves a card between team slots as the server reports. If either affected team is the
        /// current one, it sends the current lineup to analytics. It then always raises the
        /// operate-over event and calls MapMgr.EnterGuidMap.
        /// </summary>
        private void OnNetChangeTeam(GameEvent ge, EventParameter parameter)
        {
            MsgData_sPetChangeTeam msg = parameter.msgParameter as MsgData_sPetChangeTeam;
            LogMgr.UnityLog(string.Format("onPetChangeTeam result:{0} petuid:{1} oldteam:{2} oldteampos:{3} newteam:{4} newteampos:{5}",
                msg.result, msg.petuid, msg.oldteam, msg.oldteampos, msg.newteam, msg.newteampos));

            int oldTeamID = msg.oldteam;
            // Server positions are 1-based, with 0 meaning no position, so subtracting one turns 0
            // into -1 and the checks below skip it. For example, oldteampos 0 with newteampos 2
            // only places the card in slot 1 of the new team.
            int oldTeamPos = msg.oldteampos - 1;
            int newTeamID = msg.newteam;
            int newTeamPos = msg.newteampos - 1;

            // If no card has this UID, the lookup gives null, and that null is written into the
            // new slot, leaving it empty.
            PlayerAttr card = getCardByUID(msg.petuid);

            if (oldTeamPos >= 0)
            {
                mTeamDict[oldTeamID][oldTeamPos] = null;
            }
            if (newTeamPos >= 0)
            {
                mTeamDict[newTeamID][newTeamPos] = card;
            }

            // The analytics map holds three fields per slot (id, star level and breakthrough),
            // keyed by slot number 1 to 3, with "0" for an empty slot.
            if (oldTeamID == mCurTeamID || newTeamID == mCurTeamID)
            {//当前使用阵容 换装以后需要上报
                Dictionary<string, string> paramMap = new Dictionary<string, string>();
                paramMap["actorId"] = RENNOTIA.MainRole.Instance.actorid.ToString();

                int count = 0;

                foreach (BaseAttr curCard in GetDefaultTeam())
                {
                    if (curCard == null)
                    {
                        paramMap[string.Format("武将{0}id", count + 1)] = "0";
                        paramMap[string.Format("武将{0}星级", count + 1)] = "0";
                        paramMap[string.Format("武将{0}突破", count + 1)] = "0";
                    }
                    else
                    {
                        paramMap[string.Format("武将{0}id", count + 1)] = curCard.CardRecord.id.ToString();
                        paramMap[string.Format("武将{0}星级", count + 1)] = curCard.StarLevel.ToString();
                        paramMap[string.Format("武将{0}突破", count + 1)] = curCard.TuPoLevel.ToString();
                    }
                    ++count;
                }

                // Pads any slot past the end of the team array with zeros, so fields for slots 1
                // to 3 are present however long the array is.
                for (; count < 3; count++)
                {
                    paramMap[string.Format("武将{0}id", count + 1)] = "0";
                    paramMap[string.Format("武将{0}星级", count + 1)] = "0";
                    paramMap[string.Format("武将{0}突破", count + 1)] = "0";
                }

                // The change time comes from the server clock, formatted as year-month-day
                // hour:minute:second.
                paramMap["更改时间"] = RENNOTIA.MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");

                DataAnalyser.instance.OnEvent("玩家使用武将", paramMap);
            }

            //添加卡牌阵位变化抛事件
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_CHANGETEAM_OPERATE_OVER, null);

            MapMgr.Instance.EnterGuidMap();

        }

        /// <summary>
        /// Sets the card's new star level, asks the card info UI to refresh, then raises the
        /// completion event with the card's server UID in intParameter.
        /// </summary>
        private void OnNetCardUpStar(GameEvent ge, EventParameter parameter)
        {
            MsgData_sPetUpStar msg = parameter.msgParameter as MsgData_sPetUpStar;
            LogMgr.UnityLog(string.Format("onPetUpStar result:{0} petuid:{1} petoldstar:{2} petnewstar:{3}",
                msg.result, msg.petuid, msg.oldstar, msg.newstar));

            PlayerAttr curCard = CardMgr.Instance.getCardByUID(msg.petuid);

            curCard.SetStarLevel(msg.newstar);

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_CARD_INFO, null);


            EventParameter parameter2 = new EventParameter();
            parameter2.intParameter = msg.petuid;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_UPSTAR_Complete, parameter2);


        }

        /// <summary>
        /// The level-up event fires before the card is updated, because the check needs the stored
        /// level to compare with the incoming one. The original message parameter is forwarded to
        /// the event, and messages for unknown UIDs are ignored.
        /// </summary>
        private void OnNetCardExp(GameEvent ge, EventParameter parameter)
        {
            MsgData_sPetAddExp msg = parameter.msgParameter as MsgData_sPetAddExp;
            LogMgr.UnityLog(string.Format("onPetAddExp petuid:{0} level:{1} exp:{2}",
                msg.petuid, msg.level, msg.exp));

            PlayerAttr card = getCardByUID(msg.petuid);
            if (null != card)
            {
                if (card.Level < msg.level)                //检查是否升级
                {
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_LEVEL_UP, parameter); //玩家升级
                }
                card.setExp(msg.exp);
                card.SetLevel(msg.level);

            }
        }

        /// <summary>
        /// Builds a card from a single-card server message. Experience starts at 0 and only the
        /// first four equipment slots are filled. Wakeup starts at level 0 with all 27 percentages
        /// at 100 and four empty buff slots. After the add, every card in the list, not just the
        /// new one, gets the relationship list and recomputes its attributes.
        /// </summary>
        private void OnNetCardAdd(GameEvent ge, EventParameter parameter)
        {
            MsgData_sPetAdd msg = parameter.msgParameter as MsgData_sPetAdd;
            LogMgr.UnityLog(string.Format("onPetAdd petuid:{0} petid:{1} petlevel:{2} petstar:{3}",
                msg.petuid, msg.petid, msg.level, msg.star));
            PlayerAttr card = new PlayerAttr();
            card.setResID(msg.petid);
            card.SetLevel(msg.level);
            card.SetStarLevel(msg.star);
            card.setExp(0);
            card.setServerID(msg.petuid);
            card.SetZhuZhan(ZhuZhanMgr.Instance.localZhuZhanData);

            card.EquipArray[0] = msg.equip1;
            card.EquipArray[1] = msg.equip2;
            card.EquipArray[2] = msg.equip3;
            card.EquipArray[3] = msg.equip4;

            card.TuPoLevel = msg.quality;
            card.SetSkillLevelData(new int[] {
                msg.inbornskill1,
                msg.inbornskill2,
                msg.inbornskill3
            });

            #region 把装备上的英雄id设置成 card.ServerID;
            // Each of the four equipment entries is looked up in the bag by index and tagged with
            // the new card's server UID as its owner. A missing item is logged and skipped, and
            // the remaining items are still tagged.
            ItemDataInfo eqItem = null;
            eqItem = BagMgr.Instance.GetItemByIndex(msg.equip1);
            if (eqItem != null)
            {
                eqItem.ItemEquipAttr.mRoleID = msg.petuid;
            }
            else
            {
                Debug.LogError("OnNetCardAdd error !!!!!!!!!");
            }
            eqItem = BagMgr.Instance.GetItemByIndex(msg.equip2);
            if (eqItem != null)
            {
                eqItem.ItemEquipAttr.mRoleID = msg.petuid;
            }
            else
            {
                Debug.LogError("OnNetCardAdd error !!!!!!!!!");
            }
            eqItem = BagMgr.Instance.GetItemByIndex(msg.equip3);
            if (eqItem != null)
            {
                eqItem.ItemEquipAttr.mRoleID = msg.petuid;
            }
            else
            {
                Debug.LogError("OnNetCardAdd error !!!!!!!!!");
            }
            eqItem = BagMgr.Instance.GetItemByIndex(msg.equip4);
            if (eqItem != null)
            {
                eqItem.ItemEquipAttr.mRoleID = msg.petuid;
            }
            else
            {
                Debug.LogError("OnNetCardAdd error !!!!!!!!!");
            }
            #endregion

            card.WakeupLevel = 0;
            card.WakeupPropPercentList = new List<ushort>
            {//这个是获取新卡时 属性加一遍
                100, 100, 100, 100, 100, 100, 100, 100, 100,
                100, 100, 100, 100, 100, 100, 100, 100, 100,
                100, 100, 100, 100, 100, 100, 100, 100, 100
            };
            card.SetWakeupBuffList(new List<int> { 0, 0, 0, 0 });
            card.SetGirlInfo(GirlMgr.Instance.GirlInfo);
            card.SetGuildSkillInfo(GuildDataMgr.Instance.GuildSkillInfo);
            // addCard may reject a card whose name is already present; the loop below runs either
            // way.
            Instance.addCard(card);
            foreach (PlayerAttr player in mCardList)
            {
                player.SetQingYuanHeroes(qinYanCardList);
                player.refreshAttrs();
            }
        }
        /// <summary>
        /// Rebuilds the whole roster and all team assignments from the server's full list. The
        /// reset at the start matches ClearData.
        /// </summary>
        public void onCardInitList(GameEvent ge, EventParameter parameter)
        {
            mCardList.Clear();
            foreach (BaseAttr[] msg in mTeamDict.Values)
            {
                for (int i = 0; i < 3; i++)
                {
                    msg[i] = null;
                }
            }
            CurTeam = mTeamDict[1];

            MsgData_sPetSendList msgData = parameter.msgParameter as MsgData_sPetSendList;
            foreach (MsgData_stPetData msg in msgData.petdata)
            {
                LogMgr.UnityLog(
                    string.Format("petuid:{0} petid:{1} petlevel:{2} petstar:{3} petteamlist:{4} petequip:{5} {6} {7} {8} {9} {10}",
                    msg.petuid, msg.petid, msg.level, msg.star, msg.teamlist, msg.equip1, msg.equip2, msg.equip3, msg.equip4, msg.equip5, msg.equip6));
                // Unlike OnNetCardAdd, each entry fills all fifteen equipment slots and takes its
                // experience, wakeup level, percentages and four buffs from the message.
                PlayerAttr card = new PlayerAttr();

                card.setResID(msg.petid);
                card.SetLevel(msg.level);
                card.SetStarLevel(msg.star);
                card.setExp(msg.exp);
                card.setServerID(msg.petuid);

                card.SetZhuZhan(ZhuZhanMgr.Instance.localZhuZhanData);

                card.TuPoLevel = msg.quality;
                card.EquipArray[0] = msg.equip1;
                card.EquipArray[1] = msg.equip2;
                card.EquipArray[2] = msg.equip3;
                card.EquipArray[3] = msg.equip4;
                card.EquipArray[4] = msg.equip5;
                card.EquipArray[5] = msg.equip6;
                card.EquipArray[6] = msg.equip7;
                card.EquipArray[7] = msg.equip8;
                card.EquipArray[8] = msg.equip9;
                card.EquipArray[9] = msg.equip10;
                card.EquipArray[10] = msg.equip11;
                card.EquipArray[11] = msg.equip12;
                card.EquipArray[12] = msg.equip13;
                card.EquipArray[13] = msg.equip14;
                card.EquipArray[14] = msg.equip15;
                card.SetSkillLevelData(new int[] {
                    msg.inbornskill1,
                    msg.inbornskill2,
                    msg.inbornskill3
                });

                card.WakeupLevel = msg.juexinglevel;
                card.WakeupPropPercentList = msg.juexingprop;


                card.SetWakeupBuffList(new List<int> { HeroWakeupMgr.GetBuffByItem(msg.acqskill1),
                    HeroWakeupMgr.GetBuffByItem(msg.acqskill2),
                    HeroWakeupMgr.GetBuffByItem(msg.acqskill3),
                    HeroWakeupMgr.GetBuffByItem(msg.acqskill4)  });

                card.SetGirlInfo(GirlMgr.Instance.GirlInfo);

                card.SetGuildSkillInfo(GuildDataMgr.Instance.GuildSkillInfo);

                // An entry whose ResID is already in the roster is logged and skipped before it is
                // added or placed in any team, and the card built above is dropped.
                if (getCard(msg.petid) != null)
                {
                    Debug.LogError("重复添加卡牌了，请检查帐号信息!!!!");
                    continue;
                }
                addCard(card);
                // getTeamPos gives one byte per team. Index i stands for team i + 1, and the byte
                // is the 1-based slot, with 0 meaning the card is not in that team. For example,
                // bytes {0, 2, 0, 0} put the card in slot 1 of team 2. The array must not be
                // longer than TEAM_COUNT, and each non-zero byte must be 1 to 3.
                byte[] teamList = NetLogicGame.Instance.getTeamPos(msg.teamlist);
                for (int i = 0; i < teamList.Length; i++)
                {
                    byte pos = teamList[i];
                    if (pos != 0)
                    {
                        BaseAttr[] team = mTeamDict[i + 1];
                        team[pos - 1] = card;
                    }
                }
                // The relationship list is handed to every card after each addition, so by the end
                // of the outer loop each card holds the list for the full roster.
                foreach (PlayerAttr player in mCardList)
                {
                    player.SetQingYuanHeroes(qinYanCardList);
                }
            }
            // Runs once, after the whole list is processed, so it sees the completed teams.
            YuanZhengMgr.Instance.InitTeamData();
        }
        /// <summary>
        /// Cached PlayerAttr copy of mCardList, used as the relationship hero list.
        /// </summary>
        List<PlayerAttr> m_qinYanCardList = new List<PlayerAttr>();
        /// <summary>
        /// Rebuilds the cache only when its count differs from mCardList, so a change that keeps
        /// the same count returns the old list. The foreach casts each entry to PlayerAttr, which
        /// throws for an entry of any other type.
        /// </summary>
        public List<PlayerAttr> qinYanCardList
        {
            get
            {
                if (m_qinYanCardList.Count != mCardList.Count)
                {
                    m_qinYanCardList = new List<PlayerAttr>();
                    foreach (PlayerAttr baseAttr in mCardList)
                    {
                        m_qinYanCardList.Add(baseAttr);
                    }
                }
                return m_qinYanCardList;
            }

        }
        #endregion
        /// <summary>
        /// 装备数据变化
        /// </summary>
        public void onEquipDataChange(int cardID)
        {
            // Finds the card by server UID and recomputes its attributes; unknown IDs are ignored.
            PlayerAttr card = getCardByUID(cardID);
            if (null != card)
            {
                card.refreshAttrs();
            }
        }

        public void onEquipDataChangeByResID(int cardResID)
        {
            // Same refresh as onEquipDataChange, but the card is found by ResID.
            PlayerAttr card = getCard(cardResID);
            if (null != card)
            {
                card.refreshAttrs();
            }
        }
        /// <summary>
        /// 卡牌数据变化
        /// </summary>
        public void onCardDataChange(ulong cardID)
        {
        }

        /// <summary>
        /// 刷新所有卡牌的属性
        /// </summary>
        public void OnRefreshAllAttr()
        {
            // Recomputes the attributes of every roster entry that is a PlayerAttr.
            for (int i = 0; i < mCardList.Count; i++)
            {
                PlayerAttr card = mCardList[i] as PlayerAttr;
                if (card != null)
                {
                    card.refreshAttrs();
                }
            }
        }

        public void RefreshAllGuildSkill()
        {
            // Pushes the current guild skill info into each card. Attributes are not recomputed
            // here, so a refresh must follow for the new info to show.
            for (int i = 0; i < mCardList.Count; ++i)
            {
                PlayerAttr card = mCardList[i] as PlayerAttr;
                if (card != null)
                {
                    card.SetGuildSkillInfo(GuildDataMgr.Instance.GuildSkillInfo);
                }
            }
        }

        public void OnRefreshTeamAttr()
        {
            // Recomputes attributes only for the cards placed in the current team.
            for (int i = 0; i < CurTeam.Length; i++)
            {
                PlayerAttr card = CurTeam[i] as PlayerAttr;
                if (card != null)
                {
                    card.refreshAttrs();
                }
            }
        }

        /// <summary>
        /// Sums PowerCount over the filled slots of the current team; an empty team gives 0.
        /// </summary>
        public int getFightPower()
        {
            int length = CurTeam.Length;
            int fight = 0;
            for (int i = 0; i < length; i++)
            {
                if (CurTeam[i] != null)
                {
                    fight += CurTeam[i].PowerCount;
                }
            }
            return fight;
        }



        public Dictionary<int, CardBase[]> CardBaseMap
        {
            get { return m_cardBaseMap; }
            set { m_cardBaseMap = value; }
        }

        /// <summary>
        /// Star levels are 1-based, so star 1 reads index 0. Returns null for an unknown card ID.
        /// The star level is not range-checked, so it must be 1 to 20.
        /// </summary>
        public CardBase getCardBase(int cardID, int cardStarLevel)
        {
            CardBase[] cardBase;
            if (m_cardBaseMap.TryGetValue(cardID, out cardBase))
            {
                return cardBase[cardStarLevel - 1];
            }
            return null;
        }

        /// <summary>
        /// Groups CardBase rows by card ID into 20-slot arrays indexed by starLevel - 1. A later
        /// row with the same card and star replaces the earlier one, and stars with no row stay
        /// null.
        /// </summary>
        public void loadCardBase()
        {
            CsvTable table = CsvMgr.Instance.loadFile("CardBase");
            for (int i = 0; i < table.mList.Count; i++)
            {
                CardBase pro = table.mList[i] as CardBase;
                CardBase[] tmp;
                if (m_cardBaseMap.TryGetValue(pro.cardID, out tmp))
                {
                    tmp[pro.starLevel - 1] = pro;
                }
                else
                {
                    tmp = new CardBase[20];
                    tmp[pro.starLevel - 1] = pro;
                    m_cardBaseMap.Add(pro.cardID, tmp);
                }
            }
        }

        public Dictionary<int, CardUpgrade[]> CardUpgradeMap
        {
            get { return m_cardUpgradeMap; }
            set { m_cardUpgradeMap = value; }
        }

        /// <summary>
        /// Level is 1-based. Above the table size (120) it logs an error and returns null. A level
        /// that had no row in the file also comes back as null.
        /// </summary>
        public CardUpgrade getCardUpgrade(int type, int level)
        {
            CardUpgrade[] cardUpgrade;
            if (m_cardUpgradeMap.TryGetValue(type, out cardUpgrade))
            {
                if (level > cardUpgrade.Length)
                {
                    LogMgr.UnityError("卡牌 升级等级>  最大等级!");
                    return null;
                }
                return cardUpgrade[level - 1];
            }
            return null;
        }

        /// <summary>
        /// Groups rows by upgrade type into 120-slot arrays indexed by level - 1.
        /// </summary>
        public void loadCardUpgrade()
        {
            CsvTable table = CsvMgr.Instance.loadFile("CardUpgrade");
            for (int i = 0; i < table.mList.Count; i++)
            {
                CardUpgrade pro = table.mList[i] as CardUpgrade;
                CardUpgrade[] tmp;
                if (m_cardUpgradeMap.TryGetValue(pro.type, out tmp))
                {
                    tmp[pro.level - 1] = pro;
                }
                else
                {
                    tmp = new CardUpgrade[120];
                    tmp[pro.level - 1] = pro;
                    m_cardUpgradeMap.Add(pro.type, tmp);
                }
            }
        }

        public Dictionary<int, CardBreakthrough[]> CardBreakthroughMap
        {
            get { return m_cardBreakthroughMap; }
            set { m_cardBreakthroughMap = value; }
        }
        /// <summary>
        /// Configs.CardBreakthrough
        /// </summary>
        /// <param name="breakthroughLevel">当前突破等级 :已突破几次</param>
        public CardBreakthrough getCardBreakthrough(int type, int breakthroughLevel)
        {
            // Unlike the other lookups, this index is 0-based to match its loader. Level 0 reads
            // index 0, and anything above 19 logs an error and returns null.
            CardBreakthrough[] cardBreakthrough;
            if (m_cardBreakthroughMap.TryGetValue(type, out cardBreakthrough))
            {
                if (breakthroughLevel > cardBreakthrough.Length - 1)
                {
                    LogMgr.UnityError("突破等级>  最大等级!");
                    return null;
                }
                return cardBreakthrough[breakthroughLevel];
            }
            return null;
        }

        /// <summary>
        /// Groups rows by card type into 20-slot arrays indexed by breakthroughLevel itself, so
        /// levels 0 to 19 fit.
        /// </summary>
        public void loadCardBreakthrough()
        {
            CsvTable table = CsvMgr.Instance.loadFile("CardBreakthrough");
            for (int i = 0; i < table.mList.Count; i++)
            {
                CardBreakthrough pro = table.mList[i] as CardBreakthrough;
                CardBreakthrough[] tmp;
                if (m_cardBreakthroughMap.TryGetValue(pro.cardtype, out tmp))
                {
                    tmp[pro.breakthroughLevel] = pro;
                }
                else
                {
                    tmp = new CardBreakthrough[20];
                    tmp[pro.breakthroughLevel] = pro;
                    m_cardBreakthroughMap.Add(pro.cardtype, tmp);
                }
            }
        }


        /// <summary>
        /// Levels below 1 are raised to 1, so 0 or a negative level returns the first row. Levels
        /// above 20 log an error and return null.
        /// </summary>
        public SkillUpgrade getSkillUpgrade(int skillID, int level)
        {
            level = Math.Max(level, 1);
            SkillUpgrade[] cardUpgrade;
            if (m_SkillUpgrade.TryGetValue(skillID, out cardUpgrade))
            {
                if (level > cardUpgrade.Length)
                {
                    LogMgr.UnityError("技能等级>  最大等级!");
                    return null;
                }
                return cardUpgrade[level - 1];
            }
            return null;
        }

        /// <summary>
        /// Groups rows by skill ID into 20-slot arrays indexed by skillLevel - 1.
        /// </summary>
        public void loadSkillUpgrade()
        {
            CsvTable table = CsvMgr.Instance.loadFile("SkillUpgrade");
            for (int i = 0; i < table.mList.Count; i++)
            {
                SkillUpgrade pro = table.mList[i] as SkillUpgrade;
                SkillUpgrade[] tmp;
                if (m_SkillUpgrade.TryGetValue(pro.skillID, out tmp))
                {
                    tmp[pro.skillLevel - 1] = pro;
                }
                else
                {
                    tmp = new SkillUpgrade[20];
                    tmp[pro.skillLevel - 1] = pro;
                    m_SkillUpgrade.Add(pro.skillID, tmp);
                }
            }
        }
        /// <summary>
        /// 卡牌独特突破表 到满突破才有的奖励
        /// </summary>
        public Dictionary<int, CardBreakthroughSpecial[]> CardBreakthroughSpecial
        {
            get { return m_cardBreakthroughSpecial; }
            set { m_cardBreakthroughSpecial = value; }
        }

        /// <param name="breakthroughLevel">要访问的</param>
        public CardBreakthroughSpecial getCardBreakthroughSpecial(int cardID, int breakthroughLevel)
        {
            // Breakthrough level is 1-based here and not range-checked, so it must be 1 to 20. A
            // missing card ID is logged and gives null.
            CardBreakthroughSpecial[] cardBreakthrough;
            if (m_cardBreakthroughSpecial.TryGetValue(cardID, out cardBreakthrough))
            {
                return cardBreakthrough[breakthroughLevel - 1];
            }
            LogMgr.UnityError("找不到CardBreakthroughSpecial表突破 cardID:" + cardID + "   breakthroughLevel:" + breakthroughLevel);
            return null;
        }

        /// <summary>
        /// Groups rows by card ID into 20-slot arrays indexed by breakthroughLevel - 1.
        /// </summary>
        public void loadCardBreakthroughSpecial()
        {
            CsvTable table = CsvMgr.Instance.loadFile("CardBreakthroughSpecial");
            for (int i = 0; i < table.mList.Count; i++)
            {
                CardBreakthroughSpecial pro = table.mList[i] as CardBreakthroughSpecial;
                CardBreakthroughSpecial[] tmp;
                if (m_cardBreakthroughSpecial.TryGetValue(pro.cardID, out tmp))
                {
                    tmp[pro.breakthroughLevel - 1] = pro;
                }
                else
                {
                    tmp = new CardBreakthroughSpecial[20];
                    tmp[pro.breakthroughLevel - 1] = pro;
                    m_cardBreakthroughSpecial.Add(pro.cardID, tmp);
                }
            }
        }

        /// <summary>
        /// Returns the stored four-slot array itself, or null for a card with no rows. Trailing
        /// slots stay null when a card has fewer than four relationships.
        /// </summary>
        public CardRelationship[] getQingYuan(int cardID)
        {
            CardRelationship[] qingyan = null;
            if (m_dictQingYuan.TryGetValue(cardID, out qingyan))
            {
                return qingyan;
            }
            return null;
        }

        /// <summary>
        /// Stores up to four relationships per card, in file order. The counter restarts only when
        /// a card ID first appears, so each card's rows must form one contiguous run. A fifth row,
        /// or any row that throws, is logged by the catch and skipped, and loading continues.
        /// </summary>
        public void loadCardRelationship()
        {
            CsvTable table = CsvMgr.Instance.loadFile("CardRelationship");
            int count = 0;
            for (int i = 0; i < table.mList.Count; i++)
            {
                try
                {
                    CardRelationship pro = table.mList[i] as CardRelationship;
                    CardRelationship[] tmp;
                    if (m_dictQingYuan.TryGetValue(pro.cardId, out tmp))
                    {
                        tmp[count++] = pro;
                    }
                    else
                    {
                        tmp = new CardRelationship[4];
                        count = 0;
                        tmp[count++] = pro;
                        m_dictQingYuan.Add(pro.cardId, tmp);
                    }
                }
                catch (System.Exception e)
                {
                    LogMgr.UnityError(e.ToString());
                }
            }
        }
    }
}
