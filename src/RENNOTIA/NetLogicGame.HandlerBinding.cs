/*
 * Handles the result of a connection attempt to the game server. On success, onConnectedGame
 * registers one handler per incoming message with CoreEntry.netMgr, each message named by a pair
 * of numbers (a first key and a second key). Only after every handler is bound does it call
 * sendLoginGame. On failure it only logs an error, binding nothing and sending no login. Handlers
 * are referred to by simple name, so they are members reachable from NetLogicGame, and bindings
 * that share a first key are often scattered across the list rather than kept together.
 */
using UnityEngine;
using RENNOTIA;
using System.Net;

namespace RENNOTIA
{
    public partial class NetLogicGame
    {
        /// <summary>
        /// Its whole effect is the set of bindMsgHandler calls followed by one sendLoginGame call,
        /// or a single error log. It returns nothing and assigns no field of this class directly.
        /// </summary>
        public void onConnectedGame(bool isSuccessfull, IPEndPoint remote)
        {
            // Everything below depends on this flag. With false, none of the bindings is made and
            // no login request is sent.
            if (isSuccessfull)
            { 
				// server sent pkg
                CoreEntry.netMgr.bindMsgHandler(0, 10, onHeartBeat);
                // With the heartbeat binding just above, first key 0 gets second keys 2, 3, 4, 5,
                // 7, 10, 13, 48, 49, 50 and 51. The second key alone never names a message: 10
                // also appears under 5, 8, 20 and others, so (0, 10) goes to onHeartBeat while (8,
                // 10) goes to onUseItemResult.
                CoreEntry.netMgr.bindMsgHandler(0, 13, onEnterScene);
                CoreEntry.netMgr.bindMsgHandler(0, 3, onCreateMainActor);
                CoreEntry.netMgr.bindMsgHandler(0, 7, onMainPlayerProperty);
                CoreEntry.netMgr.bindMsgHandler(0, 51, onDiscountStoresRecoveryTime);
                CoreEntry.netMgr.bindMsgHandler(0, 48, onTiliRecoveryTime);
                CoreEntry.netMgr.bindMsgHandler(0, 49, onHuoliRecoveryTime);
                CoreEntry.netMgr.bindMsgHandler(0, 4, onOtherActorAppear);
                CoreEntry.netMgr.bindMsgHandler(0, 2, onEntityAppear);
                CoreEntry.netMgr.bindMsgHandler(0, 5, onEntityDisappear);
                CoreEntry.netMgr.bindMsgHandler(0, 50, onEntitySwitchCard);
                // First keys 1 and 5 each get exactly one binding in this method: (1, 1) here and
                // (5, 10) on the next line.
                CoreEntry.netMgr.bindMsgHandler(1, 1, onEntityMove);
                CoreEntry.netMgr.bindMsgHandler(5, 10, onSkillResult);
                // This run binds first key 8 for second keys 1, 2, 3, 4, 9, 10 and 26 through 32,
                // and 33 is bound much further down with OnBagItemUpdate. The run is not sorted by
                // second key (4 and 9 come before 2, 1 and 3), so search the whole method before
                // treating a pair under 8 as free.
                CoreEntry.netMgr.bindMsgHandler(8, 4, onItemList);
                CoreEntry.netMgr.bindMsgHandler(8, 9, onItemInfoChange);
                CoreEntry.netMgr.bindMsgHandler(8, 26, onSellItem);
                CoreEntry.netMgr.bindMsgHandler(8, 2, onAddItem);
                CoreEntry.netMgr.bindMsgHandler(8, 1, onDelItem);
                CoreEntry.netMgr.bindMsgHandler(8, 3, onItemCountChange);
                CoreEntry.netMgr.bindMsgHandler(8, 10, onUseItemResult);
                CoreEntry.netMgr.bindMsgHandler(8, 27, onEquipCompose);
                CoreEntry.netMgr.bindMsgHandler(8, 28, onStoneRefine);
                CoreEntry.netMgr.bindMsgHandler(8, 29, onStoneRefineOnekey);
                CoreEntry.netMgr.bindMsgHandler(8, 30, onStoneUpgrade);
                CoreEntry.netMgr.bindMsgHandler(8, 31, onStoneNPC);
                CoreEntry.netMgr.bindMsgHandler(8, 32, onStoneGuessResult);
                // First key 50 covers second keys 1 to 4, 6 and 7, listed out of order. Second key
                // 5 is not bound in this method.
                CoreEntry.netMgr.bindMsgHandler(50, 1, onMineralwarMsg);
                CoreEntry.netMgr.bindMsgHandler(50, 4, onMinerHoldResultMsg);
                CoreEntry.netMgr.bindMsgHandler(50, 7, onMineralWarcraftSelfMsg);
                CoreEntry.netMgr.bindMsgHandler(50, 2, onMineralIsCanChallengeMsg);
                CoreEntry.netMgr.bindMsgHandler(50, 3, onMineralwarBattleResultMsg);
                CoreEntry.netMgr.bindMsgHandler(50, 6, onMineralTeamSetResultMsg);
                // This run binds first key 34 for 1, 2, 11, every second key from 22 to 44, and
                // 46. Second keys 45 and 47 are bound later with OnGetPetSmriti and
                // OnPetDataUpdate, and 48 to 50 near the end with the wing handlers, so together
                // they cover 22 through 50 with no gap.
                CoreEntry.netMgr.bindMsgHandler(34, 1, onPetList);
                CoreEntry.netMgr.bindMsgHandler(34, 2, onPetAdd);
                CoreEntry.netMgr.bindMsgHandler(34, 25, onPetEquipUpLevel);
                CoreEntry.netMgr.bindMsgHandler(34, 26, onPetEquipStrength);
                CoreEntry.netMgr.bindMsgHandler(34, 27, onPetEquipChange);
                CoreEntry.netMgr.bindMsgHandler(34, 28, onSelectFirstPet);
                CoreEntry.netMgr.bindMsgHandler(34, 24, onPetUpStar);
                CoreEntry.netMgr.bindMsgHandler(34, 11, onPetAddExp);
                CoreEntry.netMgr.bindMsgHandler(34, 29, onPetChangeTeam);
                CoreEntry.netMgr.bindMsgHandler(34, 30, onPetEquipUpLevelAll);
                CoreEntry.netMgr.bindMsgHandler(34, 31, onPetEquipChangeAll);
                CoreEntry.netMgr.bindMsgHandler(34, 32, onPetEquipJinjie);
                CoreEntry.netMgr.bindMsgHandler(34, 33, onPetEquipTupo);
                CoreEntry.netMgr.bindMsgHandler(34, 34, onPetUseExpItem);
                CoreEntry.netMgr.bindMsgHandler(34, 35, onPetTupo);
                CoreEntry.netMgr.bindMsgHandler(34, 39, onPetSkillUpgrade);
                CoreEntry.netMgr.bindMsgHandler(34, 36, onPetBingshuStrength);
                CoreEntry.netMgr.bindMsgHandler(34, 37, onPetBingshuJinglian);
                CoreEntry.netMgr.bindMsgHandler(34, 38, onPetBingshuTupo);
                CoreEntry.netMgr.bindMsgHandler(34, 40, onPetBingshuLianhua);
                CoreEntry.netMgr.bindMsgHandler(34, 41, onPetLianhua);
                CoreEntry.netMgr.bindMsgHandler(34, 42, onChangeHun);
                CoreEntry.netMgr.bindMsgHandler(34, 43, onUpgradeWakeupLevel);
                CoreEntry.netMgr.bindMsgHandler(34, 44, onHandleWakeupStone);
                CoreEntry.netMgr.bindMsgHandler(34, 22, onRefreshWakeup);
                CoreEntry.netMgr.bindMsgHandler(34, 23, onSaveRefreshWakeup);
                CoreEntry.netMgr.bindMsgHandler(34, 46, onSwapEquipmentResult);
                // First key 20 is spread over four separate places. This run gives 9 to 12, 14 to
                // 18 and 22 to 28. Then 19, 21 and 32 come with the world and team boss bindings,
                // 33 to 39 and 41 follow the team-adjust line, 30 comes with onGetBaoXiangAward,
                // and 31 with OnRetFubenPowerInfo. Second keys 13, 20, 29 and 40 are the gaps.
                CoreEntry.netMgr.bindMsgHandler(20, 10, onGetAwardResult);
                CoreEntry.netMgr.bindMsgHandler(20, 9, onSynFuBenResult);
                CoreEntry.netMgr.bindMsgHandler(20, 16, onGetFuBenAwardInfo);
                CoreEntry.netMgr.bindMsgHandler(20, 11, onFubenPassList);
                CoreEntry.netMgr.bindMsgHandler(20, 14, onChapterInfo);
                CoreEntry.netMgr.bindMsgHandler(20, 15, onTakeChapterAward);
                CoreEntry.netMgr.bindMsgHandler(20, 12, onSynToSignUpInfo);
                CoreEntry.netMgr.bindMsgHandler(20, 17, onResetFubenTimes);
                CoreEntry.netMgr.bindMsgHandler(20, 18, onSweepResult);
                CoreEntry.netMgr.bindMsgHandler(20, 22, onConquerSweepResult);
                CoreEntry.netMgr.bindMsgHandler(20, 24, onConquerReset);
                CoreEntry.netMgr.bindMsgHandler(20, 23, onConquerState);
                CoreEntry.netMgr.bindMsgHandler(20, 25, onConquerReward);
                CoreEntry.netMgr.bindMsgHandler(20, 28, onConquerPassReward);
                CoreEntry.netMgr.bindMsgHandler(20, 26, onConquerTeamInfo);
                CoreEntry.netMgr.bindMsgHandler(20, 27, onConquerTeamSetResult);
				// First key 142 starts here with 48, 57 to 60, 65 and 70 to 73. The later run adds
				// 31 to 47, 49 to 56, 61 to 64 and 66 to 69, and 74 comes near the end. The result
				// is that 142 binds every second key from 31 to 74, plus second key 1 bound
				// separately.
				CoreEntry.netMgr.bindMsgHandler(142, 48, onRealTimePK1v1TargetInfo);
                CoreEntry.netMgr.bindMsgHandler(142, 58, onRealTimePK1v1Finish);
                CoreEntry.netMgr.bindMsgHandler(142, 57, onRealTimePK1v1Data);
                CoreEntry.netMgr.bindMsgHandler(142, 65, onRealTimePK1v1Ready);
                // Each Moba handler sits on its own second key, apart from its plain 1v1
                // counterpart: 48 and 70 for target info, 58 and 72 for finish, 57 and 71 for
                // data, 65 and 73 for ready.
                CoreEntry.netMgr.bindMsgHandler(142, 70, onRealTimePK1v1TargetInfoMoba);
                CoreEntry.netMgr.bindMsgHandler(142, 72, onRealTimePK1v1FinishMoba);
                CoreEntry.netMgr.bindMsgHandler(142, 71, onRealTimePK1v1DataMoba);
                CoreEntry.netMgr.bindMsgHandler(142, 73, onRealTimePK1v1ReadyMoba);
                CoreEntry.netMgr.bindMsgHandler(142, 60, onTeamBossFinish);
                CoreEntry.netMgr.bindMsgHandler(142, 59, onTeamBossData);
                CoreEntry.netMgr.bindMsgHandler(20, 19, OnGetWordBossMsg);
                CoreEntry.netMgr.bindMsgHandler(20, 21, OnGetWorldBossAward);
                CoreEntry.netMgr.bindMsgHandler(20, 32, onGetTeamBossRoomList);
                // This single line binds first key 16 in the middle of the first-key-20 bindings.
                // The other first-key-16 bindings, second keys 1 and 7, appear much later, so 16
                // uses 1, 7 and 8 in this method.
                CoreEntry.netMgr.bindMsgHandler(16, 8, onTeamBossTeamAdjust); 
                CoreEntry.netMgr.bindMsgHandler(20, 33, onGetTeamBossInfo);
                CoreEntry.netMgr.bindMsgHandler(20, 34, onCreateTeamBossRoom);
                CoreEntry.netMgr.bindMsgHandler(20, 35, onEnterTeamBossRoom);          
                CoreEntry.netMgr.bindMsgHandler(20, 37, onOtherEnterTeamBossRoom);
                CoreEntry.netMgr.bindMsgHandler(20, 36, onLeaveTeamBossRoom);
                CoreEntry.netMgr.bindMsgHandler(20, 38, onOtherLeaveTeamBossRoom);
                CoreEntry.netMgr.bindMsgHandler(20, 39, onTeamBossHostChange);
                CoreEntry.netMgr.bindMsgHandler(20, 41, onTeamBossRevive);
                // Second key 1 under first key 142 stands apart from the 31-to-74 block. No second
                // key from 2 to 30 under 142 is bound in this method.
                CoreEntry.netMgr.bindMsgHandler(142, 1, onActivityOpenList);
                // First key 46 has only this binding.
                CoreEntry.netMgr.bindMsgHandler(46, 1, onGuideRecordAck);
                // This run binds first key 45 for 1 to 5 and 7 to 14. The league handlers further
                // down add 15 to 17 and 19 to 22, and OnSkyLadderjifenAward adds 23. Second keys 6
                // and 18 are not bound in this method.
                CoreEntry.netMgr.bindMsgHandler(45, 2, onSkyLadderRankList);
                CoreEntry.netMgr.bindMsgHandler(45, 3, onSkyLadderChallengeList);
                CoreEntry.netMgr.bindMsgHandler(45, 5, onSkyLadderBattleState);
                CoreEntry.netMgr.bindMsgHandler(45, 4, onSkyLadderBattleList);
                CoreEntry.netMgr.bindMsgHandler(45, 12, onSkyLadderSelfRankChange);
                CoreEntry.netMgr.bindMsgHandler(45, 7, onSkyLadderResult);
                CoreEntry.netMgr.bindMsgHandler(45, 8, onSkyLadderTopRank);
                CoreEntry.netMgr.bindMsgHandler(45, 9, onSkyLadderBuyTimes);
                CoreEntry.netMgr.bindMsgHandler(45, 10, onSkyLadderExchangeItem);
                CoreEntry.netMgr.bindMsgHandler(45, 11, onSkyLadderExchangeItemList);
                CoreEntry.netMgr.bindMsgHandler(45, 1, onSkyLadderChallengeResult);
                CoreEntry.netMgr.bindMsgHandler(45, 13, onSkyLadderCDErase);
                CoreEntry.netMgr.bindMsgHandler(45, 14, onActivityIsOpen);
                // First key 26 starts with second key 7 here. Its other bindings (6, 8, 9 and 26
                // to 29) come far below with the rank and BaoWu handlers, and 1 to 5 and 10 to 25
                // stay unbound.
                CoreEntry.netMgr.bindMsgHandler(26, 7, onActorViewData);
                // First key 43 binds every second key from 1 to 6, listed as 5, 1, 6, 4, 3, 2.
                CoreEntry.netMgr.bindMsgHandler(43, 5, onLotteryData);
                CoreEntry.netMgr.bindMsgHandler(43, 1, onLotteryResult);
                CoreEntry.netMgr.bindMsgHandler(43, 6, onOpenBoxResult);
                CoreEntry.netMgr.bindMsgHandler(43, 4, onOpenBoxMsgList);
                CoreEntry.netMgr.bindMsgHandler(43, 3, onOpenBoxMsgBroadcast);
                CoreEntry.netMgr.bindMsgHandler(43, 2, onPointsExchangeResult);
                // First key 9 binds 1, 2, 3, 5, 9 and 10. Second keys 4 and 6 to 8 are not bound
                // here.
                CoreEntry.netMgr.bindMsgHandler(9, 1, onSendChat);
                CoreEntry.netMgr.bindMsgHandler(9, 3, onSendTipmsg);
                CoreEntry.netMgr.bindMsgHandler(9, 9, onSendTipmsgEx);
                CoreEntry.netMgr.bindMsgHandler(9, 5, onSendPrivateChat);
                CoreEntry.netMgr.bindMsgHandler(9, 2, onRevChatVoice);
                CoreEntry.netMgr.bindMsgHandler(9, 10, onFeedbackSubmitBack);
                // First key 12 binds second keys 1, 2 and 11 to 14.
                CoreEntry.netMgr.bindMsgHandler(12, 1, onStoreItemList);
                CoreEntry.netMgr.bindMsgHandler(12, 2, onStoreItemBuy);
                CoreEntry.netMgr.bindMsgHandler(12, 11, onVIPMallInfo);
                CoreEntry.netMgr.bindMsgHandler(12, 12, onBuyVIPMallResult);
                CoreEntry.netMgr.bindMsgHandler(12, 13, onDiscountStoresInfo);
                CoreEntry.netMgr.bindMsgHandler(12, 14, onDiscountStoresBuyItem);
                // First key 41 binds second keys 1 to 5, with 4 and 3 listed before 2.
                CoreEntry.netMgr.bindMsgHandler(41, 1, onMailPage);
                CoreEntry.netMgr.bindMsgHandler(41, 4, onMailGetItem);
                CoreEntry.netMgr.bindMsgHandler(41, 3, onMailDelete);
                CoreEntry.netMgr.bindMsgHandler(41, 2, onMailBody);
                CoreEntry.netMgr.bindMsgHandler(41, 5, onMailTotalCount);
                // First key 130 uses the consecutive second keys 7 to 13 here, and 14 further down
                // with OnDouBaoJifenAward. No other second key under 130 is bound in this method.
                CoreEntry.netMgr.bindMsgHandler(130, 7, onDuoBaoTarget);
                CoreEntry.netMgr.bindMsgHandler(130, 8, onDuoBaoResult);
                CoreEntry.netMgr.bindMsgHandler(130, 9, onDuoBaoData);
                CoreEntry.netMgr.bindMsgHandler(130, 10, onDuoBaoNotWarItem);
                CoreEntry.netMgr.bindMsgHandler(130, 11, onDuoBaoComposeItem);
                CoreEntry.netMgr.bindMsgHandler(130, 12, onDuoBaoStartResult);
                CoreEntry.netMgr.bindMsgHandler(130, 13, onDuoBaoBattleList);
                // This run is grouped by handler name rather than by second key. Zhengzhantianxia
                // takes 31 and 32, Baguazhen 49 and 50, Nanmanruqin 51 to 53, and Wangzhebaye 33
                // to 38, listed as 33, 37, 38, 34, 35, 36.
                CoreEntry.netMgr.bindMsgHandler(142, 31, onZhengzhantianxiaData);
                CoreEntry.netMgr.bindMsgHandler(142, 32, onZhengzhantianxiaChallengeResult);
                CoreEntry.netMgr.bindMsgHandler(142, 49, onBaguazhenData);
                CoreEntry.netMgr.bindMsgHandler(142, 50, onBaguazhenChallenge);
                CoreEntry.netMgr.bindMsgHandler(142, 51, onNanmanruqinData);
                CoreEntry.netMgr.bindMsgHandler(142, 52, onNanmanruqinChallenge);
                CoreEntry.netMgr.bindMsgHandler(142, 53, onNanmanruqinAward);
                CoreEntry.netMgr.bindMsgHandler(142, 33, onWangzhebayeData);
                CoreEntry.netMgr.bindMsgHandler(142, 37, onWangzhebayeRefresh);
                CoreEntry.netMgr.bindMsgHandler(142, 38, onWangzhebayeRefreshMsg);
                CoreEntry.netMgr.bindMsgHandler(142, 34, onWangzhebayeChallengeList);
                CoreEntry.netMgr.bindMsgHandler(142, 35, onWangzhebayeChallengeResult);
                CoreEntry.netMgr.bindMsgHandler(142, 36, onWangzhebayeBuyTimes);
                // The SevenDay handlers come in two sets of four, 61 to 64 and 66 to 69, with the
                // Ex names on the second set. Second key 65 between them is already taken by
                // onRealTimePK1v1Ready near the top.
                CoreEntry.netMgr.bindMsgHandler(142, 61, onSevenDayResult);
                CoreEntry.netMgr.bindMsgHandler(142, 62, onTakeSevenDayAwardResult);
                CoreEntry.netMgr.bindMsgHandler(142, 63, onTakeSevenDayPayResult);
                CoreEntry.netMgr.bindMsgHandler(142, 64, onTakeSevenDayBuyResult);
                CoreEntry.netMgr.bindMsgHandler(142, 66, onSevenDayResultEx);
                CoreEntry.netMgr.bindMsgHandler(142, 67, onTakeSevenDayAwardResultEx);
                CoreEntry.netMgr.bindMsgHandler(142, 68, onTakeSevenDayPayResultEx);
                CoreEntry.netMgr.bindMsgHandler(142, 69, onTakeSevenDayBuyResultEx);
                // Richangfuben takes 39 to 42, YuanZheng 43 to 47 and Zhanchang 54 to 56. Second
                // key 48 bound near the top and 49 to 53 earlier in this run close the span
                // between 47 and 54.
                CoreEntry.netMgr.bindMsgHandler(142, 39, onRichangfubenData);
                CoreEntry.netMgr.bindMsgHandler(142, 42, onRichangfubenRefresh);
                CoreEntry.netMgr.bindMsgHandler(142, 40, onRichangfubenChallengeList);
                CoreEntry.netMgr.bindMsgHandler(142, 41, onRichangfubenChallengeResult);
                CoreEntry.netMgr.bindMsgHandler(142, 43, onYuanZhengData);
                CoreEntry.netMgr.bindMsgHandler(142, 44, onYuanZhengChallenge);
                CoreEntry.netMgr.bindMsgHandler(142, 45, onYuanZhengGetAward);
                CoreEntry.netMgr.bindMsgHandler(142, 46, onYuanZhengFinish);
                CoreEntry.netMgr.bindMsgHandler(142, 47, onYuanZhengBuffRefresh);
                CoreEntry.netMgr.bindMsgHandler(142, 54, onZhanchangData);
                CoreEntry.netMgr.bindMsgHandler(142, 55, onZhanchangChallenge);
                CoreEntry.netMgr.bindMsgHandler(142, 56, onZhanchangFinish);
                // First key 129 is split into three runs across this method. Together they bind 4,
                // 5, 7 to 12, 14, 19, 20, 22, 23, 27, 36 to 38, 54 to 62 and 64 to 66. Second key
                // 63 is the only gap between 54 and 66.
                CoreEntry.netMgr.bindMsgHandler(129, 22, onVIPBagInfo);
                CoreEntry.netMgr.bindMsgHandler(129, 23, onVIPBagResult);
                CoreEntry.netMgr.bindMsgHandler(129, 54, onRechargeInfo);
                CoreEntry.netMgr.bindMsgHandler(129, 27, onRechargeSuccess);
                CoreEntry.netMgr.bindMsgHandler(129, 14, onRechargeAwardResult);
                CoreEntry.netMgr.bindMsgHandler(129, 56, onTakeMonthDailyAwardResult);
                CoreEntry.netMgr.bindMsgHandler(129, 55, onTakeFirstRechargeAwardResult);
                CoreEntry.netMgr.bindMsgHandler(129, 7, onBuyTiliTimes);
                CoreEntry.netMgr.bindMsgHandler(129, 8, onBuyTili);
                CoreEntry.netMgr.bindMsgHandler(129, 9, onBuyHuoliTimes);
                CoreEntry.netMgr.bindMsgHandler(129, 10, onBuyHuoli);
                CoreEntry.netMgr.bindMsgHandler(129, 11, onBuyGoldTimes);
                CoreEntry.netMgr.bindMsgHandler(129, 12, onBuyGold);
                // First key 25 binds second keys 1 to 5, 7, 9, 10 and 12 to 15, leaving 6, 8 and
                // 11 unbound. onAddFriendFail sits on 15, apart from onFriendAdd on 2.
                CoreEntry.netMgr.bindMsgHandler(25, 1, onFriendList);
                CoreEntry.netMgr.bindMsgHandler(25, 9, onFriendRecommendList);
                CoreEntry.netMgr.bindMsgHandler(25, 2, onFriendAdd);
                CoreEntry.netMgr.bindMsgHandler(25, 3, onFriendAddAsk);
                CoreEntry.netMgr.bindMsgHandler(25, 15, onAddFriendFail);
                CoreEntry.netMgr.bindMsgHandler(25, 4, onFriendDel);
                CoreEntry.netMgr.bindMsgHandler(25, 5, onFriendPropUpdate);
                CoreEntry.netMgr.bindMsgHandler(25, 7, onFriendLevelUp);
                CoreEntry.netMgr.bindMsgHandler(25, 10, onFriendGiveTili);
                CoreEntry.netMgr.bindMsgHandler(25, 12, onFriendGetTiliResult);
                CoreEntry.netMgr.bindMsgHandler(25, 14, onFriendGetPresentOnkeyResult);
                CoreEntry.netMgr.bindMsgHandler(25, 13, onFriendPresentOnkeyResult);
                // These four return to first key 129 after the friend bindings. They use 4, 5, 19
                // and 20, none of which the first 129 run took.
                CoreEntry.netMgr.bindMsgHandler(129, 19, onFeastInfo);
                CoreEntry.netMgr.bindMsgHandler(129, 20, onFeastTake);
                CoreEntry.netMgr.bindMsgHandler(129, 4, onSignInfo);
                CoreEntry.netMgr.bindMsgHandler(129, 5, onSignResult);
                // First key 48 is the largest group in this method. This run takes 1 to 24 in
                // order, 26 to 29 follow directly, 30 to 54 come in later runs, and 55 to 57 come
                // near the end. Every second key from 1 to 57 except 25 is bound.
                CoreEntry.netMgr.bindMsgHandler(48, 1, onLevelPrizeList);
                CoreEntry.netMgr.bindMsgHandler(48, 2, onLevelPrize);
                CoreEntry.netMgr.bindMsgHandler(48, 3, onFundLevelList);
                CoreEntry.netMgr.bindMsgHandler(48, 4, onGetFundResult);
                CoreEntry.netMgr.bindMsgHandler(48, 5, onRechargeList);
                CoreEntry.netMgr.bindMsgHandler(48, 6, onGetRechargeResult);
                CoreEntry.netMgr.bindMsgHandler(48, 7, onGetFirstRechargeResult);
                CoreEntry.netMgr.bindMsgHandler(48, 8, onSevendayLoginList);
                CoreEntry.netMgr.bindMsgHandler(48, 9, onSevendayLoginPrize);
                CoreEntry.netMgr.bindMsgHandler(48, 10, onCDkeyGiftResult);
                CoreEntry.netMgr.bindMsgHandler(48, 11, onRetSingleRechargeInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 12, onRetSingleRechargePrize);
                CoreEntry.netMgr.bindMsgHandler(48, 13, onRetPowerRank);
                CoreEntry.netMgr.bindMsgHandler(48, 14, onRetPowerRankPrize);
                CoreEntry.netMgr.bindMsgHandler(48, 15, onRetTotalFundInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 16, onRetTotalFundPrize);
                CoreEntry.netMgr.bindMsgHandler(48, 17, onRetVipPrizeInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 18, onRetVipPrizeGetState);
                CoreEntry.netMgr.bindMsgHandler(48, 19, onRetGetVipPrize);
                CoreEntry.netMgr.bindMsgHandler(48, 20, onRetYuanbaoInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 21, onRetYuanbaoPrize);
                CoreEntry.netMgr.bindMsgHandler(48, 22, onRetGodCardBoxInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 23, onRetGodCardBoxOpen);
                CoreEntry.netMgr.bindMsgHandler(48, 24, onRetGetGodCardPrize);
                // Second key 25 under 48 is skipped, and numbering resumes at 26 with the
                // DianJiang handlers.
                CoreEntry.netMgr.bindMsgHandler(48, 26, onRetDianJiangTaiInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 27, onRetDianJiangResult);
                CoreEntry.netMgr.bindMsgHandler(48, 28, onRetDianJiangProgressReward);
                CoreEntry.netMgr.bindMsgHandler(48, 29, onRetBuyDianJiangGift);
                // The third first-key-129 run lists 57 to 60, then drops back to 36 to 38, then
                // 61, 62 and 64 to 66. Its order follows handler names, not keys.
                CoreEntry.netMgr.bindMsgHandler(129, 57, onJinNangList);
                CoreEntry.netMgr.bindMsgHandler(129, 58, onUpdateJinNang);
                CoreEntry.netMgr.bindMsgHandler(129, 59, onDragonBallJinjie);
                CoreEntry.netMgr.bindMsgHandler(129, 60, onGetEveryDayHuoyueAward);
                CoreEntry.netMgr.bindMsgHandler(129, 36, onGetEveryDayActivityInfo);
                CoreEntry.netMgr.bindMsgHandler(129, 37, onGetEveryDayActivityAward);
                CoreEntry.netMgr.bindMsgHandler(129, 38, onEveryDayActivityUpdate);
                CoreEntry.netMgr.bindMsgHandler(129, 61, onReceiveTaskResult);
                CoreEntry.netMgr.bindMsgHandler(129, 62, onBuyDiscountStoresTime);
                CoreEntry.netMgr.bindMsgHandler(129, 64, onGetDominateInfo);
                CoreEntry.netMgr.bindMsgHandler(129, 65, onGetDominateAward);
                CoreEntry.netMgr.bindMsgHandler(129, 66, onGetDominateUpdata);
                // First key 28 binds second keys 1 to 3.
                CoreEntry.netMgr.bindMsgHandler(28, 1, onGetAchieveData);
                CoreEntry.netMgr.bindMsgHandler(28, 2, onGetAchieveAward);
                CoreEntry.netMgr.bindMsgHandler(28, 3, onAchieveUpdate);
                // First key 10 has the longest single run: 1 to 6, 8 to 17, 19, 20, 23 to 25, 28,
                // 29, 44, and every second key from 47 to 72. Second keys 7 and 18 are the gaps
                // below 20. Also unbound here are 21, 22, 26, 27, 30 to 43, 45 and 46.
                CoreEntry.netMgr.bindMsgHandler(10, 1, onGuildCreate);
                CoreEntry.netMgr.bindMsgHandler(10, 2, onGuildNew);
                CoreEntry.netMgr.bindMsgHandler(10, 3, onGuildList);
                CoreEntry.netMgr.bindMsgHandler(10, 4, onGuildInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 8, onGuildMember);
                CoreEntry.netMgr.bindMsgHandler(10, 5, onGuildView);
                CoreEntry.netMgr.bindMsgHandler(10, 12, onGuildJoinApply);
                CoreEntry.netMgr.bindMsgHandler(10, 13, onGuildOtherApply);
                CoreEntry.netMgr.bindMsgHandler(10, 14, onGuildApplyResult);
                CoreEntry.netMgr.bindMsgHandler(10, 15, onGuildDeleteApply);
                CoreEntry.netMgr.bindMsgHandler(10, 29, onGuildBossInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 6, onGuildModifyNotice);
                CoreEntry.netMgr.bindMsgHandler(10, 20, onGuildNoticeInviteJoin);
                CoreEntry.netMgr.bindMsgHandler(10, 9, onGuildAddMember);
                CoreEntry.netMgr.bindMsgHandler(10, 10, onGuildDeleteMember);
                CoreEntry.netMgr.bindMsgHandler(10, 11, onGuildChangePos);
                CoreEntry.netMgr.bindMsgHandler(10, 16, onGuildDisband);
                CoreEntry.netMgr.bindMsgHandler(10, 17, onGuildAbdicate);
                CoreEntry.netMgr.bindMsgHandler(10, 19, onGuildLeaderChange);
                CoreEntry.netMgr.bindMsgHandler(10, 28, onGuildDonate);
                CoreEntry.netMgr.bindMsgHandler(10, 23, onGuildMemberGXUpdate);
                CoreEntry.netMgr.bindMsgHandler(10, 24, onGuildBoomUpdate);
                CoreEntry.netMgr.bindMsgHandler(10, 25, onGuildLevelUpdate);
                // From 47 on, the guild bindings are not in key order. Here 44 comes after 53, and
                // 70 to 72 come before 54. In the guild war block, 68 sits between 59 and 60, 66
                // between 62 and 63, 67 between 63 and 64, and 69 between 64 and 65.
                CoreEntry.netMgr.bindMsgHandler(10, 47, onGetGuildAppList);
                CoreEntry.netMgr.bindMsgHandler(10, 48, onFastJoin);
                CoreEntry.netMgr.bindMsgHandler(10, 49, onGuildSetting);
                CoreEntry.netMgr.bindMsgHandler(10, 50, onGuildKick);
                CoreEntry.netMgr.bindMsgHandler(10, 51, onGuildbossGuwu);
                CoreEntry.netMgr.bindMsgHandler(10, 52, onGuildBossAward);
                CoreEntry.netMgr.bindMsgHandler(10, 53, onGuildBossAwardInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 44, onGuildsEventList);
                CoreEntry.netMgr.bindMsgHandler(10, 70, onGuildSkillInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 71, onUpgradeGuildSkill);
                CoreEntry.netMgr.bindMsgHandler(10, 72, onRetGuildWarScoreAward);
                CoreEntry.netMgr.bindMsgHandler(10, 54, onGetGuildWarBaseInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 55, onGetGuildWarTroopsInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 56, onGetCityEnteredInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 57, onGetGuildWarSignUpResult);
                CoreEntry.netMgr.bindMsgHandler(10, 58, onGetGuildWarBidResult);
                CoreEntry.netMgr.bindMsgHandler(10, 59, onGetGuildFoodExchangeResult);
                CoreEntry.netMgr.bindMsgHandler(10, 68, onGuildWarKickResult);
                CoreEntry.netMgr.bindMsgHandler(10, 60, onGetGuildWarSelfMemberList);
                CoreEntry.netMgr.bindMsgHandler(10, 61, onGetGuildWarEnemyMemberList);
                CoreEntry.netMgr.bindMsgHandler(10, 62, onRequestChallengeGuildWarResult);
                CoreEntry.netMgr.bindMsgHandler(10, 66, onGetGuildFoodChange);
                CoreEntry.netMgr.bindMsgHandler(10, 63, onGuildWardChallengeResult);
                CoreEntry.netMgr.bindMsgHandler(10, 67, onGuildWarClose);
                CoreEntry.netMgr.bindMsgHandler(10, 64, onGetGuildWarAward);
                CoreEntry.netMgr.bindMsgHandler(10, 69, onGetGuildWarBattleInfo);
                CoreEntry.netMgr.bindMsgHandler(10, 65, onClearGuildWarCD);
                // First key 32 has only this binding.
                CoreEntry.netMgr.bindMsgHandler(32, 1, onCampJoin);
                // First key 144 binds second keys 1 to 8, with 7 listed before 6.
                CoreEntry.netMgr.bindMsgHandler(144, 1, onHaremList);
                CoreEntry.netMgr.bindMsgHandler(144, 2, onComfortHarem);
                CoreEntry.netMgr.bindMsgHandler(144, 3, onNewHarem);
                CoreEntry.netMgr.bindMsgHandler(144, 4, onBeChallengerHaremInfo);
                CoreEntry.netMgr.bindMsgHandler(144, 5, onBeChallengNotes);
                CoreEntry.netMgr.bindMsgHandler(144, 7, onRetChallengHaremResult);
                CoreEntry.netMgr.bindMsgHandler(144, 6, onHaremWarResult);
                CoreEntry.netMgr.bindMsgHandler(144, 8, onHaremStates);
                // First key 51 binds second keys 1 to 9 and 11 to 16, with 8 listed right after 1.
                // Second key 10 is not bound in this method.
                CoreEntry.netMgr.bindMsgHandler(51, 1, onGetGirlInfo);
                CoreEntry.netMgr.bindMsgHandler(51, 8, onGetGirlState);
                CoreEntry.netMgr.bindMsgHandler(51, 2, onGirlUpgradeResult);
                CoreEntry.netMgr.bindMsgHandler(51, 3, onGetChallengeGirlList);
                CoreEntry.netMgr.bindMsgHandler(51, 4, onGetGirlChallengeRecord);
                CoreEntry.netMgr.bindMsgHandler(51, 5, onRequestChallengeGirlResult);
                CoreEntry.netMgr.bindMsgHandler(51, 6, onGetGirlChallengeFinish);
                CoreEntry.netMgr.bindMsgHandler(51, 7, onGirlSkillUpgradeResult);
                CoreEntry.netMgr.bindMsgHandler(51, 9, onGetNewGirl);
                CoreEntry.netMgr.bindMsgHandler(51, 11, onGetGirlJourneyInfo);
                CoreEntry.netMgr.bindMsgHandler(51, 13, onStartJourneyResult);
                CoreEntry.netMgr.bindMsgHandler(51, 12, onGetGirlRobList);
                CoreEntry.netMgr.bindMsgHandler(51, 14, onGetJourneyAward);
                CoreEntry.netMgr.bindMsgHandler(51, 16, onSetRobTeamResult);
                CoreEntry.netMgr.bindMsgHandler(51, 15, onGetRobAward);
                // First key 49 binds second keys 1, 2, 3, 5 and 6. Second key 4 is not bound here.
                CoreEntry.netMgr.bindMsgHandler(49, 1, onRetSKillJoinAtkList);
                CoreEntry.netMgr.bindMsgHandler(49, 2, onActiveSkillJAResult);
                CoreEntry.netMgr.bindMsgHandler(49, 3, onRetSkillJAStarUp);
                CoreEntry.netMgr.bindMsgHandler(49, 5, onRetSkillJAAchieve);
                CoreEntry.netMgr.bindMsgHandler(49, 6, onRetSetSkillJA);
                // These return to first key 26, whose only earlier binding was 7. This run adds 6,
                // 8 and 9 here and 26 to 29 just below.
                CoreEntry.netMgr.bindMsgHandler(26, 6, OnRevRankData);
                CoreEntry.netMgr.bindMsgHandler(26, 8, OnRevRankAnctorData);
                CoreEntry.netMgr.bindMsgHandler(26, 9, onSendServerTime);
                CoreEntry.netMgr.bindMsgHandler(26, 26, onGetBaoWuHDInfo);
                CoreEntry.netMgr.bindMsgHandler(26, 27, onGetBaoWuHD);
                CoreEntry.netMgr.bindMsgHandler(26, 28, onBaowuHDFinishTask);
                CoreEntry.netMgr.bindMsgHandler(26, 29, onBaowuHDBuyPoint);
                // A lone first-key-20 binding on second key 30, separated from the other 20 runs.
                // Second key 29 under 20 stays unbound in this method.
                CoreEntry.netMgr.bindMsgHandler(20, 30, onGetBaoXiangAward);
                // This binds first key 16 for second key 1. Key 7 follows further down with
                // onGetTeamInfoByIndex, and key 8 was bound among the team boss handlers.
                CoreEntry.netMgr.bindMsgHandler(16, 1, onGetTeamSaveResult);
                // These league handlers continue first key 45 at 15 to 17 and 19 to 22, after the
                // sky ladder run ended at 14. Second key 18 is left out.
                CoreEntry.netMgr.bindMsgHandler(45, 15, onGetLeagueTrial);
                CoreEntry.netMgr.bindMsgHandler(45, 16, onGetLeagueFinal);
                CoreEntry.netMgr.bindMsgHandler(45, 17, onGetLeagueFightCheck);
                CoreEntry.netMgr.bindMsgHandler(45, 19, onGetLeagueFightInfo);
                CoreEntry.netMgr.bindMsgHandler(45, 20, onGetLeagueAdmireInfo);
                CoreEntry.netMgr.bindMsgHandler(45, 21, onGetLeagueAdmire);
                CoreEntry.netMgr.bindMsgHandler(45, 22, onGetChampionInfo);
                // These two fill the holes on either side of 46 in the pet run under first key 34.
                // The next line extends first key 8 from 32 to 33.
                CoreEntry.netMgr.bindMsgHandler(34, 45, OnGetPetSmriti);
                CoreEntry.netMgr.bindMsgHandler(34, 47, OnPetDataUpdate);
                CoreEntry.netMgr.bindMsgHandler(8, 33, OnBagItemUpdate);
                // Second key 23 under 45 and 14 under 130 each extend their group by one past the
                // highest key bound before them.
                CoreEntry.netMgr.bindMsgHandler(45, 23, OnSkyLadderjifenAward);
                CoreEntry.netMgr.bindMsgHandler(130, 14, OnDouBaoJifenAward);
                // Second keys 30 to 45 under 48 run in order here, continuing where the DianJiang
                // bindings stopped at 29.
                CoreEntry.netMgr.bindMsgHandler(48, 30, OnZCJBInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 31, OnZCJBAward);
                CoreEntry.netMgr.bindMsgHandler(48, 32, OnRetTongYongLogin);
                CoreEntry.netMgr.bindMsgHandler(48, 33, OnRetGetTongYongLoginReward);
                CoreEntry.netMgr.bindMsgHandler(48, 34, OnRetTongYongTask);
                CoreEntry.netMgr.bindMsgHandler(48, 35, OnRetGetTongYongTaskReward);
                CoreEntry.netMgr.bindMsgHandler(48, 36, OnRetTongYongItem);
                CoreEntry.netMgr.bindMsgHandler(48, 37, OnRetBuyTongYongItem);
                CoreEntry.netMgr.bindMsgHandler(48, 38, OnRetJieRiLogin);
                CoreEntry.netMgr.bindMsgHandler(48, 39, OnRetGetJieRiLoginReward);
                CoreEntry.netMgr.bindMsgHandler(48, 40, OnRetJieRiTask);
                CoreEntry.netMgr.bindMsgHandler(48, 41, OnRetGetJieRiTaskReward);
                CoreEntry.netMgr.bindMsgHandler(48, 42, OnRetJieRiItem);
                CoreEntry.netMgr.bindMsgHandler(48, 43, OnRetBuyJieRiItem);
                CoreEntry.netMgr.bindMsgHandler(48, 44, OnRetJieRiRecharge);
                CoreEntry.netMgr.bindMsgHandler(48, 45, OnRetGetJieRiRechargeReward);
                // Second keys 48 to 54 under first key 48 are the configuration handlers. Together
                // with OnRetDailyTotalRechargeCfg on 55 further down, the Cfg names occupy 48
                // through 55.
                CoreEntry.netMgr.bindMsgHandler(48, 48, OnRetActivityOnOffCfg);
                CoreEntry.netMgr.bindMsgHandler(48, 49, OnRetGodCardBoxCfg);
                CoreEntry.netMgr.bindMsgHandler(48, 50, OnRetpointSetCfg);
                CoreEntry.netMgr.bindMsgHandler(48, 51, OnRetSingleRechargeCfg);
                CoreEntry.netMgr.bindMsgHandler(48, 52, OnRetTotalRechargeCfg);
                CoreEntry.netMgr.bindMsgHandler(48, 53, OnRetDengluPrizeCfg);
                CoreEntry.netMgr.bindMsgHandler(48, 54, OnRetTongyongTaskCfg);
                // The last first-key-142 binding, second key 74, completes the span 31 to 74 under
                // 142.
                CoreEntry.netMgr.bindMsgHandler(142, 74, OnRetPvpScoreRankInfo);
                CoreEntry.netMgr.bindMsgHandler(16, 7, onGetTeamInfoByIndex);
                // Second keys 46 and 47 under 48 come after 48 to 54 in the list and fill the
                // remaining hole in 30 to 54.
                CoreEntry.netMgr.bindMsgHandler(48, 46, onGetWheelInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 47, onGetWheelAward);
                // The last first-key-20 binding in the method, placed away from the other 20 runs.
                CoreEntry.netMgr.bindMsgHandler(20, 31, OnRetFubenPowerInfo);
                // Listed as 56, 57, 55, these are the highest second keys under 48 and end its
                // span at 57.
                CoreEntry.netMgr.bindMsgHandler(48, 56, OnRetDailyRechargeInfo);
                CoreEntry.netMgr.bindMsgHandler(48, 57, OnRetDailyRechargeGetPrizeResult);
                CoreEntry.netMgr.bindMsgHandler(48, 55, OnRetDailyTotalRechargeCfg);
                // The wing handlers take second keys 48 to 50 under first key 34. With the pet
                // bindings above, 34 then covers 22 to 50 without a gap.
                CoreEntry.netMgr.bindMsgHandler(34, 48, onWingUpLevel);
                CoreEntry.netMgr.bindMsgHandler(34, 49, onWingSkill);
                CoreEntry.netMgr.bindMsgHandler(34, 50, onWingRefresh);
                // Runs only on success, after every bindMsgHandler call above has returned, so all
                // pairs are registered before the login request goes out. Moving this call earlier
                // could let replies arrive while some pairs are still unbound.
                sendLoginGame();
            }
            else
            {
                // On failure this log line is the only action. No handler is bound, no login is
                // sent, and this method makes no retry.
                LogMgr.UnityError("connect game server failed!");
            }
        }
    }
}
