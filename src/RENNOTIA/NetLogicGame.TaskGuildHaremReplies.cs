/*
 * Handles server replies for VIP prizes, recharge rebates, power-card boxes, the DianJiangTai
 * draw, JinNang and dragon balls, daily tasks, achievements, guilds, camp joining, harem,
 * joint-attack skills and rankings. Most handlers take a MsgData, cast it with as to the reply
 * type they expect, write selected fields to the log, and raise one GameEvent through
 * CoreEntry.gEventMgr. That event carries the original msg in an EventParameter, so subscribers do
 * the real work. The two rank handlers store the data in RankData.Instance and raise no event. The
 * camp-join handler writes MainRole.Instance.campid before raising its event.
 */
using System;


namespace RENNOTIA
{
    public partial class NetLogicGame 
    {
        /// <summary>
        /// VIP奖励信息
        /// </summary>
        /// <param name="msg"></param>
        public void onRetVipPrizeInfo(MsgData msg)
        {
            // The as-cast yields null rather than throwing when msg is another type. The log line
            // below reads no field, so the event still fires in that case.
            MsgData_sRetVipPrizeInfo data = msg as MsgData_sRetVipPrizeInfo;
            LogMgr.UnityLog(string.Format("onRetVipPrizeInfo"));

            // The EventParameter wraps the untyped msg, not data, so each subscriber of
            // GE_MSG_VIP_PRIZE_INFO has to cast it to MsgData_sRetVipPrizeInfo again itself.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIP_PRIZE_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// VIP礼包领取状态
        /// </summary>
        /// <param name="msg"></param>
        public void onRetVipPrizeGetState(MsgData msg)
        {
            // Like the prize-info handler, this one only logs its own name, so a cast that yields
            // null does not stop GE_MSG_VIP_PRIZE_GET_STATE from being raised.
            MsgData_sRetVipPrizeGetState data = msg as MsgData_sRetVipPrizeGetState;
            LogMgr.UnityLog(string.Format("onRetVipPrizeGetState"));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_VIP_PRIZE_GET_STATE, new EventParameter(msg));
        }

        /// <summary>
        /// 领取VIP礼包
        /// </summary>
        /// <param name="msg"></param>
        public void onRetGetVipPrize(MsgData msg)
        {
            // The log below reads five fields, so msg must really be a MsgData_sRetGetVipPrize.
            // Any other type leaves data null, the field reads throw, and GE_MSG_GET_VIP_PRIZE is
            // never raised.
            MsgData_sRetGetVipPrize data = msg as MsgData_sRetGetVipPrize;
            LogMgr.UnityLog(string.Format("onRetGetVipPrize result:{0}  roleid :{1}  viplevel:{2} state:{3} yuanbao:{4} ", 
                                                data.result,data.roleid,data.viplevel,data.state,data.yuanbao));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_VIP_PRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// 非破解版 充值返利
        /// </summary>
        /// <param name="msg"></param>
        public void onRetYuanbaoInfo(MsgData msg)
        {
            // Passes the reply on with no cast and no log. Subscribers of
            // GE_MSG_GET_RECHARGEBACK_INFO alone decide which concrete message type to expect.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_RECHARGEBACK_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// 领取 充值返利
        /// </summary>
        /// <param name="msg"></param>
        public void onRetYuanbaoPrize(MsgData msg)
        {
            // Same pass-through as the rebate-info reply, but under the prize event id, so the two
            // rebate replies are told apart only by the event they raise.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RECHARGEBACK_PRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// 累计战力信息
        /// </summary>
        /// <param name="msg"></param>
        public void onRetGodCardBoxInfo(MsgData msg)
        {
            MsgData_sGodCardBoxInfo data = msg as MsgData_sGodCardBoxInfo;
            // The score and its state are logged together, so one line shows both the accumulated
            // value and the claim state of a single reply.
            LogMgr.UnityLog(string.Format("onRetGodCardBoxInfo socre:{0} socrestate:{1}",data.socre,data.socrestate ));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GODCARDBOXINFO, new EventParameter(msg));
        }

        /// <summary>
        /// 开启战力卡宝箱
        /// </summary>
        /// <param name="msg"></param>
        public void onRetGodCardBoxOpen(MsgData msg)
        {
            MsgData_sRetGodCardBoxOpen data = msg as MsgData_sRetGodCardBoxOpen;
            // Only result is logged. Deciding from that value whether the box opened is left to
            // the GE_MSG_RETGODCARDBOXOPEN subscribers.
            LogMgr.UnityLog(string.Format("onRetGodCardBoxOpen result:{0}", data.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGODCARDBOXOPEN, new EventParameter(msg));
        }

        /// <summary>
        /// 领取战力奖励
        /// </summary>
        /// <param name="msg"></param>
        public void onRetGetGodCardPrize(MsgData msg)
        {
            MsgData_sRetGodCardPrize data = msg as MsgData_sRetGodCardPrize;
            // id and cnt are logged next to result, so a claim that fails shows in the same line
            // as the entry it was for.
            LogMgr.UnityLog(string.Format("onRetGetGodCardPrize result:{0} id:{1} cnt:{2}", data.result, data.id, data.cnt));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGODCARDPRIZE, new EventParameter(msg));
        }

        /// <summary>
        /// 点将台信息
        /// </summary>
        public void onRetDianJiangTaiInfo(MsgData msg)
        {
            MsgData_sDianJiangTaiInfo data = msg as MsgData_sDianJiangTaiInfo;

            // All six draw fields go on one line, so the full state of one reply (two times,
            // progress and three states) can be traced from a single log entry.
            LogMgr.UnityLog(string.Format("onRetDianJiangTaiInfo FirstTime:{0} SecondTime:{1} Progress:{2} ProgressState:{3} FirstGiftState:{4} SecondGiftState:{5}",
                                                                         data.FirstTime, data.SecondTime, data.Progress, data.ProgressState, data.FirstGiftState, data.SecondGiftState));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DIANJIANGTAIINFO, new EventParameter(msg));
        }

        /// <summary>
        /// 点将结果
        /// </summary>
        public void onRetDianJiangResult(MsgData msg)
        {
            MsgData_sDianJiangRet data = msg as MsgData_sDianJiangRet;
            // Reading data.result here requires msg to be a MsgData_sDianJiangRet; otherwise the
            // handler stops at this line and GE_MSG_DIANJIANGRET is not raised.
            LogMgr.UnityLog(string.Format("onRetDianJiangResult result:{0}", data.result ));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DIANJIANGRET, new EventParameter(msg));
        }

        /// <summary>
        /// 点将礼包
        /// </summary>
        public void onRetDianJiangProgressReward(MsgData msg)
        {
            // No field is logged for this reply, so the handler reaches the event even when the
            // cast gives null.
            MsgData_sGetProgressRewardRet data = msg as MsgData_sGetProgressRewardRet;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GETPROGRESSREWARDRET, new EventParameter(msg));
        }

        /// <summary>
        /// 点将礼包购买结果
        /// </summary>
        public void onRetBuyDianJiangGift(MsgData msg)
        {
            MsgData_sBuyDianJiangGiftRet data = msg as MsgData_sBuyDianJiangGiftRet;
            // The purchase outcome is logged before the event, so the log entry appears ahead of
            // any subscriber's reaction to it.
            LogMgr.UnityLog(string.Format("onRetBuyDianJiangGift result:{0}", data.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BUYDIANJIANGGIFTRET, new EventParameter(msg));
        }

        /// <summary>
        /// 锦囊列表
        /// </summary>
        public void onJinNangList(MsgData msg)
        {
            MsgData_sJinNangList data = msg as MsgData_sJinNangList;
            // The header count is logged on its own line, apart from the loop below, which walks
            // items.Count. An empty list therefore logs only this line before the event.
            LogMgr.UnityLog(string.Format("==========onJinNangList count:{0}", data.count));
            for (int i = 0; i < data.items.Count; i++)
            {
                // Each entry gets its own line: for three items the log holds the count line
                // followed by three id lines.
                LogMgr.UnityLog(string.Format("id:{0}", data.items[i]));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_JINNANGLIST, new EventParameter(msg));    
        }

        /// <summary>
        /// 更新锦囊/龙珠
        /// </summary>
        public void onUpdateJinNang(MsgData msg)
        {
            MsgData_sUpdateJinNang data = msg as MsgData_sUpdateJinNang;
            // The old and new position/id pairs of one replacement are logged together, so both
            // sides of the swap show in one entry.
            LogMgr.UnityLog(string.Format("==========onUpdateJinNang oldpos:{0} oldid:{1} newpos:{2} newid:{3}",
                            data.oldpos, data.oldid, data.newpos, data.newid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_UPDATEJINNANG, new EventParameter(msg));
        }

        /// <summary>
        /// 龙珠进阶
        /// </summary>
        public void onDragonBallJinjie(MsgData msg)
        {
            MsgData_sDragonBallJinjie data = msg as MsgData_sDragonBallJinjie;
            // result is logged with the item ids before and after the upgrade, so a failed upgrade
            // still records which item it targeted.
            LogMgr.UnityLog(string.Format("==========onDragonBallJinjie result:{0} olditemid:{1} newitemid:{2}",
                            data.result,data.olditemid,data.newitemid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DRAGONBALLJINJIE, new EventParameter(msg));
        }

        /// <summary>
        /// 每日任务领取活跃奖励
        /// </summary>
        public void onGetEveryDayHuoyueAward(MsgData msg)
        {
            MsgData_sGetEveryDayhuoyueAward data = msg as MsgData_sGetEveryDayhuoyueAward;
            // This line writes through UnityEngine.Debug.Log instead of LogMgr.UnityLog like the
            // other handlers here, so changes made to LogMgr do not affect it.
            UnityEngine.Debug.Log("领取活跃度返回:" + data.result );
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTASK_HUOYUE_AWARD, new EventParameter(msg));
        }

        /// <summary>
        /// 获取每日任务信息   
        /// </summary>
        /// <param name="msg"></param>
        public void onGetEveryDayActivityInfo(MsgData msg)
        {
            MsgData_sGetEveryDayActivityInfo data = msg as MsgData_sGetEveryDayActivityInfo;
            // flag and getaward are logged once per reply, before the per-type counts that follow.
            LogMgr.UnityLog(string.Format("==========onGetEveryDayActivityInfo flag:{0} getaward:{1}",
                                    data.flag, data.getaward));
            // The loop is bounded by typecnt, not by the length of finishcntlist. The list must
            // hold at least typecnt entries, or the index runs out of range and the event below is
            // never raised.
            for (int i = 0; i < data.typecnt; i++)
            {
                // The logged ids are one-based. With typecnt 3, the lines read id 1, 2 and 3,
                // paired with finishcntlist[0], [1] and [2].
                LogMgr.UnityLog(string.Format("id:{0} finishcnt:{1}", (i + 1), data.finishcntlist[i]));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTASK_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// 领取每日任务奖励
        /// </summary>
        public void onGetEveryDayActivityAward(MsgData msg)
        {
            MsgData_sGetEveryDayActivityAward data = msg as MsgData_sGetEveryDayActivityAward;
            // The claimed id and the getaward value from this reply are logged with result, so the
            // reward state after the claim can be checked against the info reply.
            LogMgr.UnityLog(string.Format("==========onGetEveryDayActivityAward result:{0} id:{1} getaward:{2}",
                                            data.result, data.id, data.getaward));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTASK_GETAWARD, new EventParameter(msg));
        }

        /// <summary>
        /// 每日任务信息更新
        /// </summary>
        public void onEveryDayActivityUpdate(MsgData msg)
        {
            MsgData_sEveryDayActivityUpdate data = msg as MsgData_sEveryDayActivityUpdate;
            // A single activity's update carries one id and its finishcnt, unlike the info reply,
            // which lists every type.
            LogMgr.UnityLog(string.Format("==========onEveryDayActivityUpdate flag:{0} id:{1} finishcnt:{2}",
                                            data.flag, data.id, data.finishcnt));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTASK_UPDATE, new EventParameter(msg));
        }


        public void onReceiveTaskResult(MsgData msg)
        {
            // Nothing is logged for this reply, and GE_MSG_DAILYTASK_Receive is raised whatever
            // type the message has.
            MsgData_sReceiveTaskResult data = msg as MsgData_sReceiveTaskResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTASK_Receive, new EventParameter(msg));
        }


        /// <summary>
        /// 成就数据
        /// </summary>
        /// <param name="msg"></param>
        public void onGetAchieveData(MsgData msg)
        {
            MsgData_sGetAchieveData data = msg as MsgData_sGetAchieveData;
            // The header fields are logged once. The two loops below then list the items and the
            // statistics separately.
            LogMgr.UnityLog(string.Format("==========onGetAchieveData count:{0} stacnt:{1} maintaskid:{2}",
                                            data.count, data.stacnt, data.maintaskid));
            // item and stData are declared outside their loops and hold only the current entry
            // during logging. Nothing reads them after the loops.
            MsgData_stAchieveItem item = null;
            // i is declared once and reused by both loops. Each for resets it to 0, so the
            // statistics loop starts from its first entry, not where the item loop stopped.
            int i;
            for (i = 0; i < data.items.Count; i++)
            {
                item = data.items[i];
                LogMgr.UnityLog(string.Format("id:{0} baward:{1}", item.id, item.baward));
            }
            MsgData_stStatisticsData stData = null;
            for (i = 0; i < data.statistics.Count; i++)
            {
                stData = data.statistics[i];
                LogMgr.UnityLog(string.Format("eventid:{0} param:{1}", stData.eventid, stData.param));
            }
            // The event is raised only after both lists are logged. With both lists empty, just
            // the header line appears before it.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ACHIEVE_DATA, new EventParameter(msg));
        }

        /// <summary>
        /// 领取成就奖励
        /// </summary>
        /// <param name="msg"></param>
        public void onGetAchieveAward(MsgData msg)
        {
            MsgData_sGetAchieveAward data = msg as MsgData_sGetAchieveAward;
            // ntype is logged with the claimed id, so awards of different kinds can be told apart
            // in the log.
            LogMgr.UnityLog(string.Format("==========onGetAchieveAward result:{0} id:{1} ntype:{2}",
                                            data.result, data.id, data.ntype));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ACHIEVE_GETAWARD, new EventParameter(msg));
        }

        /// <summary>
        /// 成就信息更新
        /// </summary>
        /// <param name="msg"></param>
        public void onAchieveUpdate(MsgData msg)
        {
            MsgData_sAchieveUpdate data = msg as MsgData_sAchieveUpdate;
            // Both params go with eventid, since an update names the counter by eventid and
            // carries its values in param1 and param2.
            LogMgr.UnityLog(string.Format("==========onAchieveUpdate eventid:{0} param1:{1} param2:{2}",
                                            data.eventid, data.param1, data.param2));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ACHIEVE_UPDATE, new EventParameter(msg));
        }

        /// <summary>
        /// 创建军团
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildCreate(MsgData msg)
        {
            MsgData_sCreateGuild data = msg as MsgData_sCreateGuild;
            // guildid is logged together with result, so the log shows which guild the outcome
            // refers to.
            LogMgr.UnityLog(string.Format("==========onGuildCreate result:{0} guildid:{1}",
                                            data.result, data.guildid));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_CREATE, new EventParameter(msg));
        }

        /// <summary>
        /// 广播新成立的军团
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildNew(MsgData msg)
        {
            MsgData_sNewGuild data = msg as MsgData_sNewGuild;
            // Leader id and name are both logged, so the new guild can be matched to its leader
            // even when only one of the two is known.
            LogMgr.UnityLog(string.Format("==========onGuildNew guildid:{0} guildname:{1} leader:{2} leadername:{3} rank:{4}",
                                            data.guildid,data.guildname,data.leader,data.leadername,data.rank));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_NEW, new EventParameter(msg));
        }

        /// <summary>
        /// 军团列表
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildList(MsgData msg)
        {
            MsgData_sGuildList data = msg as MsgData_sGuildList;
            // page and total are logged with count, so the log shows which page of the list this
            // reply covers.
            LogMgr.UnityLog(string.Format("==========onGuildList page:{0} total:{1} count:{2}",
                                            data.page,data.total,data.count));
            MsgData_stGuildItem item = null;
            // The loop walks items.Count rather than the count logged above. An empty page logs
            // only the header line.
            for (int i = 0; i < data.items.Count; i++)
            {
                item = data.items[i];
                // Ten fields per guild go on one line, one line for each entry on the page.
                LogMgr.UnityLog(string.Format("guildid:{0} guildname:{1} level:{2} rank:{3} leadername:{4} member:{5} boom:{6} createtime:{7} joinlevel:{8} joinpower:{9}",
                                item.guildid, item.guildname, item.level, item.rank, item.leadername, item.member, item.boom, item.createtime, item.joinlevel, item.joinpower));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_LIST, new EventParameter(msg));
        }

        /// <summary>
        /// 军团事件列表
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildsEventList(MsgData msg)
        {
            MsgData_sGetGuildEventList data = msg as MsgData_sGetGuildEventList;

            // There is no header line here. An empty event list logs nothing before
            // GE_MSG_GUILD_EVENTLIST is raised.
            for (int i = 0; i < data.items.Count; i++)
            {
                MsgData_sGetGuildEventInfo item = data.items[i];
                // The three numeric and two string params are logged as sent. The meaning of each
                // param is left to the subscribers.
                LogMgr.UnityLog(string.Format("nEventId: {0} utime: {1} nParam1: {2} nParam2: {3} nParam3: {4} szParam4:{5} szParam5{6} "
                                                , item.nEventId, item.utime, item.nParam1, item.nParam2, item.nParam3, item.szParam4, item.szParam5));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_EVENTLIST, new EventParameter(msg));
        }

        /// <summary>
        /// 军团信息
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildInfo(MsgData msg)
        {
            MsgData_sGuildInfo data = msg as MsgData_sGuildInfo;

            // This summary line logs six of the guild's fields. The full object reaches
            // subscribers through the event.
            LogMgr.UnityLog(string.Format("==========onGuildInfo guildid:{0} guildname:{1} level:{2} rank:{3} leadername:{4} member:{5}",
                                            data.guildid, data.guildname, data.level, data.rank, data.leadername, data.member));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_INFO, new EventParameter(msg));
        }

        /// <summary>
        /// 军团成员列表
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildMember(MsgData msg)
        {
            MsgData_sGuildMember data = msg as MsgData_sGuildMember;

            LogMgr.UnityLog(string.Format("==========onGuildMember count:{0}", data.count));
            MsgData_stGuildMemberInfo item = null;
            // One line per member. Whether this list has as many entries as the count logged above
            // is not checked.
            for (int i = 0; i < data.memberinfo.Count; i++)
            {
                item = data.memberinfo[i];
                LogMgr.UnityLog(string.Format("actorid:{0} actorname:{1} level:{2} pos:{3} contribute:{4}",
                                item.actorid, item.actorname, item.level, item.pos, item.contribute));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_MEMBER, new EventParameter(msg));
        }

        /// <summary>
        /// 军团信息览视
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildView(MsgData msg)
        {
            MsgData_sGuildView data = msg as MsgData_sGuildView;

            // The view reply logs four identifying fields, fewer than the full guild-info reply
            // above.
            LogMgr.UnityLog(string.Format("==========onGuildView guildid:{0} guildname:{1} level:{2} rank:{3}",
                                            data.guildid, data.guildname, data.level, data.rank));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_VIEW, new EventParameter(msg));
        }

        /// <summary>
        /// 申请加入军团
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildJoinApply(MsgData msg)
        {
            MsgData_sJoinApply data = msg as MsgData_sJoinApply;

            // result is logged with the target guildid, so each apply reply can be matched to the
            // guild it was sent to.
            LogMgr.UnityLog(string.Format("==========onGuildJoinApply result:{0} guildid:{1}",data.result,data.guildid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_JOINAPPLY, new EventParameter(msg));
        }

        /// <summary>
        /// 查看其他人的申请列表
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildOtherApply(MsgData msg)
        {
            MsgData_sOtherApply data = msg as MsgData_sOtherApply;
            
            LogMgr.UnityLog(string.Format("==========onGuildOtherApply count:{0}",data.count));

            MsgData_stOtherApplyItem item = null;
            // Each applicant is logged with level and power, one line per entry. An empty list
            // logs only the count line.
            for (int i = 0; i < data.items.Count; i++)
            {
                item = data.items[i];
                LogMgr.UnityLog(string.Format("actorid:{0} actorname:{1} level:{2} power:{3}",
                                item.actorid, item.actorname, item.level, item.power));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_OTHERAPPLY, new EventParameter(msg));
        }

        /// <summary>
        /// 同意/拒绝申请加入军团
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildApplyResult(MsgData msg)
        {
            MsgData_sApplyResult data = msg as MsgData_sApplyResult;

            // The log label says applyactorid, but the value comes from data.applyid.
            LogMgr.UnityLog(string.Format("==========onGuildApplyResult result:{0} applyactorid:{1}",data.result, data.applyid));
            
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_APPLYRESULT, new EventParameter(msg));
        }

        /// <summary>
        /// 删除申请
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildDeleteApply(MsgData msg)
        {
            MsgData_sDeleteApply data = msg as MsgData_sDeleteApply;

            // Only the applicant id is logged. This reply carries no result field.
            LogMgr.UnityLog(string.Format("==========onGuildDeleteApply applyactorid:{0}", data.applyid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_DELETEAPPLY, new EventParameter(msg));
        }

        public void onGuildBossInfo(MsgData msg)
        {
            MsgData_sGuildBossInfo data = msg as MsgData_sGuildBossInfo;
            // state, hp, cd, id and myhurt are logged in one line, so one boss snapshot can be
            // read from a single entry.
            LogMgr.UnityLog(string.Format("==========onGuildBossInfo: state {0} ,hp {1}, cd {2}, id: {3}, myhurt: {4}",
                data.state,data.hp, data.cd, data.id, data.myhurt));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_BOSSINFO, new EventParameter(msg));
        }

        /// <summary>
        /// 修改公告
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildModifyNotice(MsgData msg)
        {
            MsgData_sModifyNotice data = msg as MsgData_sModifyNotice;
            // The notice text is logged as received. It may be long or empty, and the Format call
            // accepts either.
            LogMgr.UnityLog(string.Format("==========onGuildModifyNotice notice:{0}", data.notice));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_MODIFYNOTICE, new EventParameter(msg));
        }

        /// <summary>
        ///  通知军团长军团成员有玩家邀请加入军团
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildNoticeInviteJoin(MsgData msg)
        {
            MsgData_sNoticeInviteJoin data = msg as MsgData_sNoticeInviteJoin;
            // The inviter's and the guild's ids and names are both logged, for the notice sent to
            // the guild leader.
            LogMgr.UnityLog(string.Format("==========onGuildNoticeInviteJoin actorid:{0} actorname:{1} guildid:{2} guildname:{3}",
                                                 data.actorid,data.actorname,data.guildid,data.guildname));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_NOTICEINVITEJOIN, new EventParameter(msg));
        }

        /// <summary>
        /// 有记录被批准
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildAddMember(MsgData msg)
        {
            MsgData_sGuildAddMember data = msg as MsgData_sGuildAddMember;
            // The approved member's id, name and level are logged before subscribers add the
            // member anywhere.
            LogMgr.UnityLog(string.Format("==========onGuildAddMember actorid:{0} actorname:{1} level:{2}",
                                                 data.actorid, data.actorname, data.level));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_ADDMEMBER, new EventParameter(msg));
        }

        /// <summary>
        /// 踢出成员
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildDeleteMember(MsgData msg)
        {
            MsgData_sGuildDeleteMember data = msg as MsgData_sGuildDeleteMember;
            // expel is logged with the member's id and name, so removals can be told apart by that
            // value in the log.
            LogMgr.UnityLog(string.Format("==========onGuildDeleteMember actorid:{0} actorname:{1} expel:{2}",  data.actorid, data.actorname, data.expel));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_DELETEMEMBER, new EventParameter(msg));
                                 
        }

        /// <summary>
        /// 改变职位
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildChangePos(MsgData msg)
        {
            MsgData_sGuildChangePos data = msg as MsgData_sGuildChangePos;
            // Both the old and the new position are logged, so the log shows the direction of the
            // change.
            LogMgr.UnityLog(string.Format("==========onGuildChangePos actorid:{0} actorname:{1} oldpos:{2} newpos:{3}",
                                                 data.actorid,data.actorname,data.oldpos,data.newpos));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_CHANGEPOS, new EventParameter(msg));
        }

        /// <summary>
        /// 解散军团
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildDisband(MsgData msg)
        {
            MsgData_sGuildDisband data = msg as MsgData_sGuildDisband;
            // result and guildid of the disband reply are logged before GE_MSG_GUILD_DISBAND is
            // raised.
            LogMgr.UnityLog(string.Format("==========onGuildDisband result:{0} guildid:{1}",data.result,data.guildid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_DISBAND, new EventParameter(msg));
        }

        /// <summary>
        /// 获取一页军团列表
        /// </summary>
        /// <param name="msg"></param>
        public void onGetGuildAppList(MsgData msg)
        {
            MsgData_sReqGetGuildAppList data = msg as MsgData_sReqGetGuildAppList;

            // The loop is bounded by data.count, not items.Count. items must hold at least count
            // entries, or indexing fails before the event. With count 0 nothing is logged.
            for (int i = 0; i < data.count; i++)
            {
                MsgData_sAppGuildInfo item = data.items[i];
                // The loop index is logged with each guildid, so a guild's position within the
                // page can be read from the log.
                LogMgr.UnityLog(string.Format("==========onGetGuildAppList index:{0} guildid:{1}", i, item.guildid));
            }

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_APPLIST, new EventParameter(msg));
        }

        /// <summary>
        /// 快速加入军团
        /// </summary>
        /// <param name="msg"></param>
        public void onFastJoin(MsgData msg)
        {
            MsgData_sFastJoin data = msg as MsgData_sFastJoin;

            // Only the result code is logged. Success or failure is decided by the
            // GE_MSG_GUILD_FASTJOIN subscribers.
            LogMgr.UnityLog(string.Format("==========onFastJoin {0}", data.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_FASTJOIN, new EventParameter(msg));
        }

        /// <summary>
        /// 军团设置
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildSetting(MsgData msg)
        {
            MsgData_sGuildSetting data = msg as MsgData_sGuildSetting;

            // Only result is logged, not the settings themselves. Subscribers receive the full
            // msg.
            LogMgr.UnityLog(string.Format("==========onGuildSetting {0}", data.result));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_SETTING, new EventParameter(msg));
        }

        /// <summary>
        /// 踢出玩家
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildKick(MsgData msg)
        {
            MsgData_sGuildKick data = msg as MsgData_sGuildKick;

            // This reply reports its outcome in a field named err instead of result, so
            // subscribers must read that field.
            LogMgr.UnityLog(string.Format("==========onGuildKick {0}", data.err));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_KICK, new EventParameter(msg));
        }

        /// <summary>
        /// 军团膜拜
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildbossGuwu(MsgData msg)
        {
            MsgData_sGBGuwu data = msg as MsgData_sGBGuwu;

            // The outcome is in errcode, a third field name for an outcome in this file, next to
            // result and err.
            LogMgr.UnityLog(string.Format("==========onGuildbossGuwu {0}", data.errcode));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_BOSSGUWU, new EventParameter(msg));
        }

        /// <summary>
        /// 军团boss奖励
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildBossAward(MsgData msg)
        {
            MsgData_sGBBossAward data = msg as MsgData_sGBBossAward;
            // The log label itemcnt shows data.count, and errcode is logged alongside it, so the
            // item amount and the outcome appear together.
            LogMgr.UnityLog(string.Format("==========onGuildBossAward itemid:{0} itemcnt:{1} errorcode : {2}", data.itemid, data.count, data.errcode));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_BOSSAWARD, new EventParameter(msg));
        }

        public void onGuildBossAwardInfo(MsgData msg)
        {
            MsgData_sGBBossAwardInfo data = msg as MsgData_sGBBossAwardInfo;

            // Only ncnt is logged for the boss award info reply.
            LogMgr.UnityLog(string.Format("==========onGuildBossAwardInfo {0}", data.ncnt));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_BOSSAWARDINFO, new EventParameter(msg));
        }

        /// <summary>
        /// 禅让
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildAbdicate(MsgData msg)
        {
            MsgData_sAbdicate data = msg as MsgData_sAbdicate;

            // err is logged with the actorid that leadership was handed to.
            LogMgr.UnityLog(string.Format("==========onGuildAbdicate err:{0} actorid:{1}", data.err, data.actorid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_ABDICATE, new EventParameter(msg));
        }

        /// <summary>
        /// 军团长易主
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildLeaderChange(MsgData msg)
        {
            MsgData_sLeaderChange data = msg as MsgData_sLeaderChange;

            // Old and new leader ids and names are all logged, so the change can be traced even
            // when a name is not unique.
            LogMgr.UnityLog(string.Format("==========onGuildLeaderChange oldleader:{0} oldname:{1} newleader:{2} newname:{3}", data.oldleader, data.oldname, data.newleader, data.newname));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_LEADERCHANGE, new EventParameter(msg));
        }


        /// <summary>
        /// 军团捐献
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildDonate(MsgData msg)
        {
            MsgData_sDonate data = msg as MsgData_sDonate;
            // boom, gx and juntuanbi are logged as sent in this reply.
            LogMgr.UnityLog(string.Format("==========onGuildDonate boom:{0} gx:{1} juntuanbi:{2}", data.boom, data.gx, data.juntuanbi));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_DONATE, new EventParameter(msg));
        }

        /// <summary>
        /// 军团成员贡献发生变化
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildMemberGXUpdate(MsgData msg)
        {
            MsgData_sMemberGXUpdate data = msg as MsgData_sMemberGXUpdate;
            // The member's new contribute value is logged with the actorid. Subscribers apply it
            // to their own member data.
            LogMgr.UnityLog(string.Format("==========onGuildMemberGXUpdate actorid:{0} contribute:{1}", data.actorid, data.contribute));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_MEMBERGXUPDATE, new EventParameter(msg));
        }

        /// <summary>
        /// 军团繁荣度发送变化
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildBoomUpdate(MsgData msg)
        {
            MsgData_sBoomUpdate data = msg as MsgData_sBoomUpdate;
            // rank is logged with boom, since a boom change can move the guild's rank in the same
            // reply.
            LogMgr.UnityLog(string.Format("==========onGuildBoomUpdate boom:{0} rank:{1}", data.boom, data.rank));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_BOOMUPDATE, new EventParameter(msg));
        }

        /// <summary>
        /// 军团升级
        /// </summary>
        /// <param name="msg"></param>
        public void onGuildLevelUpdate(MsgData msg)
        {
            MsgData_sGuildLevelUp data = msg as MsgData_sGuildLevelUp;
            // level, rank and boom are logged together in the level-up reply.
            LogMgr.UnityLog(string.Format("==========onGuildLevelUpdate level:{0} rank:{1} boom:{2}", data.level, data.rank, data.boom));
            
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_LEVELUPDATE, new EventParameter(msg));
        }

        /// <summary>
        /// 军团加入进入阵营
        /// </summary>
        /// <param name="msg"></param>
        public void onCampJoin(MsgData msg)
        {
            MsgData_cJoinCamp data = msg as MsgData_cJoinCamp;
            // campid is stored on MainRole.Instance before the event is raised, so any subscriber
            // that reads MainRole during GE_MSG_CAMP_JOIN already sees the new camp. This requires
            // MainRole.Instance to exist when the reply arrives.
            MainRole.Instance.campid = data.campid;
            LogMgr.UnityLog(string.Format("==========onCampJoin campid:{0}", data.campid));

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CAMP_JOIN, new EventParameter(msg));
        }

        public void onHaremList(MsgData msg)
        {
            MsgData_sHaremList data = msg as MsgData_sHaremList;
            // The harem handlers log only a fixed banner and no fields, so they reach their event
            // even when the cast gives null.
            LogMgr.UnityLog("========== onHaremList =============");

             CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_LIST, new EventParameter(msg));
        }

        public void onRetSKillJoinAtkList(MsgData msg)
        {
            MsgData_sRetSkillJoinAtkList data = msg as MsgData_sRetSkillJoinAtkList;
            // The joint-attack skill list is passed on unlogged except for the banner. Subscribers
            // of GE_SKILL_JOIN_ATK_LIST cast msg themselves.
            LogMgr.UnityLog("========== onRetSKillJoinAtkList =============");
             CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_SKILL_JOIN_ATK_LIST, new EventParameter(msg));
        }

        public void onActiveSkillJAResult(MsgData msg)
        {
            MsgData_sRetActiveSkillJA data = msg as MsgData_sRetActiveSkillJA;
            LogMgr.UnityLog("========== onActiveSkillJAResult =============");
            // The activation reply raises GE_SKILL_JOIN_ATK_ACTIVE. Do not confuse it with
            // GE_SKILL_JOIN_ATK_ACTIEVE, which the achieve reply below raises.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_SKILL_JOIN_ATK_ACTIVE, new EventParameter(msg));
        }

        public void onRetSkillJAStarUp(MsgData msg)
        {
            MsgData_sRetSkillJAStarUp data = msg as MsgData_sRetSkillJAStarUp;
            LogMgr.UnityLog("========== onRetSkillJAStarUp =============");
            // The star-up reply follows the same banner-then-event order as the other joint-attack
            // handlers.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_SKILL_JOIN_ATK_STAR_UP, new EventParameter(msg));
        }

        public void onRetSkillJAAchieve(MsgData msg)
        {
            MsgData_sRetSkillJAAchieve data = msg as MsgData_sRetSkillJAAchieve;
            LogMgr.UnityLog("========== onRetSkillJAAchieve =============");
            // The achieve reply raises the event spelled GE_SKILL_JOIN_ATK_ACTIEVE, a different id
            // from the activation event above.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_SKILL_JOIN_ATK_ACTIEVE, new EventParameter(msg));
        }

        public void onRetSetSkillJA(MsgData msg)
        {
            MsgData_sRetSetSkillJA data = msg as MsgData_sRetSetSkillJA;
            LogMgr.UnityLog("========== onRetSetSkillJA =============");
            // The set reply raises GE_SKILL_JOIN_ATK_SET after the banner line.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_SKILL_JOIN_ATK_SET, new EventParameter(msg));
        }

        public void OnRevRankData(MsgData msg)
        {
            MsgData_sRankingPage data = msg as MsgData_sRankingPage;
            LogMgr.UnityLog("========== OnRevRankData =============");
            // No event is raised. The page goes to RankData.Instance, keyed by nType cast to
            // RankType. A C# enum cast does not check its value, so an nType with no named member
            // still becomes a RankType key.
            RankData.Instance.AddRankeData((RankType)data.nType, data);
        }

        public void OnRevRankAnctorData(MsgData msg)
        {
            MsgData_sActorViewActorDataSimple data = msg as MsgData_sActorViewActorDataSimple;
            LogMgr.UnityLog("========== OnRevRankActorData =============");
            // Like the rank page, the actor data is only stored in RankData.Instance and raises no
            // event. The log label here spells the method's name differently.
            RankData.Instance.AddActorData(data);
        }

        public void onComfortHarem(MsgData msg)
        {
            MsgData_sComfortHarem data = msg as MsgData_sComfortHarem;
            LogMgr.UnityLog("========== onComfortHarem =============");
            // The comfort reply logs a banner and raises GE_HAREM_COMFORT with the untyped msg.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_COMFORT, new EventParameter(msg));
        }

        public void onNewHarem(MsgData msg)
        {
            MsgData_sNewHarem data = msg as MsgData_sNewHarem;
            LogMgr.UnityLog("========== onNewHarem =============");
            // The new-harem reply raises GE_HAREM_New. Subscribers must cast msg to
            // MsgData_sNewHarem themselves.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_New, new EventParameter(msg));
        }

        public void onBeChallengerHaremInfo(MsgData msg)
        {
            MsgData_sBeChallengerHaremInfo data = msg as MsgData_sBeChallengerHaremInfo;
            LogMgr.UnityLog("========== onBeChallengerHaremInfo =============");
            // The challenged-harem info reply is forwarded unchanged under
            // GE_HAREM_BE_CHALLENGER_HAREM_INFO.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_BE_CHALLENGER_HAREM_INFO, new EventParameter(msg));
        }

        public void onBeChallengNotes(MsgData msg)
        {
            MsgData_sRetBeChallengNotes data = msg as MsgData_sRetBeChallengNotes;
            LogMgr.UnityLog("========== onBeChallengNotes =============");
            // The challenge-notes reply raises GE_HAREM_BE_CHALLENGER_NOTES, a separate id from
            // the challenged-info event above.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_BE_CHALLENGER_NOTES, new EventParameter(msg));
        }
    }
}
