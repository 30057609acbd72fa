/*
 * Forwards server replies for guild war, league, mineral, treasure, pet, bag, activity, ranking
 * and other features to the game's event bus, and builds the matching outgoing requests. An
 * incoming handler receives a MsgData, sometimes casts and logs it, then calls
 * CoreEntry.gEventMgr.TriggerEvent with a GameEvent id and an EventParameter, so the real work
 * happens in whatever listens for that id. A send method fills a request object, or passes null
 * when the request has no body, narrowing int arguments to the width of the target field. It then
 * hands the object to CoreEntry.netMgr.send with a pair of numbers that picks the message. No
 * state is kept here between a request and its reply.
 */
using System;
using RENNOTIA;
using UnityEngine;

namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        //===================================异兽远征相关===================================
        //异兽远征战斗结果
        public void onRetChallengHaremResult(MsgData msg)
        {
            // After the typed cast and the log line, the event is raised with the original msg
            // rather than ret, so a listener of GE_HAREM_RET_CHALLENG_RESULT receives the untyped
            // MsgData and must cast it itself; most handlers below follow this same shape.
            MsgData_sRetChallengHaremResult ret = msg as MsgData_sRetChallengHaremResult;
            LogMgr.UnityLog("========== onRetChallengHaremResult =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_RET_CHALLENG_RESULT, new EventParameter(msg));
        }
        public void onHaremWarResult(MsgData msg)
        {
            // Same forwarding shape: nothing here reads the message's content or checks it for
            // null before GE_HAREM_WAR_RESULT is raised.
            MsgData_sHaremWarResult ret = msg as MsgData_sHaremWarResult;
            LogMgr.UnityLog("========== onHaremWarResult =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_WAR_RESULT, new EventParameter(msg));
        }

        public void onHaremStates(MsgData msg)
        {
            // The event carries msg, so listeners of GE_HAREM_STATES see the same object whether
            // or not the cast above succeeds.
            MsgData_sHaremStates ret = msg as MsgData_sHaremStates;
            LogMgr.UnityLog("========== onHaremStates =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_HAREM_STATES, new EventParameter(msg));
        }
        //===================================异兽远征相关===================================
        //===================================时间服务相关===================================
        public void onSendServerTime(MsgData msg)
        {
            // The server time is neither stored nor applied here; listeners of GE_MSG_SERVER_TIME
            // read it from the forwarded message.
            MsgData_sSendServerTime ret = msg as MsgData_sSendServerTime;
            LogMgr.UnityLog("========== onSendServerTime =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SERVER_TIME, new EventParameter(msg));
        }

        //===================================时间服务相关===================================

        public void onGetBaoWuHDInfo(MsgData msg)
        {
            MsgData_sGetBaoWuHDInfo ret = msg as MsgData_sGetBaoWuHDInfo;
            LogMgr.UnityLog("========== onGetBaoWuHDInfo =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_BAOWUHDINFO, new EventParameter(msg));
        }

        public void onGetBaoWuHD(MsgData msg)
        {
            MsgData_sGetBaoWuHD ret = msg as MsgData_sGetBaoWuHD;
            LogMgr.UnityLog("========== onGetBaoWuHD =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_BAOWUHD, new EventParameter(msg));
        }

        public void onBaowuHDFinishTask(MsgData msg)
        {
            MsgData_sBaowuHDFinshTask ret = msg as MsgData_sBaowuHDFinshTask;
            LogMgr.UnityLog("========== onBaowuHDFinishTask =============");
            // The finish-task event is raised for any msg, including one that is not a
            // MsgData_sBaowuHDFinshTask.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_BAOWU_FINISHTASK, new EventParameter(msg));          
        }

        public void onBaowuHDBuyPoint(MsgData msg)
        {
            MsgData_sBaowuHDBuyPoint ret = msg as MsgData_sBaowuHDBuyPoint;
            LogMgr.UnityLog("========== onBaowuHDBuyPoint =============");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_BAOWU_BUYPOINT, new EventParameter(msg));          
        }

        public void onGetBaoXiangAward(MsgData msg)
        {
            MsgData_sGetBaoXiangAward ret = msg as MsgData_sGetBaoXiangAward;
            LogMgr.UnityLog("========== onBaowuHDBuyPoint =============");
            // Unlike its neighbours, this handler raises GE_MSG_GET_TREASURE_FINISH only when msg
            // really is a MsgData_sGetBaoXiangAward; a null msg or one of another type is dropped,
            // and only the log line shows it arrived.
            if(null != ret)
            {
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_TREASURE_FINISH, new EventParameter(msg));
            }
        }

        public void onMineralwarMsg(MsgData msg)
        {
            MsgData_sRetMineralWarcraft ret = msg as MsgData_sRetMineralWarcraft;
            // The mineral handlers from here on skip logging and pass the untyped message straight
            // to the event bus.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_MINERALWARCRAFT, new EventParameter(msg));
        }
        public void onMineralWarcraftSelfMsg(MsgData msg)
        {
            MsgData_sRetMineralWarcraftSeft ret = msg as MsgData_sRetMineralWarcraftSeft;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SELF_HOLDRESULT, new EventParameter(msg));
        }
        public void onMineralTeamSetResultMsg(MsgData msg)
        {
            MsgData_sMineralTeamSetResult ret = msg as MsgData_sMineralTeamSetResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SELF_TEAMSET, new EventParameter(msg));
        }
        public void onMinerHoldResultMsg(MsgData msg)
        {
            MsgData_sRetMineralHoldResult ret = msg as MsgData_sRetMineralHoldResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_HOLDRESULT, new EventParameter(msg));
        }

        public void onMineralIsCanChallengeMsg(MsgData msg)
        {
            MsgData_sMineralIsCanChallenge ret = msg as MsgData_sMineralIsCanChallenge;
            // This handler puts ret, not msg, into the EventParameter, so
            // GE_MSG_GET_MINERALISCANENTER listeners get the typed object; if msg is some other
            // type, the as cast yields null and that null is what they receive.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_MINERALISCANENTER, new EventParameter(ret));
        }
        
        public void onMineralwarBattleResultMsg(MsgData msg)
        {
            MsgData_sRetMineralChallengeResult ret = msg as MsgData_sRetMineralChallengeResult;
            // No event is raised for this reply; the typed message goes directly to
            // MinecrackResult.ShowResult, which receives null if msg is not a
            // MsgData_sRetMineralChallengeResult.
            MinecrackResult.ShowResult(ret);
        }

        public void onGetTeamSaveResult(MsgData msg)
        {
            // Forwarded without any cast, so the listener of GE_MSG_TEAM_SAVE_RESULT decides how
            // to read it.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAM_SAVE_RESULT, new EventParameter(msg));
        }

        //==================================王者战相关===================================
        public void onGetLeagueTrial(MsgData msg)
        {
            // The league handlers in this file never cast or log; each one only maps one reply to
            // one GameEvent id.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_TRIAL_INFO, new EventParameter(msg));
        }

        //帮派战发送请求
        public void sendGuildWarBaseInfo()
        {
            // Passing null sends the request with no body. The guild-war requests in this file all
            // use 10 as the first number, with a distinct second number from 61 to 73 for each
            // request.
            CoreEntry.netMgr.send(10, 61, null);
        }

        //获取帮派战基础信息
        public void onGetGuildWarBaseInfo(MsgData msg)
        {
            MsgData_sRetGuildWarBaseInfo ret = msg as MsgData_sRetGuildWarBaseInfo;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_BASE_INFO, new EventParameter(msg));
        }

        //帮派战请求敌对帮派成员信息
        public void sendRequestCityTroopsInfo()
        {
            CoreEntry.netMgr.send(10, 62, null);
        }

        //返回战报信息
        public void onGetGuildWarTroopsInfo(MsgData msg)
        {
            MsgData_sRetGuildTroopsInfo ret = msg as MsgData_sRetGuildTroopsInfo;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_TROOPS_INFO, new EventParameter(msg));
        }

        //请求指定城池带入列表信息
        public void sendRequestCityEnteredInfo(int id)
        {
            MsgData_cGuildWarSignUpList msg2 = new MsgData_cGuildWarSignUpList();
            // The int id is cast to uint, so in an unchecked context a negative id wraps around:
            // -1 is sent as 4294967295. Only non-negative ids arrive unchanged.
            msg2.id = (uint)id;

            CoreEntry.netMgr.send(10, 63, msg2);
        }

        //返回该城池带入列表信息
        public void onGetCityEnteredInfo(MsgData msg)
        {
            MsgData_sRetGuildWarSignUpList ret = msg as MsgData_sRetGuildWarSignUpList;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_LIST, new EventParameter(msg));
        }

        //申请报名城池
        public void sendGuildWarSignUp(int id)
        {
            MsgData_cGuildWarSignUp msg2 = new MsgData_cGuildWarSignUp();
            // Here the city id is narrowed to a byte, unlike the uint used by
            // sendRequestCityEnteredInfo; only 0 to 255 pass through intact, and larger values
            // keep just the low eight bits, so 256 becomes 0 and 300 becomes 44.
            msg2.id = (byte)id; //城池ID
            CoreEntry.netMgr.send(10, 64, msg2);
        }

        //返回城池报名处理结果
        public void onGetGuildWarSignUpResult(MsgData msg)
        {
            MsgData_sGuildWarSignUpResult ret = msg as MsgData_sGuildWarSignUpResult;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_SIGN_UP_RESULT, new EventParameter(msg));
        }

        //发送帮派战出价
        public void sendGuildWarBid(int num)
        {
            MsgData_cGuildWarBid msg2 = new MsgData_cGuildWarBid();
            // The bid is sent as uint; any int from 0 up to int.MaxValue fits unchanged, while a
            // negative bid wraps to a large unsigned value in an unchecked context.
            msg2.num = (uint)num;

            CoreEntry.netMgr.send(10, 65, msg2);
        }

        //返回帮派战出价结果
        public void onGetGuildWarBidResult(MsgData msg)
        {
            MsgData_sGuildWarBidResult ret = msg as MsgData_sGuildWarBidResult;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_BID_RESULT, new EventParameter(msg));
        }

        //发送捐赠粮草
        public void sendGuildFoodExchange(int num)
        {
            MsgData_cGuildFoodExchange msg2 = new MsgData_cGuildFoodExchange();
            // Same uint conversion as the bid, so the donated amount arrives unchanged for
            // non-negative input.
            msg2.num = (uint)num;

            CoreEntry.netMgr.send(10, 66, msg2);
        }

        //返回捐赠兑换结果
        public void onGetGuildFoodExchangeResult(MsgData msg)
        {
            MsgData_sGuildFoodExchangeReuslt ret = msg as MsgData_sGuildFoodExchangeReuslt;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_FOOD_EXCHANGE_RESULT, new EventParameter(msg));
        }

        //返回帮派粮草变化量
        public void onGetGuildFoodChange(MsgData msg)
        {
            MsgData_sGuildFoodUpdate ret = msg as MsgData_sGuildFoodUpdate;

            // Forwards the notification as it is; any amount it carries is read by listeners of
            // GE_MSG_GUILD_FOOD_CHANGE, not here.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_FOOD_CHANGE, new EventParameter(msg));
        }

        //==================================王者战相关===================================
        public void onGetLeagueFinal(MsgData msg)
        {
            // Like the trial handler above, this only raises its event; no league state is updated
            // in this class.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FINAL_INFO, new EventParameter(msg));
        }

        public void onGetLeagueFightCheck(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_CHECKFIGHTRESULT, new EventParameter(msg));
        }

        public void onGetLeagueFightInfo(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FIGHT_INFO, new EventParameter(msg));
        }

        public void onGetLeagueAdmireInfo(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_ADMIRE_INFO, new EventParameter(msg));
        }

        public void onGetLeagueAdmire(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_ADMIRE, new EventParameter(msg));
        }

        public void onGetChampionInfo(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_CHAMPION, new EventParameter(msg));

        }

        public void sendGuildWarKickMember(int actorid)
        {
            MsgData_cGuildWarkickoutMember msg2 = new MsgData_cGuildWarkickoutMember();
            // The target actor id is converted to uint and sent with 10 and 73, the highest second
            // number among the guild-war requests here.
            msg2.taractorid = (uint)actorid;

            CoreEntry.netMgr.send(10, 73, msg2);
        }

        public void onGuildWarKickResult(MsgData msg)
        {
            MsgData_sRetGuildWarKickoutMember ret = msg as MsgData_sRetGuildWarKickoutMember;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_KICK_RESULT, new EventParameter(msg));
        }

        //请求自己帮派成员列表
        public void sendGuildWarSelfMemberList()
        {
            // Bodiless request; the own-guild and enemy-guild member list requests differ only in
            // their second number, 67 and 68.
            CoreEntry.netMgr.send(10, 67, null);
        }

        //返回自己帮派成员列表
        public void onGetGuildWarSelfMemberList(MsgData msg)
        {
            MsgData_sReMyGuildMemberList ret = msg as MsgData_sReMyGuildMemberList;
            // Forwards the member list untouched; sorting or filtering, if any, is done by
            // listeners of GE_MSG_GUILD_WAR_SELF_MEMBER_LIST.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_SELF_MEMBER_LIST, new EventParameter(msg));
        }
        //请求敌对帮派成员列表
        public void sendGuildWarEnemyMemberList()
        {
            CoreEntry.netMgr.send(10, 68, null);
        }

        //返回敌对帮派成员列表
        public void onGetGuildWarEnemyMemberList(MsgData msg)
        {
            MsgData_sReTarGuildMemberList ret = msg as MsgData_sReTarGuildMemberList;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_ENEMY_MEMBER_LIST, new EventParameter(msg));
        }

        //请求挑战敌对帮派成员
        public void sendChallengeGuildWarTarget(int actorid)
        {
            MsgData_cReqGuildChallengeTar msg2 = new MsgData_cReqGuildChallengeTar();
            // The actor id goes through the same uint conversion as in sendGuildWarKickMember, so
            // a negative id wraps.
            msg2.taractorid = (uint)actorid;

            CoreEntry.netMgr.send(10, 69, msg2);
        }

        //返回挑战敌对帮派成员结果
        public void onRequestChallengeGuildWarResult(MsgData msg)
        {
            MsgData_sRetGuildChallengeTar ret = msg as MsgData_sRetGuildChallengeTar;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_REQUET_CHALLENGE, new EventParameter(msg));
        }

        //发送挑战结果
        public void sendFinishGuildWarChallenge(int win, int actorid)
        {
            MsgData_cGuildChallengeResult msg2 = new MsgData_cGuildChallengeResult();
            // win is narrowed to a byte, so values 0 to 255 pass unchanged while 256 would arrive
            // as 0; the value is copied as given and not checked against any set of results.
            msg2.result = (byte)win;
            // Nothing here remembers the target chosen in sendChallengeGuildWarTarget, so the
            // caller must pass the actor id again for the result to refer to the same opponent.
            msg2.taractorid = (uint)actorid;

            CoreEntry.netMgr.send(10, 70, msg2);
        }

        //返回挑战处理结果
        public void onGuildWardChallengeResult(MsgData msg)
        {
            MsgData_sRetGuildChallengeResult ret = msg as MsgData_sRetGuildChallengeResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_CHALLENGE_RESULT, new EventParameter(msg));
        }

        //帮派战结束
        public void onGuildWarClose(MsgData msg)
        {
            MsgData_sGuildWarClosingAccount ret = msg as MsgData_sGuildWarClosingAccount;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_CLOSE, new EventParameter(msg));
        }

        //领取帮派战奖励
        public void sendTakeGuildWarAward()
        {
            // Bodiless request with 10 and 71; no award id is sent.
            CoreEntry.netMgr.send(10, 71, null);
        }
        //返回领取帮派战奖励结果
        public void onGetGuildWarAward(MsgData msg)
        {
            MsgData_sRetGetGuildWarPrizeResult ret = msg as MsgData_sRetGetGuildWarPrizeResult;

            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_GET_AWARD, new EventParameter(msg));
        }

        //返回帮派战战斗信息
        public void onGetGuildWarBattleInfo(MsgData msg)
        {
            MsgData_sRetGuildWarScore ret = msg as MsgData_sRetGuildWarScore;
            // Score updates are forwarded without being read or cached.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_BATTLE_INFO, new EventParameter(msg));
        }

        //请求清除帮派战冷却时间
        public void sendClearGuildWarCD()
        {
            // Bodiless request with 10 and 72; no local cooldown is reset here, and any change
            // shows up only through listeners of GE_MSG_GUILD_WAR_CLEAR_CD.
            CoreEntry.netMgr.send(10, 72, null);
        }
        //返回清除帮派战冷却时间结果
        public void onClearGuildWarCD(MsgData msg)
        {
            MsgData_sRetGuildWarClearCD ret = msg as MsgData_sRetGuildWarClearCD;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_CLEAR_CD, new EventParameter(msg));
        }

        //===============================技能相关===============================
        public void sendSwapEquipment(int sourceid, int targetid)
        {
            // The pet requests use 34 as the first number: 45 here and 44 in SendReqPetSmriti.
            MsgData_cPetChangeItem req = new MsgData_cPetChangeItem();
            // Both ids are narrowed to sbyte, whose range is -128 to 127; a larger int wraps, so
            // 200 is sent as -56.
            req.MasterPetID = (sbyte)sourceid;
            req.PupilPetID = (sbyte)targetid;
            CoreEntry.netMgr.send(34, 45, req);
        }

        public void onSwapEquipmentResult(MsgData msg)
        {
            MsgData_sPetChangeItem ret = msg as MsgData_sPetChangeItem;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_CARD_SWAP_EQUIP, new EventParameter(msg));
        }
        //请求宠物技能信息
        public void SendReqPetSmriti(SByte MasterPetID, SByte PupilPetID)
        {
            MsgData_cPetSmriti req = new MsgData_cPetSmriti();
            // This method takes SByte arguments directly, so, unlike sendSwapEquipment, no
            // narrowing happens here and any casting is the caller's job.
            req.MasterPetID = MasterPetID;
            req.PupilPetID = PupilPetID;
            LogMgr.UnityLog(string.Format("SendReqPetSmriti :MasterPetID {0} PupilPetID {1} ", req.MasterPetID, req.PupilPetID));
            CoreEntry.netMgr.send(34, 44, req);
        }
        public void OnGetPetSmriti(MsgData msg)
        {
            MsgData_sPetSmriti ret = msg as MsgData_sPetSmriti;
            // ret is dereferenced without a null check, so msg must be a MsgData_sPetSmriti; for
            // any other type the cast returns null and this log line throws a
            // NullReferenceException before the event is raised.
            LogMgr.UnityLog(string.Format("OnGetPetSmriti :MasterPetID {0} PupilPetID {1} Result{2}", ret.MasterPetID, ret.PupilPetID, ret.Result));
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_PET_SMRITI, new EventParameter(msg));

        }
        public void OnPetDataUpdate(MsgData msg)
        {
            MsgData_sPetDataUpdate ret = msg as MsgData_sPetDataUpdate;
            LogMgr.UnityLog("OnPetDataUpdate");
            // Every pet entry is logged before the event fires. An empty petdata logs nothing but
            // still raises GE_MSG_PET_DATA_UPDATE, while a null ret or a null petdata makes the
            // foreach throw, and then no event fires.
            foreach (MsgData_stPetData pet in ret.petdata)
            {
                // The format string has seventeen placeholders, {0} to {16}, matching the
                // seventeen fields below in order; a placeholder index with no matching argument
                // would make string.Format throw a FormatException.
                LogMgr.UnityLog(string.Format("petuid:{0} petid:{1} petlevel:{2} petstar:{3} petquality:{4} petteamlist:{5} petequip:{6} {7} {8} {9} {10} {11} {12} {13} {14} {15} {16}",
                    pet.petuid,
                    pet.petid,
                    pet.level,
                    pet.star,
                    pet.quality,
                    pet.teamlist,
                    pet.equip1,
                    pet.equip2,
                    pet.equip3,
                    pet.equip4,
                    pet.equip5,
                    pet.equip6,
                    pet.equip7,
                    pet.equip8,
                    pet.inbornskill1,
                    pet.inbornskill2,
                    pet.inbornskill3));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_PET_DATA_UPDATE, new EventParameter(msg));
        }
        public void OnBagItemUpdate(MsgData msg)
        {
            MsgData_sBagItemUpdate ret = msg as MsgData_sBagItemUpdate;
            LogMgr.UnityLog("OnBagItemUpdate");
            // Same order as OnPetDataUpdate: GE_MSG_BAG_UPDATEITEMS fires only after every item is
            // logged, and a msg of another type or a null items collection throws inside the loop
            // instead.
            foreach (MsgData_stBagItemInfo item in ret.items)
            {
                // Six placeholders match the six item fields passed below.
                LogMgr.UnityLog(string.Format("itemguid:{0} itemid:{1} itemstrong:{2} itemlevel:{3} itemquality:{4} itemcnt:{5}",
                    item.itemguid,
                    item.itemid,
                    item.strong,
                    item.level,
                    item.quality,
                    item.count
                    ));
            }
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BAG_UPDATEITEMS, new EventParameter(msg));
        }
        
        #region activity_msg

        //发送请求竞技场排名奖励
        public void SendReqSkyLadderjifenAward(int id)
        {
            LogMgr.UnityLog(string.Format("SendReqArenaPointAward {0}", id));
            MsgData_cReqSkyLadderjifenAward req = new MsgData_cReqSkyLadderjifenAward();
            // The index stays an int with no narrowing and is sent with 45 and 23.
            req.nIndex = id;
            CoreEntry.netMgr.send(45, 23, req);
        }
        public void OnSkyLadderjifenAward(MsgData msg)
        {
            LogMgr.UnityLog("OnAreanPointAward");
            MsgData_sSkyLadderjifenAward ret = msg as MsgData_sSkyLadderjifenAward;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SKYLADDER_JIFENAWARD, new EventParameter(msg));
        }

        //发送请求夺宝积分奖励
        public void SendReqDouBaoJifenAward(int id)
        {
            LogMgr.UnityLog(string.Format("SendReqDouBaoJifenAward {0}", id));
            MsgData_cReqDouBaojifenAward req = new MsgData_cReqDouBaojifenAward();
            req.nIndex = id;
            // Sent with 130 and 12; unlike the sky ladder reply above, the matching reply handler
            // below forwards msg without casting it.
            CoreEntry.netMgr.send(130, 12, req);
        }
        public void OnDouBaoJifenAward(MsgData msg)
        {
            LogMgr.UnityLog("OnDouBaoJifenAward");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DUOBAO_JIFENAWARD, new EventParameter(msg));
        }

        //发送请求炽炎城主信息
        public void SendReqZCJBInfo()
        {
            // Bodiless request; the activity requests in this file use 48 as the first number,
            // with second numbers between 30 and 49.
            CoreEntry.netMgr.send(48, 30, null);
        }
        //发送请求炽炎城主奖励
        public void SendReqZCJBAward()
        {
            // No index or id is sent with this award request, unlike the reward requests further
            // down.
            CoreEntry.netMgr.send(48, 31, null);
        }
        public void OnZCJBInfo(MsgData msg)
        {
            LogMgr.UnityLog("OnZCJBInfo");
            MsgData_sZCJBInfo ret = msg as MsgData_sZCJBInfo;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZCJBINFO, new EventParameter(msg));
        }
        public void OnZCJBAward(MsgData msg)
        {
            LogMgr.UnityLog("OnZCJBAward");
            MsgData_sZCJBAward ret = msg as MsgData_sZCJBAward;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_ZCJBAWARD, new EventParameter(msg));
        }

        //请求通用登录活动信息
        public void SendReqTongYongLogin()
        {
            LogMgr.UnityLog("SendReqTongYongLogin");
            CoreEntry.netMgr.send(48, 32, null);
        }
        //请求领取通用登录奖励
        public void SendReqGetTongYongLoginReward(int id)
        {
            MsgData_cGetTongYongLoginRewardReq req = new MsgData_cGetTongYongLoginRewardReq();
            // The login reward id is sent as uint, so non-negative ids arrive unchanged.
            req.id = (uint)id;
            LogMgr.UnityLog("SendReqGetTongYongLoginReward");
            CoreEntry.netMgr.send(48, 33, req);
        }
        //请求通用任务信息
        public void SendReqTongYongTask()
        {
            LogMgr.UnityLog("SendReqTongYongTask");
            CoreEntry.netMgr.send(48, 34, null);
        }
        //请求领取通用任务奖励
        public void SendReqGetTongYongTaskReward(int index)
        {
            MsgData_cGetTongYongTaskRewardReq req = new MsgData_cGetTongYongTaskRewardReq();
            LogMgr.UnityLog("SendReqGetTongYongTaskReward");
            // The task index is narrowed to a byte, so only 0 to 255 survive, and 256 would be
            // sent as 0.
            req.index = (byte)index;
            CoreEntry.netMgr.send(48, 35, req);
        }
        //请求通用道具信息
        public void SendReqTongYongItem()
        {
            LogMgr.UnityLog("SendReqTongYongItem");
            CoreEntry.netMgr.send(48, 36, null);
        }
        //请求购买通用道具
        public void SendReqBuyTongYongItem(int index)
        {
            MsgData_cBuyTongYongItemReq req = new MsgData_cBuyTongYongItemReq();
            // Same byte narrowing as the task reward: an index of 260 would be sent as 4.
            req.index = (byte)index;
            LogMgr.UnityLog("SendReqBuyTongYongItem");
            CoreEntry.netMgr.send(48, 37, req);
        }
        //请求节日登录信息
        public void SendReqJieRiLogin()
        {
            LogMgr.UnityLog("SendReqJieRiLogin");
            // The festival requests, with second numbers 38 to 45, send every id as uint, whereas
            // the general ones above use byte for the task and item indexes.
            CoreEntry.netMgr.send(48, 38, null);
        }
        //请求领取节日登录奖励
        public void SendReqGetJieRiLoginReward(int id)
        {
            MsgData_cGetJieRiLoginRewardReq req = new MsgData_cGetJieRiLoginRewardReq();
            req.id = (uint)id;
            LogMgr.UnityLog("SendReqGetJieRiLoginReward");
            CoreEntry.netMgr.send(48, 39, req);
        }
        //请求节日任务信息
        public void SendReqJieRiTask()
        {
            LogMgr.UnityLog("SendReqJieRiTask");
            CoreEntry.netMgr.send(48, 40, null);
        }
        //请求领取节日任务奖励
        public void SendReqGetJieRiTaskReward(int id)
        {
            MsgData_cGetJieRiTaskRewardReq req = new MsgData_cGetJieRiTaskRewardReq();
            req.id = (uint)id;
            LogMgr.UnityLog("SendReqGetJieRiTaskReward");
            CoreEntry.netMgr.send(48, 41, req);
        }
        //请求节日道具信息
        public void SendReqJieRiItem()
        {
            LogMgr.UnityLog("SendReqJieRiItem");
            CoreEntry.netMgr.send(48, 42, null);
        }
        //请求购买节日道具
        public void SendReqBuyJieRiItem(int id)
        {
            MsgData_cBuyJieRiItemReq req = new MsgData_cBuyJieRiItemReq();
            req.id = (uint)id;
            LogMgr.UnityLog("SendReqBuyJieRiItem");
            CoreEntry.netMgr.send(48, 43, req);
        }
        //请求节日充值信息
        public void SendReqJieRiRecharge()
        {
            LogMgr.UnityLog("SendReqJieRiRecharge");
            CoreEntry.netMgr.send(48, 44, null);
        }
        //请求领取节日充值奖励
        public void SendReqGetJieRiRechargeReward(int id)
        {
            MsgData_cGetJieRiRechargeRewardReq req = new MsgData_cGetJieRiRechargeRewardReq();
            req.id = (uint)id;
            LogMgr.UnityLog("SendReqGetJieRiRechargeReward");
            CoreEntry.netMgr.send(48, 45, req);
        }

        public void OnRetTongYongLogin(MsgData msg)
        {
            // The reply handlers from here to OnRetGetJieRiRechargeReward never cast the message;
            // each logs a label and raises its own GameEvent id, so only the listener knows the
            // payload type.
            LogMgr.UnityLog("OnRetTongYongLogin");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETTONGYONGLOGIN, new EventParameter(msg));
        }
        public void OnRetGetTongYongLoginReward(MsgData msg)
        {
            LogMgr.UnityLog("OnRetGetTongYongLoginReward");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGETTONGYONGLOGINREWARD, new EventParameter(msg));
        }
        public void OnRetTongYongTask(MsgData msg)
        {
            LogMgr.UnityLog("OnRetTongYongTask");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETTONGYONGTASK, new EventParameter(msg));
        }
        public void OnRetGetTongYongTaskReward(MsgData msg)
        {
            LogMgr.UnityLog("sRetGetTongYongTaskReward");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGETTONGYONGTASKREWARD, new EventParameter(msg));
        }
        public void OnRetTongYongItem(MsgData msg)
        {
            LogMgr.UnityLog("sRetTongYongItem");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETTONGYONGITEM, new EventParameter(msg));
        }
        public void OnRetBuyTongYongItem(MsgData msg)
        {
            LogMgr.UnityLog("sRetBuyTongYongItem");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETBUYTONGYONGITEM, new EventParameter(msg));
        }
        public void OnRetJieRiLogin(MsgData msg)
        {
            LogMgr.UnityLog("sRetJieRiLogin");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETJIERILOGIN, new EventParameter(msg));
        }
        public void OnRetGetJieRiLoginReward(MsgData msg)
        {
            LogMgr.UnityLog("sRetGetJieRiLoginReward");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGETJIERILOGINREWARD, new EventParameter(msg));
        }
        public void OnRetJieRiTask(MsgData msg)
        {
            LogMgr.UnityLog("sRetJieRiTask");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETJIERITASK, new EventParameter(msg));
        }
        public void OnRetGetJieRiTaskReward(MsgData msg)
        {
            LogMgr.UnityLog("sRetGetJieRiTaskReward");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGETJIERITASKREWARD, new EventParameter(msg));
        }
        public void OnRetJieRiItem(MsgData msg)
        {
            LogMgr.UnityLog("sRetJieRiItem");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETJIERIITEM, new EventParameter(msg));
        }
        public void OnRetBuyJieRiItem(MsgData msg)
        {
            LogMgr.UnityLog("sRetBuyJieRiItem");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETBUYJIERIITEM, new EventParameter(msg));
        }
        public void OnRetJieRiRecharge(MsgData msg)
        {
            LogMgr.UnityLog("sRetJieRiRecharge");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETJIERIRECHARGE, new EventParameter(msg));
        }
        public void OnRetGetJieRiRechargeReward(MsgData msg)
        {
            LogMgr.UnityLog("sRetGetJieRiRechargeReward");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGETJIERIRECHARGEREWARD, new EventParameter(msg));
        }

        //============== ActivityCenter activity_msg ======================
        // 请求活动配置关闭信息
        public void SendReqActivityOnOffCfg()
        {
            LogMgr.UnityLog("SendReqActivityOnOffCfg");
            // The configuration requests continue the 48 series, with second number 48 for the
            // on/off list and 49 for the data of a single activity.
            CoreEntry.netMgr.send(48, 48, null);
        }
        // 请求具体活动配置信息
        public void SendReqActivityDataCfg(UInt16 activitytype)
        {
            MsgData_cReqActivityDataCfg req = new MsgData_cReqActivityDataCfg();
            // activitytype is already a UInt16, so it is copied without narrowing and any value
            // from 0 to 65535 passes through.
            req.activitytype = activitytype;
            LogMgr.UnityLog(string.Format("SendReqActivityDataCfg : {0}", req.activitytype));
            CoreEntry.netMgr.send(48, 49, req);
        }
        public void OnRetActivityOnOffCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetActivityOnOffCfg");
            // The configuration handlers below are separate entry points, each raising its own
            // event; nothing here ties a reply to the activitytype that was requested.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETACTIVITYONOFFCFG, new EventParameter(msg));
        }
        public void OnRetGodCardBoxCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetGodCardBoxCfg");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETGODCARDBOXCFG, new EventParameter(msg));
        }
        public void OnRetpointSetCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetpointSetCfg");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETPOINTSETCFG, new EventParameter(msg));
        }
        public void OnRetSingleRechargeCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetSingleRechargeCfg");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_SINGLERECHARGECFG, new EventParameter(msg));
        }
        public void OnRetTotalRechargeCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetTotalRechargeCfg");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TOTALRECHARGECFG, new EventParameter(msg));
        }
        public void OnRetDengluPrizeCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetDengluPrizeCfg");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DENGLUPRIZECFG, new EventParameter(msg));
        }
        public void OnRetTongyongTaskCfg(MsgData msg)
        {
            LogMgr.UnityLog("OnRetTongyongTaskCfg");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TONGYONGTASKCFG, new EventParameter(msg));
        }
        #endregion activity_msg
		
		#region 排行榜
        public void SendReqPvpScoreRankInfo()
        {
            LogMgr.UnityLog("SendReqPvpScoreRankInfo");
            // Bodiless request sent with 142 and 74.
            CoreEntry.netMgr.send(142, 74, null);
        }
        public void OnRetPvpScoreRankInfo(MsgData msg)
        {
            LogMgr.UnityLog("OnRetPvpScoreRankInfo");
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_RETPVPSCORERANKINFO, new EventParameter(msg));
        }
        
        #endregion
        //=======================================队伍信息更新=========================================
        //请求获取队伍信息
        public void sendGetTeamInfoByIndex(TeamType index)
        {
            MsgData_cReqGetTeamInfoByIndex req = new MsgData_cReqGetTeamInfoByIndex();
            // The enum is cast to uint first and then 1 is subtracted in uint arithmetic, so a
            // TeamType whose numeric value is 1 becomes index 0 and 2 becomes 1, while a value of
            // 0 would wrap to 4294967295 in an unchecked context.
            req.nIndex = (uint)index - 1;
            LogMgr.UnityLog("sendGetTeamInfoByIndex");
            // Sent with 16 and 7 after the log line; no reply handling happens inside this method.
            CoreEntry.netMgr.send(16, 7, req);
        }
    }
}
