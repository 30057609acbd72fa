/*
 * Shows the player's corps battle score on a slider with reward boxes placed along it, plus a
 * guild point ranking list. Awake positions the boxes from the GuildFightReward table. OnEnable
 * subscribes to reward and rank events and requests or draws the rankings, and OnDisable
 * unsubscribes and destroys the rows. Clicking a box previews its rewards. Confirming the preview
 * sends a claim only when the score reaches the box's target and its bit in score_state is clear,
 * and a successful reply stores the new state and refreshes the boxes.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;

namespace RENNOTIA
{
    public class CorpsBattlePointUI : PanelBase
    {
        public GameObject mMask;

        public DragParent mDragParent;
        public UIScrollView mScrollView;
        public UIGrid mGrid;

        public UILabel mMyRank;
        public UILabel mMyScor;
        public AwardBoxItem[] mBoxItems;
        /// <summary>
        /// OnTakeClick claims for this box, so it is set before the preview opens.
        /// </summary>
        AwardBoxItem itemtakeclick;

        public UISlider mSlidrProcess;
        /// <summary>
        /// Holds the largest Process in the table, starting from 1 so the slider never divides by
        /// zero.
        /// </summary>
        int maxProcess = 1;
        public float delaytime = 1.5f;
        void Awake()
        {
            UIEventListener.Get(mMask).onClick += OnBackgroundBtn;
            for (int i = 0; i < mBoxItems.Length; i++)
            {
                // Each box first gets i + 1, then the boxes with a reward row get that row's ID
                // instead. The table must not have more rows than there are boxes.
                mBoxItems[i].mIndex = i + 1;
                UIEventListener.Get(mBoxItems[i].gameObject).onClick = OnAwardBoxItem;
            }
            var Table = CsvMgr.Instance.getTable("GuildFightReward");
            int SliderwonWidth = mSlidrProcess.backgroundWidget.width;
            int MaxProcess = (Table.mList[Table.mList.Count - 1]as Configs.GuildFightReward).Process;
            for(int i=0;i<Table.mList.Count;i++)
            {
                var csv =Table.mList[i] as Configs.GuildFightReward;
                mBoxItems[i].mProgressLabel.text =csv.Process.ToString();
                mBoxItems[i].mIndex = csv.ID;
                maxProcess = Mathf.Max(maxProcess, csv.Process);
                Vector3 orgv =mBoxItems[i].transform.localPosition;
                // The arithmetic is integer and truncates before the float multiply. A width of
                // 600, Process 150 and a last Process of 500 give x = 90000 / 500 = 180.
                Vector3 newv = new Vector3(SliderwonWidth * csv.Process / MaxProcess * 1.0f,orgv.y,0);
                mBoxItems[i].transform.localPosition= newv;
            }
        }
        // Use this for initialization
        void Start()
        {
        }
        void OnEnable()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_WAR_SCOREAWARD, onGuildWarScoreAward);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
            this.mMyRank.text = string.Empty;
            this.mMyScor.text = string.Empty;
            // Without cached guild point rankings, it calls GetNewRankeData and sends four
            // requests with second arguments 2 through 5. With cached rankings, it draws the list
            // at once.
            if (!RankData.Instance.mRankDataDic.ContainsKey(RankType.GuildPointRank))
            {
                RankData.Instance.GetNewRankeData(RankType.GuildPointRank);
                NetLogicGame.Instance.SendGetRankData(RankType.GuildPointRank, 2);
                NetLogicGame.Instance.SendGetRankData(RankType.GuildPointRank, 3);
                NetLogicGame.Instance.SendGetRankData(RankType.GuildPointRank, 4);
                NetLogicGame.Instance.SendGetRankData(RankType.GuildPointRank, 5);
            }
            else
            {
                UpdateRankDataInfo();
            }
            Invoke("UpdateShowInfo", 0.2f);
        }
        void OnDisable()
        {
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_WAR_SCOREAWARD, onGuildWarScoreAward);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_NEW_RANK_DATA, OnRankDataUpdate);
            //全部销毁
            this.mDragParent.mActiveDragChildGroup.Clear();
            this.mGrid.DestroyAll();
        }
        /// <summary>
        /// 领取军团积分奖励
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="paramter"></param>
        void onGuildWarScoreAward(GameEvent ge, EventParameter paramter)
        {
            MsgData_sRetGuildWarScoreAward msg = paramter.msgParameter as MsgData_sRetGuildWarScoreAward;
            // On success, the server's bitmask replaces score_state, the nonzero items are shown,
            // and the boxes are redrawn.
            if (msg.result == 0)
            {
                CorpsBattleMgr.Instance.BaseInfo.score_state = msg.state;
                var Value = "获得奖励";
                var list = new System.Collections.Generic.List<MsgData_sAwardItem>();
                for (int i = 0; i < msg.items.Count; i++)
                {
                    int id = msg.items[i].itemid;
                    int num = msg.items[i].itemcnt;
                    if (id == 0)
                        continue;
                    MsgData_sAwardItem item = new MsgData_sAwardItem();
                    item.itemid = id;
                    item.itemcnt = num;
                    list.Add(item);
                }
                GetItemTipsEx temp = GetItemTipsEx.SetTipsItem(list, Value, OnTakeClick);
                UpdateShowInfo();
            }
        }
        public void OnAwardBoxItem(GameObject obj)
        {
            var box = obj.GetComponent<AwardBoxItem>();
            itemtakeclick = box;
            var Value = "获得奖励";
            var list = new System.Collections.Generic.List<MsgData_sAwardItem>();
            // Reads item and itemcnt at the same index and skips item ids of 0.
            GuildFightReward csv =Configs.CsvLoader.GetRecordGuildFightReward( box.mIndex);
            for (int i = 0; i < csv.item.Length; i++)
            {
                int id =csv.item[i];
                int num =csv.itemcnt[i];
                if (id == 0)
                    continue;
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.itemid = id;
                item.itemcnt = num;
                list.Add(item);
            }
            GetItemTipsEx temp = GetItemTipsEx.SetTipsItem(list, Value, OnTakeClick);
        }
        void OnTakeClick(GameObject obj)
        {
            var box = itemtakeclick;
            bool Wainshed = CorpsBattleMgr.Instance.BaseInfo.score >= Configs.CsvLoader.GetRecordGuildFightReward(box.mIndex).Process;
            bool AWARD = ISAward((int)CorpsBattleMgr.Instance.BaseInfo.score_state,box.mIndex);
            if (Wainshed && !AWARD)
            {
                NetLogicGame.Instance.sendGuildWarScoreAward((byte)itemtakeclick.mIndex);
            }
        }
        /// <summary>
        /// 判断该状态是否已获奖
        /// </summary>
        /// <param name="state"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool ISAward(int state,int id)
        {
            bool result = false;
            // Bit id - 1 marks box id as claimed. A state of 5 (binary 101) gives true for ids 1
            // and 3 and false for 2.
            if ((1 & (state >> (id - 1))) > 0)
            {
                result = true;
            }
            return result;
        }
        public void UpdateShowInfo()
        {
            if (CorpsBattleMgr.Instance.BaseInfo == null)
            {
                return;
            }
            mMyScor.text = CorpsBattleMgr.Instance.BaseInfo.score.ToString();
            // With a score of 250 and a maxProcess of 500, the slider is set to 0.5.
            mSlidrProcess.setValue((long)CorpsBattleMgr.Instance.BaseInfo.score *1.0f/ maxProcess*1.0f);
            for (int i = 0; i < mBoxItems.Length; i++)
            {
                bool Isfinsh = CorpsBattleMgr.Instance.BaseInfo.score >= Configs.CsvLoader.GetRecordGuildFightReward(mBoxItems[i].mIndex).Process;
                bool Awarded =ISAward((int)CorpsBattleMgr.Instance.BaseInfo.score_state, mBoxItems[i].mIndex);
                AwardBoxItem.EN_STATUS status = AwardBoxItem.EN_STATUS.EN_NO_FINISH;
                // An unreached box shows as unfinished even if its bit is set. A reached box is
                // claimable until its bit is set.
                if (!Isfinsh)
                {
                    status = AwardBoxItem.EN_STATUS.EN_NO_FINISH;
                }
                else if (Isfinsh && !Awarded)
                {
                    status = AwardBoxItem.EN_STATUS.EN_FINISH_NOAWARD;
                }
                else if (Awarded)
                {
                    status = AwardBoxItem.EN_STATUS.EN_GET_AWARD;
                }
                mBoxItems[i].SetStatus(status);
            }
        }
        //--------------------------------------------排行榜处理-----------------------------
        public void OnRankDataUpdate(GameEvent ge, EventParameter paramter)
        {
            RankType rankType = (RankType)paramter.intParameter;
            if (rankType != RankType.GuildPointRank)
            {
                return;
            }
            // Each guild point rank event restarts the delaytime timer, so several page replies
            // lead to a single rebuild.
            CancelInvoke("UpdateRankDataInfo");
            Invoke("UpdateRankDataInfo", delaytime);
        }

        void UpdateRankDataInfo()
        {
            // The indexer requires the guild point entry to exist. The method fills the player's
            // rank and then one row per ranking record.
            mRankData data = RankData.Instance.mRankDataDic[RankType.GuildPointRank];
            mMyRank.text = data.nMyRanking.ToString();
            mScrollView.ResetPosition();

            List<object> items = new List<object>();
            GameObject prefab =(GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/CorpsBattle/CorpsBattlePointItem", 0f, string.Empty, true);
            for (int i = 0; i < data.DataCount; i++)
            {
                CorpsBattlePointItem.CorpsBattlePointItemData itemData = new CorpsBattlePointItem.CorpsBattlePointItemData();
                MsgData_sRankingPageInfo rankData = data.RankDataGroup[i];
                itemData.Rank = rankData.index.ToString();
                itemData.Name = rankData.name;
                itemData.GuildName = rankData.param5;
                itemData.Power = rankData.power.ToString();
                itemData.score = rankData.Point.ToString();
                items.Add(itemData);
            }
            // Rows use the loaded prefab, with the grid's cell height rounded down as their
            // spacing.
            mDragParent.Init<System.Object>(prefab,15, items, 0, Mathf.FloorToInt(mGrid.cellHeight), 1, true, false, false);
        }

        void OnBackgroundBtn(GameObject obj)
        {
            OnReturnBtn();
        }
        public void OnReturnBtn()
        {
            MainPanelMgr.Instance.HideDialog("CorpsBattlePointUI", true);
        }
        public void OnExChangeButton()
        { }
    }
}
