/*
 * Builds client request messages and hands each one to CoreEntry.netMgr.send with a fixed pair of
 * numeric codes and the message body; several requests have no body and pass null. Many methods
 * check counts or levels first, and if a value is out of range they show the "CheatTips" dialog
 * and return without sending anything. A few on* handlers take a server reply, log its fields and
 * forward the same message to other code through CoreEntry.gEventMgr under a GameEvent. One shared
 * instance is created lazily through Instance, and its constructor subscribes to the cleanup
 * event, which clears isInited.
 */
using System.Collections.Generic;

namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        /// <summary>
        /// Backing field for Instance; stays null until Instance is first read.
        /// </summary>
        private static NetLogicGame mInstance;
        /// <summary>
        /// Four masks, each with one byte cleared: index 0 zeroes the lowest byte and index 3 the
        /// highest. ANDing a packed uint with teamEraseMask[i] clears byte i and keeps the other
        /// three. For example, 0x11223344 &amp; teamEraseMask[1] gives 0x11220044.
        /// </summary>
        private uint[] teamEraseMask = new uint[]
        {
            0xFFFFFF00,
            0xFFFF00FF,
            0xFF00FFFF,
            0x00FFFFFF
        };
        public MsgData_sEnterScene m_MsgData_sEnterScene = null;
        /// <summary>
        /// Set back to false by OnBackToLoginUI whenever the user-data cleanup event fires.
        /// </summary>
        public bool isInited = false;


        /// <summary>
        /// Subscribes to GE_CLEANUP_USER_DATA once per instance. Creating instances other than
        /// through Instance would register more listeners.
        /// </summary>
        public NetLogicGame()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CLEANUP_USER_DATA, OnBackToLoginUI);
        }

        /// <summary>
        /// Lazily creates the shared instance on first read and returns the same object afterwards.
        /// There is no locking, so two threads reading it for the first time at once could each
        /// build an instance.
        /// </summary>
        public static NetLogicGame Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new NetLogicGame();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Listener for GE_CLEANUP_USER_DATA. It ignores the event and its parameter and only
        /// clears the init flag.
        /// </summary>
        private void OnBackToLoginUI(GameEvent gEvent, EventParameter param)
        {
            isInited = false;
        }

        /// <summary>
        /// Sends slot index and team data as one create-team message under (16, 1). The team object
        /// is placed into the message as given.
        /// </summary>
        public void sendReqTeamSave(uint index, MsgData_TeamItem team)
        {
            var msg = new MsgData_cReqCreateTeam();
            msg.nindex = index;
            msg.teaminfo = team;
            CoreEntry.netMgr.send(16, 1, msg);
        }

        /// <summary>
        /// Shows the loading progress UI before the request goes out. Account and actor ids are
        /// read from netMgr at call time, so they must already be set there.
        /// </summary>
        public void sendLoginGame()
        {
            MainUILoadingProgress.ShowProgress();

            UnityEngine.Debug.Log("sendLoginGame");
            MsgData_cLoginGame msg = new MsgData_cLoginGame();
            msg.accountid = CoreEntry.netMgr.getAccountId();
            msg.actorid = CoreEntry.netMgr.getActorId();
            LogMgr.UnityLog(string.Format("sendLoginGame accountid:{0} actorid:{1}", msg.accountid, msg.actorid));
            CoreEntry.netMgr.send(0, 1, msg);
        }

        /// <summary>
        /// Item query with no body, sent under (8, 3).
        /// </summary>
        public void sendQueryItems()
        {
            LogMgr.UnityLog(string.Format("sendQueryItems"));
            CoreEntry.netMgr.send(8, 3, null);
        }

        /// <summary>
        /// Rejects counts outside 1..999999 with the CheatTips dialog and sends nothing. For
        /// example, itemcnt 0 or 1000000 stops here, while the default of 1 passes.
        /// </summary>
        public void sendSellItem(ulong itemguid, int itemcnt = 1)
        {
            if (itemcnt < 1 || itemcnt > 999999)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips");
                return;
            }
            MsgData_cSellItem msgdata = new MsgData_cSellItem();
            msgdata.itemguid = itemguid;
            msgdata.itemcnt = itemcnt;

            LogMgr.UnityLog(string.Format("sendSellItem itemduid:{0} itemcnt:{1}", itemguid, itemcnt));
            CoreEntry.netMgr.send(8, 2, msgdata);
        }
        #region 强化石 refine 精炼
        /// <summary>
        /// The item guid goes into the message's series field, not a field named itemguid.
        /// </summary>
        public void sendStoneRefine(ulong itemguid)
        {
            MsgData_cStoneRefine msgdata = new MsgData_cStoneRefine();
            msgdata.series = itemguid;
            LogMgr.UnityLog(string.Format("sendStoneRefine itemduid:{0}", itemguid));
            CoreEntry.netMgr.send(8, 24, msgdata);
        }

        /// <summary>
        /// A negative quality returns silently, with no dialog and no message; 0 and above are sent
        /// under (8, 25).
        /// </summary>
        public void sendStoneRefineOnekey(int nQua)
        {
            if (nQua < 0)
            {
                return;
            }
            MsgData_cStoneRefineOnekey msgdata = new MsgData_cStoneRefineOnekey();
            msgdata.qua = nQua;
            LogMgr.UnityLog(string.Format("sendStoneRefineOnekey msgdata.qua:{0}", nQua));
            CoreEntry.netMgr.send(8, 25, msgdata);
        }

        /// <summary>
        /// Like sendStoneRefine: the guid is sent as series, but under (8, 26).
        /// </summary>
        public void sendStoneUpgrade(ulong itemguid)
        {
            MsgData_cStoneUpgrade msgdata = new MsgData_cStoneUpgrade();
            msgdata.series = itemguid;
            LogMgr.UnityLog(string.Format("sendStoneUpgrade itemduid:{0}", itemguid));
            CoreEntry.netMgr.send(8, 26, msgdata);
        }
        #endregion

        #region 猜宝石

        /// <summary>
        /// Sends an empty-field request object under (8, 27); unlike the null-body requests, a
        /// message instance is still passed.
        /// </summary>
        public void sendReqStoneNPC()
        {
            MsgData_cReqStoneNPC msgdata = new MsgData_cReqStoneNPC();
            LogMgr.UnityLog(string.Format("sendReqStoneNPC"));
            CoreEntry.netMgr.send(8, 27, msgdata);
        }

        /// <summary>
        /// The byte type is copied unchanged into gstype.
        /// </summary>
        public void sendReqStoneGuess(byte type)
        {
            MsgData_cReqStoneGuess msgdata = new MsgData_cReqStoneGuess();
            msgdata.gstype = type;
            LogMgr.UnityLog(string.Format("sendReqStoneGuess type:{0}", type));
            CoreEntry.netMgr.send(8, 28, msgdata);
        }
        #endregion

        #region PetSkillJointAtk

        /// <summary>
        /// Requests under the first code 49 are grouped here; this one sends a message with no
        /// fields set.
        /// </summary>
        public void sendReqSkillJoinAtkList()
        {
            MsgData_cReqSkillJoinAtkList msgdata = new MsgData_cReqSkillJoinAtkList();
            LogMgr.UnityLog(string.Format("sendReqSkillJoinAtkList msgdata"));
            CoreEntry.netMgr.send(49, 1, msgdata);
        }

        /// <summary>
        /// The skill id is sent as given under (49, 2).
        /// </summary>
        public void sendReqActiveSkillJA(int nSkillID)
        {
            MsgData_cReqActiveSkillJA msgdata = new MsgData_cReqActiveSkillJA();
            msgdata.skillid = nSkillID;
            LogMgr.UnityLog(string.Format("sendReqActiveSkillJA msgdata.skillid:{0}", nSkillID));
            CoreEntry.netMgr.send(49, 2, msgdata);
        }

        /// <summary>
        /// Same shape as sendReqSkillJoinAtkList's siblings: one skill id, sent under (49, 3).
        /// </summary>
        public void sendReqSkillJAStarUp(int nSkillID)
        {
            MsgData_cReqSkillJAStarUp msgdata = new MsgData_cReqSkillJAStarUp();
            msgdata.skillid = nSkillID;
            LogMgr.UnityLog(string.Format("sendReqSkillJAStarUp msgdata.skillid:{0}", nSkillID));
            CoreEntry.netMgr.send(49, 3, msgdata);
        }

        /// <summary>
        /// The byte is stored in the message field neststar and sent under (49, 4).
        /// </summary>
        public void sendReqSkillJAAchieve(byte ucNextStar)
        {
            if (ucNextStar < 0)
            {
                return;
            }
            MsgData_cReqSkillJAAchieve msgdata = new MsgData_cReqSkillJAAchieve();
            msgdata.neststar = ucNextStar;
            LogMgr.UnityLog(string.Format("sendReqSkillJAActive msgdata.nextstar:{0}", ucNextStar));
            CoreEntry.netMgr.send(49, 4, msgdata);
        }

        /// <summary>
        /// Sends one skill id under (49, 5).
        /// </summary>
        public void sendSetSkillJA(int nSkillID)
        {
            MsgData_cSetSkillJA msgdata = new MsgData_cSetSkillJA();
            msgdata.skillid = nSkillID;
            LogMgr.UnityLog(string.Format("sendSetSkillJA msgdata.skillid:{0}", nSkillID));
            CoreEntry.netMgr.send(49, 5, msgdata);
        }
        #endregion
        /// <summary>
        /// Pet list request with no body, under (34, 1). Most pet requests in this class share the
        /// first code 34.
        /// </summary>
        public void sendPetGetList()
        {
            LogMgr.UnityLog(string.Format("sendPetGetList"));
            CoreEntry.netMgr.send(34, 1, null);
        }

        /// <summary>
        /// cid and voiceDataNum are cast to sbyte, so only -128..127 survive unchanged; for
        /// example, cid 200 would be sent as -56. The default cid of 10 passes through as 10.
        /// </summary>
        public void sendChat(string content, int cid = 10, int voiceKey = 0, int voiceDataNum = 0)
        {
            var msgdata = new MsgData_cSendChat();
            msgdata.cid = (sbyte)cid;
            msgdata.msg = content;
            msgdata.voicekey = voiceKey;
            msgdata.msgnum = (sbyte)voiceDataNum;
            LogMgr.UnityLog(string.Format("sendChat cid:{0} content:{1}", msgdata.cid, msgdata.msg));
            CoreEntry.netMgr.send(9, 1, msgdata);
        }

        /// <summary>
        /// Sends the feedback text as given, with no logging and no length check.
        /// </summary>
        public void sendFeedbackSubmit(string content)
        {
            var msgdata = new MsgData_cUserFeedBack();
            msgdata.msg = content;
            CoreEntry.netMgr.send(9, 8, msgdata);
        }

        /// <summary>
        /// The caller builds the whole voice message; this method only picks the codes (9, 2).
        /// </summary>
        public void sendVoiceChat(MsgData_cVoiceChat msgdata)
        {
            CoreEntry.netMgr.send(9, 2, msgdata);
        }

        /// <summary>
        /// As sendVoiceChat, but sent under (9, 5) for the private variant.
        /// </summary>
        public void sendPrivateVoiceChat(MsgData_cVoicePrivateChat msgdata)
        {
            CoreEntry.netMgr.send(9, 5, msgdata);
        }

        /// <summary>
        /// The receiver is given by name, not id. Voice fields default to 0 and msgnum is cast to
        /// sbyte as in sendChat.
        /// </summary>
        public void sendPrivateChat(string name, string content, int voiceKey = 0, int voiceDataNum = 0)
        {
            var msgdata = new MsgData_cPrivateChat();
            msgdata.receiversName = name;
            msgdata.msg = content;
            msgdata.voicekey = voiceKey;
            msgdata.msgnum = (sbyte)voiceDataNum;
            LogMgr.UnityLog(string.Format("name:{0} content:{1}", msgdata.receiversName, msgdata.msg));
            CoreEntry.netMgr.send(9, 4, msgdata);
        }

        /// <summary>
        /// The pet id is a ushort here, while the other pet requests below use byte ids.
        /// </summary>
        public void sendSelectFirstCard(ushort petid)
        {
            var msgdata = new MsgData_cSelectFirstPet();
            msgdata.petid = petid;
            LogMgr.UnityLog(string.Format("sendSelectFirstCard petid:{0}", petid));
            CoreEntry.netMgr.send(34, 25, msgdata);
        }
       
        /// <summary>
        /// Sends a byte pet id under (34, 33).
        /// </summary>
        public void sendPetGet(byte petid)
        {
            var msgdata = new MsgData_cPetGet();
            msgdata.petid = petid;
            LogMgr.UnityLog(string.Format("sendPetGet petid:{0}", petid));
            CoreEntry.netMgr.send(34, 33, msgdata);
        }

        /// <summary>
        /// Sends a byte pet uid under (34, 21).
        /// </summary>
        public void sendPetUpStar(byte petuid)
        {
            var msgdata = new MsgData_cPetUpStar();
            msgdata.petuid = petuid;
            LogMgr.UnityLog(string.Format("sendPetUpStar petuid:{0}", petuid));
            CoreEntry.netMgr.send(34, 21, msgdata);
        }

        /// <summary>
        /// Same shape as sendPetUpStar, under (34, 34).
        /// </summary>
        public void sendPetTupo(byte petuid)
        {
            var msgdata = new MsgData_cPetTupo();
            msgdata.petuid = petuid;
            LogMgr.UnityLog(string.Format("sendPetTupo petuid:{0}", petuid));
            CoreEntry.netMgr.send(34, 34, msgdata);
        }

        /// <summary>
        /// Sends the pet uid, the skill id and its slot index together under (34, 38).
        /// </summary>
        public void sendPetSkillUpgrade(byte petuid, int skillid, byte skillidx)
        {
            var msgdata = new MsgData_cPetSkillUpgrade();
            msgdata.petuid = petuid;
            msgdata.skillid = skillid;
            msgdata.skillidx = skillidx;
            LogMgr.UnityLog(string.Format("sendPetSkillUpgrade petuid:{0} skillid:{1} skillidx:{2}", petuid, skillid, skillidx));
            CoreEntry.netMgr.send(34, 38, msgdata);
        }

        /// <summary>
        /// Sends both the old and new team and position so that the move is described fully in one
        /// message.
        /// </summary>
        public void sendPetChangeTeam(byte petuid, byte oldteam, byte oldteampos, byte newteam, byte newteampos)
        {
            var msgdata = new MsgData_cPetChangeTeam();
            msgdata.petuid = petuid;
            msgdata.oldteam = oldteam;
            msgdata.oldteampos = oldteampos;
            msgdata.newteam = newteam;
            msgdata.newteampos = newteampos;
            LogMgr.UnityLog(string.Format("sendPetChangeTeam petuid:{0} oldteam:{1} oldteampos:{2} newteam:{3} newteampos:{4}", petuid, oldteam, oldteampos, newteam, newteampos));
            CoreEntry.netMgr.send(34, 26, msgdata);
        }

        /// <summary>
        /// Sends pet, equipment slot and item guid under (34, 23).
        /// </summary>
        public void sendPetEquipStrength(byte petuid, byte equipindex, ulong itemguid)
        {
            var msgdata = new MsgData_cPetEquipStrength();
            msgdata.petuid = petuid;
            msgdata.equipindex = equipindex;
            msgdata.itemguid = itemguid;
            LogMgr.UnityLog(string.Format("sendPetEquipStrength petuid:{0} equipindex:{1} itemguid:{2}", petuid, equipindex, itemguid));
            CoreEntry.netMgr.send(34, 23, msgdata);
        }

        /// <summary>
        /// Same fields as sendPetEquipStrength, sent under (34, 29).
        /// </summary>
        public void sendPetEquipJinjie(byte petuid, byte equipindex, ulong itemguid)
        {
            var msgdata = new MsgData_cPetEquipJinjie();
            msgdata.petuid = petuid;
            msgdata.equipindex = equipindex;
            msgdata.itemguid = itemguid;
            LogMgr.UnityLog(string.Format("sendReqPetEquipJinjie petuid:{0} equipindex:{1} itemguid:{2}", petuid, equipindex, itemguid));
            CoreEntry.netMgr.send(34, 29, msgdata);
        }

        /// <summary>
        /// Adds tupotype to the pet, slot and item fields and sends under (34, 30).
        /// </summary>
        public void sendPetEquipTupo(byte petuid, byte equipindex, ulong itemguid, byte tupotype)
        {
            var msgdata = new MsgData_cPetEquipTupo();
            msgdata.petuid = petuid;
            msgdata.equipindex = equipindex;
            msgdata.itemguid = itemguid;
            msgdata.tupotype = tupotype;
            LogMgr.UnityLog(string.Format("sendReqPetEquipTupo petuid:{0} equipindex:{1} itemguid:{2} tupotype:{3}", petuid, equipindex, itemguid, tupotype));
            CoreEntry.netMgr.send(34, 30, msgdata);
        }

        /// <summary>
        /// count is a byte with a default of 1, so only 0..255 can be passed.
        /// </summary>
        public void sendPetBingshuStrength(byte petuid, ulong itemguid, byte count = 1)
        {
            if (count < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips");
                return;
            }
            var msgdata = new MsgData_cPetBingshuStrength();
            msgdata.petuid = petuid;
            msgdata.itemguid = itemguid;
            msgdata.count = count;
            LogMgr.UnityLog(string.Format("sendPetBingshuStrength petuid:{0} itemguid:{1} count:{2}", petuid, itemguid, count));
            CoreEntry.netMgr.send(34, 35, msgdata);
        }

        /// <summary>
        /// Builds the consumed-item list from data. consumeCnt is set to data.Length before the
        /// entries are checked. If any entry has itemcnt outside 0..999999, it shows CheatTips and
        /// nothing is sent, even though earlier entries were already added. data must not be null.
        /// </summary>
        public void sendPetBingshuJinglian(byte petuid, ulong itemguid, MsgData_stItemGuidAndCnt[] data)
        {
            var msgdata = new MsgData_cPetBingshuJinglian();
            msgdata.petuid = petuid;
            msgdata.itemguid = itemguid;
            msgdata.consumeCnt = data.Length;
            LogMgr.UnityLog(string.Format("sendPetBingshuJinglian petuid:{0} itemguid:{1} consumeCnt:{2}", petuid, itemguid, data.Length));
            if (data.Length < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips");
                return;
            }
            msgdata.items = new List<MsgData_stItemGuidAndCnt>();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].itemcnt < 0 || data[i].itemcnt > 999999)
                {
                    MainPanelMgr.Instance.ShowDialog("CheatTips");
                    return;
                }
                msgdata.items.Add(data[i]);
                LogMgr.UnityLog(string.Format("itemguid:{0} itemcnt:{1}", data[i].itemguid, data[i].itemcnt));
            }
            CoreEntry.netMgr.send(34, 36, msgdata);
        }

        /// <summary>
        /// A null data returns silently, with no dialog and no message. Otherwise it follows the
        /// same rules as sendPetBingshuJinglian under (34, 37).
        /// </summary>
        public void sendPetBingshuTupo(byte petuid, ulong itemguid, MsgData_stItemGuidAndCnt[] data = null)
        {
            if (data == null)
            {
                return;
            }
            MsgData_cPetBingshuTupo msgdata = new MsgData_cPetBingshuTupo();
            msgdata.petuid = petuid;
            msgdata.itemguid = itemguid; msgdata.consumeCnt = data.Length;
            LogMgr.UnityLog(string.Format("sendPetBingshuTupo petuid:{0} itemguid:{1} consumeCnt:{2}", petuid, itemguid, data.Length));
            if (data.Length < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips");
                return;
            }
            msgdata.items = new List<MsgData_stItemGuidAndCnt>();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i].itemcnt < 0 || data[i].itemcnt > 999999)
                {
                    MainPanelMgr.Instance.ShowDialog("CheatTips");
                    return;
                }
                msgdata.items.Add(data[i]);
                LogMgr.UnityLog(string.Format("itemguid:{0} itemcnt:{1}", data[i].itemguid, data[i].itemcnt));
            }
            CoreEntry.netMgr.send(34, 37, msgdata);
        }

        /// <summary>
        /// Sends pet uid and item guid under (34, 39).
        /// </summary>
        public void sendPetBingshuLianhua(byte petuid, ulong itemguid)
        {
            MsgData_cPetBingshuLianhua msgdata = new MsgData_cPetBingshuLianhua();
            msgdata.petuid = petuid;
            msgdata.itemguid = itemguid;
            LogMgr.UnityLog(string.Format("sendPetBingshuLianhua petuid:{0} itemguid:{1}", petuid, itemguid));
            CoreEntry.netMgr.send(34, 39, msgdata);
        }

        /// <summary>
        /// Sends only the pet uid under (34, 40).
        /// </summary>
        public void sendPetLianhua(byte petuid)
        {
            var msgdata = new MsgData_cPetLianhua();
            msgdata.petuid = petuid;
            LogMgr.UnityLog(string.Format("sendPetLianhua petuid:{0} ", petuid));
            CoreEntry.netMgr.send(34, 40, msgdata);
        }

        #region 神力场-奇兵
        /// <summary>
        /// page is cast to byte, so values above 255 wrap; for example, 256 is sent as 0.
        /// </summary>
        public void SendGetMineralData(byte type, int page)
        {
            MsgData_cReqMineralWarcraft msgdata = new MsgData_cReqMineralWarcraft();
            msgdata.ntype = type;
            msgdata.nPage = (byte)page;
            CoreEntry.netMgr.send(50, 1, msgdata);
        }

        /// <summary>
        /// Sends a message with no fields set under (50, 7).
        /// </summary>
        public void SendGetMineralWarcraftSeftData()
        {
            MsgData_cReqMineralWarcraftSelf msgdata = new MsgData_cReqMineralWarcraftSelf();
            CoreEntry.netMgr.send(50, 7, msgdata);
        }

        /// <summary>
        /// cnt is set from items.Count, and the caller's list object is placed into the message as
        /// is. items must not be null.
        /// </summary>
        public void SendMineralTeamSetData(List<byte> items)
        {
            MsgData_cMineralTeamSet msgdata = new MsgData_cMineralTeamSet();
            msgdata.cnt = (byte)items.Count;
            msgdata.items = items;
            CoreEntry.netMgr.send(50, 6, msgdata);
        }

        /// <summary>
        /// The bool is encoded as byte 1 for true and 0 for false.
        /// </summary>
        public void SendGetMineralIsHold(bool bishold, uint taractorid, uint index)
        {
            MsgData_cMineralIsHold msgdata = new MsgData_cMineralIsHold();
            msgdata.ishold = bishold ? (byte)1 : (byte)0;
            msgdata.taractorid = taractorid;
            msgdata.index = index;
            CoreEntry.netMgr.send(50, 4, msgdata);
        }

        /// <summary>
        /// Sends target actor id and index under (50, 2).
        /// </summary>
        public void SendMineralAtkData(uint taractorid, uint index)
        {
            MsgData_cMineralChallengeTar msgdata = new MsgData_cMineralChallengeTar();
            msgdata.taractorid = taractorid;
            msgdata.index = index;
            CoreEntry.netMgr.send(50, 2, msgdata);
        }
        #endregion

        /// <summary>
        /// Sends the pet uid under (34, 42). The reply is handled by onUpgradeWakeupLevel.
        /// </summary>
        public void sendUpgradeWakeupLevel(byte petuid)
        {
            var msgdata = new MsgData_cPetJueXing();
            msgdata.petuid = petuid;
            LogMgr.UnityLog(string.Format("sendUpgradeWakeupLevel petuid:{0} ", petuid));
            CoreEntry.netMgr.send(34, 42, msgdata);
        }

        /// <summary>
        /// Expects msg to be a MsgData_sPetJueXing. The as-cast gives null for any other type, and
        /// the log line would then throw. Listeners receive the original msg, not the cast copy.
        /// </summary>
        public void onUpgradeWakeupLevel(MsgData msg)
        {
            MsgData_sPetJueXing retdata = msg as MsgData_sPetJueXing;
            LogMgr.UnityLog(string.Format("===========onPetWakeupLevel result:{0} petuid:{1} oldstar:{2} newstar:{3}", retdata.result, retdata.petuid, retdata.oldstar, retdata.newstar));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_WAKEUP_LEVEL, new EventParameter(msg));
        }

        /// <summary>
        /// Sends pet id, item id and type under (34, 43). The reply is handled by
        /// onHandleWakeupStone.
        /// </summary>
        public void sendHandleWakeupStone(byte petid, uint itemid, byte ntype)
        {
            var msgdata = new MsgData_cPetDoJuexing();
            msgdata.petid = petid;
            msgdata.itemid = itemid;
            msgdata.ntype = ntype;
            LogMgr.UnityLog(string.Format("sendHandleWakeupStone petuid:{0} itemid:{1}  ntype:{2} ", petid, itemid, ntype));
            CoreEntry.netMgr.send(34, 43, msgdata);
        }

        /// <summary>
        /// Same pattern as onUpgradeWakeupLevel: cast, log and then raise
        /// GE_MSG_CARD_HANDLE_WAKEUP_STONE with the original message.
        /// </summary>
        public void onHandleWakeupStone(MsgData msg)
        {
            var retdata = msg as MsgData_sPetDoJuexing;
            LogMgr.UnityLog(string.Format("===========onHandleWakeupStone petid:{0} itemid:{1} ntype:{2}",
                retdata.petid, retdata.itemid, retdata.ntype));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_HANDLE_WAKEUP_STONE, new EventParameter(msg));
        }

        /// <summary>
        /// Sends the pet id in a MsgData_cReqAptRand under (34, 19). The reply is handled by
        /// onRefreshWakeup.
        /// </summary>
        public void sendRequestRefreshWakeup(byte petuid)
        {
            var msgdata = new MsgData_cReqAptRand();
            msgdata.petid = petuid;
            LogMgr.UnityLog(string.Format("===========sendRequestRefreshWakeup petid:{0}",
              msgdata.petid));
            CoreEntry.netMgr.send(34, 19, msgdata);
        }

        /// <summary>
        /// Casts to MsgData_sAptRand and raises GE_MSG_CARD_REFRESH_WAKEUP. Its log text reuses the
        /// onHandleWakeupStone label.
        /// </summary>
        public void onRefreshWakeup(MsgData msg)
        {
            var retdata = msg as MsgData_sAptRand;
            LogMgr.UnityLog(string.Format("===========onHandleWakeupStone petid:{0} juexingprop:{1} ",
                retdata.petid, retdata.juexingprop));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_REFRESH_WAKEUP, new EventParameter(msg));
        }

        /// <summary>
        /// Sends under (34, 20). The reply is handled by onSaveRefreshWakeup.
        /// </summary>
        public void sendSaveRefreshWakeup(byte petuid)
        {
            var msgdata = new MsgData_cReqAptRandSave();
            msgdata.petid = petuid;
            LogMgr.UnityLog(string.Format("===========sendSaveRefreshWakeup petid:{0}",
              msgdata.petid));
            CoreEntry.netMgr.send(34, 20, msgdata);
        }

        /// <summary>
        /// Casts to MsgData_sAptRandSave and raises GE_MSG_CARD_SAVE_REFRESH_WAKEUP with the
        /// original message.
        /// </summary>
        public void onSaveRefreshWakeup(MsgData msg)
        {
            var retdata = msg as MsgData_sAptRandSave;
            LogMgr.UnityLog(string.Format("===========onHandleWakeupStone petid:{0} juexingprop:{1} ",
                retdata.petid, retdata.juexingprop));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_SAVE_REFRESH_WAKEUP, new EventParameter(msg));
        }

        #region 合成

        /// <summary>
        /// count is data.Length stored as a byte. Every guid in data is copied in order into a new
        /// list, so later changes to the caller's array do not reach the message.
        /// </summary>
        public void sendItemCompose(ulong[] data)
        {
            var msgdata = new MsgData_cEquipCompose();
            msgdata.count = (byte)data.Length;
            LogMgr.UnityLog(string.Format("sendItemCompose count:{0}", data.Length));
            if (data.Length < 0 || data.Length > 999999)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips");
                return;
            }

            msgdata.itemguid = new List<ulong>();
            for (int i = 0; i < data.Length; i++)
            {
                msgdata.itemguid.Add(data[i]);

                LogMgr.UnityLog(string.Format("itemguid:{0}", data[i]));
            }
            CoreEntry.netMgr.send(34, 31, msgdata);
        }

        /// <summary>
        /// Reads the first count entries of data, so data must hold at least count items. Each
        /// entry is copied into a new item. A count outside 0..999999 shows CheatTips and stops
        /// before sending.
        /// </summary>
        public void sendChangeHun(MsgData_cChangeHunItemInfo[] data, byte count)
        {
            var msgdata = new MsgData_cChangeHunItems();
            msgdata.count = count;
            LogMgr.UnityLog(string.Format("sendChangeHun length:{0}", data.Length));

            msgdata.items = new List<MsgData_cChangeHunItemInfo>();
            for (int i = 0; i < count; i++)
            {
                var item = new MsgData_cChangeHunItemInfo();
                item.itemid = data[i].itemid;
                item.count = data[i].count;
                if (item.count < 0 || item.count > 999999)
                {
                    MainPanelMgr.Instance.ShowDialog("CheatTips");
                    return;
                }
                msgdata.items.Add(item);

                LogMgr.UnityLog(string.Format("i:{0},itemid:{1},count:{2}", i, data[i].itemid, data[i].count));
            }
            CoreEntry.netMgr.send(34, 41, msgdata);
        }
        #endregion

        #region Pet Equip 相关
        /// <summary>
        /// Shared builder for the single and all-equipment level-up requests, which differ only in
        /// msgno. Each unit is copied. If any old or new level is outside 0..999999, the dialog is
        /// shown and the whole request is dropped.
        /// </summary>
        private void sendPetEquipUpLevel_impl(MsgData_petEquipUpLevelUnit[] data, byte msgno)
        {
            var msgdata = new MsgData_cPetEquipUpLevel();
            msgdata.count = (byte)data.Length;
            msgdata.items = new List<MsgData_petEquipUpLevelUnit>();

            LogMgr.UnityLog(string.Format("sendPetEquipUpLevel_impl count:{0}", data.Length));
            for (int i = 0; i < data.Length; i++)
            {
                MsgData_petEquipUpLevelUnit item = new MsgData_petEquipUpLevelUnit();
                item.petuid = data[i].petuid;
                item.equipindex = data[i].equipindex;
                item.itemguid = data[i].itemguid;
                item.oldlevel = data[i].oldlevel;
                item.newlevel = data[i].newlevel;
                if (item.newlevel < 0 || item.oldlevel < 0 || item.newlevel > 999999 || item.oldlevel > 999999)
                {
                    MainPanelMgr.Instance.ShowDialog("CheatTips");
                    return;
                }
                msgdata.items.Add(item);

                LogMgr.UnityLog(string.Format("petuid:{0} equipindex:{1} itemguid:{2} oldlevel:{3} newlevel:{4}",
                    item.petuid, item.equipindex, item.itemguid, item.oldlevel, item.newlevel));
            }

            CoreEntry.netMgr.send(34, msgno, msgdata);
        }

        /// <summary>
        /// Single level-up variant, sent under (34, 22).
        /// </summary>
        public void sendPetEquipUpLevel(MsgData_petEquipUpLevelUnit[] data)
        {
            sendPetEquipUpLevel_impl(data, 22);
        }

        /// <summary>
        /// All-equipment variant of the same message, sent under (34, 27).
        /// </summary>
        public void sendPetEquipUpLevelAll(MsgData_petEquipUpLevelUnit[] data)
        {
            sendPetEquipUpLevel_impl(data, 27);
        }

        /// <summary>
        /// Shared builder for equipment swaps. Unlike the level-up builder, it copies every unit
        /// without range checks and sends under (34, msgno).
        /// </summary>
        public void sendPetEquipChange_impl(MsgData_petEquipChangeUnit[] data, byte msgno)
        {
            var msgdata = new MsgData_cPetEquipChange();
            msgdata.count = (byte)data.Length;
            msgdata.items = new List<MsgData_petEquipChangeUnit>();

            LogMgr.UnityLog(string.Format("sendPetEquipChange_impl count:{0}", data.Length));
            for (int i = 0; i < data.Length; i++)
            {
                var item = new MsgData_petEquipChangeUnit();
                item.petuid = data[i].petuid;
                item.equipindex = data[i].equipindex;
                item.olditemguid = data[i].olditemguid;
                item.newitemguid = data[i].newitemguid;
                msgdata.items.Add(item);

                LogMgr.UnityLog(string.Format("petuid:{0} equipindex:{1} olditemguid:{2} newitemguid:{3}",
                    item.petuid, item.equipindex, item.olditemguid, item.newitemguid));
            }

            CoreEntry.netMgr.send(34, msgno, msgdata);
        }

        /// <summary>
        /// Single swap variant, under (34, 24).
        /// </summary>
        public void sendPetEquipChange(MsgData_petEquipChangeUnit[] data)
        {
            sendPetEquipChange_impl(data, 24);
        }

        /// <summary>
        /// All-equipment swap variant, under (34, 28).
        /// </summary>
        public void sendPetEquipChangeAll(MsgData_petEquipChangeUnit[] data)
        {
            sendPetEquipChange_impl(data, 28);
        }

        /// <summary>
        /// Logs first, then sends pet uid and item guid under (34, 32).
        /// </summary>
        public void sendPetUseExpItem(byte petuid, ulong itemguid)
        {
            LogMgr.UnityLog(string.Format("sendPetUseExpItem petuid:{0} itemguid:{1}", petuid, itemguid));
            var msgdata = new MsgData_cPetUseExpItem();
            msgdata.petuid = petuid;
            msgdata.itemguid = itemguid;
            CoreEntry.netMgr.send(34, 32, msgdata);
        }

        #endregion

        #region 副本相关
        /// <summary>
        /// Dungeon requests in this region share the first code 20; this one sends the map id under
        /// (20, 7).
        /// </summary>
        public void sendEnterFuben(ushort mapid)
        {
            var msgdata = new MsgData_cEnterFuben();
            msgdata.mapid = mapid;
            LogMgr.UnityLog(string.Format("sendEnterFuben mapid:{0}", msgdata.mapid));
            CoreEntry.netMgr.send(20, 7, msgdata);
        }

        /// <summary>
        /// type and activeid default to 0 when the caller gives only the map.
        /// </summary>
        public void sendSweepFuben(ushort mapid,byte type=0,int activeid=0)
        {
            var msgdata = new MsgData_cSweepFuben();
            msgdata.mapid = mapid;
            msgdata.type = type;
            msgdata.activeid = activeid;
            LogMgr.UnityLog(string.Format("sendSweepFuben mapid:{0} type:{1} activeid:{2}", msgdata.mapid, msgdata.type, msgdata.activeid));
            CoreEntry.netMgr.send(20, 16, msgdata);
        }

        /// <summary>
        /// Raises GE_TASK_unInitiaze with a null parameter before the exit request with no body is
        /// sent under (20, 10).
        /// </summary>
        public void sendExitFuben()
        {
            LogMgr.UnityLog(string.Format("sendExitFuben"));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_TASK_unInitiaze , null);
            CoreEntry.netMgr.send(20, 10, null);
        }

        /// <summary>
        /// Calls CoreEntry.gGameMgr.SendJiaoyanData and raises GE_TASK_unInitiaze before the finish
        /// message is built and sent. The caller supplies count separately from items, so the two
        /// are not checked against each other here.
        /// </summary>
        public void sendFinishFuben(ushort mapid, int param1, byte count, List<MsgData_cCheckProp> items)
        {
            CoreEntry.gGameMgr.SendJiaoyanData();
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_TASK_unInitiaze , null);

            MsgData_cFinishFuben msgdata = new MsgData_cFinishFuben();
            msgdata.mapid = mapid;
            msgdata.param1 = param1;
            msgdata.count = count;
            msgdata.items = items;

            LogMgr.UnityLog(string.Format("sendFinishFuben mapid:{0} param1:{1}", msgdata.mapid, msgdata.param1));
            CoreEntry.netMgr.send(20, 20, msgdata);
        }

        /// <summary>
        /// count is taken from items.Count and the list is sent as given under (20, 35). items must
        /// not be null.
        /// </summary>
        public void sendJiayanData(List<MsgData_cCheckProp> items)
        {
            var packet = new MsgData_cJiaoyan();
            packet.count = (byte)items.Count;
            packet.items = items;
            CoreEntry.netMgr.send(20, 35, packet);
        }
    

        /// <summary>
        /// param1 defaults to 0. If the player's current map equals the global config's wzbyMapId,
        /// it is replaced by CoreEntry.WangZheMgr.m_lastFightID. The second log line prints the
        /// argument, not the value actually sent.
        /// </summary>
        public void sendGetFubenAwardInfo(int param1 = 0)
        {
            var msgdata = new MsgData_cGetFubenAwardInfo();
            msgdata.param1 = param1;
            LogMgr.UnityLog(string.Format("nowmapid:{0} glocfg:{1}", MainRole.Instance.mapid, CsvMgr.GetGlobalConfig().wzbyMapId));
            if (MainRole.Instance.mapid == CsvMgr.GetGlobalConfig().wzbyMapId)
            {
                msgdata.param1 = CoreEntry.WangZheMgr.m_lastFightID;
            }
            LogMgr.UnityLog(string.Format("sendGetFubenAwardInfo param1:{0}", param1));
            CoreEntry.netMgr.send(20, 22, msgdata);
        }

        public void sendGetFubenAward()
        {
        }

        /// <summary>
        /// Pass-list request with no body under (20, 12).
        /// </summary>
        public void sendGetFubenPassList()
        {
            LogMgr.UnityLog(string.Format("sendGetFubenPassList"));
            CoreEntry.netMgr.send(20, 12, null);
        }

        /// <summary>
        /// Chapter award info request with no body under (20, 18).
        /// </summary>
        public void sendGetChapterAwardInfo()
        {
            LogMgr.UnityLog(string.Format("sendGetChapterAwardInfo"));
            CoreEntry.netMgr.send(20, 18, null);
        }

        /// <summary>
        /// Sends chapter and star number under (20, 19).
        /// </summary>
        public void sendTakeChapterAward(byte chapterid, byte starno)
        {
            if (starno < 0)
            {
                return;
            }
            LogMgr.UnityLog(string.Format("sendTakeChapterAward chapterid:{0} starno:{1}", chapterid, starno));
            MsgData_cTakeChapterAward msgdata = new MsgData_cTakeChapterAward();
            msgdata.chapterid = chapterid;
            msgdata.starno = starno;
            CoreEntry.netMgr.send(20, 19, msgdata);
        }

        /// <summary>
        /// A negative targetNo returns silently. Otherwise targetNo and isComplete are cast to
        /// byte, so only 0..255 arrive unchanged.
        /// </summary>
        public void sendCompleteFubenTarget(int mapid, int targetNo, int isComplete)
        {
            if (targetNo < 0)
            {
                return;
            }
            LogMgr.UnityLog(string.Format("sendCompleteFubenTarget mapid:{0} targetno:{1} isComplete:{2}", mapid, targetNo, isComplete));
            MsgData_cCompleteFubenTarget msgdata = new MsgData_cCompleteFubenTarget();
            msgdata.mapid = mapid;
            msgdata.targetNo = (byte)targetNo;
            msgdata.iscomplete = (byte)isComplete;
            CoreEntry.netMgr.send(20, 21, msgdata);
        }

        #endregion

        #region >招募
        /// <summary>
        /// Sends the map id under (20, 13).
        /// </summary>
        public void sendReqHeroToSignUp(int mapid)
        {
            LogMgr.UnityLog(string.Format("sendReqHeroToSignUp mapid:{0}", mapid));
            MsgData_cReqHeroToSignUp msgData = new MsgData_cReqHeroToSignUp();
            msgData.mapid = mapid;
            CoreEntry.netMgr.send(20, 13, msgData);
        }

        /// <summary>
        /// Uses the same MsgData_cReqHeroToSignUp type as sign-up; only the second code, 14, sets
        /// it apart.
        /// </summary>
        public void sendReqCancelHeroToSignUp(int mapid)
        {
            LogMgr.UnityLog(string.Format("sendReqCancelHeroToSignUp mapid:{0}", mapid));
            MsgData_cReqHeroToSignUp msgData = new MsgData_cReqHeroToSignUp();
            msgData.mapid = mapid;
            CoreEntry.netMgr.send(20, 14, msgData);
        }

        /// <summary>
        /// Data request with no body under (142, 52).
        /// </summary>
        public void sendReqRealTimePK1V1Data()
        {
            LogMgr.UnityLog(string.Format("sendReqRealTimePK1V1Data"));
            CoreEntry.netMgr.send(142, 52, null);
        }

        /// <summary>
        /// When items is null, count and items are left at the message's defaults. Otherwise count
        /// is items.Count cast to byte and the list is sent as is.
        /// </summary>
        public void sendReqRealTimePK1V1Challenge(int mapid, List<MsgData_cCheckProp> items)
        {
            LogMgr.UnityLog(string.Format("sendReqRealTimePK1V1Challenge mapid:{0}", mapid));
            MsgData_cReqRealTimePK1v1Challenge msgData = new MsgData_cReqRealTimePK1v1Challenge();
            msgData.mapid = mapid;
            if (null != items)
            {
                msgData.count = (byte)items.Count;
                msgData.items = items;
            }
            CoreEntry.netMgr.send(142, 53, msgData);
        }

        #endregion
    }

}
