/*
 * Keeps the client-side state of the DuoBao activity in one lazily created shared instance. After
 * RegisterNetMsg subscribes to two network events, OnDuoBaoData caches the latest activity data.
 * IsAlreadyReceive, IsReached, GetDuoBaoPoint and GetDuoBaoPointHint read that data and fall back
 * to false or 0 until it has arrived. onGetChallengeFinish handles a battle result by opening and
 * filling the DuoBaoResult panel and logging an analytics event, and FanPaiFinish completes that
 * panel once the card flip ends. CheckAllBookParts checks the bag against the Duobao table, and
 * several properties only hold values for other code to set and read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class DuoBaoMgr
    {
        private static DuoBaoMgr mInstance = null;

        /// <summary>
        /// Created on first read and kept afterwards, so every caller shares the same cached data
        /// and handlers.
        /// </summary>
        public static DuoBaoMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new DuoBaoMgr();
                }
                return mInstance;
            }
        }

        //网络消息接收
        public void RegisterNetMsg()
        {
            //注册网络消息-----取得下次闯关结果
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_RESULT, onGetChallengeFinish);
            //注册获取夺宝积分活动界面数据网络消息
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_DUOBAO_DATA, OnDuoBaoData);
        }
        //获得玩家看数据
        private MsgData_sActorViewActorData m_ViewActorData;
        //当前游戏中要战斗敌人的描述
        private Configs.robot m_RobotPlayerDesc;

        /// <summary>
        /// Like the neighbouring fields, this is only written and read through its property, and no
        /// logic in this class depends on it.
        /// </summary>
        private bool m_IsRealPlayer;

        private int m_LastBookId;
        private int m_LastBookType;

        //夺宝活动集章界面玩家数据
        public MsgData_sDuoBaoData m_duoBaoData = null;

        public MsgData_sActorViewActorData ViewActorData
        {
            set { m_ViewActorData = value; }
            get { return m_ViewActorData; }
        }

        public Configs.robot RobotPlayerDesc
        {
            set { m_RobotPlayerDesc = value; }
            get { return m_RobotPlayerDesc; }
        }

        public bool IsRealPlayer
        {
            set { m_IsRealPlayer = value; }
            get { return m_IsRealPlayer; }
        }

        public int LastBookId
        {
            set { m_LastBookId = value; }
            get { return m_LastBookId; }
        }
        public int LastBookType
        {
            set { m_LastBookType = value; }
            get { return m_LastBookType; }
        }

        public void OnDuoBaoData(GameEvent ge, EventParameter paramter)
        {
            if (paramter == null)
            {
                return;
            }
            if (paramter.msgParameter == null)
            {
                return;
            }
            // The as cast leaves m_duoBaoData null when the message is of another type, so the
            // query methods return their false or 0 defaults until a MsgData_sDuoBaoData arrives.
            m_duoBaoData = paramter.msgParameter as MsgData_sDuoBaoData;
        }
        /// <summary>
        /// 检测某奖励改点是否已经领取过了
        /// </summary>
        /// <param name="id">DuobaoDayAward.id</param>
        /// <returns></returns>
        public bool IsAlreadyReceive(int id)
        {
            if (m_duoBaoData == null)
            {
                return false;
            }
            // Ids are limited to 1..31 so each maps to one bit of jifenAwardInfo, and out-of-range
            // ids return false.
            if ((id < 1) || (id > 31))
            {
                return false;
            }
            // Returns true when bit id is clear. Example: jifenAwardInfo 8 and id 3 gives (8 >> 3)
            // & 1 = 1, so false, while id 2 gives 0, so true.
            return ((m_duoBaoData.jifenAwardInfo >> id) & 0x01) == 0x00;
        }
        /// <summary>
        /// 是否达到某个积分奖励
        /// </summary>
        /// <param name="id">DuobaoDayAward.id</param>
        /// <returns></returns>
        public bool IsReached(int id)
        {
            if (m_duoBaoData == null)
            {
                return false;
            }
            if (id < 1)
            {
                return false;
            }
            // The threshold comes from the DuobaoDayAward config row, so an id without a row
            // reports not reached.
            Configs.DuobaoDayAward recordInfo = Configs.CsvLoader.GetRecordDuobaoDayAward(id);
            if (recordInfo == null)
            {
                return false;
            }
            // Example: jifen 120 against rank 100 is reached, but against rank 150 it is not.
            return m_duoBaoData.jifen >= recordInfo.rank;
        }

        public int GetDuoBaoPoint()
        {
            if (m_duoBaoData == null)
            {
                return 0;
            }
            return m_duoBaoData.jifen;
        }

        //获取提示（场景UI和暗杀主界面需要）
        public bool GetDuoBaoPointHint()
        {
            CsvTable table = CsvMgr.Instance.getTable("DuobaoDayAward");
            bool is_need_hint = false;
            // Scans the DuobaoDayAward rows and stops at the first one that is both reached and
            // for which IsAlreadyReceive returns true; with no cached data both checks are false,
            // so no hint is given.
            foreach (object obj in table.mList)
            {
                Configs.DuobaoDayAward jiFenjiangli = obj as Configs.DuobaoDayAward;
                int id = jiFenjiangli.id;
                bool isRec = DuoBaoMgr.Instance.IsAlreadyReceive(id);
                bool isReach = DuoBaoMgr.Instance.IsReached(id);

                //场景UI显示铜钱提示
                if (isReach)
                {
                    if (isRec)
                    {
                        is_need_hint = true;
                        break;
                    }
                }
            }
            return is_need_hint;
        }
        //完成攻击
        private void onGetChallengeFinish(GameEvent ge, EventParameter parameter)
        {
            // The result is only handled when the message casts to MsgData_sDuoBaoResult, and any
            // other payload is ignored.
            MsgData_sDuoBaoResult sDuoBaoResult = parameter.msgParameter as MsgData_sDuoBaoResult;
            if (sDuoBaoResult != null)
            {
                DuoBaoEnemyUI enemyUI = UnityEngine.Object.FindObjectOfType<DuoBaoEnemyUI>();
                // When a DuoBaoEnemyUI is present in the scene the result panel is skipped, but
                // the analytics event below is still sent.
                if (enemyUI == null)
                {
                    //显示夺宝结果界面
                    FrameManager.FM.LoadUIWithName("IndianaPanel/DuoBaoResult", FRAMESTRATA_T.FS_MAX_STRATA, true, false);
                    FrameManager.FM.ShowUIByName("IndianaPanel/DuoBaoResult");
                    FrameManager.FM.HideAllUIExceptFrame("IndianaPanel/DuoBaoResult");
                    GameObject resultObj = null;
                    if (!FrameManager.FM.QueryFrameWithName("IndianaPanel/DuoBaoResult", out resultObj))
                    {
                        // If the frame cannot be found the handler returns here, so no analytics
                        // event is logged for this result.
                        return;
                    }
                    DuoBaoResult dbr = resultObj.GetComponent<DuoBaoResult>();
                    if (sDuoBaoResult.iswin == 1)
                    {
                        dbr.m_WinBox.SetActive(true);
                        dbr.m_FailBox.SetActive(false);
                        // On a win the return button stays hidden until FanPaiFinish shows it, and
                        // that callback is only hooked up below when the flip item has a config
                        // row.
                        dbr.m_ButtonReturn.gameObject.SetActive(false);
                        dbr.m_FanPai.InitAndShow(sDuoBaoResult.getitem, sDuoBaoResult.notgetitem);
                        Configs.ItemDesc itemDesc;
                        // A result of 0 fills the main label with the fragment named by itemid,
                        // and any other value shows the no-fragment text.
                        if (sDuoBaoResult.result == 0)
                        {
                            itemDesc = Configs.CsvLoader.GetRecordItemDesc(sDuoBaoResult.itemid);
                            if (itemDesc != null)
                            {
                                dbr.m_LabelMainAward.text = "恭喜获得碎片 " + ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
                            }
                        }
                        else
                        {
                            dbr.m_LabelMainAward.text = "未抢夺到碎片";
                        }
                        //翻牌奖励
                        itemDesc = Configs.CsvLoader.GetRecordItemDesc(sDuoBaoResult.getitem.itemid);
                        if (itemDesc != null)
                        {
                            dbr.m_LabelSubAward.text = "恭喜获得" + ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
                            // The sub-award text is filled now but hidden until the flip finishes,
                            // and the callback argument lets FanPaiFinish find this panel.
                            dbr.m_LabelSubAward.gameObject.SetActive(false);
                            dbr.m_FanPai.m_FinishCallback = FanPaiFinish;
                            dbr.m_FanPai.m_FinishCallbackArg = dbr;
                        }
                    }
                    else
                    {
                        dbr.m_WinBox.SetActive(false);
                        dbr.m_FailBox.SetActive(true);
                        // A loss shows the return button at once because there is no card flip to
                        // wait for.
                        dbr.m_ButtonReturn.gameObject.SetActive(true);
                    }
                }
                Dictionary<string, string> param = new Dictionary<string, string>();
                param["actorId"] = MainRole.Instance.actorid.ToString();
                param["actorName"] = MainRole.Instance.name;
                param["state"] = sDuoBaoResult.iswin == 1 ? "成功" : "失败";
                DataAnalyser.instance.OnEvent("夺宝", param);
            }
        }
        private void FanPaiFinish(object obj)
        {
            DuoBaoResult dbr = obj as DuoBaoResult;
            if (dbr == null) return;
            dbr.m_ButtonReturn.gameObject.SetActive(true);
            dbr.m_LabelSubAward.gameObject.SetActive(true);
        }

        /// <summary>
        /// 检测玩家是否具有某本兵法的所有碎片
        /// </summary>
        /// <returns></returns>
        public bool CheckAllBookParts()
        {
            //判断是否开启了夺宝
            Configs.Activity activity = Configs.CsvLoader.GetRecordActivity(2);
            // The Activity row with id 2 supplies the required level, and if that row is missing
            // the level check is skipped.
            if (activity != null)
            {
                if (MainRole.Instance.level < activity.level)
                {
                    return false;
                }
            }
            //判断是否收集了所有碎片
            CsvTable table = CsvMgr.Instance.loadFile("Duobao");
            if (table != null)
            {
                for (int i = 0; i < table.Count; i++)
                {
                    bool isHaveAll = true;
                    Configs.Duobao duobaoRecord = table.mList[i] as Configs.Duobao;
                    if (duobaoRecord != null)
                    {
                        // A part id of 0 ends the list, so parts after the first 0 are not
                        // checked.
                        for (int j = 0; j < duobaoRecord.part.Length; j++)
                        {
                            int itemId = duobaoRecord.part[j];
                            //结束了
                            if (itemId == 0)
                            {
                                break;
                            }
                            int count = BagMgr.Instance.GetItemCountByItemID(itemId);
                            // One missing part rules out this record only; the method returns true
                            // as soon as any single record has every part, not only when all books
                            // are complete.
                            if (count < 1)
                            {
                                isHaveAll = false;
                                break;
                            }
                        }
                    }
                    if (isHaveAll)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
