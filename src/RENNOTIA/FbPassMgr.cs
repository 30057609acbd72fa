/*
 * Keeps the client's record of cleared dungeon stages, keyed by stage id, and answers progress
 * questions from it. init registers handlers on the global event manager. Server messages then
 * fill or change the dictionary: a pass list replaces it wholesale, while stage results, sweeps,
 * resets and reward claims adjust single entries. Query methods join entries with map records from
 * CsvLoader to find the furthest chapter or next stage of a function system and to total stars.
 * The conquer mode also keeps its state message and sweep counter here, and several of its methods
 * read ConquerState without a null check, so that message must arrive first.
 */
using System.Collections.Generic;
using System.Linq;
using Configs;
namespace RENNOTIA {
    public class FbPassMgr {
        /// <summary>
        /// Created on the first read of Instance and kept for the rest of the session.
        /// </summary>
        private static FbPassMgr m_instance;


        //过关关卡数据
        private Dictionary<int, PassData> m_passDic = new Dictionary<int, PassData>();

        /// <summary>
        /// Last chapter award message received; isChapterAwardGet reads its byte list directly, so
        /// it throws if called before that message arrives.
        /// </summary>
        private MsgData_sGetChapterInfo m_ChapterAwardInfo;

        // 征战天下扫荡次数
        public int ConquerSweepTimes = 0;
        /// <summary>
        /// Null until OnConquerState runs; onFubenSynResult checks for that, but OnConquerReset,
        /// LeftConquerReset, GetConquerAllScore and CanConquerSweep do not.
        /// </summary>
        public MsgData_sBushidoState ConquerState = null;//征战天下状态

        public FbPassMgr() {
        }

        public static FbPassMgr Instance {
            get {
                if (m_instance == null) {
                    m_instance = new FbPassMgr();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Only these message handlers are registered; OnFubenResetTimes is public but is not
        /// hooked up here.
        /// </summary>
        public void init() {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_PASSLIST, onFubenPassList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_SYNRESULT, onFubenSynResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CHAPTER_INFO, OnChapterAwardInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SWEEP_RESULT, OnSweepResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_STATE, OnConquerState);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_RESET, OnConquerReset);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, OnConquerSweepResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CONQUER_PASSREWARD, OnConquerPassAward);

        }

        void OnChapterAwardInfo(GameEvent ge, EventParameter parameter) {
            m_ChapterAwardInfo = parameter.msgParameter as MsgData_sGetChapterInfo;
        }
        /// <summary>
        /// Each chapter owns three flat slots, (chapter-1)*3+star, packed eight per byte with the
        /// low bit first: chapter 3, star 2 gives 8, so byte 1, bit 0. A slot past the stored bytes
        /// reports true, so it is treated as already claimed.
        /// </summary>
        public bool isChapterAwardGet(int nChapterId, int nStarNo) {
            List<byte> list = m_ChapterAwardInfo.data;
            int nFuben = (nChapterId - 1) * 3 + nStarNo;
            int temp = nFuben / 8;
            int bit = nFuben % 8;
            if (temp >= list.Count) {
                LogMgr.UnityLog(string.Format("章节ID[{0}]太大，存的数据不支持", nChapterId));
                return true;
            }
            int nData = list[temp];
            if ((nData & (1 << bit)) != 0) {
                LogMgr.UnityLog(string.Format("章节[{0}]星级[{1}]奖励已经领取过了", nChapterId, nStarNo));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Starts at 1, so it returns 1 when nothing in the system is passed; only stages with at
        /// least one star can raise it.
        /// </summary>
        public int getMaxChater(int functionSystem) {
            int nMaxChapter = 1;
            foreach (int fbid in m_passDic.Keys) {
                MapDesc mapdesc = CsvLoader.GetRecordMapDesc(fbid);
                if (mapdesc == null) continue;
                if (mapdesc.functionSystem != functionSystem) continue;
                if (mapdesc.clientChapter > nMaxChapter && m_passDic[fbid].starCount > 0) {
                    nMaxChapter = mapdesc.clientChapter;
                }
            }
            return nMaxChapter;
        }
        /// <summary>
        /// The first matching entry becomes the candidate regardless of stars; later entries
        /// replace it only if they have stars and lie in a later chapter, or in the same chapter at
        /// a higher section. Returns null when no entry belongs to the system.
        /// </summary>
        MapDesc getMaxMap(int functionSystem) {
            MapDesc maxmap = null;
            foreach (int fbid in m_passDic.Keys) {
                MapDesc mapdesc = CsvLoader.GetRecordMapDesc(fbid);
                if (mapdesc == null) continue;
                if (mapdesc.functionSystem != functionSystem) continue;
                if (maxmap == null) {
                    maxmap = mapdesc;
                    continue;
                }

                if (m_passDic[fbid].starCount <= 0) continue;
                if (mapdesc.clientChapter > maxmap.clientChapter) {
                    maxmap = mapdesc;
                } else if (mapdesc.clientChapter == maxmap.clientChapter && mapdesc.section > maxmap.section) {
                    maxmap = mapdesc;
                }
            }
            return maxmap;
        }
        /// <summary>
        /// 获取可以挑战的新图
        /// </summary>
        /// <returns></returns>
        public int getNewMap(int functionSystem) {
            // With no recorded stage in this system, the first stage is chapter 1, section 1.
            MapDesc maxmap = getMaxMap(functionSystem);
            if (maxmap == null) {
                return ChapterCtrl.findMapDesc(1, 1, functionSystem).iD;
            }

            // The next stage is the furthest map's next section in its chapter.
            MapDesc tarmap = ChapterCtrl.findMapDesc(maxmap.clientChapter, maxmap.section + 1, functionSystem);
            // Only the next section of the same chapter is tried; when it has no record, this logs
            // and returns -1.
            if (tarmap != null) {
                // If the player's level is below the next stage's level, the furthest cleared
                // stage is returned instead, so callers keep showing that one.
                if (MainRole.Instance.level < tarmap.mapLevel) {
                    return maxmap.iD;//还不到可以挑战的等级，暂时设置为相同的
                }
                return tarmap.iD;
            }

            LogMgr.UnityError("没有找到新据点" + functionSystem);
            return -1;
        }

        public PassData GetPassData(int fbID) {
            if (m_passDic.ContainsKey(fbID)) {
                return m_passDic[fbID];
            }
            return null;
        }
        /// <summary>
        /// 是否已经通过某关卡(true:通过,false:未通过)
        /// </summary>
        /// <param name="fbID"></param>
        /// <returns></returns>
        public bool IsPass(int fbID) {
            // A record with zero stars counts as not passed, the same test getMaxChater uses.
            PassData passData = GetPassData(fbID);
            if (passData != null && passData.starCount > 0) return true;
            else return false;
        }

        public int GetAllCommonFbPassStar() {
            // The sum starts three below zero and is clamped at 0 at the end: 2 stars gives 0, 10
            // stars gives 7. Only COMMON and CREAM stages are counted.
            int acccount = -3;
            foreach (var item in m_passDic) {
                MapDesc test = CsvLoader.GetRecordMapDesc(item.Key);
                // Like the other loops, this one skips ids that lack a map record.
                if (test == null) continue;
                if (test.functionSystem == (int)MapDesc.FunctionSystemEnum.COMMON || test.functionSystem == (int)MapDesc.FunctionSystemEnum.CREAM) {
                    acccount += item.Value.starCount;
                }
            }
            acccount = acccount >= 0 ? acccount : 0;
            return acccount;
        }

        #region 处理消息包1
        /// <summary>
        /// Clears the record before refilling it, so stages missing from the message are forgotten;
        /// a repeated fbid keeps its first entry.
        /// </summary>
        void onFubenPassList(GameEvent ge, EventParameter parameter) {
            MsgData_sFuBenPassData passDataMsg = parameter.msgParameter as MsgData_sFuBenPassData;
            m_passDic.Clear();
            foreach (MsgData_sFuBenPassGrade fbData in passDataMsg.data) {
                PassData passData = new PassData();
                passData.Grade = fbData.grade;
                passData.times = fbData.passtimes;
                passData.resettimes = fbData.resettimes;
                passData.totalTimes = fbData.totaltimes;
                passData.score = fbData.score;
                passData.bBoxGet = fbData.passprize == 1;
                if (!m_passDic.ContainsKey(fbData.fbid)) {
                    m_passDic.Add(fbData.fbid, passData);
                }
            }
            ConquerSweepTimes = passDataMsg.bushidosweep;
        }

        /// <summary>
        /// Every sweep item is counted against the first item's stage, adding the item count to
        /// both counters; an empty list or an unknown stage changes nothing.
        /// </summary>
        void OnSweepResult(GameEvent ge, EventParameter paramter) {
            MsgData_sSweepFuben msg = paramter.msgParameter as MsgData_sSweepFuben;
            if (msg.items.Count < 1) return;
            PassData data = null;
            m_passDic.TryGetValue(msg.items[0].fbid, out data);
            if (data != null) {
                data.times += msg.items.Count;
                data.totalTimes += msg.items.Count;
            }
        }

        /// <summary>
        /// A grade of 0 records nothing. A first clear adds an entry with one run and triggers the
        /// new-map check; a repeat clear bumps the counters. Conquer clears then add to the state's
        /// total score and send an analytics event.
        /// </summary>
        void onFubenSynResult(GameEvent ge, EventParameter parameter) {
            MsgData_sSynFuBenResultAndLevelChange msg = parameter.msgParameter as MsgData_sSynFuBenResultAndLevelChange;
            MsgData_sSynFuBenResult fubenResult = msg.award;
            MapDesc fbData = CsvLoader.GetRecordMapDesc(fubenResult.fbid);
            if (fubenResult.grade == 0) {
                return;
            }
            if (!m_passDic.ContainsKey(fubenResult.fbid)) {
                PassData passData = new PassData();
                passData.Grade = fubenResult.grade;
                passData.times = 1;
                passData.totalTimes = 1;
                if (fbData.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD) {
                    passData.score = ConquerTaskMgr.Instance.Score;
                }
                m_passDic.Add(fubenResult.fbid, passData);
                PanelChooseStage.CheckNewMapOpen(fubenResult.fbid);
            } else {
                PassData passData = m_passDic[((int)fubenResult.fbid)];
                passData.times++;
                passData.totalTimes++;
                // The grade is replaced only while the stored stars are below the full-star count
                // that getFubenCompleteCnt returns for the new grade.
                int fubenFullStar = MainRole.getFubenCompleteCnt(fubenResult.grade);
                if (passData.starCount < fubenFullStar) {
                    passData.Grade = fubenResult.grade;
                }
                if (fbData.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD) {
                    // The per-stage conquer score keeps the highest value seen, not the latest.
                    if (passData.score < ConquerTaskMgr.Instance.Score) {
                        passData.score = ConquerTaskMgr.Instance.Score;
                    }
                }
            }
            if (ConquerState != null) {
                if (fbData.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD) {
                    ConquerState.totalscore += (uint)ConquerTaskMgr.Instance.Score;
                }
            }
            if (fbData.functionSystem == (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD) {
                Dictionary<string, string> _Map = new Dictionary<string, string>();

                _Map["actorId"] = MainRole.Instance.actorid.ToString();
                _Map["进度"] = fubenResult.fbid.ToString();
                _Map["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent("征战天下过关情况", _Map);
            }
        }
        /// <summary>
        /// A nonzero result leaves everything unchanged, and an unknown map is ignored; otherwise
        /// the server's run and reset counts overwrite the stored ones.
        /// </summary>
        public void OnFubenResetTimes(GameEvent ge, EventParameter parameter) {
            MsgData_sResetFubenTimes msg = parameter.msgParameter as MsgData_sResetFubenTimes;
            if (msg.result != 0) {
                return;
            }
            if (!m_passDic.ContainsKey(msg.mapid)) {
            } else {
                PassData passData = m_passDic[msg.mapid];
                passData.times = msg.passtimes;
                passData.resettimes = msg.resettimes;
            }
        }

        void OnConquerState(GameEvent ge, EventParameter parameter) {
            ConquerState = parameter.msgParameter as MsgData_sBushidoState;
        }

        /// <summary>
        /// On success every recorded conquer stage gets zero runs and an unclaimed box, and the
        /// used reset count rises by one.
        /// </summary>
        void OnConquerReset(GameEvent ge, EventParameter parameter) {
            MsgData_sBushidoReset msg = parameter.msgParameter as MsgData_sBushidoReset;
            if (msg.result != 0) {
                return;
            }
            foreach (int fbid in m_passDic.Keys) {
                MapDesc mapdesc = CsvLoader.GetRecordMapDesc(fbid);
                if (mapdesc == null) continue;
                if (mapdesc.functionSystem != (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD) continue;
                m_passDic[fbid].times = 0;
                m_passDic[fbid].bBoxGet = false;
            }
            ConquerState.resetnum++;
        }

        /// <summary>
        /// Each swept stage that has a record is set to exactly one run, and the sweep counter is
        /// set to 1, not incremented.
        /// </summary>
        void OnConquerSweepResult(GameEvent ge, EventParameter parameter) {
            MsgData_sBushidoSweepResult msg = parameter.msgParameter as MsgData_sBushidoSweepResult;
            for (int i = 0; i < msg.count; i++) {
                MsgData_sSynFuBenResult item = msg.items[i];
                if (m_passDic.ContainsKey(item.fbid)) {
                    m_passDic[item.fbid].times = 1;
                }
            }
            ConquerSweepTimes = 1;
        }

        /// <summary>
        /// Only a zero result marks the stage's pass box as claimed, and only for a recorded stage.
        /// </summary>
        void OnConquerPassAward(GameEvent ge, EventParameter parameter) {
            MsgData_sBushidoPassPrizeResult msg = parameter.msgParameter as MsgData_sBushidoPassPrizeResult;
            if (msg.result != 0) {
                return;
            }

            if (m_passDic.ContainsKey(msg.fbid))
                m_passDic[msg.fbid].bBoxGet = true;
        }

        /// <summary>
        /// Remaining resets are the VIP level's allowance minus resets already used; nothing clamps
        /// the value at zero.
        /// </summary>
        public int LeftConquerReset() {
            VIPEffect effect = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel);
            return effect.param1_14 - ConquerState.resetnum;
        }

        public bool IsPassReward(int mapID) {
            return m_passDic.ContainsKey(mapID) && m_passDic[mapID].bBoxGet;
        }

        public int GetConquerAllScore() {
            return (int)ConquerState.totalscore;
        }
        /// <summary>
        /// Worlds are read by id 1 up to the table's row count, and stages in order within each;
        /// the first stage with no record or zero runs is written out, e.g. world 2, index 0. If
        /// every stage has runs, both refs keep their incoming values.
        /// </summary>
        public void CalConquerProgress(ref int conquerID, ref int stageIndex) {
            CsvTable cta = CsvMgr.Instance.loadFile("ConquerTheWorld");
            for (int i = 0; i < cta.mList.Count; i++) {
                ConquerTheWorld world = CsvLoader.GetRecordConquerTheWorld(i + 1);
                for (int j = 0; j < world.map.Length; j++) {
                    PassData data = Instance.GetPassData(world.map[j]);
                    if (data == null || data.times == 0) {
                        conquerID = (i + 1);
                        stageIndex = j;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Counts worlds from id 1 whose last stage has a record, stopping at the first world
        /// without one; it ignores the run count.
        /// </summary>
        public int GetConquerHighestID() {
            int _Result = 0;
            CsvTable cta = CsvMgr.Instance.loadFile("ConquerTheWorld");
            for (int i = 0; i < cta.mList.Count; i++) {
                ConquerTheWorld world = CsvLoader.GetRecordConquerTheWorld(i + 1);
                PassData data = Instance.GetPassData(world.map[world.map.Length - 1]);
                if (data == null) {
                    return _Result;
                }
                _Result ++;
            }

            return _Result;
        }

        /// <summary>
        /// Sweeping needs at least as many used resets as sweeps. It then returns true at the first
        /// world whose last stage is recorded with zero runs, and false on reaching a world without
        /// such a record first.
        /// </summary>
        public bool CanConquerSweep() {
            if (ConquerState.resetnum - ConquerSweepTimes < 0) {
                return false;
            }
            CsvTable cta = CsvMgr.Instance.loadFile("ConquerTheWorld");
            for (int i = 0; i < cta.mList.Count; i++) {
                ConquerTheWorld world = CsvLoader.GetRecordConquerTheWorld(i + 1);
                PassData data = Instance.GetPassData(world.map[world.map.Length - 1]);
                if (data == null) {
                    return false;
                }
                if (m_passDic[world.map[world.map.Length - 1]].times != 0) {
                    continue;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Also sets the stage chooser back to the common system, not just the pass record.
        /// </summary>
        public void ClearData() {
            PanelChooseStage.StageType = MapDesc.FunctionSystemEnum.COMMON;
            if (m_passDic != null)
                m_passDic.Clear();
        }
        #endregion
    }
}
