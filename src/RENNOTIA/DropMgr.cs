/*
 * Turns a dungeon's award result into per-monster drop tables, spawns pooled drop visuals when
 * monsters die, and flies them toward the HUD when they are picked up. After a scene loads outside
 * map 1 it requests award info, and the reply is copied into Resulrdata. InitDropInfoData then
 * splits gold, exp and the item count across the scene's spawn list. On each monster-death event
 * GenerateDropItemInfo rolls that monster's entries. Exp shows as a floating tip, while money and
 * items are placed from the pools built by InitObjAfterLoadScene and added to running totals.
 * PickDropItem and PickAllDrops return drops to the pools and the unused list.
 */
using System.Collections.Generic;
using UnityEngine;
using Configs;

namespace RENNOTIA
{
    public partial class DropMgr : IModule
    {
        /// <summary>
        /// Holds a copy of the last award result; InitDropInfoData reads its gold, exp and itemnum
        /// to build the drop table.
        /// </summary>
        public MsgData_sSynFuBenResult Resulrdata = new MsgData_sSynFuBenResult();
        /// <summary>
        /// These are the default endpoints for pick flights. GetPaueBarPos replaces both with the
        /// pause bar's gold and item anchors once the bar is found and active.
        /// </summary>
        private UnityEngine.Vector3 goldUIEndPos = new UnityEngine.Vector3(174, 377, 0);
        private UnityEngine.Vector3 ItemUIEndPos = new UnityEngine.Vector3(301, 377, 0);
        /// <summary>
        /// DROPTYPE_MONEY is 0, so a default-initialized DropDataInfo or MonsterDropItem counts as
        /// money, and DropMoney relies on this.
        /// </summary>
        public enum DROP_TYPE
        {
            DROPTYPE_MONEY = 0, // 掉落金钱
            DROPTYPE_ITEM,      // 掉落物品
            DROPTYPE_EXP,		//掉落经验
            DROPTYPE_UNK        // 未知类型
        }
        /// <summary>
        /// One roll in a monster's drop list. dropRatio is the percent passed to IsGenerateSucces.
        /// param1 is a gold amount for money, an item id for items and an exp amount for exp.
        /// </summary>
        private struct DropDataInfo
        {
            public DROP_TYPE dropType;      //掉落类型
            public int dropRatio;         // 掉落物品几率
            public int param1;				// 第一参数
        }
        private struct ItemDisplayInfo
        {
            public int iID;                 // 物品id
            public string itemName;         // 物品名字
            public string itemFallEftName;  // 物品下落特效
            public string itemStayEftName;  // 物品停留特效
            public string itemDropAnim;     // 物品掉落动画
        }
        /// <summary>
        /// A drop currently on the ground, or a recycled one waiting in the unused list. It is a
        /// value type, so edits only stick through ref parameters or by storing the struct back
        /// into a list.
        /// </summary>
        public struct MonsterDropItem
        {
            public DROP_TYPE dropType;          // 掉落物品类型
            public UnityEngine.Vector3 dropPosition;	// 物品掉落位置
            public int param1;				// 第一参数
            public GameObject dropItemObj;
        }
        public bool m_bAllDrop;
        PauseBarImpl PauseBar;

        // 怪物死亡掉落编号表
        private Dictionary<int, List<DropMgr.DropDataInfo>> m_DropDataDict;
        /// <summary>
        /// Maps item id to the number of item drops spawned, not to item quantities; for example,
        /// two drops of item 1 give [1]=2.
        /// </summary>
        public Dictionary<int, int> m_TotalItemdict = new Dictionary<int, int>();

        /// <summary>
        /// Drops still on the ground, searched by object in PickDropItem, and retired structs
        /// reused last-in-first-out when new drops are created.
        /// </summary>
        private List<MonsterDropItem> m_MonsterDropItemList = new List<MonsterDropItem>();
        private List<MonsterDropItem> m_UnusedDropItemList = new List<MonsterDropItem>();
        /// <summary>
        /// Sum of param1 over money drops spawned since the last InitDropInfoData.
        /// </summary>
        public int m_TotalDropMoneyValue = 0;

        private GameObjectPool m_moneyEftObjectPool = null;         // 金钱特效对象池
        private GameObjectPool m_itemEftObjectPool = null;          // 物品特效对象池
        private GameObjectPool m_pickEftObjectPool = null;          // 拾取飞行粒子对象池
        private EventMgr m_EventMgr;
        private ResourceLoader m_ResourceLoader;
        #region IModule interface

        void OnDestroy()
        {
            // Undoes the subscription made in InitializeSrv, so m_EventMgr must have been set
            // there first.
            m_EventMgr.RemoveListener(GameEvent.GE_MONSTER_DEATH, EventFunction);
        }


		void OnEnable()
		{
            // Each listener is removed before it is added, so repeated enables never register the
            // same handler twice.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_GETAWARDINFO, EventFubenGetawardInfo);
			CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_GETAWARDINFO, EventFubenGetawardInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_AFTER_LOADSCENE, EventGE_AFTER_LOADSCENE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_AFTER_LOADSCENE, EventGE_AFTER_LOADSCENE);
		}
		void OnDisable()
		{
			CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_GETAWARDINFO, EventFubenGetawardInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_AFTER_LOADSCENE, EventGE_AFTER_LOADSCENE);
        }

        void EventGE_AFTER_LOADSCENE(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_AFTER_LOADSCENE:
                    {
                        // Map 1 gets no award request, so no drop table is rebuilt for it.
                        if (MainRole.Instance.mapid == 1)
                        {
                            return;
                        }
                        NetLogicGame.Instance.sendGetFubenAwardInfo(0);
                        break;
                    }
            }
        }

		void EventFubenGetawardInfo(GameEvent ge, EventParameter parameter)
		{
            switch (ge)
            {
                case GameEvent.GE_MSG_FUBEN_GETAWARDINFO:
                    {
                        // Clearing the cached bar makes the next GetPaueBarPos look it up again
                        // and refresh the flight endpoints.
                        PauseBar = null;
                        MsgData_sSynFuBenResult msgdata_sSynFuBenResult = parameter.msgParameter as MsgData_sSynFuBenResult;
                        if (null == msgdata_sSynFuBenResult)
                            return;
                        DROP_TYPE dropType = DROP_TYPE.DROPTYPE_UNK;
                        // The UI is sent DROPTYPE_UNK with the change event before the new result
                        // is stored.
                        EventToUI.SetArg(UIEventArg.Arg1, dropType);
                        EventToUI.SendEvent("UI_GoldAndItemChange");
                        Resulrdata.fbid = msgdata_sSynFuBenResult.fbid;
                        Resulrdata.grade = msgdata_sSynFuBenResult.grade;
                        Resulrdata.usetime = msgdata_sSynFuBenResult.usetime;
                        Resulrdata.killMonst = msgdata_sSynFuBenResult.killMonst;
                        Resulrdata.death = msgdata_sSynFuBenResult.death;
                        Resulrdata.exp = msgdata_sSynFuBenResult.exp;
                        Resulrdata.exppower = msgdata_sSynFuBenResult.exppower;
                        Resulrdata.yuanbao = msgdata_sSynFuBenResult.yuanbao;
                        Resulrdata.cardexp = msgdata_sSynFuBenResult.cardexp;
                        Resulrdata.gold = msgdata_sSynFuBenResult.gold;
                        Resulrdata.huoli = msgdata_sSynFuBenResult.huoli;
                        Resulrdata.xiyubi = msgdata_sSynFuBenResult.xiyubi;
                        Resulrdata.wood = msgdata_sSynFuBenResult.wood;
                        Resulrdata.itemnum = msgdata_sSynFuBenResult.itemnum;
                        // Each entry is copied into a new object in a new list, so Resulrdata
                        // keeps no reference to the message's lists or items.
                        Resulrdata.item = new List<MsgData_stFuBenAwardItem>();
                        for (int i = 0; i < msgdata_sSynFuBenResult.item.Count; i++)
                        {
                            MsgData_stFuBenAwardItem msgdata_stFuBenAwardItem = new MsgData_stFuBenAwardItem();
                            msgdata_stFuBenAwardItem.count = msgdata_sSynFuBenResult.item[i].count;
                            msgdata_stFuBenAwardItem.itemid = msgdata_sSynFuBenResult.item[i].itemid;
                            Resulrdata.item.Add(msgdata_stFuBenAwardItem);
                        }
                        Resulrdata.sweepitem = new List<MsgData_stFuBenAwardItem>();
                        for (int i = 0; i < msgdata_sSynFuBenResult.sweepitem.Count; i++)
                        {
                            MsgData_stFuBenAwardItem msgdata_stFuBenAwardItem = new MsgData_stFuBenAwardItem();
                            msgdata_stFuBenAwardItem.count = msgdata_sSynFuBenResult.sweepitem[i].count;
                            msgdata_stFuBenAwardItem.itemid = msgdata_sSynFuBenResult.sweepitem[i].itemid;
                            Resulrdata.sweepitem.Add(msgdata_stFuBenAwardItem);
                        }
                        // This must run after the copy, because it reads the freshly stored gold,
                        // exp and itemnum.
                        InitDropInfoData();
                        break;
                    }
            }
		}
        public override bool LoadSrv(IModuleServer IModuleSrv)
        {
            // Registers this instance as GDropMgr; GetTipsTextWithDropItemObject reaches the
            // manager back through that slot.
            ModuleServer srv = (ModuleServer)IModuleSrv;
            srv.GDropMgr = this;
            return true;
        }
        public override void InitializeSrv()
        {
            // The loader is needed later by InitObjAfterLoadScene, and the event manager by
            // OnDestroy, so this must run before either.
            m_ResourceLoader = CoreEntry.gResLoader;
            m_EventMgr = CoreEntry.gEventMgr;
            m_EventMgr.AddListener(GameEvent.GE_MONSTER_DEATH, EventFunction);
        }

        public static IModule Newer(GameObject go)
        {
            IModule iMoudle = go.AddComponent<DropMgr>();
            return iMoudle;
        }
        #endregion
        #region 外部接口
        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_MONSTER_DEATH:
                    {
                        // The event carries the dead monster's object; only objects with an
                        // ActorBase roll drops, using its resid as the table key.
                        GameObject monsterObject = parameter.goParameter;
                        ActorBase module = monsterObject.GetComponent<ActorBase>();
                        if (null != module)
                        {
                            GenerateDropItemInfo(module.resid, monsterObject.transform);
                        }

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws 0 to 99 and succeeds when the draw is at most ratio. A ratio of 100 always
        /// succeeds, a ratio of 30 succeeds on 31 of 100 draws, and a negative ratio never does.
        /// </summary>
        bool IsGenerateSucces(int ratio)
        {
            // 执行掉落公式
            int num = Random.Range(0, 100);
            if (num <= ratio)
            {
                return true;
            }

            return false;
        }
       
        /// <summary>
        /// Rolls each of the monster's entries independently from the monster's position. Exp
        /// entries only show a tip, while money and item entries become tracked ground drops and
        /// update the totals.
        /// </summary>
        void GenerateDropItemInfo(int monsterResId, Transform monster)
        {
            if (monsterResId <= 0 || m_DropDataDict == null)
                return;

            List<DropMgr.DropDataInfo> DropDataList = null;
            if (!m_DropDataDict.TryGetValue(monsterResId, out DropDataList))
                return;
            UnityEngine.Vector3 dropPos = monster.transform.position;
            for (int i = 0; i < DropDataList.Count; ++i)
            {
                DropDataInfo dropItemInfo = DropDataList[i];
                // 掉落是否成功
                if (!IsGenerateSucces(dropItemInfo.dropRatio))
                    continue;

                if (dropItemInfo.dropType == DROP_TYPE.DROPTYPE_EXP)
                {
                    // The exp tip needs a main player, a loaded SkillTipsMgr frame and an E_top
                    // child on the monster; if any is missing the exp roll shows nothing.
                    if (CoreEntry.gTeamMgr != null
                        && CoreEntry.gTeamMgr.MainPlayer != null)
                    {
                       
                        GameObject go;

                        if (FrameManager.FM.QueryFrameWithName("SkillTipsMgr",out go))
                        {
                            if (!go.activeInHierarchy)
                                FrameManager.FM.ShowUIByName("SkillTipsMgr");

                            Transform Trans = monster.transform.FindChild("E_top");
 
                            if(Trans)
                            {
                                SkillTips tip = SkillTipsMgr.Instance.GetSkillTips(SkillTipsType.DropExpTips);
                                tip.SetText("经验 +" + dropItemInfo.param1.ToString(), SkillTipsType.DropExpTips);
                                tip.SetOwner(Trans);
                                
                            }
                        }

                       
                    }
                }
                else
                {
                    // 随机生成掉落物品位置
                    MonsterDropItem dropItem;
                    // A retired struct is reused when one is available; new ones start with no
                    // object, and DisplayDropShow fills the object in.
                    if (m_UnusedDropItemList.Count > 0)
                    {
                        dropItem = m_UnusedDropItemList[m_UnusedDropItemList.Count - 1];
                        m_UnusedDropItemList.RemoveAt(m_UnusedDropItemList.Count - 1);
                    }
                    else
                    {
                        dropItem = new MonsterDropItem();
                        dropItem.dropItemObj = null;
                    }
                    dropItem.dropType = dropItemInfo.dropType;
                    dropItem.param1 = dropItemInfo.param1;

                    // SetDropItemsPos writes the placed position into the struct by ref, and that
                    // position is then used for the visual and later as the pick flight's start.
                    SetDropItemsPos(dropPos, ref dropItem.dropPosition);

                    DisplayDropShow(dropItem.dropPosition, ref dropItem);
                    // The drop is tracked even when DisplayDropShow could not attach an object
                    // because the item desc or the pool was missing.
                    m_MonsterDropItemList.Add(dropItem);
                    // Money adds its amount to the total; any other type counts one drop under its
                    // item id.
                    if (dropItem.dropType == (int)DROP_TYPE.DROPTYPE_MONEY)
                    {
                        m_TotalDropMoneyValue += dropItem.param1;
                    }
                    else
                    {
                        int num = 0;
                        if (m_TotalItemdict.TryGetValue(dropItem.param1, out num))
                        {
                            m_TotalItemdict[dropItem.param1] = ++num;
                        }
                        else
                        {
                            m_TotalItemdict.Add(dropItem.param1, 1);
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Spawns a single money drop worth value at vPos outside the monster drop tables, using
        /// the same reuse, display and totals path as GenerateDropItemInfo.
        /// </summary>
        public void DropMoney(Vector3 vPos, int value = 100)
        {
            // A default DropDataInfo is used only for its dropType, which is DROPTYPE_MONEY.
            DropMgr.DropDataInfo dropItemInfo = new DropMgr.DropDataInfo();
            // 随机生成掉落物品位置
            MonsterDropItem dropItem;
            if (m_UnusedDropItemList.Count > 0)
            {
                dropItem = m_UnusedDropItemList[m_UnusedDropItemList.Count - 1];
                m_UnusedDropItemList.RemoveAt(m_UnusedDropItemList.Count - 1);
            }
            else
            {
                dropItem = new MonsterDropItem();
                dropItem.dropItemObj = null;
            }
            dropItem.dropType = dropItemInfo.dropType;
            dropItem.param1 = value;

            SetDropItemsPos(vPos, ref dropItem.dropPosition);

            DisplayDropShow(dropItem.dropPosition, ref dropItem);
            m_MonsterDropItemList.Add(dropItem);
            if (dropItem.dropType == (int)DROP_TYPE.DROPTYPE_MONEY)
            {
                m_TotalDropMoneyValue += dropItem.param1;
            }
            else
            {
                int num = 0;
                if (m_TotalItemdict.TryGetValue(dropItem.param1, out num))
                {
                    m_TotalItemdict[dropItem.param1] = ++num;
                }
                else
                {
                    m_TotalItemdict.Add(dropItem.param1, 1);
                }
            }
        }
      
        /// <summary>
        /// 初始副本掉落信息 与 副本怪物数量
        /// </summary>
        public void InitDropInfoData()
        {
            // Rebuilds the table from scratch on every award reply, so no entries from a previous
            // scene are kept.
            m_DropDataDict = new Dictionary<int, List<DropMgr.DropDataInfo>>();
            List<DropMgr.DropDataInfo> tmepDropDataInfoList = null;

            int sceneId = CoreEntry.gGameMgr.GetCurSceneID();
            int dropid = 0;
            // dropid counts the enabled spawns whose creature has a non-zero dropID; it is used
            // below only as a gate that is either zero or non-zero.
            SpawnMonster[] spawnMonster = CoreEntry.gGameDBMgr.GetSpawnMonsterInfo(sceneId);
            for (int i = 0; i < spawnMonster.Length; ++i)
            {
                CreatureDesc creatureDesc = CsvLoader.GetRecordCreatureDesc(spawnMonster[i].resID);
                if (null != creatureDesc && spawnMonster[i].enable)
                {
                    if (creatureDesc.dropID != 0)
                        dropid++;
                }
            }

            int randitem = Resulrdata.itemnum;
            // Walks the spawns from the end, and only the first spawn met for each resid builds
            // its entries, so later duplicates are skipped.
            for (int i = spawnMonster.Length - 1; i >= 0; --i)
            {
                CreatureDesc creatureDesc = CsvLoader.GetRecordCreatureDesc(spawnMonster[i].resID);
                if (null != creatureDesc && spawnMonster[i].enable)
                {
                    if (!m_DropDataDict.TryGetValue(spawnMonster[i].resID, out tmepDropDataInfoList))
                    {
                        tmepDropDataInfoList = new List<DropMgr.DropDataInfo>();
                        m_DropDataDict.Add(spawnMonster[i].resID, tmepDropDataInfoList);
                    }
                    else
                    {
                        continue;
                    }
                    DropDataInfo dropData = new DropDataInfo();
                    dropData.dropType = DROP_TYPE.DROPTYPE_MONEY;
                    dropData.dropRatio = 100;
                    // The share divides by every spawn, including disabled ones and duplicates;
                    // for example, gold 1000 over 8 spawns gives 125, and a share of 0 adds no
                    // money entry.
                    dropData.param1 = Resulrdata.gold / spawnMonster.Length;
                    if (dropData.param1 != 0)
                    {
                        tmepDropDataInfoList.Add(dropData);
                    }
                    //掉落测试设备
                    if (creatureDesc.dropID != 0 && dropid != 0)
                    {
                        dropData = new DropDataInfo();
                        dropData.dropType = DROP_TYPE.DROPTYPE_ITEM;
                        dropData.dropRatio = 100;
                        dropData.param1 = 1;
                        if (dropData.param1 != 0)
                        {
                            randitem--;
                            tmepDropDataInfoList.Add(dropData);
                        }
                    }

                    // Up to three more rolls hand out the remaining itemnum slots as the
                    // creature's dropID. For example, with itemnum 4 and 3 slots left, the first
                    // roll is at 75%, then 50% after a success.
                    if (randitem > 0)
                    {
                        //掉落奖励
                        if (IsGenerateSucces(randitem * 100 / Resulrdata.itemnum))
                        {
                            randitem--;
                            dropData = new DropDataInfo();
                            dropData.dropType = DROP_TYPE.DROPTYPE_ITEM;
                            dropData.dropRatio = 100;
                            dropData.param1 = creatureDesc.dropID;
                            tmepDropDataInfoList.Add(dropData);
                        }
                        //掉落奖励
                        if (IsGenerateSucces(randitem * 100 / Resulrdata.itemnum))
                        {
                            randitem--;
                            dropData = new DropDataInfo();
                            dropData.dropType = DROP_TYPE.DROPTYPE_ITEM;
                            dropData.dropRatio = 100;
                            dropData.param1 = creatureDesc.dropID;
                            tmepDropDataInfoList.Add(dropData);

                        }
                        //掉落奖励
                        if (IsGenerateSucces(randitem * 100 / Resulrdata.itemnum))
                        {
                            randitem--;
                            dropData = new DropDataInfo();
                            dropData.dropType = DROP_TYPE.DROPTYPE_ITEM;
                            dropData.dropRatio = 100;
                            dropData.param1 = creatureDesc.dropID;
                            tmepDropDataInfoList.Add(dropData);
                        }
                    }
                    dropData = new DropDataInfo();
                    dropData.dropType = DROP_TYPE.DROPTYPE_EXP;
                    dropData.dropRatio = 100;
                    // Exp is split the same way as gold; a share of 0 adds no exp entry.
                    dropData.param1 = Resulrdata.exp / spawnMonster.Length;
                    if (dropData.param1 != 0)
                    {
                        tmepDropDataInfoList.Add(dropData);
                    }
                }
            }
            // Totals restart at zero for the new table, so they only count drops spawned after
            // this point.
            m_TotalDropMoneyValue = 0;
            m_TotalItemdict.Clear();

        }
        #endregion
        #region 内部函数

        /// <summary>
        /// Builds the money, item and pick-flight pools for the current scene, and does nothing in
        /// the main city. Until this has run, drops get no visual object.
        /// </summary>
        public void InitObjAfterLoadScene()
        {
            if (MapMgr.Instance.InMainCity)
                return;
            // 初始化对象池
            GameObject goldObj = CreateDropItemObj("Effect/common/money_fall_l", "Effect/common/money_state_l");
            if (goldObj != null)
            {
                m_moneyEftObjectPool = new GameObjectPool(goldObj, null, 10, 20);
            }

            GameObject itemObj = null;
            // The item pool's fall effect depends on the game mode; the resting effect is the same
            // in both modes.
            if (!CoreEntry.IsMobaGamePlay())
            {
                itemObj = CreateDropItemObj("Effect/skill/remain/fx_luobaoxiangxiao", "Effect/common/money_state_l");
            }
            else
            {
                itemObj = CreateDropItemObj("Effect/common/money_fall_l", "Effect/common/money_state_l");
            }
           
            if (itemObj != null)
            {
                m_itemEftObjectPool = new GameObjectPool(itemObj, null, 10, 20);
            }

            // The flight template gets a DropPickFly and is deactivated before it becomes the
            // pool's source.
            GameObject pickEftObj = Object.Instantiate(m_ResourceLoader.LoadResource("Effect/ui/DropPickFly")) as GameObject;
            if (pickEftObj != null)
            {
                pickEftObj.AddComponent<DropPickFly>();
                pickEftObj.SetActive(false);
                m_pickEftObjectPool = new GameObjectPool(pickEftObj, null, 10, 20);
            }
        }

       /// <summary>
       /// Builds the template that DropItem expects, with the fall effect as child 0 and the
       /// resting effect as child 1. DropItem is added while the root has no children, so its first
       /// enable finds nothing to schedule.
       /// </summary>
       GameObject CreateDropItemObj(string fallName, string stayName)
        {
            GameObject fallObj = Object.Instantiate(m_ResourceLoader.LoadResource(fallName)) as GameObject;
            fallObj.SetActive(true);
            GameObject stayObj = Object.Instantiate(m_ResourceLoader.LoadResource(stayName)) as GameObject;
            stayObj.SetActive(false);
            GameObject dropObj = new GameObject();
            dropObj.name = "dropItemObj";
            dropObj.AddComponent<DropItem>();
            dropObj.SetActive(false);
            fallObj.transform.parent = dropObj.transform;
            stayObj.transform.parent = dropObj.transform;
            return dropObj;
        }

        /// <summary>
        /// Spawns an item drop of item id 1 without reusing retired structs or updating the totals.
        /// The visual sits at dropPos, while the stored position comes from SetDropItemsPos.
        /// </summary>
        public void ShowDropItem(Vector3 dropPos)
        {
            MonsterDropItem dropItem = new MonsterDropItem();
            // 随机生成掉落物品位置
            dropItem.dropType = DROP_TYPE.DROPTYPE_ITEM;
            dropItem.param1 = 1;

            SetDropItemsPos(dropPos, ref dropItem.dropPosition);

            DisplayDropShow(dropPos, ref dropItem);
            m_MonsterDropItemList.Add(dropItem);
        }

        /// <summary>
        /// Resolves the item desc, takes an instance from the pool that matches the type,
        /// optionally plays its child audio, and asks the UI to attach a floating label to it.
        /// </summary>
        void DisplayDropShow(Vector3 dropPos, ref MonsterDropItem dropItem)
        {
            //黄金增加飘字
            int iItemId = dropItem.param1;
            // Money drops take their name and quality from the item id set as SceneGold in the
            // global config.
            if (dropItem.dropType == DROP_TYPE.DROPTYPE_MONEY)
                iItemId = CsvMgr.GetGlobalConfig().SceneGold;

            ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(iItemId);
            if (itemDesc == null)
            {
                LogMgr.UnityError("Have no item in ItemDesc, itemId : " + iItemId);
                return;
            }

            GameObjectPool obPool = m_moneyEftObjectPool;
            // Only DROPTYPE_ITEM uses the item pool; every other type uses the money pool.
            if (dropItem.dropType == DROP_TYPE.DROPTYPE_ITEM)
            {
                obPool = m_itemEftObjectPool;
            }

            GameObject obj = null;
            // Without a pool, obj stays null and the UI label event still goes out with a null
            // object.
            if (obPool != null)
            {
                obj = obPool.ObtainPrefabInstance();
                dropItem.dropItemObj = obj;
                obj.transform.position = dropPos;
            }

            // 在掉落物品飘字上显示
            string itemName = itemDesc.itemName;
            // The money label puts the amount before the item name, for example 250 followed by
            // the name.
            if (dropItem.dropType == DROP_TYPE.DROPTYPE_MONEY)
            {
                itemName = dropItem.param1.ToString() + itemName;
            }

            // 播放掉落声音
            if( CoreEntry.cfg_bEaxToggle && obj != null )
            {
                AudioSource[] audioSources = obj.GetComponentsInChildren<AudioSource>();
                if( audioSources != null )
                {
                    // The loop stops at the first null entry rather than skipping it.
                    for( int index = 0; 
                        index < audioSources.Length && audioSources[index] != null; ++index )
                    {
                        audioSources[index].Play();
                    }
                }
            }
            EventToUI.SetArg(UIEventArg.Arg1, obj);
            EventToUI.SetArg(UIEventArg.Arg2, itemName);
            EventToUI.SetArg(UIEventArg.Arg3, (int)itemDesc.itemQuality);
            // The UI identifies the label by the drop object, and ReleaseDropItem uses that same
            // object to remove it.
            EventToUI.SendEvent("EU_ADD_DROPITEMTEXT");
        }

        public void PlayPickEffect(UnityEngine.Vector3 dropItemPos, UnityEngine.Vector3 dropUIEndPos, DROP_TYPE type, int DropDataInfoparam1)
        {
            // All fields must be set before Initialize, because Initialize reads the start and end
            // points. The pool reference lets the flight recycle itself when it arrives.
            if (m_pickEftObjectPool != null)
            {
                GameObject pickEftObj = m_pickEftObjectPool.ObtainPrefabInstance();
                if (pickEftObj != null)
                {
                    pickEftObj.SetActive(true);
                    DropPickFly pickEfOb = pickEftObj.GetComponent<DropPickFly>();
                    pickEfOb.objectPool = m_pickEftObjectPool;
                    pickEfOb.startPos = dropItemPos;
                    pickEfOb.uiEndPos = dropUIEndPos;
                    pickEfOb.type = type;
                    pickEfOb.DropDataInfoparam1 = DropDataInfoparam1;
                    pickEfOb.Initialize();
                }
            }
        }

        /// <summary>
        /// Removes the drop's UI label and returns its object to the pool that matches its type. It
        /// then stores the struct in the unused list for reuse.
        /// </summary>
        void ReleaseDropItem(MonsterDropItem unusedDropItem)
        {
            EventToUI.SetArg(UIEventArg.Arg1, unusedDropItem.dropItemObj);
            EventToUI.SendEvent("EU_REMOVE_DROPITEMTEXT");

            GameObjectPool obPool = m_moneyEftObjectPool;
            if (unusedDropItem.dropType == DROP_TYPE.DROPTYPE_ITEM)
            {
                obPool = m_itemEftObjectPool;
            }

            if (unusedDropItem.dropItemObj != null)
            {
                obPool.RecyclePrefabInstance(unusedDropItem.dropItemObj);
                // Only this copy is cleared, and that copy is what enters the unused list; the
                // entry in m_MonsterDropItemList is removed by the callers.
                unusedDropItem.dropItemObj = null;
            }

            m_UnusedDropItemList.Add(unusedDropItem);
        }

        string GetTipsTextWithDropItemObject(MonsterDropItem dropItem)
        {
             // Money returns a fixed string. Items return the name wrapped in an NGUI color tag
             // built from the quality color, and a missing desc returns an error text.
             if (dropItem.dropType == DROP_TYPE.DROPTYPE_MONEY)
             {
                 return "540";
             }
             else
             {
                 int iItemId = dropItem.param1;
                 ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(iItemId);
                 if (itemDesc == null)
                 {
                     LogMgr.UnityError("Have no itemDisplayInfo, itemId : " + iItemId);
                     return "道具信息有误";
                 }

                 string itemName = itemDesc.itemName;
                 UnityEngine.Color co = ModuleServer.MS.GDropMgr.GetQualityColor(itemDesc.itemQuality);
                 string color = NGUIMath.DecimalToHex(NGUIMath.ColorToInt(co)).ToString();
                 return "你获得了[" + color + "]" + itemName + "[-]";
             }
        }

        void PlayPickTipsText(MonsterDropItem item)
        {
        }

        /// <summary>
        /// Looks up the pause bar only while none is cached. Once a bar is cached, even an inactive
        /// one, the endpoints stay as they are until EventFubenGetawardInfo clears the cache.
        /// </summary>
        public void GetPaueBarPos()
        {
            if (PauseBar == null)
            {
                GameObject PauseBarUI = null;
                if(FrameManager.FM.QueryFrameWithName("PanelFightUI/PanelFightUI", out PauseBarUI))
                {
                    PauseBar =  PauseBarUI.GetComponentInChildren<PauseBarImpl>();
                    if (PauseBar != null && PauseBar.gameObject.activeInHierarchy)
                    {
                        goldUIEndPos = PauseBar.goldPos.transform.position;
                        ItemUIEndPos = PauseBar.itemPos.transform.position;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first tracked drop whose object matches. It plays the flight only when the
        /// pause bar is active, then releases and untracks that drop.
        /// </summary>
        public void PickDropItem(GameObject dropItemObj)
        {
            if (m_MonsterDropItemList.Count > 0)
            {
                GetPaueBarPos();
                for (int i = 0; i < m_MonsterDropItemList.Count; ++i)
                {
                    if (dropItemObj == m_MonsterDropItemList[i].dropItemObj)
                    {
                        // 播放拾取飞行效果
                        if (PauseBar != null && PauseBar.gameObject.activeInHierarchy)
                        {
                            MonsterDropItem info = m_MonsterDropItemList[i];
                            if (info.dropType == DROP_TYPE.DROPTYPE_MONEY)
                                PlayPickEffect(m_MonsterDropItemList[i].dropPosition, ItemUIEndPos, m_MonsterDropItemList[i].dropType, m_MonsterDropItemList[i].param1);
                            else
                                PlayPickEffect(m_MonsterDropItemList[i].dropPosition, ItemUIEndPos, m_MonsterDropItemList[i].dropType, m_MonsterDropItemList[i].param1);
                        }
                        // 播放拾取飘字效果
                        PlayPickTipsText(m_MonsterDropItemList[i]);

                        // 拾取掉落物品
                        MonsterDropItem item = m_MonsterDropItemList[i];
                        ReleaseDropItem(item);
                        // The loop breaks right after RemoveAt, so the shifted indices are never
                        // walked.
                        m_MonsterDropItemList.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        // 拾取所有掉落物品
        public void PickAllDrops() 
        {
            // Processes every tracked drop in order and clears the list once at the end, so no
            // indices shift during the loop.
            if (m_MonsterDropItemList.Count > 0)
            {
                GetPaueBarPos();
                for (int i = 0; i < m_MonsterDropItemList.Count; ++i)
                {
                    // 播放拾取飞行效果
                    if (PauseBar != null && PauseBar.gameObject.activeInHierarchy)
                    {
                        MonsterDropItem info = m_MonsterDropItemList[i];
                        if (info.dropType == DROP_TYPE.DROPTYPE_MONEY)
                            PlayPickEffect(m_MonsterDropItemList[i].dropPosition, ItemUIEndPos, m_MonsterDropItemList[i].dropType, m_MonsterDropItemList[i].param1);
                        else
                            PlayPickEffect(m_MonsterDropItemList[i].dropPosition, ItemUIEndPos, m_MonsterDropItemList[i].dropType, m_MonsterDropItemList[i].param1);
                    }
                    // 播放拾取飘字效果
                    PlayPickTipsText(m_MonsterDropItemList[i]);
                    // 拾取掉落物品
                    MonsterDropItem item = m_MonsterDropItemList[i];
                    ReleaseDropItem(item);
                }
                m_MonsterDropItemList.Clear();
            }
        }

        /// <summary>
        /// Qualities 2 to 5 map to fixed RGB colors given as 0–255 channel values divided by 255.
        /// Any other quality, including 0, 1 or a negative value, gives white.
        /// </summary>
        public Color GetQualityColor(int iQuality)
        {
            switch (iQuality)
            {
                case 2:
                    {
                        return new Color(200.0f / 255.0f, 180.0f / 255.0f, 16.0f / 255.0f);
                    }
                case 3:
                    {
                        return new Color(9.0f / 255.0f, 103.0f / 255.0f, 171.0f / 255.0f);
                    }
                case 4:
                    {
                        return new Color(82.0f / 255.0f, 7.0f / 255.0f, 138.0f / 255.0f);
                    }
                case 5:
                    {
                        return new Color(200.0f / 255.0f, 142.0f / 255.0f, 7.0f / 255.0f);
                    }
                default:
                    {
                        return new Color(1.0f, 1.0f, 1.0f);
                    }
            }
        }
        #endregion
    }
}
