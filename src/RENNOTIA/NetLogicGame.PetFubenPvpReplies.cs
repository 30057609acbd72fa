/*
 * Turns server replies about pets and equipment, dungeons, bushido, 1v1 PK, team bosses, guides
 * and the sky ladder into client events, and sends four 1v1 requests back through
 * CoreEntry.netMgr.send. Most handlers cast the generic MsgData to the expected reply type with
 * as, log its fields, and forward the message through CoreEntry.gEventMgr.TriggerEvent under a
 * GameEvent id, leaving state changes to listeners. onSelectFirstPet sends a team change before
 * raising the login event. onFubenPassList raises the first scene entry once, through the shared
 * isInited flag and the stored m_MsgData_sEnterScene. onSynFuBenResult publishes a level-change
 * wrapper computed on the client instead of the raw message.
 */
using RENNOTIA;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        #region super card system
        /// <summary>
        /// Reads the added pet's identity, level, star, quality, four equip slots and three inborn
        /// skills only to write one log line, then passes on the message untouched. The handler
        /// relies on msg being a MsgData_sPetAdd. For any other type the as cast gives null, and
        /// the field reads in the log call would throw before the event is raised.
        /// </summary>
        public void onPetAdd(MsgData msg)
        {
            MsgData_sPetAdd cast_msg = msg as MsgData_sPetAdd;
            LogMgr.UnityLog(string.Format("==========onPetAdd"));
            // The format string has twelve placeholders, {0} to {11}, matched one to one with the
            // twelve arguments. A new field needs both a placeholder and an argument, or
            // string.Format throws a FormatException.
            LogMgr.UnityLog(string.Format("petuid:{0} petid:{1} petlevel:{2} petstar:{3} petquality:{4} petequip:{5} {6} {7} {8} {9} {10} {11}",
                                          cast_msg.petuid, cast_msg.petid, cast_msg.level, cast_msg.star, 
                                          cast_msg.quality, cast_msg.equip1, cast_msg.equip2, cast_msg.equip3, cast_msg.equip4,
                                          cast_msg.inbornskill1, cast_msg.inbornskill2, cast_msg.inbornskill3));
            // Listeners receive the original msg wrapped in EventParameter, so they must cast it
            // back to MsgData_sPetAdd themselves.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_ADD, new EventParameter(msg));
        }
        /// <summary>
        /// Handles the server's answer to the first-pet choice. cast_msg.result is only logged, so
        /// the team request and the login event follow whatever the result is.
        /// </summary>
        public void onSelectFirstPet(MsgData msg)
        {
            MsgData_sSelectFirstPet cast_msg = msg as MsgData_sSelectFirstPet;
            LogMgr.UnityLog("===========onSelectFirstPet result:" + cast_msg.result + " petuid:" + cast_msg.petuid);
            // The selected petuid goes out in a team-change request with the fixed arguments 0, 0,
            // 1, 1, and this request is issued before the login event is raised.
            sendPetChangeTeam(cast_msg.petuid, 0, 0, 1, 1);
            LogMgr.UnityLog("onSelectFirstPet TriggerEvent GameEvent.GE_LOGINGAME");
            // The login event carries a null parameter, so its listeners cannot read one from it.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_LOGINGAME, null);

        }
        /// <summary>
        /// Logs the pet's new level and exp. The values reach the rest of the client only through
        /// GE_MSG_CARD_EXP listeners, which get the whole message.
        /// </summary>
        public void onPetAddExp(MsgData msg)
        {
            MsgData_sPetAddExp cast_msg = msg as MsgData_sPetAddExp;
            LogMgr.UnityLog("===========onPetAddExp petuid:" + cast_msg.petuid + " level:" + cast_msg.level + " exp:" + cast_msg.exp);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_EXP, new EventParameter(msg));

        }
        /// <summary>
        /// Forwards the team-change reply to GE_MSG_CARD_CHANGETEAM with no logging.
        /// </summary>
        public void onPetChangeTeam(MsgData msg)
        {
            MsgData_sPetChangeTeam cast_msg = msg as MsgData_sPetChangeTeam;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_CHANGETEAM, new EventParameter(msg));
        }
        /// <summary>
        /// Logs each slot swap only when result is 0, but raises GE_MSG_EQUIP_CHANGE on every
        /// reply. Listeners must check result themselves before applying items.
        /// </summary>
        public void onPetEquipChange(MsgData msg)
        {
            MsgData_sPetEquipChange cast_msg = msg as MsgData_sPetEquipChange;
            LogMgr.UnityLog("===========onPetEquipChange result:" + cast_msg.result);
            if (cast_msg.result == 0)
            {
                LogMgr.UnityLog("onPetEquipChange cnt:" + cast_msg.count);
                // The loop is bounded by items.Count, not by the count field logged above, so it
                // stays inside the list even if the two disagree. An empty list logs nothing.
                for(int i = 0;i<cast_msg.items.Count;i++)
                {
                    LogMgr.UnityLog(string.Format("onPetEquipChange petuid:{0} equipindex:{1} olditemguid:{2} newitemguid:{3}", cast_msg.items[i].petuid, 
                        cast_msg.items[i].equipindex, cast_msg.items[i].olditemguid,cast_msg.items[i].newitemguid));
                }
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_EQUIP_CHANGE, new EventParameter(msg));
        }
        /// <summary>
        /// Full-set equip replies reuse the single-change path. Both arrive under
        /// GE_MSG_EQUIP_CHANGE, and the message must be castable to MsgData_sPetEquipChange.
        /// </summary>
        public void onPetEquipChangeAll(MsgData msg)
        {
            onPetEquipChange(msg);
        }
        /// <summary>
        /// Follows the equip-change pattern: per-item old and new levels are logged only when
        /// result is 0, and the event fires regardless.
        /// </summary>
        public void onPetEquipUpLevel(MsgData msg)
        {
            MsgData_sPetEquipUpLevel cast_msg = msg as MsgData_sPetEquipUpLevel;
            LogMgr.UnityLog("===========onPetEquipUpLevel result:" + cast_msg.result);
            if (cast_msg.result == 0)
            {
                for(int i = 0;i<cast_msg.items.Count;i++)
                {
                    LogMgr.UnityLog(string.Format("petuid:{0} equipindex:{1} itemguid:{2} oldlevel:{3} newlevel:{4}",
                        cast_msg.items[i].petuid, cast_msg.items[i].equipindex, cast_msg.items[i].itemguid, cast_msg.items[i].oldlevel, cast_msg.items[i].newlevel));
                }
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_EQUIP_UP, new EventParameter(msg));
        }
        /// <summary>
        /// Casts to the same MsgData_sPetEquipUpLevel type as onPetEquipUpLevel and logs in the
        /// same way. The only difference is the event raised, GE_MSG_EQUIP_UP_ALL, which is how
        /// listeners tell a one-slot upgrade from an all-slot one.
        /// </summary>
        public void onPetEquipUpLevelAll(MsgData msg)
        {
            MsgData_sPetEquipUpLevel cast_msg = msg as MsgData_sPetEquipUpLevel;
            LogMgr.UnityLog("===========onPetEquipUpLevelAll result:" + cast_msg.result);
            if (cast_msg.result == 0)
            {
                for (int i = 0; i < cast_msg.items.Count; i++)
                {
                    LogMgr.UnityLog(string.Format("petuid:{0} equipindex:{1} itemguid:{2} oldlevel:{3} newlevel:{4}",
                        cast_msg.items[i].petuid, cast_msg.items[i].equipindex, cast_msg.items[i].itemguid, cast_msg.items[i].oldlevel, cast_msg.items[i].newlevel));
                }
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_EQUIP_UP_ALL, new EventParameter(msg));
        }
        /// <summary>
        /// The equip strength, jinjie and tupo replies log every field without checking result and
        /// then forward the message. Each of the three has its own event id.
        /// </summary>
        public void onPetEquipStrength(MsgData msg)
        {
            MsgData_sPetEquipStrength cast_msg = msg as MsgData_sPetEquipStrength;
            LogMgr.UnityLog(string.Format("===========onPetEquipStrength result:{0} petuid:{1} equipindex:{2} itemguid:{3} oldstrength:{4} newstrength:{5}", 
                cast_msg.result, cast_msg.petuid, cast_msg.equipindex, cast_msg.itemguid, cast_msg.oldStrength, cast_msg.newStrength));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_EQUIP_STRONG, new EventParameter(msg));
        }
        public void onPetEquipJinjie(MsgData msg)
        {
            MsgData_sPetEquipJinjie cast_msg = msg as MsgData_sPetEquipJinjie;
            LogMgr.UnityLog(string.Format("===========onPetEquipJinjie result:{0} petuid:{1} equipindex:{2} olditemguid:{3} newitemguid:{4}",
               cast_msg.result, cast_msg.petuid, cast_msg.equipindex, cast_msg.olditemguid, cast_msg.newitemguid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_EQUIP_JINJIE, new EventParameter(msg));
        }
        public void onPetEquipTupo(MsgData msg)
        {
            MsgData_sPetEquipTupo cast_msg = msg as MsgData_sPetEquipTupo;
            LogMgr.UnityLog(string.Format("===========onPetEquipTupo result:{0} petuid:{1} equipindex:{2} itemguid:{3} tupotype:{4} oldstrength:{5} newstrength:{6}", 
                cast_msg.result, cast_msg.petuid, cast_msg.equipindex, cast_msg.itemguid, cast_msg.tupotype, cast_msg.oldStrength, cast_msg.newStrength));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_EQUIP_TUPO, new EventParameter(msg));
        }
        /// <summary>
        /// The item-use, star, tupo and skill replies below share one shape: a single log line of
        /// their fields, then the message forwarded unchanged under its own GE_MSG_USEEXPITEM or
        /// GE_MSG_CARD_* event.
        /// </summary>
        public void onPetUseExpItem(MsgData msg)
        {
            MsgData_sPetUseExpItem cast_msg = msg as MsgData_sPetUseExpItem;
            LogMgr.UnityLog(string.Format("===========onPetUseExpItem result:{0} petuid:{1} itemid:{2}", 
                cast_msg.result, cast_msg.petuid, cast_msg.itemid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_USEEXPITEM, new EventParameter(msg));

        }
        public void onPetUpStar(MsgData msg)
        {
            MsgData_sPetUpStar cast_msg = msg as MsgData_sPetUpStar;
            LogMgr.UnityLog(string.Format("===========onPetUpStar result:{0} petuid:{1} petoldstar:{2} petnewstar:{3}", 
                cast_msg.result, cast_msg.petuid, cast_msg.oldstar, cast_msg.newstar));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_UPSTAR, new EventParameter(msg));

        }
        public void onPetTupo(MsgData msg)
        {
            MsgData_sPetTupo cast_msg = msg as MsgData_sPetTupo;
            LogMgr.UnityLog(string.Format("===========onPetTupo result:{0} petuid:{1} oldtupo:{2} newtupo:{3}", 
                cast_msg.result, cast_msg.petuid, cast_msg.oldtupo, cast_msg.newtupo));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_TUPO, new EventParameter(msg));
        }
        public void onPetSkillUpgrade(MsgData msg)
        {
            MsgData_sPetSkillUpgrade cast_msg = msg as MsgData_sPetSkillUpgrade;
            // The label level prints cast_msg.skilllevel.
            LogMgr.UnityLog(string.Format("===========onPetSkillUpgrade result:{0} petuid:{1} skillid:{2} skillidx:{3} level:{4}",
                cast_msg.result, cast_msg.petuid, cast_msg.skillid, cast_msg.skillidx, cast_msg.skilllevel));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_SKILLUPGRADE, new EventParameter(msg));
        }
        /// <summary>
        /// Bingshu replies are keyed by itemguid alone, with no petuid in the log, and are
        /// forwarded under GE_MSG_BINGSHU_* events.
        /// </summary>
        public void onPetBingshuStrength(MsgData msg)
        {
            MsgData_sPetBingshuStrength cast_msg = msg as MsgData_sPetBingshuStrength;
            LogMgr.UnityLog(string.Format("===========onPetBingshuStrength result:{0} itemguid:{1} oldstrong:{2} newstrong:{3}",
                cast_msg.result, cast_msg.itemguid, cast_msg.oldstrength, cast_msg.newstrength));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_STRONG, new EventParameter(msg));
        }
        public void onPetBingshuJinglian(MsgData msg)
        {
            MsgData_sPetBingshuJinglian cast_msg = msg as MsgData_sPetBingshuJinglian;
            LogMgr.UnityLog(string.Format("===========onPetBingshuJinglian result:{0} itemguid:{1} jinglianlevel:{2} jinglianexp:{3}",
                cast_msg.result, cast_msg.itemguid, cast_msg.jinglianlevel, cast_msg.jinglianexp));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_JINGLIAN, new EventParameter(msg));
        }
        public void onPetBingshuTupo(MsgData msg)
        {
            MsgData_sPetBingshuTupo cast_msg = msg as MsgData_sPetBingshuTupo;
            LogMgr.UnityLog(string.Format("===========onPetBingshuTupo result:{0} itemguid:{1} oldtupo:{2} newtupo:{3}",
                 cast_msg.result, cast_msg.itemguid, cast_msg.oldtupo, cast_msg.newtupo));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_TUPO, new EventParameter(msg));
        }
        /// <summary>
        /// Besides the item's resulting level, tupo level and jinglian state, this reply carries a
        /// list of award items. Each item is logged as an id and a count before the message is
        /// forwarded.
        /// </summary>
        public void onPetBingshuLianhua(MsgData msg)
        {
            MsgData_sPetBingshuLianhua cast_msg = msg as MsgData_sPetBingshuLianhua;
            // The seventh value is read from the field jianlianexp, as it is spelt on the message
            // type, and is printed under the jinglianexp label.
            LogMgr.UnityLog(string.Format("===========onPetBingshuLianhua result:{0} itemguid:{1} level:{2} tupolevel:{3} jinglianlevel:{4} jinglianexp:{5} count:{6}",
                cast_msg.result, cast_msg.itemguid, cast_msg.level, cast_msg.tupolevel, cast_msg.jinglianlevel, cast_msg.jianlianexp, cast_msg.count));
            // item is declared once outside the loop and reassigned for each entry. It stays null
            // when the items list is empty.
            MsgData_sAwardItem item = null;
            for (int i = 0; i < cast_msg.items.Count; i++)
            {
                item = cast_msg.items[i];
                LogMgr.UnityLog(string.Format("itemid:{0},itemcnt:{1}", item.itemid, item.itemcnt));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_LIANHUA, new EventParameter(msg));
        }
        public void onPetLianhua(MsgData msg)
        {
            MsgData_sPetLianhua cast_msg = msg as MsgData_sPetLianhua;
            // The petid label prints cast_msg.petuid.
            LogMgr.UnityLog(string.Format("===========onPetLianhua result:{0} petid:{1} ", cast_msg.result, cast_msg.petuid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_LIANHUA, new EventParameter(msg));
        }
        public void onChangeHun(MsgData msg)
        {
            MsgData_sRetChangeHun cast_msg = msg as MsgData_sRetChangeHun;
            // The reply wraps a single item, so cast_msg.item must be non-null for this line to
            // read count and itemid.
            LogMgr.UnityLog(string.Format("===========onPetLianhua count:{0} itemid:{1} ", cast_msg.item.count, cast_msg.item.itemid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_CHANGEHUN, new EventParameter(msg));
        }
        #endregion

        #region active system
        /// <summary>
        /// Receives the per-dungeon pass records (grade, pass, reset and total times) and forwards
        /// them. It also raises the first scene entry once, after the pass list has been published.
        /// </summary>
        public void onFubenPassList(MsgData msg)
        {
            MsgData_sFuBenPassData cast_msg = msg as MsgData_sFuBenPassData;
            LogMgr.UnityLog("==========onFubenPassList cnt:" + cast_msg.count);
            MsgData_sFuBenPassGrade item;
            for (int i = 0; i < cast_msg.data.Count; i++)
            {
                item = cast_msg.data[i];
                LogMgr.UnityLog(string.Format("fbid:{0} grade:{1} passtimes:{2} resettimes:{3} totaltimes:{4}",
                    item.fbid, item.grade, item.passtimes, item.resettimes, item.totaltimes));
            }
            // The pass-list event is raised before the scene-entry event below, and that order
            // holds on every first call.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_PASSLIST, new EventParameter(msg));

            // Note: 改变场景 出来的时机 放置在此接口后,避免再次创建场景.
            if (!isInited)
            {
                // isInited is a field shared with the rest of the class. It is set before
                // triggering, so any later pass list skips this block, including one that arrives
                // while enter-scene listeners run. The entry event therefore fires once for as
                // long as the flag stays true.
                isInited = true;
                // The parameter is the stored m_MsgData_sEnterScene field, not the pass-list msg.
                // Listeners get whatever that field holds at this moment.
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventParameter(m_MsgData_sEnterScene));
            }
        }
        /// <summary>
        /// Chapter info is a list of single bytes. Each byte is logged as a flag and passed on
        /// uninterpreted inside the forwarded message.
        /// </summary>
        public void onChapterInfo(MsgData msg)
        {
            MsgData_sGetChapterInfo cast_msg = msg as MsgData_sGetChapterInfo;
            LogMgr.UnityLog("==========onChapterInfo cnt:" + cast_msg.count);
            byte item;
            for (int i = 0; i < cast_msg.data.Count; i++)
            {
                item = cast_msg.data[i];
                LogMgr.UnityLog("flag:" + item);

            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CHAPTER_INFO, new EventParameter(msg));
        }
        /// <summary>
        /// Logs the claimed chapter id, the star number and each awarded item. The event is
        /// GE_MSG_CHAPTER_RESULT, raised whatever result holds.
        /// </summary>
        public void onTakeChapterAward(MsgData msg)
        {
            MsgData_sTakeChapterAward cast_msg = msg as MsgData_sTakeChapterAward;
            LogMgr.UnityLog(string.Format("==========onTakeChapterAward result:{0} chapterid:{1} starno:{2} count:{3}",
                cast_msg.result, cast_msg.chapterid, cast_msg.starno, cast_msg.count));
            MsgData_stFuBenAwardItem item;
            for (int i = 0; i < cast_msg.items.Count; i++)
            {
                item = cast_msg.items[i];
                LogMgr.UnityLog(string.Format("itemid:{0} itemcnt:{1}",
                    item.itemid, item.count));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CHAPTER_RESULT, new EventParameter(msg));

        }
        public void onSynToSignUpInfo(MsgData msg)
        {
            MsgData_sSynToSignUpInfo cast_msg = msg as MsgData_sSynToSignUpInfo;
            LogMgr.UnityLog(string.Format("==========onSynToSignUpInfo mapid:{0}",
                cast_msg.mapid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SYNSIGNINFO, new EventParameter(msg));

        }
        /// <summary>
        /// Logs the dungeon's pass and reset counters from a reset reply and forwards them.
        /// </summary>
        public void onResetFubenTimes(MsgData msg)
        {
            MsgData_sResetFubenTimes cast_msg = msg as MsgData_sResetFubenTimes;
            LogMgr.UnityLog(string.Format("==========onResetFubenTimes result:{0} mapid:{1} passtimes:{2} resettimes:{3}",
                cast_msg.result, cast_msg.mapid, cast_msg.passtimes, cast_msg.resettimes));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_RESETTIMES, new EventParameter(msg));
        }
        /// <summary>
        /// Sweep replies are forwarded unchanged with no logging.
        /// </summary>
        public void onSweepResult(MsgData msg)
        {
            MsgData_sSweepFuben cast_msg = msg as MsgData_sSweepFuben;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SWEEP_RESULT, new EventParameter(msg));

        }
        #endregion

        #region bushido
        /// <summary>
        /// The bushido handlers in this region do no logging and no checks. Each forwards msg
        /// unchanged under its GE_MSG_CONQUER_* event and leaves any reading of it to listeners.
        /// </summary>
        public void onConquerSweepResult(MsgData msg)
        {
            MsgData_sBushidoSweepResult cast_msg = msg as MsgData_sBushidoSweepResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_SWEEP_RESULT, new EventParameter(msg));
        }
        public void onConquerReset(MsgData msg)
        {
            MsgData_sBushidoReset cast_msg = msg as MsgData_sBushidoReset;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_RESET, new EventParameter(msg));
        }
        public void onConquerState(MsgData msg)
        {
            MsgData_sBushidoState cast_msg = msg as MsgData_sBushidoState;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_STATE, new EventParameter(msg));
        }
        public void onConquerReward(MsgData msg)
        {
            MsgData_sBushidoRankPrizeResult cast_msg = msg as MsgData_sBushidoRankPrizeResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_REWARD, new EventParameter(msg));
        }
        public void onConquerPassReward(MsgData msg)
        {
            MsgData_sBushidoPassPrizeResult cast_msg = msg as MsgData_sBushidoPassPrizeResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_PASSREWARD, new EventParameter(msg));
        }
        /// <summary>
        /// The team-info and team-set handlers skip the cast entirely, so they forward any message
        /// type they are given.
        /// </summary>
        public void onConquerTeamInfo(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_TEAMINFO, new EventParameter(msg));
        }
        public void onConquerTeamSetResult(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CONQUER_TEAMSETRESULT, new EventParameter(msg));
        }
        #endregion

        #region 1V1
        //通知pk目标的actorid，然后显示pk目标
        public void onRealTimePK1v1TargetInfo(MsgData msg)
        {
            MsgData_sRealTimePK1v1TargetInfo cast_msg = msg as MsgData_sRealTimePK1v1TargetInfo;
            // Only the event id GE_MSG_1V1_TARGETACTORID is chosen here. The target data stays
            // inside msg for listeners to read.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_TARGETACTORID, new EventParameter(msg));
        }
        public void onRealTimePK1v1Finish(MsgData msg)
        {
            MsgData_sRealTimePK1v1Finish cast_msg = msg as MsgData_sRealTimePK1v1Finish;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_FINISH, new EventParameter(msg));
        }
        public void onRealTimePK1v1Data(MsgData msg)
        {
            MsgData_sRealTimePK1v1Data cast_msg = msg as MsgData_sRealTimePK1v1Data;
            // Logs the times field and forwards the data reply.
            LogMgr.UnityLog(string.Format("==========onRealTimePK1v1Data times:{0}", cast_msg.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_DATA, new EventParameter(msg));
        }
        public void onRealTimePK1v1Ready(MsgData msg)
        {
            MsgData_sRealTimePK1v1Ready cast_msg = msg as MsgData_sRealTimePK1v1Ready;
            // The format string has no placeholders, so the logged text is fixed and nothing from
            // cast_msg is read.
            LogMgr.UnityLog(string.Format("==========onRealTimePK1v1Ready times."));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_Ready, new EventParameter(msg));
        }
        public void sendRealTimePK1v1Ready()
        {
            // Announces readiness with no payload, under the request codes 142 and 62. Every send
            // in this file uses 142 as its first code.
            CoreEntry.netMgr.send(142, 62, null);
        }
        public void sendReqRealTimePKRotFinish(bool isWin)
        {
            // The finish request encodes the outcome as a byte: isWin true gives 1, and false
            // gives 0.
            MsgData_cReqRealTimePKRotFinish data = new MsgData_cReqRealTimePKRotFinish();
            data.iswin = (byte)(isWin ? 1 : 0);
            // Sent under 142 and 63. The Moba variant below sends the same payload type under 73.
            CoreEntry.netMgr.send(142, 63, data);
        }



        //moba的1v1
        public void onRealTimePK1v1TargetInfoMoba(MsgData msg)
        {
            // The Moba handlers reuse the reply types of the plain 1v1 handlers and differ only in
            // the GE_MSG_1V1_Moba_* event ids they raise. Listeners tell the two modes apart by
            // event id alone.
            MsgData_sRealTimePK1v1TargetInfo cast_msg = msg as MsgData_sRealTimePK1v1TargetInfo;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_Moba_TARGETACTORID, new EventParameter(msg));
        }
        public void onRealTimePK1v1FinishMoba(MsgData msg)
        {
            MsgData_sRealTimePK1v1Finish cast_msg = msg as MsgData_sRealTimePK1v1Finish;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_Moba_FINISH, new EventParameter(msg));
        }
        public void onRealTimePK1v1DataMoba(MsgData msg)
        {
            MsgData_sRealTimePK1v1Data cast_msg = msg as MsgData_sRealTimePK1v1Data;
            // The log text matches onRealTimePK1v1Data exactly, so the log alone does not show
            // which mode sent the data.
            LogMgr.UnityLog(string.Format("==========onRealTimePK1v1Data times:{0}", cast_msg.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_Moba_DATA, new EventParameter(msg));
        }
        public void onRealTimePK1v1ReadyMoba(MsgData msg)
        {
            MsgData_sRealTimePK1v1Ready cast_msg = msg as MsgData_sRealTimePK1v1Ready;
            LogMgr.UnityLog(string.Format("==========onRealTimePK1v1Ready times."));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_1V1_Moba_Ready, new EventParameter(msg));
        }
        public void sendRealTimePK1v1ReadyMoba()
        {
            // Moba readiness goes out under 142 and 72 instead of 62, again with no body.
            CoreEntry.netMgr.send(142, 72, null);
        }
        public void sendReqRealTimePKRotFinishMoba(bool isWin)
        {
            MsgData_cReqRealTimePKRotFinish data = new MsgData_cReqRealTimePKRotFinish();
            // Uses the same 1-or-0 encoding of isWin as sendReqRealTimePKRotFinish, but is sent
            // under 142 and 73.
            data.iswin = (byte)(isWin ? 1 : 0);
            CoreEntry.netMgr.send(142, 73, data);
        }
        #endregion

        #region boss team

        public void onTeamBossFinish(MsgData msg)
        {
            MsgData_sTeamBossFinish cast_msg = msg as MsgData_sTeamBossFinish;
            // Logs whether the team boss fight was won and forwards the reply.
            LogMgr.UnityLog(string.Format("==========onTeamBossFinish iswin:{0}", cast_msg.iswin));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_FINISH, new EventParameter(msg));
        }
        public void onTeamBossData(MsgData msg)
        {
            MsgData_sTeamBossData cast_msg = msg as MsgData_sTeamBossData;
            // Logs the times field of the team boss data and forwards it.
            LogMgr.UnityLog(string.Format("==========onTeamBossData times:{0}", cast_msg.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_DATA, new EventParameter(msg));
        }

        #endregion

        #region Fuben Activity Event
        //获取结算后的奖励信息
        public void onGetFuBenAwardInfo(MsgData msg)
        {
            MsgData_sSynFuBenResult cast_msg = msg as MsgData_sSynFuBenResult;
            // Logs the fuben award summary, then every award item and every sweep item from the
            // two lists.
            LogMgr.UnityLog(string.Format("==========onGetFuBenAwardInfo: fbid:{0} grade:{1} exp:{2} cardexp:{3} gold:{4} itemnum:{5} sweepitemnum:{6}",
                cast_msg.fbid, cast_msg.grade, cast_msg.exp, cast_msg.cardexp, cast_msg.gold, cast_msg.itemnum, cast_msg.sweepitemnum));
            MsgData_stFuBenAwardItem item;
            // The two loops read separate lists, item and sweepitem. Each is bounded by its own
            // Count, not by itemnum or sweepitemnum.
            for (int i = 0; i < cast_msg.item.Count; i++)
            {
                item = cast_msg.item[i];
                LogMgr.UnityLog(string.Format("itemid:{0} count:{1}",
                    item.itemid, item.count));
            }
            for (int i = 0; i < cast_msg.sweepitem.Count; i++)
            {
                item = cast_msg.sweepitem[i];
                LogMgr.UnityLog(string.Format("sweepitemid:{0} sweepcount:{1}",
                    item.itemid, item.count));
            }
            // Unlike most handlers, the event parameter here is cast_msg rather than msg. A
            // successful as cast returns the same reference, so listeners see the same object
            // either way.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_GETAWARDINFO, new EventParameter(cast_msg));
        }
        //每次关卡完成后的结算结果，两种情况,扫荡的时候也会收到
        public void onSynFuBenResult(MsgData msg)
        {
            // Uses the same reply type and logging as onGetFuBenAwardInfo. The difference is what
            // follows: a level-change record computed on the client is attached before anything is
            // published.
            MsgData_sSynFuBenResult cast_msg = msg as MsgData_sSynFuBenResult;
            LogMgr.UnityLog(string.Format("==========onSynFuBenResult: fbid:{0} grade:{1} exp:{2} cardexp:{3} gold:{4} itemnum:{5} sweepitemnum:{6}",
                cast_msg.fbid, cast_msg.grade, cast_msg.exp, cast_msg.cardexp, cast_msg.gold, cast_msg.itemnum, cast_msg.sweepitemnum));
            MsgData_stFuBenAwardItem item;
            for (int i = 0; i < cast_msg.item.Count; i++)
            {
                item = cast_msg.item[i];
                LogMgr.UnityLog(string.Format("itemid:{0} count:{1}",
                    item.itemid, item.count));
            }
            for (int i = 0; i < cast_msg.sweepitem.Count; i++)
            {
                item = cast_msg.sweepitem[i];
                LogMgr.UnityLog(string.Format("sweepitemid:{0} sweepcount:{1}",
                    item.itemid, item.count));
            }

            // Wraps the server result together with a level change computed here. None of the
            // wrapper's levelchange fields come from the server.
            MsgData_sSynFuBenResultAndLevelChange synResult = new MsgData_sSynFuBenResultAndLevelChange();
            synResult.award = cast_msg;
            synResult.levelchange = new MsgData_sActorAndPetLevelChange();
            synResult.levelchange.actorlevelchange = new MsgData_sMainActorLevelChange();
            synResult.levelchange.actorlevelchange.actorid = CoreEntry.netMgr.getActorId();
            // oldlevel is the level MainRole holds at this moment.
            synResult.levelchange.actorlevelchange.oldlevel = MainRole.Instance.level;
            // The actor's next level comes from its current level and its current exp plus this
            // reply's exp. Example: level 10, exp 500 and cast_msg.exp 300 give
            // calcActorNextLevel(10, 800).
            synResult.levelchange.actorlevelchange.newlevel = MainRole.Instance.calcActorNextLevel(synResult.levelchange.actorlevelchange.oldlevel, MainRole.Instance.exp + cast_msg.exp);
            LogMgr.UnityLog(string.Format("actorid:{0} oldlevel:{1} newlevel:{2} ",
                    synResult.levelchange.actorlevelchange.actorid, synResult.levelchange.actorlevelchange.oldlevel, synResult.levelchange.actorlevelchange.newlevel));
            // count is the team array length narrowed to a byte, and it includes empty slots. A
            // five-slot team gives 5, while a length of 256 would wrap to 0 and skip the loop.
            synResult.levelchange.count = (byte)CardMgr.Instance.CurTeam.Length;

            synResult.levelchange.petlevelchangelist = new List<MsgData_sPetLevelChange>();
            for (int i = 0; i < synResult.levelchange.count; ++i)
            {
                BaseAttr card = CardMgr.Instance.CurTeam[i];
                // Null team slots are skipped, so petlevelchangelist can hold fewer entries than
                // count. A team of [A, null, B] gives count 3 and two list entries.
                if (card != null)
                {
                    MsgData_sPetLevelChange cardChangeData = new MsgData_sPetLevelChange();
                    // ServerID is narrowed to a byte, so only its low eight bits survive: 300
                    // would be stored as 44.
                    cardChangeData.petuid = (byte)card.ServerID;
                    cardChangeData.oldlevel = card.Level;
                    // The card's next level comes from its current level and the awarded cardexp
                    // alone. The actor call above, by contrast, adds the reward to the current
                    // exp.
                    cardChangeData.newlevel = MainRole.Instance.calcCardNextLevel(cardChangeData.oldlevel, cast_msg.cardexp);
                    synResult.levelchange.petlevelchangelist.Add(cardChangeData);
                    LogMgr.UnityLog(string.Format("petuid:{0} oldlevel:{1} newlevel:{2} ", cardChangeData.petuid, cardChangeData.oldlevel, cardChangeData.newlevel));
                }
            }
            // Listeners of GE_MSG_FUBEN_SYNRESULT receive the
            // MsgData_sSynFuBenResultAndLevelChange wrapper, not msg. After this event, a grade
            // above 0 also raises GE_MSG_FUBEN_REQUIREAWARD with a null parameter. So grade 3
            // raises both events, and grade 0 raises only this one.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_SYNRESULT, new EventParameter(synResult));

            //非扫荡
            if (cast_msg.grade > 0)
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_REQUIREAWARD, null);
        }
        public void onGetAwardResult(MsgData msg)
        {
            MsgData_sGetAwardResult cast_msg = msg as MsgData_sGetAwardResult;
            // Logs the fuben id, the daily times and the result of an award claim, then forwards
            // the reply under GE_MSG_FUBEN_GETAWARD.
            LogMgr.UnityLog(string.Format("==========onGetAwardResult: fbid:{0} dailytimes:{1} result:{2}",
                cast_msg.fbid, cast_msg.dailytimes, cast_msg.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_GETAWARD, new EventParameter(msg));

        }
        public void onActivityOpenList(MsgData msg)
        {
            // Only writes a fixed log line. msg is not read and no event is raised.
            LogMgr.UnityLog(string.Format("onActivityOpenList"));
        }
        #endregion

        #region Guide
        public void onGuideRecordAck(MsgData msg)
        {
            MsgData_sGuideDataAck cast_msg = msg as MsgData_sGuideDataAck;
            // Logs the count, then each ushort guide id from gids bounded by gids.Count, and
            // forwards the list under GE_MSG_GUIDE_RECORDLIST.
            LogMgr.UnityLog(string.Format("==========onGuideRecordAck cnt:{0}", cast_msg.count));
            for (int i = 0; i < cast_msg.gids.Count; ++i)
            {
                ushort Itemdata = cast_msg.gids[i];
                LogMgr.UnityLog(string.Format("gid:{0}", Itemdata));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUIDE_RECORDLIST, new EventParameter(msg));
        }
        #endregion

        #region Sky Ladder

        public void onSkyLadderRankList(MsgData msg)
        {
            MsgData_sSkyLadderRankList cast_msg = msg as MsgData_sSkyLadderRankList;
            // Logs each ranked actor's index, id, name and level, then forwards the rank list.
            LogMgr.UnityLog(string.Format("==========onSkyLadderRankList cnt:{0}", cast_msg.count));
            MsgData_stSkyLadderActor actorInfo;
            for (int i = 0; i < cast_msg.szActor.Count; ++i)
            {
                actorInfo = cast_msg.szActor[i];
                LogMgr.UnityLog(string.Format("index:{0} actorid:{1} name:{2} level:{3}", 
                    actorInfo.index, actorInfo.actorid, actorInfo.name, actorInfo.level));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_RANKLIST, new EventParameter(msg));
        }

        public void onSkyLadderChallengeList(MsgData msg)
        {
            MsgData_sSkyLadderChallengeList cast_msg = msg as MsgData_sSkyLadderChallengeList;
            // cast_msg.index is logged as the player's own rank and count as the number of
            // challenge entries. One line per actor in szActor follows.
            LogMgr.UnityLog(string.Format("==========onSkyLadderChallengeList my rank:{0} challenge cnt:{1}", cast_msg.index, cast_msg.count));
            MsgData_stSkyLadderActor actorInfo;
            for (int i = 0; i < cast_msg.szActor.Count; ++i)
            {
                actorInfo = cast_msg.szActor[i];
                LogMgr.UnityLog(string.Format("index:{0} actorid:{1} name:{2} level:{3}",
                    actorInfo.index, actorInfo.actorid, actorInfo.name, actorInfo.level));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_CHALLENGELIST, new EventParameter(msg));
        }
        public void onSkyLadderBattleState(MsgData msg)
        {
            MsgData_sSkyLadderBattleState cast_msg = msg as MsgData_sSkyLadderBattleState;
            // Logs the state, the times and bought times, and the cooldown seconds left, then
            // forwards the state.
            LogMgr.UnityLog(string.Format("==========onSkyLadderBattleState state:{0} times:{1} buytimes:{2} cdleftsec:{3}", 
                cast_msg.state, cast_msg.times, cast_msg.buytimes, cast_msg.cdleftsec));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_STATE, new EventParameter(msg));
        }
        public void onSkyLadderBattleList(MsgData msg)
        {
            MsgData_sSkyLadderBattleList cast_msg = msg as MsgData_sSkyLadderBattleList;
            // Logs each battle record, printing fame under the score label. Unlike its neighbours,
            // this handler raises no event, so the records go only to the log.
            LogMgr.UnityLog(string.Format("==========onSkyLadderBattleList cnt:{0}", cast_msg.count));
            MsgData_stSLBattleInfo info;
            for (int i = 0; i < cast_msg.szInfo.Count; ++i)
            {
                info = cast_msg.szInfo[i];
                LogMgr.UnityLog(string.Format("ntype:{0} actorid:{1} name:{2} score:{3} iswin:{4}",
                    info.ntype, info.targetactorid, info.targetname, info.fame, info.iswin));
            }
        }
        public void onSkyLadderSelfRankChange(MsgData msg)
        {
            // Forwards msg without a cast or any field reads, so its type is not checked here.
            LogMgr.UnityLog(string.Format("==========onSkyLadderSelfRankChange"));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_SELF_RANK_CHANGE, new EventParameter(msg));

        }
        #endregion
    }

}
