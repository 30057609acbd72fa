/*
 * Relays server replies for ladder ranking, lottery and box opening, chat, tips, shops, mail, item
 * raids and several timed challenge modes to the client's event bus. Most handlers take a MsgData,
 * downcast it with `as` to the reply type they expect, write a debug line and often one line per
 * list entry through LogMgr.UnityLog, and then raise one GameEvent through CoreEntry.gEventMgr.
 * The event always carries the original msg, so listeners do the real work. The handlers keep no
 * state on the class and do not depend on one another, so they can run in any order. The tip and
 * feedback handlers also put text on screen through Tips.SetTipsText, and the feedback handler
 * raises no event at all.
 */
using LitJson;
using System;
using Configs;
namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        // 天空梯子结果
        public void onSkyLadderResult(MsgData msg)
        {
            // If msg has any other runtime type, `as` yields null and the first field read in the
            // log call below throws, so the event is never raised; the same holds for every
            // handler here that reads a field before triggering its event.
            MsgData_sSkyLadderResult st = msg as MsgData_sSkyLadderResult;
            LogMgr.UnityLog(string.Format("==========onSkyLadderResult iswin:{0} fame:{1} oldindex:{2} newindex:{3} actorid:{4} name:{5} fame:{6} breakawardyuanbao:{7} itemid:{8} itemcnt:{9}", st.iswin, st.fame, st.oldindex, st.newindex,st.actorid, st.name, st.fame, st.breakaward, st.getitem.itemcnt, st.getitem.itemid));
 
          	// The payload is the uncast msg, not st, so a listener on GE_MSG_SKYLADDER_RESULT must
          	// cast it to MsgData_sSkyLadderResult itself.
          	CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_RESULT, new EventParameter(msg));

        }

        // 天空梯子前10排名
        public void onSkyLadderTopRank(MsgData msg)
        {
            // The rank update carries the acting player, both rank positions and a target name;
            // all of it goes to the log before the event is raised.
            MsgData_sSkyLadderTopRank st = msg as MsgData_sSkyLadderTopRank;
            LogMgr.UnityLog(string.Format("==========onSkyLadderTopRank actorid:{0} oldindex:{1} newindex:{2} name:{3} targetname:{4}", st.actorid, st.oldindex, st.newindex, st.name, st.targetname));

            // The event is raised only after logging, so a log line always comes before any
            // listener reaction for the same message.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_RANK, new EventParameter(msg));
        }

        // 天空梯子挑战
        public void onSkyLadderChallengeResult(MsgData msg)
        {
            // The challenge reply is cast to MsgData_sReqSkyLadderDekaron, and only its result
            // code is logged.
            MsgData_sReqSkyLadderDekaron st = msg as MsgData_sReqSkyLadderDekaron;
            LogMgr.UnityLog(string.Format("==========onSkyLadderChallengeResult result:{0}", st.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_CHALLENGE_RESULT, new EventParameter(msg));
        }

        // 天空梯子清CD
        public void onSkyLadderCDErase(MsgData msg)
        {
            // Only the result code of the cooldown-clear reply is read here; listeners decide what
            // the code means.
            MsgData_sSkyLadderCDErase st = msg as MsgData_sSkyLadderCDErase;
            LogMgr.UnityLog(string.Format("==========onSkyLadderCDErase result:{0}", st.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_CDERASE, new EventParameter(msg));
        }

/************************************      活動      **********************************/
        public void onActivityIsOpen(MsgData msg)
        {
            MsgData_sActivityIsOpen st = msg as MsgData_sActivityIsOpen;
			// No field is read before this call, so the event is raised whatever type msg has;
			// listeners of GE_IS_OPEN must check the type themselves.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_IS_OPEN, new EventParameter(msg));		
        }

        // 天空梯子购买挑战次数
        public void onSkyLadderBuyTimes(MsgData msg)
        {
            // Only the result code of the buy-times reply is logged; the event carries the whole
            // message.
            MsgData_sSkyLadderBuyTimes st = msg as MsgData_sSkyLadderBuyTimes;
            LogMgr.UnityLog(string.Format("==========onSkyLadderBuyTimes result:{0}", st.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_BUYTIMES, new EventParameter(msg));
        }

        // 天空梯子兑换列表
        public void onSkyLadderExchangeItemList(MsgData msg)
        {
            // The logged count is the value the server sent, while the loop below walks
            // items.Count, so the header number and the number of item lines can differ.
            MsgData_sSkyLadderExchangeItemList st = msg as MsgData_sSkyLadderExchangeItemList;
            LogMgr.UnityLog(string.Format("==========onSkyLadderExchangeItemList count:{0}", st.count));
            for (int i = 0; i < st.items.Count; i++)
            {
                // Each exchange entry produces one log line with its config id and times; an empty
                // list logs only the header.
                MsgData_stSkyLadderExchangeItem item = st.items[i];
                LogMgr.UnityLog(string.Format("itemid:{0} times:{1}", item.configid, item.times));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_EXCHANGEITEMLIST, new EventParameter(msg));
        }

        // 天空梯子兑换结果
        public void onSkyLadderExchangeItem(MsgData msg)
        {
            MsgData_sSkyLadderExchangeItem st = msg as MsgData_sSkyLadderExchangeItem;
            // The exchange result is logged as one line with result, config id, count and times,
            // then forwarded unchanged.
            LogMgr.UnityLog(string.Format("==========onSkyLadderExchangeItem result:{0} configid:{1} count:{2} times:{3}", st.result, st.configid, st.count, st.times));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_EXCHANGEITEM, new EventParameter(msg));
        }

        // 查看玩家
        public void onActorViewData(MsgData msg)
        {
            // The viewed player's data holds two independent lists, pets and equipment, and each
            // is logged in its own loop.
            MsgData_sActorViewActorData msgData = msg as MsgData_sActorViewActorData;
            LogMgr.UnityLog(string.Format("==========onActorViewData actorid:{0} level:{1} petuid:{2} power:{3} toppower:{4} attackpower:{5} petCnt:{6}", msgData.actorid, msgData.level, msgData.model, msgData.power, msgData.toppower, msgData.attackpower, msgData.pets.Count));
            // Each pet takes one log line that lists its eight equipment slots in order, equip1
            // through equip8.
            for (int i = 0; i < msgData.pets.Count; i++)
            {
                MsgData_stPetData pet = msgData.pets[i];
                LogMgr.UnityLog(string.Format("petuid:{0} level:{1} petid:{2} star:{3} teamlist:{4} hp:{5} equip1:{6} equip2:{7} equip3:{8} equip4:{9} equip5:{10} equip6:{11} equip7:{12} equip8:{13}",
                    pet.petuid, pet.level, pet.petid, pet.star, pet.teamlist, pet.hp, pet.equip1, pet.equip2, pet.equip3, pet.equip4, pet.equip5, pet.equip6, pet.equip7, pet.equip8));
            }

            // The equipment header count comes from the list itself, unlike the server-sent counts
            // used in other handlers.
            LogMgr.UnityLog(string.Format("equip count:{0}", msgData.equip.Count));
            for (int i = 0; i < msgData.equip.Count; i++)
            {
                MsgData_stActorViewEquip equip = msgData.equip[i];
                // The guid label prints the equipment's series field, and itemid prints its id
                // field.
                LogMgr.UnityLog(string.Format("equip guid:{0} itemid:{1} strong:{2} level:{3} dura:{4}", equip.series, equip.id, equip.strong, equip.level, equip.dura));
            }

            // The event is raised only after both loops finish, so a very long pet or equipment
            // list delays every listener.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIEWACTOR, new EventParameter(msg));
        }

        // 抽奖
        public void onLotteryResult(MsgData msg)
        {
            // The lottery reply and the open-box reply below both use MsgData_stLotteryItem
            // entries, so listeners can read drops from either message in the same way.
            MsgData_sLotteryResult st = msg as MsgData_sLotteryResult;
            LogMgr.UnityLog(string.Format("==========onLotteryResult result:{0} type:{1} count:{2}", st.result, st.ntype, st.count));
            // The loop bound is szItemList.Count, not the count field, so a mismatch between the
            // two cannot index past the list.
            for (int i = 0; i < st.szItemList.Count; i++)
            {
                MsgData_stLotteryItem item = st.szItemList[i];
                LogMgr.UnityLog(string.Format("itemid:{0} itemcnt:{1} cardid:{2}", item.itemid, item.itemcount, item.cardid));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LOTTERY_RESULT, new EventParameter(msg));
        }

        // 开宝结果
        public void onOpenBoxResult(MsgData msg)
        {
            // The open-box result is handled the same way as the lottery result: a header line,
            // one line per dropped item, then the event.
            MsgData_sOpenBoxResult st = msg as MsgData_sOpenBoxResult;
            LogMgr.UnityLog(string.Format("==========onOpenBoxResult result:{0} count:{1}", st.result, st.count));
            for (int i = 0; i < st.szItemList.Count; i++)
            {
                MsgData_stLotteryItem item = st.szItemList[i];
                LogMgr.UnityLog(string.Format("itemid:{0} itemcnt:{1} cardid:{2}", item.itemid,item.itemcount,item.cardid));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_OPENBOX_RESULT, new EventParameter(msg));
        }

        // 開寶公告列表
        public void onOpenBoxMsgList(MsgData msg)
        {
            // The announcement list is a batch of MsgData_stLotteryMsg records, each naming a
            // player and the item and amount they received.
            MsgData_sLotteryMsgList st = msg as MsgData_sLotteryMsgList;
            LogMgr.UnityLog(string.Format("==========onOpenBoxMsgList count:{0}", st.count));
            for (int i = 0; i < st.msgList.Count; i++)
            {
                MsgData_stLotteryMsg item = st.msgList[i];
                LogMgr.UnityLog(string.Format("actorid:{0} actorname:{1} itemid:{2} itemcount:{3}", item.actorid, item.actorname, item.itemid, item.itemcount));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_OPENBOX_MSGLIST, new EventParameter(msg));
        }

        // 開寶公告廣播
        public void onOpenBoxMsgBroadcast(MsgData msg)
        {
            // A broadcast is a single announcement, so the message itself is cast to the same
            // record type used for entries in onOpenBoxMsgList.
            MsgData_stLotteryMsg st = msg as MsgData_stLotteryMsg;
            LogMgr.UnityLog(string.Format("==========onOpenBoxMsgBroadcast actorid:{0} actorname:{1} itemid:{2} itemcount:{3}", st.actorid, st.actorname, st.itemid, st.itemcount));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_OPENBOX_MSGBROADCAST, new EventParameter(msg));
        }

		//积分兑换	
		public void onPointsExchangeResult(MsgData msg)
		{
			// Points exchange logs the remaining points and exchange count together with the item
			// gained, so one line shows the state after the exchange.
			MsgData_sPointsExchangeResult msgData = msg as MsgData_sPointsExchangeResult;	
			LogMgr.UnityLog(string.Format("==========onPointsExchangeResult result:{0} points:{1} exchangetimes:{2} itemid:{3} itemcnt:{4}", 
                                          msgData.result, msgData.points, msgData.exchangetimes, msgData.itemid, msgData.itemcnt));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_POINTSEXCHANGE_RESULT, new EventParameter (msg));
		}
		
		//請求抽奖數據
		public void onLotteryData(MsgData msg)
		{
			MsgData_sLotteryData msgData = msg as MsgData_sLotteryData;
			// The lottery state has two tiers, normal and middle, each with free times, free reset
			// and total times; the middle tier also has fixed times, and the shared points and
			// exchange times follow them.
			LogMgr.UnityLog(string.Format("==========onLotteryData normal_freetimes:{0} normal_freereset:{1} normal_totaltimes:{2} middle_freetimes:{3} middle_freereset:{4} middle_totaltimes:{5} middle_fixtimes:{6} points:{7} exchangetimes:{8}", 
					msgData.normal_freetimes, msgData.normal_freereset, msgData.normal_totaltimes, msgData.middle_freetimes, msgData.middle_freereset, msgData.middle_totaltimes, msgData.middle_fixtimes, msgData.points, msgData.exchangetimes));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LOTTERY_DATA, new EventParameter(msg));
		}

        // 聊天数据
        public void onSendChat(MsgData msg)
        {
            MsgData_sSendChat st = msg as MsgData_sSendChat;
            // Public chat logs the chat id, sender name, text, sex, vip and camp before the event
            // is raised.
            LogMgr.UnityLog(string.Format("==========onSendChat cid:{0} actorname:{1} msg:{2} sex:{3} vip:{4} campid:{5}", st.cid, st.aname, st.msg, st.sex, st.vip, st.campid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CHAT, new EventParameter(msg));
        }
        // 私聊数据
        public void onSendPrivateChat(MsgData msg)
        {
            MsgData_sPrivateChat st = msg as MsgData_sPrivateChat;
            // Private chat logs both sender and receiver names plus the free, camp and war
            // position fields.
            LogMgr.UnityLog(string.Format("==========onSendPrivateChat senderName:{0} receiversname:{1} msg:{2} sex:{3} free:{4} campid:{5} warpos:{6}", st.senderName, st.receiversName, st.msg, st.sex, st.free, st.campid, st.warpos));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_PRIVATE_CHAT, new EventParameter(msg));

        }

        //語音聊天
        public void onRevChatVoice(MsgData msg)
        {
            MsgData_sVoiceChat st = msg as MsgData_sVoiceChat;
            // Voice chat writes no log and reads no field, so the event is raised for any message
            // type routed here.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VOICE, new EventParameter(msg));
        }

        // 提示傳送訊息

        public void onSendTipmsg(MsgData msg)
        {
            MsgData_sSendTipmsg st = msg as MsgData_sSendTipmsg;
            LogMgr.UnityLog(string.Format("==========onSendTipmsg id:{0} param1:{1} param2:{2} param3:{3} param4:{4} param5:{5} param6:{6}", st.id, st.param1, st.param2, st.param3, st.param4, st.param5, st.param6));
            // The event is raised before the config lookup, so listeners run even when no tip
            // record exists for this id.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TIPMSG, new EventParameter(msg));
			
			// Config records are looked up one past the server id; for example server id 7 reads
			// tipmsg record 8.
			int record = st.id+1;
			Configs.tipmsg value = Configs.CsvLoader.GetRecordtipmsg(record);
			// A null record (no config row for that number) shows nothing on screen; the event has
			// already gone out.
			if(value != null)
			{
				// Only records whose type1 is exactly "centertip" are shown on screen; any other
				// type is left to listeners.
				if(value.type1 == "centertip")
				{
					// The text shown is the record's raw content, and the six params logged above
					// are not filled into it here.
					Tips.SetTipsText(value.content , "onSendTipmsg");
				}
			}
        }

        /// <summary>
        /// The extended tip is forwarded only when its id is 0.
        /// </summary>
        public void onSendTipmsgEx(MsgData msg)
        {
            MsgData_sSendTipmsgEx st = msg as MsgData_sSendTipmsgEx;
            // Any non-zero id returns early, so no GE_MSG_TIPMSGEX event and no log line is
            // produced for it.
            if (st.id != 0)
            {
                return;
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TIPMSGEX, new EventParameter(msg));
        }

        /// <summary>
        /// The feedback reply shows a tip and raises no event, so nothing else in the client is
        /// notified of the outcome.
        /// </summary>
        public void onFeedbackSubmitBack(MsgData msg)
        {
            MsgData_sUserFeedBack st = msg as MsgData_sUserFeedBack;
            // Any non-zero result counts as success and 0 counts as failure; the first tip reads
            // "Submitted successfully, thank you for your support" and the second reads
            // "Submission failed".
            if (st.result != 0)
            {   //返回成功
                Tips.SetTipsText(string.Format("提交成功，感谢您的支持"), "OnFeedback");
            }
            else
            {
                Tips.SetTipsText(string.Format("提交失败"), "OnFeedback");
            }
            
        }

        // 商城商品列表
        public void onStoreItemList(MsgData msg)
        {
            // The shop list logs the server count, then one line per item with its mid and today's
            // purchase count.
            MsgData_sSendStoreItemList st = msg as MsgData_sSendStoreItemList;
            LogMgr.UnityLog(string.Format("==========onStoreItemList count:{0}", st.count));
            for (int i = 0; i < st.items.Count; i++)
            {
                MsgData_stStoreItemInfo item = st.items[i];
                LogMgr.UnityLog(string.Format("mid:{0} buytimestoday:{1}", item.mid, item.buytimestoday));
            }
            
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_STORE_ITEMLIST, new EventParameter(msg));
        }
        // 商城买商品结果
        public void onStoreItemBuy(MsgData msg)
        {
            MsgData_sSendBuyStoreItem st = msg as MsgData_sSendBuyStoreItem;
            // The buy result logs result, mid and count; listeners refresh purchase state from the
            // event payload.
            LogMgr.UnityLog(string.Format("==========onStoreItemBuy result:{0} mid:{1} count:{2}", st.result, st.mid, st.count));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_STORE_BUYITEM, new EventParameter(msg));
        }

        // VIP商城数据
        public void onVIPMallInfo(MsgData msg)
        {
            // The VIP mall info is forwarded without a cast or a log, so it reaches listeners even
            // if its type is unexpected.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIPMALL_INFO, new EventParameter(msg));
        }
        /// <summary>
        /// The VIP mall buy result is handled the same way: no cast, no log, just the event.
        /// </summary>
        public void onBuyVIPMallResult(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIPMALL_BUYRESULT, new EventParameter(msg));
        }

        // 限时商店
        public void onDiscountStoresInfo(MsgData msg)
        {
            // There is no header line here; an empty item list produces no log output at all
            // before the event.
            MsgData_sGetRandShopInfo st = msg as MsgData_sGetRandShopInfo;
            for (int i = 0; i < st.items.Count; i++)
            {
                // Each limited-time item logs its id, count, cost id, price, discount and button
                // type.
                LogMgr.UnityLog(string.Format("==========onDiscountStoresInfo itemid:{0} ncnt:{1} costid:{2} price:{3} discount:{4} bttype:{5}", st.items[i].itemid, st.items[i].ncnt, st.items[i].costid, st.items[i].price, st.items[i].discount, st.items[i].bttype));
            }
            
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DISCOUNTSTORESINFO, new EventParameter(msg));
        }
        public void onDiscountStoresBuyItem(MsgData msg)
        {
            MsgData_sBuyRandShopItem st = msg as MsgData_sBuyRandShopItem;
            // Only the bought item's index is logged; the event payload carries the rest.
            LogMgr.UnityLog(string.Format("onDiscountStoresBuyItem : nindex {0}", st.nindex));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DISCOUNTSTORESBUYITEM, new EventParameter(msg));
        }

        // 邮件部分
        // 分页邮件
        public void onMailPage(MsgData msg)
        {
            // A mail page logs the page number and total, new and page counts, then each mail and
            // its attachments.
            MsgData_sMailPage st = msg as MsgData_sMailPage;
            LogMgr.UnityLog(string.Format("==========onMailPage page:{0} totalcnt:{1} newcnt:{2} cnt:{3}", st.page, st.totalcnt, st.newcnt, st.cnt));
            for (int i = 0; i < st.items.Count; i++)
            {
                MsgData_stMailItem item = st.items[i];
                LogMgr.UnityLog(string.Format("mailid:{0} ctime:{1} flag:{2} sender:{3} title:{4}", item.id, item.ctime, item.flag,item.sender,item.title));
                // The inner loop walks each mail's own attachment list, so a page of m mails with
                // k attachments each writes m × (k + 1) lines after the header.
                for (int j = 0; j < item.items.Count;j++)
                {
                    MsgData_sAwardItem awarditem = item.items[j];
                    LogMgr.UnityLog(string.Format("itemid:{0} itemcnt:{1}", awarditem.itemid, awarditem.itemcnt));
                }
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAIL_PAGE, new EventParameter(msg));
        }
        //　领取邮件物品
        public void onMailGetItem(MsgData msg)
        {
            // Claiming attachments logs the mail id, its flag and count, then each award item
            // received.
            MsgData_sGetItem st = msg as MsgData_sGetItem;
            LogMgr.UnityLog(string.Format("==========onMailGetItem id:{0} flag:{1} count:{2}", st.id, st.flag, st.count));
            for (int i = 0; i < st.items.Count; i++)
            {
                MsgData_sAwardItem item = st.items[i];
                LogMgr.UnityLog(string.Format("itemid:{0} itemcnt:{1}", item.itemid, item.itemcnt));
            }
          
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAIL_GETITEM, new EventParameter(msg));
        }
        // 邮件删除结果
        public void onMailDelete(MsgData msg)
        {
            // A delete reply can cover several mails at once; szId holds the deleted mail ids as
            // plain ints.
            MsgData_sDeleteMail st = msg as MsgData_sDeleteMail;
            LogMgr.UnityLog(string.Format("==========onMailDelete result:{0} count:{1}", st.result, st.count));
            for (int i = 0; i < st.szId.Count; i++)
            {
                // Each deleted id is logged on its own line; an empty szId logs only the result
                // line.
                int item = st.szId[i];
                LogMgr.UnityLog(string.Format("mailid:{0}", item));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAIL_DELETE, new EventParameter(msg));
        }
        // 邮件内容
        public void onMailBody(MsgData msg)
        {
            MsgData_sMailBody st = msg as MsgData_sMailBody;
            // The whole mail body text goes into a single log line.
            LogMgr.UnityLog(string.Format("==========onMailBody id:{0} body:{1}", st.id, st.body));
            
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAIL_GETBODY, new EventParameter(msg));
        }
        // 邮件总数
        public void onMailTotalCount(MsgData msg)
        {
            MsgData_sTotalCount st = msg as MsgData_sTotalCount;
            // The total-count update carries the total and new mail counts used for mailbox badges
            // by listeners.
            LogMgr.UnityLog(string.Format("==========onMailTotalCount totalcnt:{0} newcnt:{1}", st.totalCnt, st.newcnt));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_MAIL_TOTALCOUNT, new EventParameter(msg));
        }

        // 夺宝目标列表
        public void onDuoBaoTarget(MsgData msg)
        {
            // Each raid target logs actor id, name, level and power.
            MsgData_sDuoBaoTarget st = msg as MsgData_sDuoBaoTarget;
            LogMgr.UnityLog(string.Format("==========onDuoBaoTarget count:{0}", st.count));
            for (int i = 0; i < st.items.Count; i++)
            {
                MsgData_stDuoBaoTargetInfo item = st.items[i];
                LogMgr.UnityLog(string.Format("actorid:{0} name:{1} level:{2} power:{3}", item.actorid, item.name, item.level, item.power));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_TARGETLIST, new EventParameter(msg));
        }
        // 夺宝结果
        public void onDuoBaoResult(MsgData msg)
        {
            MsgData_sDuoBaoResult st = msg as MsgData_sDuoBaoResult;
            // getitem is read as a nested object, so its itemid and itemcnt are read in addition
            // to the top-level reward fields.
            LogMgr.UnityLog(string.Format("==========onDuoBaoResult iswin:{0} result:{1} itemid:{2} targetActorID:{3} exp:{4} gold:{5} getitemid:{6} getitemcnt:{7}", st.iswin, st.result, st.itemid, st.targetActorID, st.exp, st.gold, st.getitem.itemid, st.getitem.itemcnt));
            
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_RESULT, new EventParameter(msg));
        }
        // 开始夺宝
        public void onDuoBaoStartResult(MsgData msg)
        {
            MsgData_sDuoBaoStartResult st = msg as MsgData_sDuoBaoStartResult;
            LogMgr.UnityLog(string.Format("==========onDuoBaoStartResult result:{0}", st.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_STARTRESULT, new EventParameter(msg));
        }
        // 搶奪記錄
        public void onDuoBaoBattleList(MsgData msg)
        {
            MsgData_sDuoBaoBattleList st = msg as MsgData_sDuoBaoBattleList;
            LogMgr.UnityLog(string.Format("==========onDuoBaoBattleList count:{0}", st.count));
            // item is declared outside the loop and reassigned on each pass; after the loop it
            // still holds the last entry but is not read again.
            MsgData_stDuoBaoBattle item = null;
            for (int i = 0; i < st.items.Count; i++)
            {
                item = st.items[i];
                // Each battle record logs win flag, type, item id and the opponent's id and name.
                LogMgr.UnityLog(string.Format("iswin:{0} type:{1} itemid:{2} targetactorid:{3} targetname:{4}", item.iswin, item.type, item.itemid, item.targetActorID, item.targetname));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_BATTLELIST, new EventParameter(msg));
        }
        public void onDuoBaoData(MsgData msg)
        {
            MsgData_sDuoBaoData st = msg as MsgData_sDuoBaoData;
            // Only the remaining protection time is logged from the raid data.
            LogMgr.UnityLog(string.Format("==========onDuoBaoData notwarlefttime:{0}", st.notwarlefttime));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_DATA, new EventParameter(msg));
        }
        // 保护
        public void onDuoBaoNotWarItem(MsgData msg)
        {
            MsgData_sDuoBaoNotWarItem st = msg as MsgData_sDuoBaoNotWarItem;
            // The protection reply logs result, type and the item id it applies to.
            LogMgr.UnityLog(string.Format("==========onDuoBaoNotWarItem result:{0} type:{1} itemid:{2}", st.result, st.type, st.itemid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_NOTWARITEM, new EventParameter(msg));
        }

        // 合成
        public void onDuoBaoComposeItem(MsgData msg)
        {
            MsgData_sDuoBaoComposeItem st = msg as MsgData_sDuoBaoComposeItem;
            // The compose reply logs the result and the id of the composed item.
            LogMgr.UnityLog(string.Format("==========onDuoBaoComposeItem result:{0} baowuitemid:{1}", st.result, st.baowuitemid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_COMPOSEITEM, new EventParameter(msg));
        }

        // 征战天下数据
        public void onZhengzhantianxiaData(MsgData msg)
        {
            MsgData_sZhengzhantianxiaData struct_event = msg as MsgData_sZhengzhantianxiaData;
            // Each of the four modes logs its used times next to its total times, in the same
            // order, so the two groups of four pair up by position.
            LogMgr.UnityLog(string.Format("==========onZhengzhantianxiaData gongchenglueditimes:{0} taofaqunxiongtimes:{1} yuanzhengliaodongtimes:{2} jiguanmizhentimes:{3} gongchenglueditimes_total:{4} taofaqunxiongtimes_total:{5} yuanzhengliaodongtimes_total:{6} jiguanmizhentimes_total:{7} ",
                struct_event.gongchenglueditimes, struct_event.taofaqunxiongtimes, struct_event.yuanzhengliaodongtimes, struct_event.jiguanmizhentimes, 
                struct_event.gongchenglueditimes_total, struct_event.taofaqunxiongtimes_total, struct_event.yuanzhengliaodongtimes_total, struct_event.jiguanmizhentimes_total));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, new EventParameter(msg));
        }

        // 征战天下挑战
        public void onZhengzhantianxiaChallengeResult(MsgData msg)
        {
            MsgData_sZhengzhantianxiaChallengeResult struct_event = msg as MsgData_sZhengzhantianxiaChallengeResult;
            // The challenge result logs the result code and the map id to enter.
            LogMgr.UnityLog(string.Format("==========onZhengzhantianxiaChallengeResult result:{0} mapid;{1}", struct_event.result, struct_event.mapid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZHENGZHANTIANXIA_CHALLENGE_RESULT, new EventParameter(msg));
        }

        // 八卦阵数据
        public void onBaguazhenData(MsgData msg)
        {
            MsgData_sBaguazhenData struct_event = msg as MsgData_sBaguazhenData;
            // The four per-element attempt counts are logged together, then forwarded.
            LogMgr.UnityLog(string.Format("==========onBaguazhenData fengtimes:{0} huotimes:{1} leitimes:{2} bingtimes:{3}",
                struct_event.fengtimes, struct_event.huotimes, struct_event.leitimes, struct_event.bingtimes));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BAGUAZHEN_DATA, new EventParameter(msg));
        }

        // 八卦阵挑战
        public void onBaguazhenChallenge(MsgData msg)
        {
            MsgData_sBaguazhenChallenge struct_event = msg as MsgData_sBaguazhenChallenge;
            // The challenge logs result, map id and act id before the event.
            LogMgr.UnityLog(string.Format("==========onBaguazhenChallenge result:{0} mapid;{1} actid:{2}",
                struct_event.result, struct_event.mapid, struct_event.actid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BAGUAZHEN_CHALLENGE, new EventParameter(msg));
        }

        // 南蛮入侵数据
        public void onNanmanruqinData(MsgData msg)
        {
            MsgData_sNanmanruqinData struct_event = msg as MsgData_sNanmanruqinData;
            // Only the attempt count is logged for this mode.
            LogMgr.UnityLog(string.Format("==========onNanmanruqinData times:{0}",
                struct_event.times));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_NANMANRUQIN_DATA, new EventParameter(msg));
        }

        // 南蛮入侵挑战
        public void onNanmanruqinChallenge(MsgData msg)
        {
            MsgData_sNanmanruqinChallenge struct_event = msg as MsgData_sNanmanruqinChallenge;
            // Only the challenge result code is logged.
            LogMgr.UnityLog(string.Format("==========onNanmanruqinChallenge result:{0}",
                struct_event.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_NANMANRUQIN_CHALLENGE, new EventParameter(msg));
        }

        // 南蛮入侵奖励
        public void onNanmanruqinAward(MsgData msg)
        {
            MsgData_sNanmanruqinAward struct_event = msg as MsgData_sNanmanruqinAward;
            // The award reply logs the result and server count, then each awarded item from
            // awardlist.
            LogMgr.UnityLog(string.Format("==========onNanmanruqinAward result:{0} count;{1}",
                struct_event.result, struct_event.count));
            // structItem is reused across passes, like item in onDuoBaoBattleList.
            MsgData_sAwardItem structItem = null;
            for (int i = 0; i < struct_event.awardlist.Count; ++i)
            {
                structItem = struct_event.awardlist[i];
                LogMgr.UnityLog(string.Format("itemid:{0} itemcount;{1}",
                  structItem.itemid, structItem.itemcnt));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_NANMANRUQIN_AWARD, new EventParameter(msg));
        }

        // 王者霸业数据
        public void onWangzhebayeData(MsgData msg)
        {
            MsgData_sWangzhebayeData struct_event = msg as MsgData_sWangzhebayeData;
            LogMgr.UnityLog(string.Format("==========onWangzhebayeData times:{0} buytimes:{1} refreshtimes:{2}",
                struct_event.times, struct_event.buytimes, struct_event.refreshtimes));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WANGZHEBAYE_DATA, new EventParameter(msg));
        }

        // 王者霸业挑战列表
        public void onWangzhebayeChallengeList(MsgData msg)
        {
            MsgData_sWangzhebayeChallengeList struct_event = msg as MsgData_sWangzhebayeChallengeList;
            LogMgr.UnityLog(string.Format("==========onWangzhebayeChallengeList count:{0}",
                struct_event.count));
            // challengelist and haveChallenged are logged in separate loops, so the output does
            // not pair an id with its flag even when both lists share one order.
            for (int i = 0; i < struct_event.challengelist.Count; ++i )
            {
                int challengeid = struct_event.challengelist[i];
                LogMgr.UnityLog(string.Format("challengeid:{0}",
                 challengeid));
            }

            for (int i = 0; i < struct_event.haveChallenged.Count; ++i)
            {
                // haveChallenged holds one signed byte per entry, logged as a number.
                sbyte haved = struct_event.haveChallenged[i];
                LogMgr.UnityLog(string.Format("haved:{0}",
                 haved));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGELIST, new EventParameter(msg));
        }

        // 王者霸业挑战
        public void onWangzhebayeChallengeResult(MsgData msg)
        {
            MsgData_sWangzhebayeChallengeResult struct_event = msg as MsgData_sWangzhebayeChallengeResult;
            // The challenge result logs the result code and the challenge id it refers to.
            LogMgr.UnityLog(string.Format("==========onWangzhebayeChallengeResult result:{0} challengeid:{1}",
                struct_event.result, struct_event.challengeid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WANGZHEBAYE_CHALLENGE_RESULT, new EventParameter(msg));
        }

        // 王者霸业刷新
        public void onWangzhebayeRefresh(MsgData msg)
        {
            MsgData_sWangzhebayeRefresh struct_event = msg as MsgData_sWangzhebayeRefresh;
            // Only the refresh result code is logged.
            LogMgr.UnityLog(string.Format("==========onWangzhebayeRefresh result:{0}",
                struct_event.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH, new EventParameter(msg));
        }

        // 王者霸业刷新提示
        public void onWangzhebayeRefreshMsg(MsgData msg)
        {
            MsgData_sWangzhebayeRefreshMsg struct_event = msg as MsgData_sWangzhebayeRefreshMsg;
            // The refresh notice logs a server count, then each entry's actor name, state id and
            // challenge id.
            LogMgr.UnityLog(string.Format("==========onWangzhebayeRefreshMsg count:{0}",
                struct_event.count));
            for (int i = 0; i < struct_event.msglist.Count; ++i)
            {
                MsgData_stWangzhebayeRefreshMsg structItem = struct_event.msglist[i];
                LogMgr.UnityLog(string.Format("actorname:{0} stateid:{1} challengeid:{2}",
                  structItem.actorname, structItem.stateid, structItem.challengeid));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WANGZHEBAYE_REFRESH_MSG, new EventParameter(msg));
        }

        // 王者霸业购买挑战次数
        public void onWangzhebayeBuyTimes(MsgData msg)
        {
            MsgData_sWangzhebayeBuyTimes struct_event = msg as MsgData_sWangzhebayeBuyTimes;
            // Only the buy-times result code is logged.
            LogMgr.UnityLog(string.Format("==========onWangzhebayeBuyTimes result:{0}",
                struct_event.result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WANGZHEBAYE_BUYTIMES, new EventParameter(msg));
        }

        // 7日奖励领取
        public void onSevenDayResult(MsgData msg)
        {
            MsgData_sSevenDayResult struct_event = msg as MsgData_sSevenDayResult;
            // The log line is a fixed string and no field is read, so the event is raised whatever
            // type msg has.
            LogMgr.UnityLog("==========onSevenDayResult result================");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SDDATA_RET, new EventParameter(msg));
        }
    }
}
