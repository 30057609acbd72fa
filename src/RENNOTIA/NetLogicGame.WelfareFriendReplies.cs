/*
 * Relays server replies for activity, purchase, friend, feast, sign-in, fund, recharge and ranking
 * features to the global event manager, without keeping state or changing the messages. Every
 * handler follows the same path: downcast the incoming MsgData with `as` to its expected message
 * type, write a debug log line, then call CoreEntry.gEventMgr.TriggerEvent with its own GameEvent
 * id and an EventParameter built from the msg it received. Some handlers log field values and walk
 * lists for the log; others log only their own name. Handlers that read fields of the cast result
 * require msg to be that exact type, since a mismatch yields null and the field access throws
 * before the event is raised.
 */
using System;

namespace RENNOTIA
{
	partial class NetLogicGame
    {
        /**
            * 活动相关
            */

        /**
         * 云中城
         */
        public void onTakeSevenDayAwardResult(MsgData msg)
        {
            // The cast is not needed to raise the event: only the log text and the msg as received
            // reach the event manager.
            MsgData_sTakeSevenDayAwardResult real = msg as MsgData_sTakeSevenDayAwardResult;
            LogMgr.UnityLog("==========onTakeSevenDayAwardResult================");
            // The EventParameter wraps msg itself, not the downcast value, so listeners of
            // GE_MSG_SDAWARD_RET get the base MsgData and must cast it themselves; since no field
            // is read here, a message of any runtime type still gets through to them.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDAWARD_RET, new EventParameter(msg));
        }
        public void onTakeSevenDayPayResult(MsgData msg)
        {
            MsgData_sTakeSevenDayPayResult real = msg as MsgData_sTakeSevenDayPayResult;
            // This handler reads no fields either, so the pay result is forwarded whatever its
            // runtime type.
            LogMgr.UnityLog("==========onTakeSevenDayPayResultt================");
            // Listeners of GE_MSG_SDPAY_RET get the message object unchanged and unwrapped only by
            // EventParameter.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDPAY_RET, new EventParameter(msg));
        }
        public void onTakeSevenDayBuyResult(MsgData msg)
        {
            MsgData_sTakeSevenDayBuyResult real = msg as MsgData_sTakeSevenDayBuyResult;
            // Reading real.result and real.day requires msg to be a
            // MsgData_sTakeSevenDayBuyResult; for any other type `as` returns null, the property
            // access throws NullReferenceException, and GE_MSG_SDBUY_RET is never raised.
            LogMgr.UnityLog(string.Format("==========onTakeSevenDayBuyResult result :{0} day: {1}", real.result, real.day));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDBUY_RET, new EventParameter(msg));
        }

        /// <summary>
        /// Each Ex handler below takes the same message type as a non-Ex handler above but raises
        /// an _EX-suffixed event id instead, so a listener subscribed to one id is not reached
        /// through the other handler.
        /// </summary>
        public void onSevenDayResultEx(MsgData msg)
        {
            MsgData_sSevenDayResult real = msg as MsgData_sSevenDayResult;
            LogMgr.UnityLog("==========onSevenDayResult result================");
            // Only the event id separates this path for listeners; the message object passes
            // through unchanged.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDDATA_RET_EX, new EventParameter(msg));
        }
        public void onTakeSevenDayAwardResultEx(MsgData msg)
        {
            MsgData_sTakeSevenDayAwardResult real = msg as MsgData_sTakeSevenDayAwardResult;
            // The log text matches the non-Ex award handler exactly, so the log alone does not
            // show which of the two ran; only the raised event id differs.
            LogMgr.UnityLog("==========onTakeSevenDayAwardResult================");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDAWARD_RET_EX, new EventParameter(msg));
        }
        public void onTakeSevenDayPayResultEx(MsgData msg)
        {
            MsgData_sTakeSevenDayPayResult real = msg as MsgData_sTakeSevenDayPayResult;
            // Same log text as the non-Ex pay handler; the GE_MSG_SDPAY_RET_EX id is what
            // separates the two paths.
            LogMgr.UnityLog("==========onTakeSevenDayPayResultt================");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDPAY_RET_EX, new EventParameter(msg));
        }
        public void onTakeSevenDayBuyResultEx(MsgData msg)
        {
            MsgData_sTakeSevenDayBuyResult real = msg as MsgData_sTakeSevenDayBuyResult;
            // As in the non-Ex buy handler, result and day are read for the log, so a message of
            // another type throws here and GE_MSG_SDBUY_RET_EX is not raised.
            LogMgr.UnityLog(string.Format("==========onTakeSevenDayBuyResult result :{0} day: {1}", real.result, real.day));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDBUY_RET_EX, new EventParameter(msg));
        }


        /// <summary>
        /// 金银岛挑战
        /// </summary>
        public void onRichangfubenData(MsgData msg)
        {
            MsgData_sRichangfubenData real = msg as MsgData_sRichangfubenData;
            // Both times and refreshtimes are read for logging, so msg must be a
            // MsgData_sRichangfubenData or the handler throws before raising its event.
            LogMgr.UnityLog(string.Format("==========onRichangfubenData times:{0} refreshtimes:{1}"
                , real.times, real.refreshtimes));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RICHANGFUBEN_DATA, new EventParameter(msg));
        }

        public void onRichangfubenChallengeList(MsgData msg)
        {
            MsgData_sRichangfubenChallengeList real = msg as MsgData_sRichangfubenChallengeList;
            // The count field is only logged; it is not used to bound the loop below, so the
            // number of mapid lines follows the list, not this value.
            LogMgr.UnityLog(string.Format("==========onRichangfubenChallengeList count:{0}", real.count));
            // mapid is declared outside the loop and overwritten on each pass; it ends holding the
            // last list entry, or 0 when the list is empty.
            int mapid = 0;
            // The loop is bounded by challengelist.Count; for example, if count is 3 but the list
            // holds 2 ids, exactly 2 mapid lines are logged. The list must be non-null, since
            // Count is read on it.
            for (int i = 0; i < real.challengelist.Count; i++)
            {
                mapid = real.challengelist[i];
                LogMgr.UnityLog(string.Format("mapid:{0}", mapid));
            }
            // The event is raised only after the whole list has been logged, with the original
            // message.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RICHANGFUBEN_CHALLENGELIST, new EventParameter(msg));
        }

        public void onRichangfubenChallengeResult(MsgData msg)
        {
            MsgData_sRichangfubenChallengeResult real = msg as MsgData_sRichangfubenChallengeResult;
            LogMgr.UnityLog(string.Format("==========onRichangfubenChallengeResult result:{0} challengeid:{1}", real.result, real.challengeid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RICHANGFUBEN_CHALLENGE_RESULT, new EventParameter(msg));
        }

        public void onRichangfubenRefresh(MsgData msg)
        {
            MsgData_sRichangfubenRefresh real = msg as MsgData_sRichangfubenRefresh;
            // The log labels the value as count, but the value printed is real.result.
            LogMgr.UnityLog(string.Format("==========onRichangfubenRefresh count:{0}", real.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RICHANGFUBEN_REFRESH, new EventParameter(msg));
        }


        /// <summary>
        /// 竞技场
        /// </summary>
        public void onZhanchangData(MsgData msg)
        {
            MsgData_sZhanchangData real = msg as MsgData_sZhanchangData;
            // Only times is logged; the rest of the message is left for listeners of
            // GE_MSG_ZHANCHANG_DATA.
            LogMgr.UnityLog(string.Format("==========onZhanchangData times:{0}"
                , real.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZHANCHANG_DATA, new EventParameter(msg));
        }

        public void onZhanchangChallenge(MsgData msg)
        {
            MsgData_sZhanchangChallenge real = msg as MsgData_sZhanchangChallenge;
            // Reading result and targetActorId ties this handler to MsgData_sZhanchangChallenge;
            // another type throws here.
            LogMgr.UnityLog(string.Format("==========onZhanchangChallenge result:{0} targetactorid:{1}", real.result, real.targetActorId));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZHANCHANG_CHALLENGE, new EventParameter(msg));
        }

        public void onZhanchangFinish(MsgData msg)
        {
            MsgData_sZhanchangFinish real = msg as MsgData_sZhanchangFinish;
            // iswin is logged first, then one line per award item.
            LogMgr.UnityLog(string.Format("==========onZhanchangFinish iswin:{0} ", real.iswin));

            // item is reused across iterations and stays null if the items list is empty, in which
            // case no item lines follow the header.
            MsgData_sAwardItem item = null;
            for (int i = 0; i < real.items.Count; i++)
            {
                item = real.items[i];
                // Each line pairs an item id with its count, for example itemid:5,itemcnt:2 for
                // two of item 5.
                LogMgr.UnityLog(string.Format("itemid:{0},itemcnt:{1}", item.itemid, item.itemcnt));
            }
            // Raised after all items are logged; listeners get the full message, items included.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZHANCHANG_FINISH, new EventParameter(msg));
        }


        /// <summary>
        /// 远征
        /// </summary>
        public void onYuanZhengData(MsgData msg)
        {
            MsgData_sYuanZhengData real = msg as MsgData_sYuanZhengData;
            // Four scalar fields go on one line, before any of the lists are walked.
            LogMgr.UnityLog(string.Format("==========onYuanZhengData resettime:{0} fubenprogress:{1} awardprogress:{2} buffrefreshtimes{3}"
                , real.resettime, real.fubenprogress, real.awardprogress, real.buffrefreshtimes));
            // targetcount is printed as sent; the loop below uses targetlist.Count instead, so the
            // two may disagree.
            LogMgr.UnityLog(string.Format("target count:{0}", real.targetcount));
            for (int i = 0; i < real.targetlist.Count; i++)
            {
                LogMgr.UnityLog(string.Format("target actorid:{0} ", real.targetlist[i]));
            }
            // cardhp is shared by the target and self hp loops; each entry carries a petuid and
            // its hp.
            MsgData_cardhp cardhp = null;
            // This header prints the list's own Count, so it always equals the number of lines
            // that follow; for example 2 entries give "target hp count:2" and two petuid lines.
            LogMgr.UnityLog(string.Format("target hp count:{0} ", real.targethplist.Count));
            for (int i = 0; i < real.targethplist.Count; i++)
            {
                cardhp = real.targethplist[i];
                LogMgr.UnityLog(string.Format("target petuid:{0} hp:{1} ", cardhp.petuid, cardhp.hp));
            }
            // Same pattern for the player's own side, again counted from the list itself.
            LogMgr.UnityLog(string.Format("self hp count:{0} ", real.selfhplist.Count));
            for (int i = 0; i < real.selfhplist.Count; i++)
            {
                cardhp = real.selfhplist[i];
                LogMgr.UnityLog(string.Format("self petuid:{0} hp:{1} ", cardhp.petuid, cardhp.hp));
            }
            // Buffs are logged as raw list values, one per line.
            LogMgr.UnityLog(string.Format("buff count:{0} ", real.bufflist.Count));
            for (int i = 0; i < real.bufflist.Count; i++)
            {
                LogMgr.UnityLog(string.Format("buff:{0} ", real.bufflist[i]));
            }
            // The event fires only after all four lists are walked; each list must be non-null,
            // since a null one throws on Count and stops the event.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_YUANZHENG_DATA, new EventParameter(msg));
        }

        public void onYuanZhengChallenge(MsgData msg)
        {
            MsgData_sYuanZhengChallenge real = msg as MsgData_sYuanZhengChallenge;
            // Only result is logged; the challenge reply is otherwise forwarded untouched.
            LogMgr.UnityLog(string.Format("==========onYuanZhengChallenge result:{0}", real.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_YUANZHENG_CHALLENGE, new EventParameter(msg));
        }
        public void onYuanZhengGetAward(MsgData msg)
        {
            MsgData_sYuanZhengGetAward real = msg as MsgData_sYuanZhengGetAward;

            // All five award fields are read for the log, so msg must be a
            // MsgData_sYuanZhengGetAward or the handler throws.
            LogMgr.UnityLog(string.Format("==========onYuanZhengGetAward result:{0} gold:{1} xiyubi:{2} itemid:{3} itemcnt:{4}"
                , real.result, real.gold, real.xiyubi, real.itemid, real.itemcnt));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_YUANZHENG_GETAWARD, new EventParameter(msg));
        }

        public void onYuanZhengFinish(MsgData msg)
        {
            MsgData_sYuanZhengFinish real = msg as MsgData_sYuanZhengFinish;
            // iswin is read for the log, so a mismatched message type throws before
            // GE_MSG_YUANZHENG_FINISH is raised.
            LogMgr.UnityLog(string.Format("==========onYuanZhengFinish iswin:{0}", real.iswin));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_YUANZHENG_FINISH, new EventParameter(msg));
        }

        public void onYuanZhengBuffRefresh(MsgData msg)
        {
            MsgData_sYuanZhengBuffRefresh real = msg as MsgData_sYuanZhengBuffRefresh;
            // The refresh count is logged first, then each buff id from bufflist.
            LogMgr.UnityLog(string.Format("==========onYuanZhengBuffRefresh buffrefreshtimes:{0}", real.buffrefreshtimes));
            for (int i = 0; i < real.bufflist.Count; i++)
            {
                LogMgr.UnityLog(string.Format("buffid:{0}", real.bufflist[i]));
            }
            // Raised once per message, after the buff list has been walked.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_YUANZHENG_BUFFREFRESH, new EventParameter(msg));
        }

        /// 
        /// VIP
        /// 
        public void onVIPBagInfo(MsgData msg)
        {
            MsgData_sVIPBagInfo real = msg as MsgData_sVIPBagInfo;
            // vipbag is formatted through string.Format, which prints its ToString result, or an
            // empty string when it is null.
            LogMgr.UnityLog(string.Format("==========onVIPBagInfo vipbagifo:{0}", real.vipbag));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIPBAG_INFO, new EventParameter(msg));
        }

        public void onVIPBagResult(MsgData msg)
        {
            MsgData_sVIPBagResult real = msg as MsgData_sVIPBagResult;
            // Only result is logged for the VIP bag reply.
            LogMgr.UnityLog(string.Format("==========onVIPBagResult result:{0}", real.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIPBAG_RESULT, new EventParameter(msg));
        }

        public void onRechargeInfo(MsgData msg)
        {
            MsgData_sRechargeInfo real = msg as MsgData_sRechargeInfo;
            // The three flags notfirst, yueke1 and yueke2 are logged together before the event.
            LogMgr.UnityLog(string.Format("==========onRechargeInfo notfirst:{0} yueke1:{1} yueke2:{2} "
                , real.notfirst, real.yueke1, real.yueke2));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RECHARGE_INFO, new EventParameter(msg));
        }

        public void onRechargeSuccess(MsgData msg)
        {
            MsgData_sRechargeSuccess real = msg as MsgData_sRechargeSuccess;
            // Five fields, including channel and orderid, are read for the log; a message of
            // another type throws before GE_MSG_RECHARGE_SUCCESS is raised.
            LogMgr.UnityLog(string.Format("==========onRechargeSuccess configid:{0} yuanbao:{1} firstrecharge:{2} channel: {3} orderid: {4} "
                , real.configid, real.yuanbao, real.firstrecharge, real.channel, real.orderid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RECHARGE_SUCCESS, new EventParameter(msg));
        }

        public void onRechargeAwardResult(MsgData msg)
        {
            MsgData_sRechargeAwardResult real = msg as MsgData_sRechargeAwardResult;
            // Only flag is logged for the recharge award reply.
            LogMgr.UnityLog(string.Format("==========onRechargeAwardResult flag:{0}", real.flag));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RECHARGE_AWARD_RESULT, new EventParameter(msg));
        }

        public void onTakeMonthDailyAwardResult(MsgData msg)
        {
            MsgData_sTakeMonthDailyAwardResult real = msg as MsgData_sTakeMonthDailyAwardResult;
            // Only result is read, which still requires the matching message type.
            LogMgr.UnityLog(string.Format("==========onTakeMonthDailyAwardResult result:{0}", real.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TAKE_MONTHDAILY_AWARD_RESULT, new EventParameter(msg));
        }

        public void onTakeFirstRechargeAwardResult(MsgData msg)
        {
            MsgData_sTakeFirstRechargeAwardResult real = msg as MsgData_sTakeFirstRechargeAwardResult;
            // Same pattern: result is logged, then the unchanged message is forwarded.
            LogMgr.UnityLog(string.Format("==========onTakeFirstRechargeAwardResult result:{0}", real.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TAKE_FIRSTRECHARGE_AWARD_RESULT, new EventParameter(msg));
        }



        /// 
        /// 购买
        /// 
        public void onBuyTiliTimes(MsgData msg)
        {
            MsgData_sBuyTiliTimes real = msg as MsgData_sBuyTiliTimes;
            // times is read for logging, so msg must be a MsgData_sBuyTiliTimes.
            LogMgr.UnityLog(string.Format("==========onBuyTiliTimes times:{0}", real.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYTILI_TIMES, new EventParameter(msg));
        }

        public void onBuyTili(MsgData msg)
        {
            MsgData_sBuyTili real = msg as MsgData_sBuyTili;
            // The log labels real.value as tili; the buy-huoli and buy-gold handlers below use the
            // same value field under their own labels.
            LogMgr.UnityLog(string.Format("==========onBuyTili result:{0} yuanbao:{1} tili:{2}"
                , real.result, real.yuanbao, real.value));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYTILI, new EventParameter(msg));
        }
        public void onBuyHuoliTimes(MsgData msg)
        {
            MsgData_sBuyHuoliTimes real = msg as MsgData_sBuyHuoliTimes;
            // Mirrors the tili times handler for huoli.
            LogMgr.UnityLog(string.Format("==========onBuyHuoliTimes times:{0}", real.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYHUOLI_TIMES, new EventParameter(msg));
        }

        public void onBuyHuoli(MsgData msg)
        {
            MsgData_sBuyHuoli real = msg as MsgData_sBuyHuoli;
            // value is printed under the huoli label here.
            LogMgr.UnityLog(string.Format("==========onBuyHuoli result:{0} yuanbao:{1} huoli:{2}"
                , real.result, real.yuanbao, real.value));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYHUOLI, new EventParameter(msg));
        }
        public void onBuyGoldTimes(MsgData msg)
        {
            MsgData_sBuyGoldTimes real = msg as MsgData_sBuyGoldTimes;
            // Mirrors the tili times handler for gold.
            LogMgr.UnityLog(string.Format("==========onBuyGoldTimes times:{0}", real.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYGOLD_TIMES, new EventParameter(msg));
        }

        public void onBuyGold(MsgData msg)
        {
            MsgData_sBuyGold real = msg as MsgData_sBuyGold;
            // Besides result, cost and value, isbaoji is logged as a fourth field.
            LogMgr.UnityLog(string.Format("==========onBuyGold result:{0} yuanbao:{1} gold:{2} isbaoji:{3}"
                , real.result, real.yuanbao, real.value, real.isbaoji));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYGOLD, new EventParameter(msg));
        }

        /// 
        /// 好友相关
        /// 

        public void onFriendList(MsgData msg)
        {
            MsgData_sFriendList real = msg as MsgData_sFriendList;
            // cnt is printed as sent; the loop below is bounded by items.Count, not by cnt.
            LogMgr.UnityLog(string.Format("==========onFriendList cnt:{0}", real.cnt));

            // push is reused for each item; every line shows actorid, sname and level.
            MsgData_stFriendItem push;
            for (int i = 0; i < real.items.Count; i++)
            {
                push = real.items[i];
                LogMgr.UnityLog(string.Format("actorid:{0} sname:{1} level:{2}", push.actorid, push.sname, push.level));
            }
            // Raised after all friend entries are logged, with the full message.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_LIST, new EventParameter(msg));
        }
        public void onFriendRecommendList(MsgData msg)
        {
            MsgData_sFriendRecommendList real = msg as MsgData_sFriendRecommendList;
            // Same structure as the friend list, but the items are MsgData_stFriendRecommendItem.
            LogMgr.UnityLog(string.Format("==========onFriendRecommendList cnt:{0}", real.cnt));

            MsgData_stFriendRecommendItem push;
            for (int i = 0; i < real.items.Count; i++)
            {
                push = real.items[i];
                LogMgr.UnityLog(string.Format("actorid:{0} sname:{1} level:{2}", push.actorid, push.sname, push.level));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_RECOMMENDLIST, new EventParameter(msg));
        }

        public void onFriendAdd(MsgData msg)
        {
            MsgData_sAddFriend real = msg as MsgData_sAddFriend;
            // actorid and name are read for the log, so msg must be a MsgData_sAddFriend or the
            // handler throws.
            LogMgr.UnityLog(string.Format("==========onFriendAdd actorid:{0} name:{1}", real.actorid, real.name));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_ADD, new EventParameter(msg));
        }

        public void onFriendAddAsk(MsgData msg)
        {
            MsgData_sAddFriendAsk real = msg as MsgData_sAddFriendAsk;
            // Same fields as onFriendAdd, on the MsgData_sAddFriendAsk type.
            LogMgr.UnityLog(string.Format("==========onFriendAddAsk actorid:{0} name:{1}", real.actorid, real.name));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_ADDASK, new EventParameter(msg));
        }

        public void onAddFriendFail(MsgData msg)
        {
            MsgData_sAddFriendFail real = msg as MsgData_sAddFriendFail;
            // No fields are read, so the failure message is forwarded whatever its runtime type.
            LogMgr.UnityLog(string.Format("==========onAddFriendFail"));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_ADD_FAIL, new EventParameter(msg));
        }
        public void onFriendDel(MsgData msg)
        {
            MsgData_sDelFriend real = msg as MsgData_sDelFriend;
            // Both actorid and isactivedelete are logged before GE_MSG_FRIEND_DEL is raised.
            LogMgr.UnityLog(string.Format("==========onFriendDel actorid:{0} isactivedelete:{1}", real.actorid, real.isactivedelete));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_DEL, new EventParameter(msg));
        }

        public void onFriendPropUpdate(MsgData msg)
        {
            MsgData_sFriendPropUpdate real = msg as MsgData_sFriendPropUpdate;
            // The changed property and its new value are logged as sent, paired with the friend's
            // actorid.
            LogMgr.UnityLog(string.Format("==========onFriendPropUpdate actorid:{0} prop:{1} value:{2}"
                , real.actorid, real.prop, real.value));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_PROPUPDATE, new EventParameter(msg));
        }

        public void onFriendLevelUp(MsgData msg)
        {
            MsgData_sFriendLevelUp real = msg as MsgData_sFriendLevelUp;
            // actorid, name and level are all read, which requires the MsgData_sFriendLevelUp
            // type.
            LogMgr.UnityLog(string.Format("==========onFriendLevelUp actorid:{0} name:{1} level:{2}", real.actorid, real.name, real.level));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_LEVELUP, new EventParameter(msg));
        }

        public void onFriendGiveTili(MsgData msg)
        {
            MsgData_sGetPresentTili real = msg as MsgData_sGetPresentTili;
            // The tili amount is logged along with the giver's actorid and name.
            LogMgr.UnityLog(string.Format("==========onFriendGiveTili tili:{0} actorid:{1} name:{2}"
                , real.tili, real.actorid, real.name));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_GETTILI, new EventParameter(msg));
        }

        public void onFriendGetTiliResult(MsgData msg)
        {
            MsgData_sGetTiliResult real = msg as MsgData_sGetTiliResult;
            // Same three fields as onFriendGiveTili, read from MsgData_sGetTiliResult.
            LogMgr.UnityLog(string.Format("==========onFriendGetTiliResult tili:{0} actorid:{1} name:{2}"
                , real.tili, real.actorid, real.name));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_GETTILI_RESULT, new EventParameter(msg));
        }

        public void onFriendPresentOnkeyResult(MsgData msg)
        {
            MsgData_sFriendPresentOnkey real = msg as MsgData_sFriendPresentOnkey;
            // Only the handler name is logged; no field is read, so any message type reaches
            // GE_MSG_FRIEND_PRESENT_ONKEY.
            LogMgr.UnityLog(string.Format("==========onFriendPresentOnkeyResult"));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_PRESENT_ONKEY, new EventParameter(msg));
        }

        public void onFriendGetPresentOnkeyResult(MsgData msg)
        {
            MsgData_sFriendGetPresentOnkey real = msg as MsgData_sFriendGetPresentOnkey;
            // Same as the present handler above: nothing is read, the message is forwarded as
            // received.
            LogMgr.UnityLog(string.Format("==========onFriendGetPresentOnkeyResult"));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FRIEND_GET_PRESENT_ONKEY, new EventParameter(msg));
        }

        /// 
        /// 会宴相关
        /// 
        public void onFeastInfo(MsgData msg)
        {
            MsgData_sFeastInfo real = msg as MsgData_sFeastInfo;
            // state, ntime and haveeat are read for the log before the event is raised.
            LogMgr.UnityLog(string.Format("==========onFeastInfo state:{0} ntime:{1} haveeat:{2}"
                , real.state, real.ntime, real.haveeat));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FEAST_INFO, new EventParameter(msg));
        }



        public void onFeastTake(MsgData msg)
        {
            MsgData_sFeastTake real = msg as MsgData_sFeastTake;
            // result and tili are read, so msg must be a MsgData_sFeastTake.
            LogMgr.UnityLog(string.Format("==========onFeastTake result:{0} tili:{1}"
                , real.result, real.tili));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FEAST_TAKE, new EventParameter(msg));
        }
        /// <summary>
        /// 签到相关信息
        /// </summary>
        /// <param name="msg"></param>
        public void onSignInfo(MsgData msg)
        {
            MsgData_sSignInfo real = msg as MsgData_sSignInfo;
            // Eight fields go into one line; placeholders {0} to {7} follow the argument order, so
            // adding a field means adding both a placeholder and an argument in the same position.
            LogMgr.UnityLog(string.Format("==========onSignInfo monthno:{0} monthsignedday:{1} monthcansignday:{2} monthcanbuqianday:{3} monthmaxbuqianday:{4} monthsignbuqiantimes:{5} weeksignedday:{6} weekcansignday:{7}"
                , real.monthno, real.monthsignedday, real.monthcansignday, real.monthcanbuqianday, real.monthmaxbuqianday, real.monthsignbuqiantimes, real.weeksignedday, real.weekcansignday));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SIGN_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// 签到返回结果
        /// </summary>
        /// <param name="msg"></param>
        public void onSignResult(MsgData msg)
        {
            MsgData_sSignResult real = msg as MsgData_sSignResult;
            // Four scalars are logged first, then one line per award item.
            LogMgr.UnityLog(string.Format("==========onSignResult result:{0} signtype:{1} isbuqian:{2} count:{3}"
                , real.result, real.signtype, real.isbuqian, real.count));
            //显示物品
            MsgData_sAwardItem item;
            // Bounded by items.Count; an empty list logs only the header line before the event.
            for (int i = 0; i < real.items.Count; i++)
            {
                item = real.items[i];
                LogMgr.UnityLog(string.Format("itemid:{0} itemcnt:{1}", item.itemid, item.itemcnt));
            }
            // Raised after all items are logged, carrying the full sign result.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SIGN_RESULT, new EventParameter(msg));
        }

        /// <summary>
        ///  Loading Data 冲级大礼
        /// </summary>
        /// <param name="msg"></param>
        public void onLevelPrizeList(MsgData msg)
        {
            MsgData_sLevelPrizeList real = msg as MsgData_sLevelPrizeList;
            // From here to the end, each handler logs only its own name and reads no fields, so
            // its message reaches listeners whatever its runtime type.
            LogMgr.UnityLog(string.Format("onLevelPrizeList"));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEVEL_PRIZE_LIST, new EventParameter(msg));
        }

        /// <summary>
        /// 冲级大礼领取结果
        /// </summary>
        /// <param name="msg"></param>
        public void onLevelPrize(MsgData msg)
        {
            MsgData_sLevelPrize real = msg as MsgData_sLevelPrize;
            LogMgr.UnityLog(string.Format("onLevelPrize"));
            // The level prize reply is forwarded unchanged under GE_MSG_LEVEL_PRIZE_RESULT.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEVEL_PRIZE_RESULT, new EventParameter(msg));
        }

        /// <summary>
        /// 七天基金的数据
        /// </summary>
        /// <param name="msg"></param>
        public void onFundLevelList(MsgData msg)
        {
            MsgData_sFundLevelList real = msg as MsgData_sFundLevelList;
            LogMgr.UnityLog(string.Format("onFundLevelList"));
            // The fund list is passed through as received; listeners do the downcast.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUND_LEVEL_LIST, new EventParameter(msg));
        }

        /// <summary>
        /// 领取七天基金的结果
        /// </summary>
        /// <param name="msg"></param>
        public void onGetFundResult(MsgData msg)
        {
            MsgData_sGetFundResult real = msg as MsgData_sGetFundResult;
            LogMgr.UnityLog(string.Format("onGetFundResult"));
            // Forwarded under GE_MSG_GET_FUND_RESULT with no field read.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_FUND_RESULT, new EventParameter(msg));
        }

        /// <summary>
        /// 首冲礼金的数据
        /// </summary>
        /// <param name="msg"></param>
        public void onRechargeList(MsgData msg)
        {
            MsgData_sRechargeList real = msg as MsgData_sRechargeList;
            LogMgr.UnityLog(string.Format("onRechargeList"));
            // The recharge list message is forwarded as received.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RECHARGE_LIST, new EventParameter(msg));
        }

        /// <summary>
        /// 领取首冲礼金的结果
        /// </summary>
        /// <param name="msg"></param>
        public void onGetRechargeResult(MsgData msg)
        {
            MsgData_sRechargeResult real = msg as MsgData_sRechargeResult;
            LogMgr.UnityLog(string.Format("onGetRechargeResult"));
            // Cast to MsgData_sRechargeResult only by this line; the event carries the base msg.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RECHARGE_RESULT, new EventParameter(msg));
        }

        /// <summary>
        /// 玩家领取首冲大礼的结果
        /// </summary>
        /// <param name="msg"></param>
        public void onGetFirstRechargeResult(MsgData msg)
        {
            MsgData_sRetFirstRechargeResult real = msg as MsgData_sRetFirstRechargeResult;
            LogMgr.UnityLog(string.Format("onGetFirstRechargeResult"));
            // Raised under GE_MSG_FIRST_RECHARGE_PRIZE, which differs from the
            // GE_MSG_TAKE_FIRSTRECHARGE_AWARD_RESULT id raised by onTakeFirstRechargeAwardResult.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FIRST_RECHARGE_PRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// 七日登陆活动的数据
        /// </summary>
        /// <param name="msg"></param>
        public void onSevendayLoginList(MsgData msg)
        {
            MsgData_sSevendayLoginList real = msg as MsgData_sSevendayLoginList;
            LogMgr.UnityLog(string.Format("onSevendayLoginList"));
            // The seven-day login list is forwarded unchanged.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SEVENDAY_LOGIN_LIST, new EventParameter(msg));
        }

        /// <summary>
        /// 领取七日登陆奖励的结果
        /// </summary>
        /// <param name="msg"></param>
        public void onSevendayLoginPrize(MsgData msg)
        {
            MsgData_sSevendayLoginPrize real = msg as MsgData_sSevendayLoginPrize;
            LogMgr.UnityLog(string.Format("onSevendayLoginPrize"));
            // The login prize reply is forwarded as received.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SEVENDAY_LOGIN_PRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// 领取CDkey礼金的结果
        /// </summary>
        /// <param name="msg"></param>
        public void onCDkeyGiftResult(MsgData msg)
        {
            MsgData_sCDkeyGiftResult real = msg as MsgData_sCDkeyGiftResult;
            LogMgr.UnityLog(string.Format("onCDkeyGiftResult"));
            // The event id is spelled GE_MSG_CKDEY_GIFT; listeners must subscribe to that exact
            // name.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CKDEY_GIFT, new EventParameter(msg));
        }

        /// <summary>
        /// Game 	获取单笔充值信息
        /// </summary>
        /// <param name="msg"></param>
        public void onRetSingleRechargeInfo(MsgData msg)
        {
            MsgData_sRetSingleRechargeInfo real = msg as MsgData_sRetSingleRechargeInfo;
            LogMgr.UnityLog(string.Format("onRetSingleRechargeInfo"));
            // The single-recharge info is forwarded with no field read.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SINGLE_RECHARGE_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// Game 	领取单笔充值奖励
        /// </summary>
        /// <param name="msg"></param>
        public void onRetSingleRechargePrize(MsgData msg)
        {
            MsgData_sRetSingleRechargePrize real = msg as MsgData_sRetSingleRechargePrize;
            LogMgr.UnityLog(string.Format("onRetSingleRechargePrize"));
            // The single-recharge prize reply is forwarded the same way.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SINGLE_RECHARGE_PRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// Game 	战力排行
        /// </summary>
        /// <param name="msg"></param>
        public void onRetPowerRank(MsgData msg)
        {
            MsgData_sRetPowerRankInfo real = msg as MsgData_sRetPowerRankInfo;
            LogMgr.UnityLog(string.Format("onRetPowerRank"));
            // The power rank data reaches listeners unchanged.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_POWER_RANK, new EventParameter(msg));
        }

        /// <summary>
        /// Game 	领取战力排行奖励
        /// </summary>
        /// <param name="msg"></param>
        public void onRetPowerRankPrize(MsgData msg)
        {
            MsgData_sRetPowerRankPrize real = msg as MsgData_sRetPowerRankPrize;
            LogMgr.UnityLog(string.Format("onRetPowerRankPrize"));
            // The power rank prize reply is forwarded as received.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_POWER_RANK_PRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// Game 	长期基金信息
        /// </summary>
        /// <param name="msg"></param>
        public void onRetTotalFundInfo(MsgData msg)
        {
            MsgData_sRetTotalFundInfo real = msg as MsgData_sRetTotalFundInfo;
            LogMgr.UnityLog(string.Format("onRetTotalFundInfo"));
            // The total fund info is passed through without reading any field.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TOTAL_FUND_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// Game 	获取长期基金奖励
        /// </summary>
        /// <param name="msg"></param>
        public void onRetTotalFundPrize(MsgData msg)
        {
            MsgData_sRetTotalFundPrize real = msg as MsgData_sRetTotalFundPrize;
            LogMgr.UnityLog(string.Format("onRetTotalFundPrize"));
            // As with every handler here, the original msg is wrapped in a new EventParameter for
            // the event.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TOTAL_FUND_PRIZE, new EventParameter(msg));
        }  





    }

}
