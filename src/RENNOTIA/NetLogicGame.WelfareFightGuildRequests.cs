/*
 * Builds outgoing client requests and hands each one to CoreEntry.netMgr.send, covering recharge
 * rewards, stamina, energy and gold purchases, friends, shops, sign-in, reward activities, combat
 * reports (damage, movement, skills), tasks, achievements, rankings, guilds and the world boss. A
 * typical method logs through LogMgr.UnityLog, creates a MsgData_c payload, copies its arguments
 * into it, and calls send with two numbers and that payload, or with null when the request has no
 * body. Methods in the same region share the first number and differ in the second. No fields are
 * read or written, so the methods do not depend on each other or on call order. The two private
 * world boss methods go the other way: they take a received MsgData and re-raise it through
 * CoreEntry.gEventMgr.
 */
using UnityEngine;
using System;
using RENNOTIA;
using System.Collections.Generic;

namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        #region 发送消息

        #region 充值协议
        /// <summary>
        /// Carries no body, so send gets null as its payload. The first number, 129, is the same
        /// one used by the purchase, sign-in, feast and daily-task requests further down.
        /// </summary>
        public void sendReqRechargeAwardResult()
        {
            LogMgr.UnityLog(string.Format("sendReqRechargeAwardResult"));
            // The second number, 15, is what separates this request from the other body-less
            // group-129 requests in this file.
            CoreEntry.netMgr.send(129, 15, null);
        }

        //首冲奖励领取
        public void sendReqGetFirstRechargeAward()
        {
            LogMgr.UnityLog(string.Format("sendReqGetFirstRechargeAward"));
            // The first-recharge claim here goes out under group 129. sendReqGetFristRechargePrize
            // further down sends a similar claim under group 48, request 8, so the caller's choice
            // of method decides which of the two the server receives.
            CoreEntry.netMgr.send(129, 17, null);
        }
        #endregion

        #region 体力购买

        //请求 购买体力次数
        public void sendBuyTiliTimes()
        {
            LogMgr.UnityLog(string.Format("sendBuyTiliTimes"));
            // Requests 2 and 3 make a pair. This one has no body; sendBuyTili, below, sends the
            // amount to buy.
            CoreEntry.netMgr.send(129, 2, null);
        }
        //购买体力
        public void sendBuyTili(byte count = 1)
        {
            if (count < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips", true);
                return;
            }
            // The byte count, which defaults to 1, is copied unchanged into the payload's count
            // field, so a call with no argument buys one unit.
            MsgData_cReqBuyTiLi msgdata = new MsgData_cReqBuyTiLi();
            msgdata.count = count;
            LogMgr.UnityLog(string.Format("sendBuyTili"));
            CoreEntry.netMgr.send(129, 3, msgdata);
        }
        #endregion

        #region 活力购买

        //请求活力购买次数
        public void sendBuyHuoliTimes()
        {
            LogMgr.UnityLog(string.Format("sendBuyHuoliTimes"));
            // Uses request 4 in group 129. It matches the stamina pair above, with request 5
            // carrying the amount.
            CoreEntry.netMgr.send(129, 4, null);
        }

        //活力购买
        public void sendBuyHuoli(byte count = 1)
        {
            if (count < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips", true);
                return;
            }
            // Same layout as sendBuyTili, but with the MsgData_cReqHuoLi payload and request 5.
            // Only the count field is set.
            MsgData_cReqHuoLi msgdata = new MsgData_cReqHuoLi();
            msgdata.count = count;
            LogMgr.UnityLog(string.Format("sendBuyHuoli"));
            CoreEntry.netMgr.send(129, 5, msgdata);
        }
        #endregion

        #region 金币购买

        //购买金币购买次数
        public void sendBuyGoldTimes()
        {
            LogMgr.UnityLog(string.Format("sendBuyGoldTimes"));
            // Request 6 has no body, and its sibling sendBuyGold uses request 7.
            CoreEntry.netMgr.send(129, 6, null);
        }

        //购买金币
        public void sendBuyGold(byte count = 1)
        {
            if (count < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips", true);
                return;
            }
            // A byte argument keeps count between 0 and 255. The default of 1 applies when the
            // caller passes nothing.
            MsgData_cReqBuyGold msgdata = new MsgData_cReqBuyGold();
            msgdata.count = count;
            LogMgr.UnityLog(string.Format("sendBuyGold"));
            CoreEntry.netMgr.send(129, 7, msgdata);
        }
        #endregion

        #region 锦囊界面

        //请求锦囊列表
        public void sendJinNangList()
        {
            LogMgr.UnityLog(string.Format("sendJinNangList"));
            // No body is sent. The list is asked for with request 60, and the slot updates just
            // below use request 61.
            CoreEntry.netMgr.send(129, 60, null);
        }
        //请求穿戴武将
        /*当武将只从一个格子移动到另外一个空的格子时，
        	oldpos=武将原来的位置
			oldid=0武将id
			newpos=武将移动后的位置
			newid=移动前的武将id
		 交换位置
			当武将移动后的位置时一个存在另外一个武将时，发送
			oldpos=武将原来的位置
			oldid=武将1的id
			newpos=武将移动后原武将2的位置
			newid=武将移动前的id
		 */
        public void sendUpdateJinNang(byte oldpos, int oldid, byte newpos, int newid)
        {
            // All four values are logged before the payload is built, so a wrong slot or id can be
            // matched in the log against what was sent.
            LogMgr.UnityLog(string.Format("sendUpdateJinNang oldpos:{0} oldid:{1} newpos:{2} newid:{3}" , oldpos , oldid , newpos ,newid ));
            // The four values are copied as given. Whether this is a move into an empty slot or a
            // swap depends only on which ids the caller passes, as the comment above describes;
            // nothing here checks them.
            MsgData_cReqUpdateJinNang msgdata = new MsgData_cReqUpdateJinNang();
            msgdata.oldpos = oldpos;
            msgdata.oldid = oldid;
            msgdata.newpos = newpos;
            msgdata.newid = newid;
            CoreEntry.netMgr.send(129, 61, msgdata);
        }

        //龙珠进阶
        public void sendDragonBallJinjie(UInt64 itemguid)
        {
            // The 64-bit item guid is the only field set. Nothing checks it on this side, so a
            // zero guid is sent as is.
            MsgData_cReqDragonBallJinjie msgdata = new MsgData_cReqDragonBallJinjie();
            msgdata.itemguid = itemguid;
            LogMgr.UnityLog(string.Format("sendDragonBallJinjie itemguid:{0}", itemguid));
            CoreEntry.netMgr.send(129, 62, msgdata);
        }
        #endregion

        #region 霸业助手
        //home 霸业助手界面
        //请求助手信息
        public void sendReqDominateAssitInfo()
        {
            LogMgr.UnityLog("sendReqDominateAssitInfo");
            // Unlike most methods here, the log line is a plain literal rather than a
            // string.Format call.
            CoreEntry.netMgr.send(129, 67, null);
        }

        //霸业助手领取
        public void sendReqDominateAssitAward(byte id)
        {
            LogMgr.UnityLog("sendReqDominateAssitAward");
            // Reuses the MsgData_cReqEveryDateActivityGetAward payload, setting only its id. The
            // request number, 68, is what separates it from other requests built on the same
            // payload shape.
            MsgData_cReqEveryDateActivityGetAward msgdata = new MsgData_cReqEveryDateActivityGetAward();
            msgdata.id = id;
            CoreEntry.netMgr.send(129, 68, msgdata);
        }
        #endregion

        #region 好友协议
        //请求好友列表
        public void sendReqFriendList()
        {
            LogMgr.UnityLog(string.Format("sendReqFriendList"));
            // Group 25 holds all the friend requests in this region, numbered from 1 (list) to 11
            // (claim all).
            CoreEntry.netMgr.send(25, 1, null);
        }

        //请求推荐好友列表
        public void sendReqFriendRecommend()
        {
            LogMgr.UnityLog(string.Format("sendReqFriendRecommend"));
            // Has no body, like the list request, but uses request 7.
            CoreEntry.netMgr.send(25, 7, null);
        }

        //请求添加好友
        public void sendReqAddFriend(UInt32 actorid, string name)
        {
            LogMgr.UnityLog(string.Format("sendReqAddFriend actorid:{0},name:{1}", actorid, name));
            // The payload carries both the numeric actor id and the display name. Both are copied
            // unchanged, and a null name is passed to the payload as is.
            MsgData_cReqAddFriend msgdata = new MsgData_cReqAddFriend();
            msgdata.actorid = actorid;
            msgdata.name = name;
            CoreEntry.netMgr.send(25, 2, msgdata);
        }

        //请求删除好友
        public void sendReqDelFriend(UInt32 actorid)
        {
            LogMgr.UnityLog(string.Format("sendReqDelFriend actorid:{0}", actorid));
            // Only the actor id is sent for a delete; the name is not needed here, unlike the add
            // and present requests.
            var msgdata = new MsgData_cReqDelFriend();
            msgdata.actorid = actorid;
            CoreEntry.netMgr.send(25, 4, msgdata);
        }

        //请求添加好友问题
        public void sendReqAddFriendAsk(UInt32 actorid, byte isreject)
        {
            LogMgr.UnityLog(string.Format("sendReqAddFriendAsk actorid:{0} isreject:{1}", actorid, isreject));
            // The isreject argument goes into the payload field named ask, so the two names differ
            // but hold the same byte. Its meaning is left to the caller and the server.
            var msgdata = new MsgData_cReqAddFriendAsk();
            msgdata.actorid = actorid;
            msgdata.ask = isreject;
            CoreEntry.netMgr.send(25, 3, msgdata);
        }

        //请求赠送好友体力
        public void sendReqPresentTili(UInt32 actorid, string name)
        {
            LogMgr.UnityLog(string.Format("sendReqPresentTili actorid:{0} name:{1}",actorid ,name));
            // Same two fields as the add request, but with the MsgData_cReqPresentTili payload
            // under request 8.
            var msgdata = new MsgData_cReqPresentTili();
            msgdata.actorid = actorid;
            msgdata.name = name;
            CoreEntry.netMgr.send(25, 8, msgdata);
        }

        //请求赠送体力提醒
        public void sendReqGiveAsPhysicalAsk(UInt32 actorid, string name)
        {
            LogMgr.UnityLog(string.Format("sendReqGiveAsPhysicalAsk actorid:{0} name:{1}", actorid, name));
            // Sends the reminder payload type MsgData_cGiveAsPhysicalAsk, which shares the actor
            // id and name layout with the present request, under request 9.
            var msgdata = new MsgData_cGiveAsPhysicalAsk();
            msgdata.actorid = actorid;
            msgdata.name = name;
            CoreEntry.netMgr.send(25, 9, msgdata);
        }

        //请求体力赠送一键赠送
        public void sendFriendPresentOnkey()
        {
            LogMgr.UnityLog(string.Format("sendFriendPresentOnkey"));
            // Request 10 names no target; the body-less message applies to all friends at once, as
            // the comment above says.
            CoreEntry.netMgr.send(25, 10, null);
        }

        //请求一键领取体力
        public void sendFriendGetPresentOnkey()
        {
            LogMgr.UnityLog(string.Format("sendFriendGetPresentOnkey"));
            // Request 11 is the one-click counterpart for receiving, and it also has no body.
            CoreEntry.netMgr.send(25, 11, null);
        }
        #endregion

        #region 随机商店系列协议

        //请求随即商店相关信息（12，12）
        public void sentReqGetRandShopInfo(byte type)
        {
            // The type argument goes into the payload field bttype. The first number, 12, is
            // shared only with the buy request below.
            MsgData_creqGetRandShopInfo msgdata = new MsgData_creqGetRandShopInfo();
            msgdata.bttype = type;
            // The log text begins with "snetReq" while the method is named sentReq..., so a log
            // search needs the logged spelling.
            LogMgr.UnityLog(string.Format("snetReqGetRandShopInfo {0}", type));
            CoreEntry.netMgr.send(12, 12, msgdata);
        }

        //请求随即商店买东西 （12，13）
        public void sentReqBuyRandShopItem(byte index)
        {
            // The index is copied into nindex and its range is not checked here. Being a byte, it
            // is limited to 0 to 255.
            MsgData_creqBuyRandShopItem msgdata = new MsgData_creqBuyRandShopItem();
            msgdata.nindex = index;
            LogMgr.UnityLog(string.Format("sentReqBuyRandShopItem nindex: {0}", index));
            CoreEntry.netMgr.send(12, 13, msgdata);
        }

        //购买折扣商店剩余次数
        public void sendReqBuyDiscountStoresTimes()
        {
            // Unlike its neighbours this method writes no log line and sends under group 129
            // instead of 12.
            CoreEntry.netMgr.send(129, 65, null);
        }

        //请求折扣商店恢复时间
        public void sendReqDiscountStoresRecoveryTime()
        {
            LogMgr.UnityLog(string.Format("sendReqDiscountStoresRecoveryTime"));
            // The three recovery-time queries use group 0, the same group the damage validation
            // and card switch requests use, with requests 20, 16 and 17.
            CoreEntry.netMgr.send(0, 20, null);
        }

        //请求体力恢复剩余时间
        public void sendReqTiliRecoveryTime()
        {
            LogMgr.UnityLog(string.Format("sendReqTiliRecoveryTime"));
            // Has no body, like its siblings; each query is told apart only by its second number.
            CoreEntry.netMgr.send(0, 16, null);
        }

        //请求活力恢复剩余时间
        public void sendReqHuoliRecoveryTime()
        {
            LogMgr.UnityLog(string.Format("sendReqHuoliRecoveryTime"));
            CoreEntry.netMgr.send(0, 17, null);
        }
      
        #endregion

        #region 元宵节宴会
        //请求元宵节宴会信息（129，20）
        public void sendReqFeastInfo()
        {
            LogMgr.UnityLog(string.Format("sendReqFeastInfo"));
            // The feast info and claim requests are a pair in group 129, requests 20 and 21, and
            // neither has a body.
            CoreEntry.netMgr.send(129, 20, null);
        }

        //请求领取（129，21）
        public void sendReqFeastTake()
        {
            LogMgr.UnityLog(string.Format("sendReqFeastTake"));
            CoreEntry.netMgr.send(129, 21, null);
        }
        #endregion

        #region 签到
        //请求签到信息
        public void sendReqSignInfo()
        {
            LogMgr.UnityLog(string.Format("sendReqSignInfo"));
            // The info query uses request 10 and the sign request below uses 11, both in group
            // 129.
            CoreEntry.netMgr.send(129, 10, null);
        }

        //请求签到
        public void sendReqSign(byte signtype, byte isbuqian)
        {
            LogMgr.UnityLog(string.Format("sendReqSignInfo signtype:{0} isbuqian:{1}", signtype, isbuqian));
            // The two bytes, signtype and isbuqian, are copied unchanged into MsgData_cSign. The
            // log line labels this call sendReqSignInfo, so log searches must use that name.
            MsgData_cSign msgdata = new MsgData_cSign();
            msgdata.signtype = signtype;
            msgdata.isbuqian = isbuqian;
            CoreEntry.netMgr.send(129, 11, msgdata);
        }

        #endregion

        #region 好礼享不停

        #region 冲级有礼
        //请求冲级有礼列表
        public void sendReqLevelPrizeList()
        {
            LogMgr.UnityLog(string.Format("sendReqLevelPrizeList"));
            // Group 48 covers every request in the reward-activity region, from request 1 here up
            // to request 29 for the gift purchase.
            CoreEntry.netMgr.send(48, 1, null);
        }

        //请求冲级有礼领取奖励
        public void sendReqLevelPrize(UInt16 level)
        {
            if (level < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips", true);
                return;
            }
            LogMgr.UnityLog(string.Format("sendReqLevelPrizeList"));
            // The UInt16 level is copied unchanged into the payload, so any value from 0 to 65535
            // can be sent.
            MsgData_cReqLevelPrize msgdata = new MsgData_cReqLevelPrize();
            msgdata.level = level;
            CoreEntry.netMgr.send(48, 2, msgdata);
        }
        #endregion

        #region 超值基金
        //请求基金列表
        public void sendReqFundLevelList()
        {
            LogMgr.UnityLog(string.Format("sendReqFundLevelList"));
            // Fund requests use 3 (list), 4 (claim by level) and 5 (buy) in group 48.
            CoreEntry.netMgr.send(48, 3, null);
        }

        //请求基金领取奖励
        public void sendReqGetFund(UInt16 level)
        {
            if (level < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips", true);
                return;
            }
            LogMgr.UnityLog(string.Format("sendReqGetFund"));
            // Built the same way as the level reward claim, with a UInt16 level and request 4
            // instead of 2.
            MsgData_cReqGetFund msgdata = new MsgData_cReqGetFund();
            msgdata.level = level;
            CoreEntry.netMgr.send(48, 4, msgdata);
        }

        //请求购买基金
        public void sendReqBuyFund()
        {
            LogMgr.UnityLog(string.Format("sendReqBuyFund"));
            // Has no body; which fund to buy is not part of the message.
            CoreEntry.netMgr.send(48, 5, null);
        }
        #endregion

        #region 充值
        //充值
        public void sendReqRechargeList()
        {
            LogMgr.UnityLog(string.Format("sendReqRechargeList"));
            // Requests 6 and 7 form the recharge list and claim pair.
            CoreEntry.netMgr.send(48, 6, null);
        }

        //领取充值奖励
        public void sendReqGetRecharge(UInt16 usID)
        {
            LogMgr.UnityLog(string.Format("sendReqGetRecharge"));
            // The 16-bit id argument goes into the payload's id field unchanged.
            MsgData_cReqRecharge msgdata = new MsgData_cReqRecharge();
            msgdata.id = usID;
            CoreEntry.netMgr.send(48, 7, msgdata);
        }

        //首冲奖励领取
        public void sendReqGetFristRechargePrize()
        {
            LogMgr.UnityLog(string.Format("sendReqGetFristRechargePrize"));
            // Uses request 8 in group 48, which is not the same as sendReqGetFirstRechargeAward's
            // group 129, request 17.
            CoreEntry.netMgr.send(48, 8, null);
        }
        #endregion

        #region 七日登陆
        //请求七日信息
        public void sendReqGetSevendayLoginList()
        {
            LogMgr.UnityLog(string.Format("sendReqGetSevendayLoginList"));
            // Asks for the seven-day data with no body. The claim below sends the day number under
            // request 10.
            CoreEntry.netMgr.send(48, 9, null);
        }

        //七日领取奖励
        public void sendReqGetSevendayLoginPrize(byte days)
        {
            if (days < 0)
            {
                return;
            }
            LogMgr.UnityLog(string.Format("sendReqGetSevendayLoginPrize"));
            // The days byte goes straight into the payload. Its allowed range is not checked on
            // this side.
            MsgData_cReqSevendayLoginPrize msgdata = new MsgData_cReqSevendayLoginPrize();
            msgdata.days = days;
            CoreEntry.netMgr.send(48, 10, msgdata);
        }
        #endregion

        #region cdkey礼包
        //领取cdkey礼包
        public void sendReqCDkeyGift(string cdkey)
        {
            LogMgr.UnityLog(string.Format("sendReqCDkeyGift"));
            // The key string is copied without trimming, length checks or null checks, so whatever
            // the caller passes is what the payload receives.
            MsgData_cReqCDkeyGift msgdata = new MsgData_cReqCDkeyGift();
            msgdata.cdkey = cdkey;
            CoreEntry.netMgr.send(48, 11, msgdata);
        }
        #endregion

        #region 单次充值
        /// <summary>
        /// 请求单次充值详细信息
        /// </summary>
        public void sendSingleRechargeInfo()
        {
            LogMgr.UnityLog(string.Format("sendSingleRechargeInfo"));
            // Requests 12 and 13 make the single-recharge pair.
            CoreEntry.netMgr.send(48, 12, null);
        }
        /// <summary>
        /// 请求单次充值领取奖励
        /// </summary>
        /// <param name="id"></param>
        public void sendGetSingleRechargePrize(byte id)
        {
            // The payload is built before logging here. The logged text joins the name and id with
            // no separator, for example id 3 prints "sendGetSingleRechargePrize3".
            MsgData_cGetSingleRechargePrize msgdata = new MsgData_cGetSingleRechargePrize();
            msgdata.id = id;
            LogMgr.UnityLog(string.Format("sendGetSingleRechargePrize{0}", id));
            CoreEntry.netMgr.send(48, 13, msgdata);
        }
        #endregion

        #region 战力排名领取
        /// <summary>
        /// 请求战力排行榜
        /// </summary>
        public void sendPowerRank()
        {
            LogMgr.UnityLog(string.Format("sendPowerRank"));
            // The ranking query has no body, and the claim below uses request 15.
            CoreEntry.netMgr.send(48, 14, null);
        }

        /// <summary>
        /// 战力排行领取奖励
        /// </summary>
        public void sendGetPowerRankPrize(byte type)
        {
            LogMgr.UnityLog(string.Format("sendGetPowerRankPrize"));
            // Only the type byte is sent; it chooses what is claimed in a way the server decides.
            MsgData_cGetPowerRankPrize msgdata = new MsgData_cGetPowerRankPrize();
            msgdata.type = type;
            CoreEntry.netMgr.send(48, 15, msgdata);
        }
        #endregion

        #region 全服基金领取
        /// <summary>
        /// 请求全服基金信息
        /// </summary>
        public void sendTotalFundInfo()
        {
            LogMgr.UnityLog(string.Format("sendTotalFundInfo"));
            // Requests 16 and 17 form the whole-server fund pair.
            CoreEntry.netMgr.send(48, 16, null);
        }

        /// <summary>
        /// 领取全服基金奖励
        /// </summary>
        public void sendGetTotalFundPrize(byte id)
        {
            LogMgr.UnityLog(string.Format("sendGetTotalFundPrize"));
            // Same pattern as the power-rank claim, with an id field in place of type.
            MsgData_cGetTotalFundPrize msgdata = new MsgData_cGetTotalFundPrize();
            msgdata.id = id;
            CoreEntry.netMgr.send(48, 17, msgdata);
        }
        #endregion

        #region VIP新版

        //请求vip礼包信息
        public void sendVipPrizeInfo()
        {
            LogMgr.UnityLog(string.Format("sendVipPrizeInfo"));
            // Requests 18 and 19 form the VIP gift pair.
            CoreEntry.netMgr.send(48, 18, null);
        }

        //请求领取vip礼包
        public void sendGetVipPrize(UInt32 roleid,byte viplevel,UInt32 id)
        {
            LogMgr.UnityLog(string.Format("sendGetVipPrize roleid:{0} viplevel:{1} id :{2} ",roleid,viplevel,id));
            // The payload carries the role id, the VIP level and a gift id, all three copied
            // unchanged and logged first.
            MsgData_cGetVipPrize msgdata = new MsgData_cGetVipPrize();
            msgdata.roleid = roleid;
            msgdata.viplevel = viplevel;
            msgdata.id = id;
            CoreEntry.netMgr.send(48, 19, msgdata);
        }
        #endregion

        #region 充值返利
        //请求充值返利信息
        public void sendReqGetRechargeBackInfo()
        {
            LogMgr.UnityLog(string.Format("sendReqGetRechargeBackInfo"));
            // Unlike other requests without arguments, this one sends an empty payload object
            // instead of null, so whatever that class serializes with default fields is what goes
            // out.
            var msgdata = new MsgData_cReqYuanbaoReturnInfo();
            CoreEntry.netMgr.send(48, 20, msgdata);
        }

        //请求领取充值返利
        public void sendReqGetRechargeBackPrize()
        {
            LogMgr.UnityLog(string.Format("sendReqGetRechargeBackPrize"));
            // Also sends a freshly built payload with no fields set, under request 21.
            var msgdata = new MsgData_cGetYuanbaoReturnPrize();
            CoreEntry.netMgr.send(48, 21, msgdata);
        }
        #endregion

        #region 宝物活动
        //请求宝物活动信息
        public void sendGetBaoWuHdInfo()
        {
            LogMgr.UnityLog("sendGetBaoWuHdInfo");
            // The treasure-event requests use group 26, the group the ranking page request also
            // uses, with requests 14 to 17.
            CoreEntry.netMgr.send(26, 14, null);
        }

        //领取宝物活动奖励
        public void sendGetBaoWuHd(byte day)
        {
            // Copies the day byte and logs it with no separator, so day 2 prints
            // "sendGetBaoWuHd2".
            MsgData_cReqGetBaoWuHD msgdata = new MsgData_cReqGetBaoWuHD();
            msgdata.day = day;
            LogMgr.UnityLog(string.Format("sendGetBaoWuHd{0}", day));
            CoreEntry.netMgr.send(26, 15, msgdata);
        }

        //完成宝物活动任务
        public void sendGetBaoWuHdFinishTask(byte taskindex)
        {
            // The task index is the only field set, and its range is left to the caller.
            MsgData_cReqBaowuHDFinshTask msgdata = new MsgData_cReqBaowuHDFinshTask();
            msgdata.taskindex = taskindex;
            LogMgr.UnityLog(string.Format("sendGetBaoWuHdFinishTask{0}", taskindex));
            CoreEntry.netMgr.send(26, 16, msgdata);
        }

        //宝物活动购买点数
        public void sendGetBaoWuHdBuyPoint(byte day)
        {
            LogMgr.UnityLog(string.Format("sendGetBaoWuHdBuyPoint{0}", day));
            // Logs before building the payload, the reverse of the claim method above, but the
            // fields and their order are the same.
            MsgData_cReqBaowuHDBuyPoint msgdata = new MsgData_cReqBaowuHDBuyPoint();
            msgdata.day = day;
            CoreEntry.netMgr.send(26, 17, msgdata);
        }
        #endregion

        #region 神将签到
        //获取神将签到界面信息
        public void SendGetGodCardBoxInfo()
        {
            LogMgr.UnityLog("SendGetGodCardBoxInfo");
            // Requests 22, 23 and 24 in group 48 cover the info query, flipping a card and
            // claiming a reward.
            CoreEntry.netMgr.send(48, 22, null);
        }
        //发送翻牌请求
        public void SendGetGodCardBoxOpen(byte num)
        {
            // The format string has no placeholder, so num is not written to the log; only the
            // method name appears.
            LogMgr.UnityLog(string.Format("SendGetGodCardBoxOpen", num));
            MsgData_cGodCardBoxOpen data = new MsgData_cGodCardBoxOpen();
            data.num = num;
            CoreEntry.netMgr.send(48, 23, data);
        }
        //发送领取奖励请求
        public void SendGetGodCardPrize(byte id)
        {
            LogMgr.UnityLog(string.Format("SendGetGodCardPrize{0}", id));
            // The id byte goes unchanged into MsgData_cGetGodCardPrize.
            MsgData_cGetGodCardPrize data = new MsgData_cGetGodCardPrize();
            data.id = id;
            CoreEntry.netMgr.send(48, 24, data);
        }
        #endregion

        #region 点将台
        /// <summary>
        /// Sends the info query with no body and no log line. Requests 26 to 29 in group 48 make up
        /// this region.
        /// </summary>
        public void SendReqDianJiangTaiInfo()
        {
            CoreEntry.netMgr.send(48, 26, null);
        }

        /// <summary>
        /// The num byte is copied into the payload and sent as request 27, without logging.
        /// </summary>
        public void SendReqDianJiangReq(byte num)
        {
            MsgData_cDianJiangReq data = new MsgData_cDianJiangReq();
            data.num = num;
            CoreEntry.netMgr.send(48, 27, data);
        }

        /// <summary>
        /// The argument named id is stored in the payload field progress.
        /// </summary>
        public void SendReqDianJiangProgressReward(byte id)
        {
            MsgData_cGetProgressRewardReq data = new MsgData_cGetProgressRewardReq();
            data.progress = id;
            CoreEntry.netMgr.send(48, 28, data);
        }

        /// <summary>
        /// The int type is cast to byte in an unchecked context, so values above 255 wrap; for
        /// example 258 becomes 2.
        /// </summary>
        public void SendReqBuyDianJiangGift(int type)
        {
            MsgData_cBuyDianJiangGiftReq data = new MsgData_cBuyDianJiangGiftReq();
            data.num = (byte)type;
            CoreEntry.netMgr.send(48, 29, data);
        }
        #endregion

        #region 伤害校验
        /// <summary>
        /// Copies the caller's array into the payload's list in the same order and sends it under
        /// group 0, request 18. A null array throws at the Length read, before anything is sent.
        /// </summary>
        public void sendDamageValidate(MsgData_damageValidateUnit[] unitlist)
        {
            LogMgr.UnityLog(string.Format("sendDamageValidate"));
            MsgData_cDamageValidate msgdata = new MsgData_cDamageValidate();
            // The count is cast to byte, so it keeps only the low eight bits of the length. For
            // 300 units count becomes 44 while the list still holds all 300.
            msgdata.count = (byte)unitlist.Length;
            msgdata.items = new List<MsgData_damageValidateUnit>();
            for (int i = 0; i < unitlist.Length; ++i)
            {
                msgdata.items.Add(unitlist[i]);
            }
            CoreEntry.netMgr.send(0, 18, msgdata);
        }
        #endregion

        #region 切换英雄
        public void sendSwitchCard(byte petuid)
        {
            LogMgr.UnityLog(string.Format("sendSwitchCard"));
            MsgData_cSwitchCard msgdata = new MsgData_cSwitchCard();
            // Only the petuid byte is sent, under group 0, request 19.
            msgdata.petuid = petuid;
            CoreEntry.netMgr.send(0, 19, msgdata);
        }
        #endregion

        #region 请求移动 sendMove
        /// <summary>
        /// Packs the current position, facing, destination, a signed type byte and a 64-bit handle
        /// into one move message, sent as group 1, request 1.
        /// </summary>
        public void sendMove(int mapid, float posx, float posy, float dir, float destx, float desty, sbyte tp, UInt64 handle)
        {
            // The log shows the positions, facing and destination, but not mapid, tp or handle.
            LogMgr.UnityLog(string.Format("sendMove {0} {1} {2} {3} {4}", posx, posy, dir, destx, desty));
            MsgData_cMove msgdata = new MsgData_cMove();
            // The int map id is narrowed to Int16 in an unchecked context, so ids above 32767
            // wrap; for example 40000 becomes -25536.
            msgdata.sceneid = (Int16)mapid;
            msgdata.posx = posx;
            msgdata.posy = posy;
            msgdata.dir = dir;
            msgdata.destx = destx;
            msgdata.desty = desty;
            msgdata.tp = tp;
            msgdata.handle = handle;
            CoreEntry.netMgr.send(1, 1, msgdata);
    }
        #endregion

        #region 释放技能
        /// <summary>
        /// Reports a skill use with the caster's position and facing plus one entry for each target
        /// hit. attackhandle defaults to 0 when the caller leaves it out.
        /// </summary>
        public void sendUseSkill(byte petuid, int skillid, float posx, float posy, float dir, MsgData_skillResultUnit[] beattack, UInt64 attackhandle = 0)
        {
            LogMgr.UnityLog(string.Format("sendUseSkill petuid:{0} posx:{1} posy:{2} dir:{3} skillid:{4} attackhandle:{5}", petuid, posx, posy, dir, skillid, attackhandle));
            MsgData_cUseSkill msgdata = new MsgData_cUseSkill();
            msgdata.attackhandle = attackhandle;
            msgdata.petuid = petuid;
            msgdata.skillid = skillid;
            msgdata.posx = posx;
            msgdata.posy = posy;
            msgdata.dir = dir;
            // As with damage validation, the count is the array length cut to a byte, while every
            // element is still added to items.
            msgdata.count = (byte)beattack.Length;
            msgdata.items = new List<MsgData_skillResultUnit>();
            for (int i = 0; i < beattack.Length; ++i)
            {
                msgdata.items.Add(beattack[i]);
                // Writes one log line per target with its handle, pet id, hp, damage and damage
                // type, so a skill with many targets produces many lines.
                LogMgr.UnityLog(string.Format("beattack handle:{0} petuid:{1} hp:{2} damage:{3} damagetype:{4}", beattack[i].handle, beattack[i].petuid, beattack[i].hp, beattack[i].damage, beattack[i].damagetype));
            }
            // Sent as group 5, request 2. No other method in this file uses group 5.
            CoreEntry.netMgr.send(5, 2, msgdata);
        }
        #endregion

        #region 请求女将列表
        /// <summary>
        /// The int id is cast to byte, so 300 is sent as 44. The log line is a fixed banner that
        /// does not include the id.
        /// </summary>
        public void sendReqHuoyueGetAward(int id)
        {
            LogMgr.UnityLog("========== request HaremList =============");
            MsgData_cReqEveryDayhuoyueGetAward msgdata = new MsgData_cReqEveryDayhuoyueGetAward();
            msgdata.id = (byte)id;
            CoreEntry.netMgr.send(129, 63, msgdata);
        }
        #endregion
        #endregion
        #region 请求每日任务列表
        public void sendDailyTaskInfo()
        {
            LogMgr.UnityLog(string.Format("sendDailyTaskInfo"));
            // Requests 35 (list) and 36 (claim) in group 129 form the daily task pair.
            CoreEntry.netMgr.send(129, 35, null);
        }

        #endregion

        #region 请求领取每日任务奖励
        public void sendDailyTaskGetAward(byte taskid)
        {
            
            LogMgr.UnityLog(string.Format("sendDailyTaskGetAward taskid:{0}", taskid));
            // Uses the MsgData_cReqEveryDayActivityGetAward payload, with the taskid byte in its
            // id field.
            MsgData_cReqEveryDayActivityGetAward msgdata = new MsgData_cReqEveryDayActivityGetAward();
            msgdata.id = taskid;
            CoreEntry.netMgr.send(129, 36, msgdata);
        }
        #endregion


        #region 任务
        /// <summary>
        /// Sends the task id under group 129, request 64, close to the numbers used by the activity
        /// and jin-nang requests.
        /// </summary>
        public void sendReceiveTask(byte id)
        {
            LogMgr.UnityLog(string.Format("sendReceiveTask taskid:{0}", id));
            MsgData_cReqReceiveTask msgdata = new MsgData_cReqReceiveTask();
            msgdata.id = id;
            CoreEntry.netMgr.send(129, 64, msgdata);
        }
        #endregion

        #region 竞技场

        #region 排行榜
        /// <summary>
        /// Both values are narrowed to byte. The RankType value becomes nType and the page becomes
        /// nPage, so a page of 256 is sent as 0.
        /// </summary>
        public void SendGetRankData(RankType type, int pageID)
        {
            // Only the page is logged; the rank type is missing from the log line.
            LogMgr.UnityLog(string.Format("SendGetRankData pageID:{0}", pageID));
            MsgData_cReqRankingPage msgdata = new MsgData_cReqRankingPage();
            msgdata.nPage = (byte)pageID;
            msgdata.nType = (byte)type;
            CoreEntry.netMgr.send(26, 4, msgdata);
        }
        #endregion

        #endregion
        #region 成就系统

        /// <summary>
        /// Group 28 holds the two achievement requests: the data query (1) and the award claim (2).
        /// </summary>
        public void sendGetAchieveData()
        {
            LogMgr.UnityLog(string.Format("sendGetAchieveData"));
            CoreEntry.netMgr.send(28, 1, null);
        }

        /// <summary>
        /// The 16-bit achievement id and the ntype byte are copied unchanged.
        /// </summary>
        public void sendGetAchieveAward(UInt16 achieveid, byte ntype)
        {
            LogMgr.UnityLog(string.Format("sendGetAchieveAward achieveid:{0} ntype:{1}", achieveid, ntype));
            MsgData_cGetAchieveAward msgdata = new MsgData_cGetAchieveAward();
            msgdata.id = achieveid;
            msgdata.ntype = ntype;
            CoreEntry.netMgr.send(28, 2, msgdata);
        }
        #endregion



        #region 军团
        //创建军团 name 为军团名称 type 为加入军团是否需要审批   1：需要 2：不需要
        public void sendCreateGuild(string name, byte type = 2, byte nNeedCheck = 1)
        {
            // Both byte defaults are copied as given: type 2 and nNeedCheck 1 unless the caller
            // overrides them. The log line shows the name and type but not nNeedCheck.
            MsgData_cCreateGuild msgdata = new MsgData_cCreateGuild();
            msgdata.name = name;
            msgdata.ntype = type;
            msgdata.nNeedCheck = nNeedCheck;
            LogMgr.UnityLog(string.Format("sendCreateGuild name:{0} type:{1}", name, type));
            // Group 10 holds every guild request in this file, including sendLeftGuild at the end.
            CoreEntry.netMgr.send(10, 1, msgdata);
        }
        #region 军团设置
        /// <summary>
        /// 军团设置
        /// </summary>
        /// <param name="nLevel"></param>
        /// <param name="nPower"></param>
        /// <param name="nNeedCheck"></param>
        public void sendGuildSetting(UInt32 nLevel, UInt32 nPower, byte nNeedCheck)
        {
            if (nLevel < 0)
            {
                MainPanelMgr.Instance.ShowDialog("CheatTips", true);
                return;
            }
            // The minimum level, the power threshold and the approval flag are copied unchanged
            // into the settings payload and then logged before sending.
            MsgData_cReqGuildSetting msgdata = new MsgData_cReqGuildSetting();
            msgdata.nLevel = nLevel;
            msgdata.nPower = nPower;
            msgdata.nNeedCheck = nNeedCheck;
            LogMgr.UnityLog(string.Format("sendGuildSetting  nLevel:{0} nPower:{1} nNeedCheck :{2}", nLevel, nPower, nNeedCheck));
            CoreEntry.netMgr.send(10, 57, msgdata);
        }
        #endregion
        #region 军团动态
        /// <summary>
        /// Has no body. The log text keeps a trailing space after the method name.
        /// </summary>
        public void sendGuildEventList()
        {
            LogMgr.UnityLog(string.Format("sendGuildEventList "));
            CoreEntry.netMgr.send(10, 54, null);
        }
        #endregion
        #region 军团雕像
        /// <summary>
        /// Sends request 58 with no body, next to the award requests 59 and 60.
        /// </summary>
        public void SendGuildBossGuwu()
        {
            LogMgr.UnityLog(string.Format("SendGuildBossGuwu "));
            CoreEntry.netMgr.send(10, 58, null);
        }
        #endregion
        #region 军团雕像奖励
        /// <summary>
        /// The index byte is copied into nIndex and not range-checked here.
        /// </summary>
        public void SendGuildBossAward(byte index)
        {
            MsgData_cReqGBBossAward msgdata = new MsgData_cReqGBBossAward();
            msgdata.nIndex = index;
            LogMgr.UnityLog(string.Format("SendGuildBossAward : {0} ", index));
            CoreEntry.netMgr.send(10, 59, msgdata);
        }
        #endregion
        #region 军团boss奖励信息
        /// <summary>
        /// A body-less query under request 60.
        /// </summary>
        public void SendGuildBossAwardInfo()
        {
            LogMgr.UnityLog(string.Format("SendGuildBossAwardInfo "));
            CoreEntry.netMgr.send(10, 60, null);
        }
        #endregion

        #region 军团快速加入
        /// <summary>
        /// Has no body; the server chooses the guild to join.
        /// </summary>
        public void sendGuildFastJoin()
        {
            LogMgr.UnityLog(string.Format("sendGuildFastJoin "));
            CoreEntry.netMgr.send(10, 56, null);
        }
        #endregion

        #region 军团列表
        /// <summary>
        /// The int page is narrowed to UInt16, so 70000 is sent as 4464. Negative pages wrap to
        /// large values.
        /// </summary>
        public void sendGetGuildList(int pageno)
        {
            MsgData_cGetGuildList msgdata = new MsgData_cGetGuildList();
            msgdata.page = (UInt16)pageno;
            LogMgr.UnityLog(string.Format("sendGetGuildList pageno:{0}", pageno));
            CoreEntry.netMgr.send(10, 2, msgdata);
        }
        #endregion

        #region 请求军团信息
        /// <summary>
        /// Group 10, request 10, with no body.
        /// </summary>
        public void sendGetGuildInfo()
        {
            LogMgr.UnityLog(string.Format("sendGetGuildInfo"));
            CoreEntry.netMgr.send(10, 10, null);
        }
        /// <summary>
        /// The boss info query (23) and the dungeon entry (22) below share a region.
        /// </summary>
        public void sendGetGuildBossInfo()
        {
            LogMgr.UnityLog(string.Format("sendGetGuildBossInfo"));
            CoreEntry.netMgr.send(10, 23, null);
        }
        /// <summary>
        /// The type byte defaults to 1 and is the only field sent.
        /// </summary>
        public void sendGetReqEnterBossFB(byte type = 1)
        {
            MsgData_cReqEnterBossFB msgdata = new MsgData_cReqEnterBossFB();
            msgdata.nType = type;
            LogMgr.UnityLog(string.Format("sendGetReqEnterBossFB"));
            CoreEntry.netMgr.send(10, 22, msgdata);
        }
        #endregion

        #region 请求军团成员
        /// <summary>
        /// No payload is sent; the server identifies the member list from the sender alone.
        /// </summary>
        public void sendGetGuildMember()
        {
            LogMgr.UnityLog(string.Format("sendGetGuildMember") );
            CoreEntry.netMgr.send(10, 3, null);
        }
        #endregion

        #region 解散军团
        /// <summary>
        /// Sent with no body or confirmation step, so any check before disbanding must happen in
        /// the caller.
        /// </summary>
        public void sendGuildDisband()
        {
            LogMgr.UnityLog(string.Format("sendGuildDisband"));
            CoreEntry.netMgr.send(10, 9, null);
        }
        #endregion

        #region 军团信息
        //查看军团信息
        public void sendGuildView(int guildid)
        {
            // The int guild id is copied unchanged under request 11.
            MsgData_cGuildView msgdata = new MsgData_cGuildView();
            msgdata.guildid = guildid;
            LogMgr.UnityLog(string.Format("sendGuildView guildid:{0}", guildid));
            CoreEntry.netMgr.send(10, 11, msgdata);
        }
        #endregion


        #region 申请加入军团
        //请求军团guildid int 军团id
        public void sendJoinGuildApply(int guildid, byte ntype = 1)
        {
            // ntype defaults to 1. Only the guild id is logged.
            MsgData_cJoinApply msgdata = new MsgData_cJoinApply();
            msgdata.guildid = guildid;
            msgdata.ntype = ntype;
            LogMgr.UnityLog(string.Format("sendJoinGuildApply guildid:{0}", guildid));
            CoreEntry.netMgr.send(10, 4, msgdata);
        }
        #endregion
        #region 处理加入军团申请
        public void sendJoinApplyResult(byte result, int actorid)
        {
            // The result byte and the applicant's actor id are copied as given. The log line
            // reuses the label sendJoinGuildApply, so log searches for this call need that label.
            MsgData_cJoinApplyResult msgdata = new MsgData_cJoinApplyResult();
            msgdata.result = result;
            msgdata.actorid = actorid;
            LogMgr.UnityLog(string.Format("sendJoinGuildApply result:{0} actorid:{1}", result, actorid));
            CoreEntry.netMgr.send(10, 5, msgdata);
        }
        #endregion
        #region 军团修改公告
        public void sendGuildModifyNotice(string notice)
        {
            // The notice string is placed in a MsgData_sModifyNotice object, a class prefixed "s"
            // unlike the "c" request payloads around it, and sent under request 12.
            MsgData_sModifyNotice msgdata = new MsgData_sModifyNotice();
            msgdata.notice = notice;
            LogMgr.UnityLog(string.Format("sendGuildModifyNotice notice:{0}", notice));
            CoreEntry.netMgr.send(10, 12, msgdata);
        }
        #endregion
        #region 军团邀请加入
        //邀请加入
        public void sendGuildInviteJoin(string actorname)
        {
            // The target is named by string, not by id, and the log labels it notice.
            MsgData_cInviteJoin msgdata = new MsgData_cInviteJoin();
            msgdata.name = actorname;
            LogMgr.UnityLog(string.Format("sendGuildInviteJoin notice:{0}", actorname));
            CoreEntry.netMgr.send(10, 14, msgdata);
        }

        //处理邀请加入
        public void sendGuildInviteJoinResult(sbyte tp, int guildid, int actorid)
        {
            // The signed tp byte is copied along with both ids. How its values are read is not
            // decided here.
            MsgData_cInviteJoinResult msgdata = new MsgData_cInviteJoinResult();
            msgdata.tp = tp;
            msgdata.guildid = guildid;
            msgdata.actorid = actorid;
            LogMgr.UnityLog(string.Format("sendGuildInviteJoinResult tp:{0} guildid:{1} actorid:{2}", tp, guildid, actorid));
            CoreEntry.netMgr.send(10, 15, msgdata);
        }
        #endregion
        #region 踢出军团
        public void sendGuildDeleteMember(int actorid)
        {
            // Sends the actor id to remove as request 7.
            MsgData_cDeleteMember msgdata = new MsgData_cDeleteMember();
            msgdata.actorid = actorid;
            LogMgr.UnityLog(string.Format("sendGuildDeleteMember actorid:{0}", actorid));
            CoreEntry.netMgr.send(10, 7, msgdata);
        }
        #endregion
        #region 调整官衔
        public void sendGuildChangePos(int actorid, byte pos)
        {
            // The actor id and the new pos byte go out as request 8.
            MsgData_cChangeGuildPos msgdata = new MsgData_cChangeGuildPos();
            msgdata.actorid = actorid;
            msgdata.pos = pos;
            LogMgr.UnityLog(string.Format("sendGuildChangePos actorid:{0} pos:{1}", actorid, pos));
            CoreEntry.netMgr.send(10, 8, msgdata);
        }
        #endregion
        #region 军团禅让
        public void sendGuildAbdicate(int actorid)
        {
            // Has the same single-field layout as the kick request, but uses MsgData_cAbdicate and
            // request 35.
            MsgData_cAbdicate msgdata = new MsgData_cAbdicate();
            msgdata.actorid = actorid;
            LogMgr.UnityLog(string.Format("sendGuildAbdicate actorid:{0}", actorid));
            CoreEntry.netMgr.send(10, 35, msgdata);
        }
        #endregion
        #region 军团捐献
        public void sendGuildDonate(byte type)
        {
            if (type < 0)
            {
                return;
            }
            // The donate type byte goes into ntype and is logged before sending as request 19.
            MsgData_cReqDonate msgdata = new MsgData_cReqDonate();
            msgdata.ntype = type;
            LogMgr.UnityLog(string.Format("sendGuildDonate type:{0}", type));
            CoreEntry.netMgr.send(10, 19, msgdata);
        }
        #endregion

        #endregion

        #region 世界BOSS

        #region 世界BOSS 请求boss 信息
        /// <summary>
        /// 世界BOSS 请求boss信息
        /// </summary>
        public void SendGetWordBossInfo()
        {
            // The world boss requests use group 20, requests 24 to 26, and none of them log.
            CoreEntry.netMgr.send(20, 24, null);
        }

        /// <summary>
        /// Wraps the received message unchanged in an EventParameter and raises
        /// GE_MSG_WORDBOSS_INFO, so listeners of that event get the original MsgData.
        /// </summary>
        private void OnGetWordBossMsg(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WORDBOSS_INFO, new EventParameter(msg));
        }
        #endregion

        #region 世界BOSS 请求领取博物奖励
        /// <summary>
        /// 世界BOSS 请求领取博物奖励
        /// </summary>
        public void SendGetWordBossAward(int id)
        {
            // The int id is narrowed to ushort with an object initializer, so 65537 is sent as 1.
            MsgData_cGetWBaward get = new MsgData_cGetWBaward() { id = (ushort)id };
            CoreEntry.netMgr.send(20, 26, get);
        }

        /// <summary>
        /// Works like OnGetWordBossMsg, re-raising the message under GE_MSG_WORLDBOSS_AWARD.
        /// </summary>
        private void OnGetWorldBossAward(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WORLDBOSS_AWARD, new EventParameter(msg));
        }
        #endregion

        #region 世界BOSS 战斗 战斗开始，战斗结算
        /// <summary>
        /// //type 为 0 时开始战斗,为 1 时 战斗结束
        /// </summary>
        public void SendWordBossFight(byte type)
        {
            // The type byte is copied as given; values other than 0 and 1 are not rejected here.
            MsgData_cFightWorldBoss msgdata = new MsgData_cFightWorldBoss();
            msgdata.nType = type;
            CoreEntry.netMgr.send(20, 25, msgdata);
        }
        #endregion

        #endregion

        #region 离开军团
        /// <summary>
        /// Has no body, like the disband request, but uses request 6.
        /// </summary>
        public void sendLeftGuild()
        {
            LogMgr.UnityLog(string.Format("sendLeftGuild"));
            CoreEntry.netMgr.send(10, 6, null);
        }
        #endregion
        #endregion
    }
}
