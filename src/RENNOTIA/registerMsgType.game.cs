/*
 * Builds a lookup from pairs of integers to message data types by calling
 * CoreEntry.netMgr.registerMsgType once per pair inside the static init method. The class holds no
 * state of its own, so every call goes straight to the shared netMgr object, and that object has
 * to exist before init runs. Entries are loosely grouped by their first number, but several groups
 * are split and continued further down. Some types are bound to more than one pair, while no pair
 * is used twice within the method.
 */
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 请在此注册要处理的消息，方便查看对应关系
    /// </summary>
    public class registerMsgType_game
    {
        /// <summary>
        /// Static and without fields, so it runs without an instance. It reads CoreEntry.netMgr on
        /// every line, and if netMgr were null the first call would throw a NullReferenceException
        /// before anything was registered. init does not record that it has run, so what a second
        /// call does is up to registerMsgType. Before adding a pair, search the whole method for
        /// both numbers together, because groups are split across several places.
        /// </summary>
        public static void init()
        {
            // Each call passes the first number, the second number and a System.Type taken with
            // typeof, so no message object is created here. A second number alone identifies
            // nothing. For example, 10 appears here with 0, with 5 for MsgData_sSkillResult, with
            // 8 for MsgData_sUseItemResult and with 20 for MsgData_sGetAwardResult, so only the
            // full pair tells entries apart.
            CoreEntry.netMgr.registerMsgType(0, 10, typeof(MsgData_sHeartBeat));
            CoreEntry.netMgr.registerMsgType(0, 13, typeof(MsgData_sEnterScene));
            CoreEntry.netMgr.registerMsgType(0, 3, typeof(MsgData_sCreateMainActor));
            CoreEntry.netMgr.registerMsgType(0, 7, typeof(MsgData_sMainactorPropertyChange));
            // MsgData_sTiliRecoveryTime is bound to both (0, 51) and (0, 48). Messages under
            // either pair are therefore described by the same type, and the type alone does not
            // show which of the two pairs was used.
            CoreEntry.netMgr.registerMsgType(0, 51, typeof(MsgData_sTiliRecoveryTime));
            CoreEntry.netMgr.registerMsgType(0, 48, typeof(MsgData_sTiliRecoveryTime));
            CoreEntry.netMgr.registerMsgType(0, 49, typeof(MsgData_sHuoliRecoveryTime));
            // The second numbers in the 0 group run 10, 13, 3, 7, 51, 48, 49, 4, 2, 5, 50, not in
            // sorted order. To check whether a number is taken, scan the whole group rather than
            // looking at its ends.
            CoreEntry.netMgr.registerMsgType(0, 4, typeof(MsgData_sOtherActorAppear));
            CoreEntry.netMgr.registerMsgType(0, 2, typeof(MsgData_sEntityAppear));
            CoreEntry.netMgr.registerMsgType(0, 5, typeof(MsgData_sEntityDisappear));
            CoreEntry.netMgr.registerMsgType(0, 50, typeof(MsgData_sSwitchCard));
            // 1 is the first number of this entry only, and 5 on the next line is likewise used
            // once. Each of these groups has a single second number in this method.
            CoreEntry.netMgr.registerMsgType(1, 1, typeof(MsgData_sEntityMove));
            CoreEntry.netMgr.registerMsgType(5, 10, typeof(MsgData_sSkillResult));
            // The 8 group uses 1 to 4, 9, 10 and 26 to 32 here, and continues near the end of the
            // method with (8, 33) for MsgData_sBagItemUpdate. That later entry is the next number
            // after 32, so the run from 26 to 33 is unbroken.
            CoreEntry.netMgr.registerMsgType(8, 4, typeof(MsgData_sInitBagItem));
            CoreEntry.netMgr.registerMsgType(8, 9, typeof(MsgData_stBagItemInfo));
            CoreEntry.netMgr.registerMsgType(8, 26, typeof(MsgData_sSellItem));
            CoreEntry.netMgr.registerMsgType(8, 2, typeof(MsgData_sAddItem));
            CoreEntry.netMgr.registerMsgType(8, 1, typeof(MsgData_sDelItem));
            CoreEntry.netMgr.registerMsgType(8, 3, typeof(MsgData_sItemCountChange));
            CoreEntry.netMgr.registerMsgType(8, 10, typeof(MsgData_sUseItemResult));
            CoreEntry.netMgr.registerMsgType(8, 27, typeof(MsgData_sEquipCompose));
            CoreEntry.netMgr.registerMsgType(8, 28, typeof(MsgData_sStoneRefine));
            CoreEntry.netMgr.registerMsgType(8, 29, typeof(MsgData_sStoneRefineOnekey));
            CoreEntry.netMgr.registerMsgType(8, 30, typeof(MsgData_sStoneUpgrade));
            CoreEntry.netMgr.registerMsgType(8, 31, typeof(MsgData_sStoneNPC));
            CoreEntry.netMgr.registerMsgType(8, 32, typeof(MsgData_sStoneGuessResult));
            // The 50 group has six entries with second numbers 1, 4, 7, 2, 3 and 6. Within this
            // method, 5 is the only number from 1 to 7 not paired with 50.
            CoreEntry.netMgr.registerMsgType(50, 1, typeof(MsgData_sRetMineralWarcraft));
            CoreEntry.netMgr.registerMsgType(50, 4, typeof(MsgData_sRetMineralHoldResult));
            CoreEntry.netMgr.registerMsgType(50, 7, typeof(MsgData_sRetMineralWarcraftSeft));
            CoreEntry.netMgr.registerMsgType(50, 2, typeof(MsgData_sMineralIsCanChallenge));
            CoreEntry.netMgr.registerMsgType(50, 3, typeof(MsgData_sRetMineralChallengeResult));
            CoreEntry.netMgr.registerMsgType(50, 6, typeof(MsgData_sMineralTeamSetResult));
            // The 34 group is spread over three places. Here it uses 1, 2, 11 and every number
            // from 22 to 44, plus 46. Further down, 45 and 47 fill the holes around 46, and 48 to
            // 50 extend the run. Across the method, 34 therefore covers 1, 2, 11 and 22 through 50
            // without a gap.
            CoreEntry.netMgr.registerMsgType(34, 1, typeof(MsgData_sPetSendList));
            CoreEntry.netMgr.registerMsgType(34, 2, typeof(MsgData_sPetAdd));
            CoreEntry.netMgr.registerMsgType(34, 25, typeof(MsgData_sPetEquipUpLevel));
            CoreEntry.netMgr.registerMsgType(34, 26, typeof(MsgData_sPetEquipStrength));
            CoreEntry.netMgr.registerMsgType(34, 27, typeof(MsgData_sPetEquipChange));
            CoreEntry.netMgr.registerMsgType(34, 28, typeof(MsgData_sSelectFirstPet));
            CoreEntry.netMgr.registerMsgType(34, 24, typeof(MsgData_sPetUpStar));
            CoreEntry.netMgr.registerMsgType(34, 11, typeof(MsgData_sPetAddExp));
            CoreEntry.netMgr.registerMsgType(34, 29, typeof(MsgData_sPetChangeTeam));
            // MsgData_sPetEquipUpLevel is registered a second time here, after (34, 25), and
            // MsgData_sPetEquipChange on the next line repeats (34, 27) as (34, 31). Each of these
            // types answers to two pairs, and the two registrations are 5 and 4 apart, not a fixed
            // distance.
            CoreEntry.netMgr.registerMsgType(34, 30, typeof(MsgData_sPetEquipUpLevel));
            CoreEntry.netMgr.registerMsgType(34, 31, typeof(MsgData_sPetEquipChange));
            CoreEntry.netMgr.registerMsgType(34, 32, typeof(MsgData_sPetEquipJinjie));
            CoreEntry.netMgr.registerMsgType(34, 33, typeof(MsgData_sPetEquipTupo));
            CoreEntry.netMgr.registerMsgType(34, 34, typeof(MsgData_sPetUseExpItem));
            CoreEntry.netMgr.registerMsgType(34, 35, typeof(MsgData_sPetTupo));
            CoreEntry.netMgr.registerMsgType(34, 39, typeof(MsgData_sPetSkillUpgrade));
            CoreEntry.netMgr.registerMsgType(34, 36, typeof(MsgData_sPetBingshuStrength));
            CoreEntry.netMgr.registerMsgType(34, 37, typeof(MsgData_sPetBingshuJinglian));
            CoreEntry.netMgr.registerMsgType(34, 38, typeof(MsgData_sPetBingshuTupo));
            CoreEntry.netMgr.registerMsgType(34, 40, typeof(MsgData_sPetBingshuLianhua));
            CoreEntry.netMgr.registerMsgType(34, 41, typeof(MsgData_sPetLianhua));
            CoreEntry.netMgr.registerMsgType(34, 42, typeof(MsgData_sRetChangeHun));
            CoreEntry.netMgr.registerMsgType(34, 43, typeof(MsgData_sPetJueXing));
            CoreEntry.netMgr.registerMsgType(34, 44, typeof(MsgData_sPetDoJuexing));
            CoreEntry.netMgr.registerMsgType(34, 22, typeof(MsgData_sAptRand));
            CoreEntry.netMgr.registerMsgType(34, 23, typeof(MsgData_sAptRandSave));
            CoreEntry.netMgr.registerMsgType(34, 46, typeof(MsgData_sPetChangeItem));
            // The 20 group is split into four places: 9 to 18 and 22 to 28 here, then 19, 21, 32
            // to 39 and 41 further down, then (20, 30) among the 26 entries and (20, 31) near the
            // end. Its second numbers here are not sorted (10 comes before 9).
            CoreEntry.netMgr.registerMsgType(20, 10, typeof(MsgData_sGetAwardResult));
            CoreEntry.netMgr.registerMsgType(20, 9, typeof(MsgData_sSynFuBenResult));
            CoreEntry.netMgr.registerMsgType(20, 11, typeof(MsgData_sFuBenPassData));
            CoreEntry.netMgr.registerMsgType(20, 14, typeof(MsgData_sGetChapterInfo));
            CoreEntry.netMgr.registerMsgType(20, 15, typeof(MsgData_sTakeChapterAward));
            // MsgData_sSynFuBenResult is bound to both (20, 9) and (20, 16), so one type describes
            // messages arriving under either pair.
            CoreEntry.netMgr.registerMsgType(20, 16, typeof(MsgData_sSynFuBenResult));
            CoreEntry.netMgr.registerMsgType(20, 12, typeof(MsgData_sSynToSignUpInfo));
            CoreEntry.netMgr.registerMsgType(20, 17, typeof(MsgData_sResetFubenTimes));
            CoreEntry.netMgr.registerMsgType(20, 18, typeof(MsgData_sSweepFuben));
            CoreEntry.netMgr.registerMsgType(20, 22, typeof(MsgData_sBushidoSweepResult));
            CoreEntry.netMgr.registerMsgType(20, 24, typeof(MsgData_sBushidoReset));
            CoreEntry.netMgr.registerMsgType(20, 23, typeof(MsgData_sBushidoState));
            CoreEntry.netMgr.registerMsgType(20, 25, typeof(MsgData_sBushidoRankPrizeResult));
            CoreEntry.netMgr.registerMsgType(20, 28, typeof(MsgData_sBushidoPassPrizeResult));
            CoreEntry.netMgr.registerMsgType(20, 26, typeof(MsgData_sBushidoTeamList));
            CoreEntry.netMgr.registerMsgType(20, 27, typeof(MsgData_sBushidoTeamSetResult));
            // Each of the four MsgData_sRealTimePK1v1 types is registered twice under first number
            // 142. The first set uses 48, 58, 57 and 65, and the second set starts a few lines
            // below.
            CoreEntry.netMgr.registerMsgType(142, 48, typeof(MsgData_sRealTimePK1v1TargetInfo));
            CoreEntry.netMgr.registerMsgType(142, 58, typeof(MsgData_sRealTimePK1v1Finish));
            CoreEntry.netMgr.registerMsgType(142, 57, typeof(MsgData_sRealTimePK1v1Data));
            CoreEntry.netMgr.registerMsgType(142, 65, typeof(MsgData_sRealTimePK1v1Ready));
            // The second registration of each PK1v1 type is not a fixed distance from the first.
            // TargetInfo moves from 48 to 70 (+22), Data from 57 to 71 (+14), Finish from 58 to 72
            // (+14) and Ready from 65 to 73 (+8). Neither pair can be worked out from the other by
            // arithmetic.
            CoreEntry.netMgr.registerMsgType(142, 70, typeof(MsgData_sRealTimePK1v1TargetInfo));
            CoreEntry.netMgr.registerMsgType(142, 72, typeof(MsgData_sRealTimePK1v1Finish));
            CoreEntry.netMgr.registerMsgType(142, 71, typeof(MsgData_sRealTimePK1v1Data));
            CoreEntry.netMgr.registerMsgType(142, 73, typeof(MsgData_sRealTimePK1v1Ready));
            // The two MsgData_sTeamBoss types use 60 and 59 under 142. The entries around them
            // that carry TeamBoss or Room in their names use 20, plus one entry with 16, so
            // related names do not share a first number.
            CoreEntry.netMgr.registerMsgType(142, 60, typeof(MsgData_sTeamBossFinish));
            CoreEntry.netMgr.registerMsgType(142, 59, typeof(MsgData_sTeamBossData));
            CoreEntry.netMgr.registerMsgType(20, 19, typeof(MsgData_sGetWorldBoss));
            CoreEntry.netMgr.registerMsgType(20, 21, typeof(MsgData_sGetWBaward));
            CoreEntry.netMgr.registerMsgType(20, 32, typeof(MsgData_sJoinDaTing));
            // This is the only 16 entry placed among the 20 entries. The other two 16 entries,
            // (16, 1) and (16, 7), appear far below, so all three must be found before a new 16
            // number is chosen.
            CoreEntry.netMgr.registerMsgType(16, 8, typeof(MsgData_sSetTeamInfoByTeamBoss));
            CoreEntry.netMgr.registerMsgType(20, 33, typeof(MsgData_sGetTeamBossInfo));
            CoreEntry.netMgr.registerMsgType(20, 34, typeof(MsgData_sCreatRoom));
            CoreEntry.netMgr.registerMsgType(20, 35, typeof(MsgData_sEnterRoom));
            CoreEntry.netMgr.registerMsgType(20, 36, typeof(MsgData_sLeaveRoom));
            CoreEntry.netMgr.registerMsgType(20, 37, typeof(MsgData_sOtherEnterRoom));
            CoreEntry.netMgr.registerMsgType(20, 38, typeof(MsgData_sOtherLeaveRoom));
            CoreEntry.netMgr.registerMsgType(20, 39, typeof(MsgData_sChangeLeader));
            CoreEntry.netMgr.registerMsgType(20, 41, typeof(MsgData_sTeamBossFuhuo));
            // Within 142, 1 is the only second number below 31. Together with every other 142
            // entry in this method, the numbers used are 1 and each value from 31 to 74.
            CoreEntry.netMgr.registerMsgType(142, 1, typeof(MsgData_sActivityOpenList));
            CoreEntry.netMgr.registerMsgType(46, 1, typeof(MsgData_sGuideDataAck));
            // The 45 group uses 1 to 11, 13 to 17 and 19 to 22 in this block, and (45, 23) appears
            // near the end. That leaves 12 and 18 as the only unused numbers from 1 to 23 with
            // first number 45 in this method.
            CoreEntry.netMgr.registerMsgType(45, 2, typeof(MsgData_sSkyLadderRankList));
            CoreEntry.netMgr.registerMsgType(45, 3, typeof(MsgData_sSkyLadderChallengeList));
            CoreEntry.netMgr.registerMsgType(45, 5, typeof(MsgData_sSkyLadderBattleState));
            CoreEntry.netMgr.registerMsgType(45, 4, typeof(MsgData_sSkyLadderBattleList));
            CoreEntry.netMgr.registerMsgType(45, 6, typeof(MsgData_sSkyLadderRankChange));
            CoreEntry.netMgr.registerMsgType(45, 7, typeof(MsgData_sSkyLadderResult));
            CoreEntry.netMgr.registerMsgType(45, 8, typeof(MsgData_sSkyLadderTopRank));
            CoreEntry.netMgr.registerMsgType(45, 9, typeof(MsgData_sSkyLadderBuyTimes));
            CoreEntry.netMgr.registerMsgType(45, 10, typeof(MsgData_sSkyLadderExchangeItem));
            CoreEntry.netMgr.registerMsgType(45, 11, typeof(MsgData_sSkyLadderExchangeItemList));
            // (45, 1) is listed after 11 rather than first. As elsewhere, the order of lines does
            // not follow the numbers.
            CoreEntry.netMgr.registerMsgType(45, 1, typeof(MsgData_sReqSkyLadderDekaron));
            CoreEntry.netMgr.registerMsgType(45, 13, typeof(MsgData_sSkyLadderCDErase));
            CoreEntry.netMgr.registerMsgType(45, 14, typeof(MsgData_sActivityIsOpen));
            CoreEntry.netMgr.registerMsgType(45, 15, typeof(MsgData_sGetLiansaistep1));
            CoreEntry.netMgr.registerMsgType(45, 16, typeof(MsgData_sLiansaiJuesaiInfo));
            CoreEntry.netMgr.registerMsgType(45, 17, typeof(MsgData_sLiansaiJuesaiCanFight));
            CoreEntry.netMgr.registerMsgType(45, 19, typeof(MsgData_sLiansaiJuesaiRoomInfo));
            CoreEntry.netMgr.registerMsgType(45, 20, typeof(MsgData_sLiansaiMobaiInfo));
            // MsgData_sLiansaiMobaiInfo is bound to both (45, 20) and (45, 21), adjacent numbers
            // sharing one type.
            CoreEntry.netMgr.registerMsgType(45, 21, typeof(MsgData_sLiansaiMobaiInfo));
            CoreEntry.netMgr.registerMsgType(45, 22, typeof(MsgData_sLiansaiWinActor));
            // This is the only 26 entry in this part of the method. The rest of the 26 group, 6,
            // 8, 9 and 26 to 29, sits further down next to (20, 30).
            CoreEntry.netMgr.registerMsgType(26, 7, typeof(MsgData_sActorViewActorData));
            // The 43 group uses each number from 1 to 6 exactly once, listed as 5, 1, 6, 4, 3, 2.
            CoreEntry.netMgr.registerMsgType(43, 5, typeof(MsgData_sLotteryData));
            CoreEntry.netMgr.registerMsgType(43, 1, typeof(MsgData_sLotteryResult));
            CoreEntry.netMgr.registerMsgType(43, 6, typeof(MsgData_sOpenBoxResult));
            CoreEntry.netMgr.registerMsgType(43, 4, typeof(MsgData_sLotteryMsgList));
            CoreEntry.netMgr.registerMsgType(43, 3, typeof(MsgData_stLotteryMsg));
            CoreEntry.netMgr.registerMsgType(43, 2, typeof(MsgData_sPointsExchangeResult));
            // The 9 group uses 1, 2, 3, 5, 9 and 10. Within this method, 4 and 6 to 8 are not
            // paired with 9.
            CoreEntry.netMgr.registerMsgType(9, 1, typeof(MsgData_sSendChat));
            CoreEntry.netMgr.registerMsgType(9, 3, typeof(MsgData_sSendTipmsg));
            CoreEntry.netMgr.registerMsgType(9, 9, typeof(MsgData_sSendTipmsgEx));
            CoreEntry.netMgr.registerMsgType(9, 5, typeof(MsgData_sPrivateChat));
            CoreEntry.netMgr.registerMsgType(9, 2, typeof(MsgData_sVoiceChat));
            CoreEntry.netMgr.registerMsgType(9, 10, typeof(MsgData_sUserFeedBack));
            // The 12 group uses 1, 2 and 11 to 14. The 41 group below uses 1 to 5 without a gap,
            // in the order 1, 4, 3, 2, 5.
            CoreEntry.netMgr.registerMsgType(12, 1, typeof(MsgData_sSendStoreItemList));
            CoreEntry.netMgr.registerMsgType(12, 2, typeof(MsgData_sSendBuyStoreItem));
            CoreEntry.netMgr.registerMsgType(12, 11, typeof(MsgData_sSendWeekDayInfo));
            CoreEntry.netMgr.registerMsgType(12, 12, typeof(MsgData_sSendWeekDayItem));
            CoreEntry.netMgr.registerMsgType(12, 13, typeof(MsgData_sGetRandShopInfo));
            CoreEntry.netMgr.registerMsgType(12, 14, typeof(MsgData_sBuyRandShopItem));
            CoreEntry.netMgr.registerMsgType(41, 1, typeof(MsgData_sMailPage));
            CoreEntry.netMgr.registerMsgType(41, 4, typeof(MsgData_sGetItem));
            CoreEntry.netMgr.registerMsgType(41, 3, typeof(MsgData_sDeleteMail));
            CoreEntry.netMgr.registerMsgType(41, 2, typeof(MsgData_sMailBody));
            CoreEntry.netMgr.registerMsgType(41, 5, typeof(MsgData_sTotalCount));
            // The 130 group uses 7 to 13 here, and (130, 14) for MsgData_sDouBaojifenAward appears
            // near the end, continuing the run to 14.
            CoreEntry.netMgr.registerMsgType(130, 7, typeof(MsgData_sDuoBaoTarget));
            CoreEntry.netMgr.registerMsgType(130, 8, typeof(MsgData_sDuoBaoResult));
            CoreEntry.netMgr.registerMsgType(130, 9, typeof(MsgData_sDuoBaoData));
            CoreEntry.netMgr.registerMsgType(130, 10, typeof(MsgData_sDuoBaoNotWarItem));
            CoreEntry.netMgr.registerMsgType(130, 11, typeof(MsgData_sDuoBaoComposeItem));
            CoreEntry.netMgr.registerMsgType(130, 12, typeof(MsgData_sDuoBaoStartResult));
            CoreEntry.netMgr.registerMsgType(130, 13, typeof(MsgData_sDuoBaoBattleList));
            // This block of 142 entries covers 31 to 56 in several sub-runs (31 and 32, then 49 to
            // 53, then 33 to 47, then 54 to 56). It interleaves with the earlier 48 and 57 to 60
            // entries to make the 31 to 74 run unbroken.
            CoreEntry.netMgr.registerMsgType(142, 31, typeof(MsgData_sZhengzhantianxiaData));
            CoreEntry.netMgr.registerMsgType(142, 32, typeof(MsgData_sZhengzhantianxiaChallengeResult));
            CoreEntry.netMgr.registerMsgType(142, 49, typeof(MsgData_sBaguazhenData));
            CoreEntry.netMgr.registerMsgType(142, 50, typeof(MsgData_sBaguazhenChallenge));
            CoreEntry.netMgr.registerMsgType(142, 51, typeof(MsgData_sNanmanruqinData));
            CoreEntry.netMgr.registerMsgType(142, 52, typeof(MsgData_sNanmanruqinChallenge));
            CoreEntry.netMgr.registerMsgType(142, 53, typeof(MsgData_sNanmanruqinAward));
            CoreEntry.netMgr.registerMsgType(142, 33, typeof(MsgData_sWangzhebayeData));
            CoreEntry.netMgr.registerMsgType(142, 37, typeof(MsgData_sWangzhebayeRefresh));
            CoreEntry.netMgr.registerMsgType(142, 38, typeof(MsgData_sWangzhebayeRefreshMsg));
            CoreEntry.netMgr.registerMsgType(142, 34, typeof(MsgData_sWangzhebayeChallengeList));
            CoreEntry.netMgr.registerMsgType(142, 35, typeof(MsgData_sWangzhebayeChallengeResult));
            CoreEntry.netMgr.registerMsgType(142, 36, typeof(MsgData_sWangzhebayeBuyTimes));
            CoreEntry.netMgr.registerMsgType(142, 39, typeof(MsgData_sRichangfubenData));
            CoreEntry.netMgr.registerMsgType(142, 42, typeof(MsgData_sRichangfubenRefresh));
            CoreEntry.netMgr.registerMsgType(142, 40, typeof(MsgData_sRichangfubenChallengeList));
            CoreEntry.netMgr.registerMsgType(142, 41, typeof(MsgData_sRichangfubenChallengeResult));
            CoreEntry.netMgr.registerMsgType(142, 43, typeof(MsgData_sYuanZhengData));
            CoreEntry.netMgr.registerMsgType(142, 44, typeof(MsgData_sYuanZhengChallenge));
            CoreEntry.netMgr.registerMsgType(142, 45, typeof(MsgData_sYuanZhengGetAward));
            CoreEntry.netMgr.registerMsgType(142, 46, typeof(MsgData_sYuanZhengFinish));
            CoreEntry.netMgr.registerMsgType(142, 47, typeof(MsgData_sYuanZhengBuffRefresh));
            CoreEntry.netMgr.registerMsgType(142, 54, typeof(MsgData_sZhanchangData));
            CoreEntry.netMgr.registerMsgType(142, 55, typeof(MsgData_sZhanchangChallenge));
            CoreEntry.netMgr.registerMsgType(142, 56, typeof(MsgData_sZhanchangFinish));
            // The four MsgData_sSevenDay and MsgData_sTakeSevenDay types use 61 to 64 here and are
            // bound again to 66 to 69 a few lines down. Unlike the PK1v1 pairs, the step is always
            // +5: for example, MsgData_sSevenDayResult moves from 61 to 66. Number 65 between the
            // two runs belongs to MsgData_sRealTimePK1v1Ready.
            CoreEntry.netMgr.registerMsgType(142, 61, typeof(MsgData_sSevenDayResult));
            CoreEntry.netMgr.registerMsgType(142, 62, typeof(MsgData_sTakeSevenDayAwardResult));
            CoreEntry.netMgr.registerMsgType(142, 63, typeof(MsgData_sTakeSevenDayPayResult));
            CoreEntry.netMgr.registerMsgType(142, 64, typeof(MsgData_sTakeSevenDayBuyResult));
            CoreEntry.netMgr.registerMsgType(142, 66, typeof(MsgData_sSevenDayResult));
            CoreEntry.netMgr.registerMsgType(142, 67, typeof(MsgData_sTakeSevenDayAwardResult));
            CoreEntry.netMgr.registerMsgType(142, 68, typeof(MsgData_sTakeSevenDayPayResult));
            CoreEntry.netMgr.registerMsgType(142, 69, typeof(MsgData_sTakeSevenDayBuyResult));
            // The 129 group is split into three blocks: 7 to 12, 14, 22, 23, 27 and 54 to 56 plus
            // 64 to 66 here; 4, 5, 19 and 20 further down; and 36 to 38 and 57 to 62 after the 48
            // entries. A new 129 number must be checked against all three blocks.
            CoreEntry.netMgr.registerMsgType(129, 22, typeof(MsgData_sVIPBagInfo));
            CoreEntry.netMgr.registerMsgType(129, 23, typeof(MsgData_sVIPBagResult));
            CoreEntry.netMgr.registerMsgType(129, 54, typeof(MsgData_sRechargeInfo));
            CoreEntry.netMgr.registerMsgType(129, 27, typeof(MsgData_sRechargeSuccess));
            CoreEntry.netMgr.registerMsgType(129, 14, typeof(MsgData_sRechargeAwardResult));
            CoreEntry.netMgr.registerMsgType(129, 56, typeof(MsgData_sTakeFirstRechargeAwardResult));
            CoreEntry.netMgr.registerMsgType(129, 55, typeof(MsgData_sTakeMonthDailyAwardResult));
            // MsgData_sBuyTiliTimes is registered here under (129, 7) and again much later under
            // (129, 62), so one type answers to two 129 numbers that are far apart.
            CoreEntry.netMgr.registerMsgType(129, 7, typeof(MsgData_sBuyTiliTimes));
            CoreEntry.netMgr.registerMsgType(129, 8, typeof(MsgData_sBuyTili));
            CoreEntry.netMgr.registerMsgType(129, 9, typeof(MsgData_sBuyHuoliTimes));
            CoreEntry.netMgr.registerMsgType(129, 10, typeof(MsgData_sBuyHuoli));
            CoreEntry.netMgr.registerMsgType(129, 11, typeof(MsgData_sBuyGoldTimes));
            CoreEntry.netMgr.registerMsgType(129, 12, typeof(MsgData_sBuyGold));
            // MsgData_sGetEveryDateActivityInfo and its two neighbours are separate types from
            // MsgData_sGetEveryDayActivityInfo and its neighbours further down. The names differ
            // only in Date versus Day, and the two sets are bound to 64 to 66 and 36 to 38.
            CoreEntry.netMgr.registerMsgType(129, 64, typeof(MsgData_sGetEveryDateActivityInfo));
            CoreEntry.netMgr.registerMsgType(129, 65, typeof(MsgData_sGetEveryDateActivityAward));
            CoreEntry.netMgr.registerMsgType(129, 66, typeof(MsgData_sEveryDateActivityUpdate));
            // The 25 group uses 1 to 5, 7, 9, 10 and 12 to 15. Within this method, 6, 8 and 11 are
            // not paired with 25.
            CoreEntry.netMgr.registerMsgType(25, 1, typeof(MsgData_sFriendList));
            CoreEntry.netMgr.registerMsgType(25, 9, typeof(MsgData_sFriendRecommendList));
            CoreEntry.netMgr.registerMsgType(25, 2, typeof(MsgData_sAddFriend));
            CoreEntry.netMgr.registerMsgType(25, 3, typeof(MsgData_sAddFriendAsk));
            CoreEntry.netMgr.registerMsgType(25, 15, typeof(MsgData_sAddFriendFail));
            CoreEntry.netMgr.registerMsgType(25, 4, typeof(MsgData_sDelFriend));
            CoreEntry.netMgr.registerMsgType(25, 5, typeof(MsgData_sFriendPropUpdate));
            CoreEntry.netMgr.registerMsgType(25, 7, typeof(MsgData_sFriendLevelUp));
            CoreEntry.netMgr.registerMsgType(25, 10, typeof(MsgData_sGetPresentTili));
            CoreEntry.netMgr.registerMsgType(25, 12, typeof(MsgData_sGetTiliResult));
            CoreEntry.netMgr.registerMsgType(25, 14, typeof(MsgData_sFriendGetPresentOnkey));
            CoreEntry.netMgr.registerMsgType(25, 13, typeof(MsgData_sFriendPresentOnkey));
            CoreEntry.netMgr.registerMsgType(129, 19, typeof(MsgData_sFeastInfo));
            CoreEntry.netMgr.registerMsgType(129, 20, typeof(MsgData_sFeastTake));
            CoreEntry.netMgr.registerMsgType(129, 4, typeof(MsgData_sSignInfo));
            CoreEntry.netMgr.registerMsgType(129, 5, typeof(MsgData_sSignResult));
            // The 48 group uses every number from 1 to 24 in this block and 26 to 29 right after
            // it. Later blocks add 30 to 57. Across the method, 25 is the only number from 1 to 57
            // not paired with 48.
            CoreEntry.netMgr.registerMsgType(48, 1, typeof(MsgData_sLevelPrizeList));
            CoreEntry.netMgr.registerMsgType(48, 2, typeof(MsgData_sLevelPrize));
            CoreEntry.netMgr.registerMsgType(48, 3, typeof(MsgData_sFundLevelList));
            CoreEntry.netMgr.registerMsgType(48, 4, typeof(MsgData_sGetFundResult));
            CoreEntry.netMgr.registerMsgType(48, 5, typeof(MsgData_sRechargeList));
            CoreEntry.netMgr.registerMsgType(48, 6, typeof(MsgData_sRechargeResult));
            CoreEntry.netMgr.registerMsgType(48, 7, typeof(MsgData_sRetFirstRechargeResult));
            CoreEntry.netMgr.registerMsgType(48, 8, typeof(MsgData_sSevendayLoginList));
            CoreEntry.netMgr.registerMsgType(48, 9, typeof(MsgData_sSevendayLoginPrize));
            CoreEntry.netMgr.registerMsgType(48, 10, typeof(MsgData_sCDkeyGiftResult));
            CoreEntry.netMgr.registerMsgType(48, 11, typeof(MsgData_sRetSingleRechargeInfo));
            CoreEntry.netMgr.registerMsgType(48, 12, typeof(MsgData_sRetSingleRechargePrize));
            CoreEntry.netMgr.registerMsgType(48, 13, typeof(MsgData_sRetPowerRankInfo));
            CoreEntry.netMgr.registerMsgType(48, 14, typeof(MsgData_sRetPowerRankPrize));
            CoreEntry.netMgr.registerMsgType(48, 15, typeof(MsgData_sRetTotalFundInfo));
            CoreEntry.netMgr.registerMsgType(48, 16, typeof(MsgData_sRetTotalFundPrize));
            CoreEntry.netMgr.registerMsgType(48, 17, typeof(MsgData_sRetVipPrizeInfo));
            CoreEntry.netMgr.registerMsgType(48, 18, typeof(MsgData_sRetVipPrizeGetState));
            CoreEntry.netMgr.registerMsgType(48, 19, typeof(MsgData_sRetGetVipPrize));
            CoreEntry.netMgr.registerMsgType(48, 20, typeof(MsgData_sYuanbaoReturnInfo));
            CoreEntry.netMgr.registerMsgType(48, 21, typeof(MsgData_sYuanbaoReturnPrize));
            CoreEntry.netMgr.registerMsgType(48, 22, typeof(MsgData_sGodCardBoxInfo));
            CoreEntry.netMgr.registerMsgType(48, 23, typeof(MsgData_sRetGodCardBoxOpen));
            CoreEntry.netMgr.registerMsgType(48, 24, typeof(MsgData_sRetGodCardPrize));
            CoreEntry.netMgr.registerMsgType(48, 26, typeof(MsgData_sDianJiangTaiInfo));
            CoreEntry.netMgr.registerMsgType(48, 27, typeof(MsgData_sDianJiangRet));
            CoreEntry.netMgr.registerMsgType(48, 28, typeof(MsgData_sGetProgressRewardRet));
            CoreEntry.netMgr.registerMsgType(48, 29, typeof(MsgData_sBuyDianJiangGiftRet));
            // This block continues the 129 group with 57 to 62 and 36 to 38, placed after the 48
            // entries rather than next to the other 129 lines.
            CoreEntry.netMgr.registerMsgType(129, 57, typeof(MsgData_sJinNangList));
            CoreEntry.netMgr.registerMsgType(129, 58, typeof(MsgData_sUpdateJinNang));
            CoreEntry.netMgr.registerMsgType(129, 59, typeof(MsgData_sDragonBallJinjie));
            CoreEntry.netMgr.registerMsgType(129, 60, typeof(MsgData_sGetEveryDayhuoyueAward));
            CoreEntry.netMgr.registerMsgType(129, 36, typeof(MsgData_sGetEveryDayActivityInfo));
            CoreEntry.netMgr.registerMsgType(129, 37, typeof(MsgData_sGetEveryDayActivityAward));
            CoreEntry.netMgr.registerMsgType(129, 38, typeof(MsgData_sEveryDayActivityUpdate));
            CoreEntry.netMgr.registerMsgType(129, 61, typeof(MsgData_sReceiveTaskResult));
            CoreEntry.netMgr.registerMsgType(129, 62, typeof(MsgData_sBuyTiliTimes));
            // The 28 group uses 1 to 3, and all three are registered together here.
            CoreEntry.netMgr.registerMsgType(28, 1, typeof(MsgData_sGetAchieveData));
            CoreEntry.netMgr.registerMsgType(28, 2, typeof(MsgData_sGetAchieveAward));
            CoreEntry.netMgr.registerMsgType(28, 3, typeof(MsgData_sAchieveUpdate));
            // The 10 group is the largest block placed all in one place. It uses 1 to 6, 8 to 17,
            // 19, 20, 23 to 25, 28, 29, 44 and 47 to 72. Numbers such as 7, 18, 21, 22 and 30 to
            // 43 are not paired with 10 in this method.
            CoreEntry.netMgr.registerMsgType(10, 1, typeof(MsgData_sCreateGuild));
            CoreEntry.netMgr.registerMsgType(10, 2, typeof(MsgData_sNewGuild));
            CoreEntry.netMgr.registerMsgType(10, 3, typeof(MsgData_sGuildList));
            CoreEntry.netMgr.registerMsgType(10, 4, typeof(MsgData_sGuildInfo));
            CoreEntry.netMgr.registerMsgType(10, 8, typeof(MsgData_sGuildMember));
            CoreEntry.netMgr.registerMsgType(10, 5, typeof(MsgData_sGuildView));
            CoreEntry.netMgr.registerMsgType(10, 12, typeof(MsgData_sJoinApply));
            CoreEntry.netMgr.registerMsgType(10, 13, typeof(MsgData_sOtherApply));
            CoreEntry.netMgr.registerMsgType(10, 14, typeof(MsgData_sApplyResult));
            CoreEntry.netMgr.registerMsgType(10, 15, typeof(MsgData_sDeleteApply));
            CoreEntry.netMgr.registerMsgType(10, 29, typeof(MsgData_sGuildBossInfo));
            CoreEntry.netMgr.registerMsgType(10, 6, typeof(MsgData_sModifyNotice));
            CoreEntry.netMgr.registerMsgType(10, 20, typeof(MsgData_sNoticeInviteJoin));
            CoreEntry.netMgr.registerMsgType(10, 9, typeof(MsgData_sGuildAddMember));
            CoreEntry.netMgr.registerMsgType(10, 10, typeof(MsgData_sGuildDeleteMember));
            CoreEntry.netMgr.registerMsgType(10, 11, typeof(MsgData_sGuildChangePos));
            CoreEntry.netMgr.registerMsgType(10, 16, typeof(MsgData_sGuildDisband));
            CoreEntry.netMgr.registerMsgType(10, 17, typeof(MsgData_sAbdicate));
            CoreEntry.netMgr.registerMsgType(10, 19, typeof(MsgData_sLeaderChange));
            CoreEntry.netMgr.registerMsgType(10, 28, typeof(MsgData_sDonate));
            CoreEntry.netMgr.registerMsgType(10, 23, typeof(MsgData_sMemberGXUpdate));
            CoreEntry.netMgr.registerMsgType(10, 24, typeof(MsgData_sBoomUpdate));
            CoreEntry.netMgr.registerMsgType(10, 25, typeof(MsgData_sGuildLevelUp));
            CoreEntry.netMgr.registerMsgType(10, 47, typeof(MsgData_sReqGetGuildAppList));
            CoreEntry.netMgr.registerMsgType(10, 48, typeof(MsgData_sFastJoin));
            CoreEntry.netMgr.registerMsgType(10, 49, typeof(MsgData_sGuildSetting));
            CoreEntry.netMgr.registerMsgType(10, 50, typeof(MsgData_sGuildKick));
            CoreEntry.netMgr.registerMsgType(10, 51, typeof(MsgData_sGBGuwu));
            CoreEntry.netMgr.registerMsgType(10, 52, typeof(MsgData_sGBBossAward));
            CoreEntry.netMgr.registerMsgType(10, 53, typeof(MsgData_sGBBossAwardInfo));
            CoreEntry.netMgr.registerMsgType(10, 44, typeof(MsgData_sGetGuildEventList));
            // Within the 47 to 72 run, 70 to 72 are listed before 54 to 69, and 63 to 69 are
            // interleaved. Sorting mentally by the second number is needed to see that the run has
            // no holes.
            CoreEntry.netMgr.registerMsgType(10, 70, typeof(MsgData_sRetGuildSkillInfo));
            CoreEntry.netMgr.registerMsgType(10, 71, typeof(MsgData_cRetGuildSkillUpgrade));
            CoreEntry.netMgr.registerMsgType(10, 72, typeof(MsgData_sRetGuildWarScoreAward));
            CoreEntry.netMgr.registerMsgType(10, 54, typeof(MsgData_sRetGuildWarBaseInfo));
            CoreEntry.netMgr.registerMsgType(10, 55, typeof(MsgData_sRetGuildTroopsInfo));
            CoreEntry.netMgr.registerMsgType(10, 56, typeof(MsgData_sRetGuildWarSignUpList));
            CoreEntry.netMgr.registerMsgType(10, 57, typeof(MsgData_sGuildWarSignUpResult));
            CoreEntry.netMgr.registerMsgType(10, 58, typeof(MsgData_sGuildWarBidResult));
            CoreEntry.netMgr.registerMsgType(10, 59, typeof(MsgData_sGuildFoodExchangeReuslt));
            CoreEntry.netMgr.registerMsgType(10, 60, typeof(MsgData_sReMyGuildMemberList));
            CoreEntry.netMgr.registerMsgType(10, 61, typeof(MsgData_sReTarGuildMemberList));
            CoreEntry.netMgr.registerMsgType(10, 62, typeof(MsgData_sRetGuildChallengeTar));
            CoreEntry.netMgr.registerMsgType(10, 66, typeof(MsgData_sGuildFoodUpdate));
            CoreEntry.netMgr.registerMsgType(10, 63, typeof(MsgData_sRetGuildChallengeResult));
            CoreEntry.netMgr.registerMsgType(10, 67, typeof(MsgData_sGuildWarClosingAccount));
            CoreEntry.netMgr.registerMsgType(10, 64, typeof(MsgData_sRetGetGuildWarPrizeResult));
            CoreEntry.netMgr.registerMsgType(10, 68, typeof(MsgData_sRetGuildWarKickoutMember));
            CoreEntry.netMgr.registerMsgType(10, 69, typeof(MsgData_sRetGuildWarScore));
            CoreEntry.netMgr.registerMsgType(10, 65, typeof(MsgData_sRetGuildWarClearCD));

            // The 144 group uses each number from 1 to 8 exactly once, with 7 listed before 6.
            CoreEntry.netMgr.registerMsgType(144, 1, typeof(MsgData_sHaremList));
            CoreEntry.netMgr.registerMsgType(144, 2, typeof(MsgData_sComfortHarem));
            CoreEntry.netMgr.registerMsgType(144, 3, typeof(MsgData_sNewHarem));
            CoreEntry.netMgr.registerMsgType(144, 4, typeof(MsgData_sBeChallengerHaremInfo));
            CoreEntry.netMgr.registerMsgType(144, 5, typeof(MsgData_sRetBeChallengNotes));
            CoreEntry.netMgr.registerMsgType(144, 7, typeof(MsgData_sRetChallengHaremResult));
            CoreEntry.netMgr.registerMsgType(144, 6, typeof(MsgData_sHaremWarResult));
            CoreEntry.netMgr.registerMsgType(144, 8, typeof(MsgData_sHaremStates));

            // The 49 group uses 1, 2, 3, 5 and 6. Within this method, 4 is the only number up to 6
            // not paired with 49.
            CoreEntry.netMgr.registerMsgType(49, 1, typeof(MsgData_sRetSkillJoinAtkList));
            CoreEntry.netMgr.registerMsgType(49, 2, typeof(MsgData_sRetActiveSkillJA));
            CoreEntry.netMgr.registerMsgType(49, 3, typeof(MsgData_sRetSkillJAStarUp));
            CoreEntry.netMgr.registerMsgType(49, 5, typeof(MsgData_sRetSkillJAAchieve));
            CoreEntry.netMgr.registerMsgType(49, 6, typeof(MsgData_sRetSetSkillJA));

            // This continues the 26 group from (26, 7) above with 6, 8, 9 and 26 to 29. The (20,
            // 30) entry after it belongs to the 20 group despite its position.
            CoreEntry.netMgr.registerMsgType(26, 6, typeof(MsgData_sRankingPage));
            CoreEntry.netMgr.registerMsgType(26, 8, typeof(MsgData_sActorViewActorDataSimple));
            CoreEntry.netMgr.registerMsgType(26, 9, typeof(MsgData_sSendServerTime));
            CoreEntry.netMgr.registerMsgType(26, 26, typeof(MsgData_sGetBaoWuHDInfo));
            CoreEntry.netMgr.registerMsgType(26, 27, typeof(MsgData_sGetBaoWuHD));
            CoreEntry.netMgr.registerMsgType(26, 28, typeof(MsgData_sBaowuHDFinshTask));
            CoreEntry.netMgr.registerMsgType(26, 29, typeof(MsgData_sBaowuHDBuyPoint));
            CoreEntry.netMgr.registerMsgType(20, 30, typeof(MsgData_sGetBaoXiangAward));

            // (16, 1) is one of three 16 entries, the others being (16, 8) among the 20 entries
            // and (16, 7) near the end.
            CoreEntry.netMgr.registerMsgType(16, 1, typeof(MsgData_sCreateTeam));

            // The 51 group uses 1 to 9 in this block, 9 listed last, and 11 to 16 in the next
            // block. Within this method, 10 is the only gap from 1 to 16.
            CoreEntry.netMgr.registerMsgType(51, 1, typeof(MsgData_sRetBeautyInfo));
            CoreEntry.netMgr.registerMsgType(51, 8, typeof(MsgData_sBeautyStates));
            CoreEntry.netMgr.registerMsgType(51, 2, typeof(MsgData_sBeautyUpgradeResult));
            CoreEntry.netMgr.registerMsgType(51, 3, typeof(MsgData_sBeChallengerBeautyInfo));
            CoreEntry.netMgr.registerMsgType(51, 4, typeof(MsgData_sRetBeautyBeChallengNotes));
            CoreEntry.netMgr.registerMsgType(51, 5, typeof(MsgData_sBeautyWarResult));
            CoreEntry.netMgr.registerMsgType(51, 6, typeof(MsgData_sRetChallengBeautyResult));
            CoreEntry.netMgr.registerMsgType(51, 7, typeof(MsgData_sRetBeautySkillUp));
            CoreEntry.netMgr.registerMsgType(51, 9, typeof(MsgData_sAddNewBeauty));

            CoreEntry.netMgr.registerMsgType(51, 11, typeof(MsgData_sBeautyTravelList));
            CoreEntry.netMgr.registerMsgType(51, 13, typeof(MsgData_sSelectBeautyTravelResult));
            CoreEntry.netMgr.registerMsgType(51, 12, typeof(MsgData_sBeautyRobList));
            CoreEntry.netMgr.registerMsgType(51, 14, typeof(MsgData_sBeautyTravelPrizeResult));
            CoreEntry.netMgr.registerMsgType(51, 16, typeof(MsgData_sSetBeautyRobTeamResult));
            CoreEntry.netMgr.registerMsgType(51, 15, typeof(MsgData_sGetBeautyRobPrizeResult));

            // These two lines fill 45 and 47 around the earlier (34, 46). The last three lines of
            // the method then extend the 34 group to 50.
            CoreEntry.netMgr.registerMsgType(34, 45, typeof(MsgData_sPetSmriti));
            CoreEntry.netMgr.registerMsgType(34, 47, typeof(MsgData_sPetDataUpdate));

            CoreEntry.netMgr.registerMsgType(8, 33, typeof(MsgData_sBagItemUpdate));

            CoreEntry.netMgr.registerMsgType(45, 23, typeof(MsgData_sSkyLadderjifenAward));

            CoreEntry.netMgr.registerMsgType(130, 14, typeof(MsgData_sDouBaojifenAward));

            // These 48 entries continue directly from 29 in the earlier block. The run then goes
            // on without gaps from 32 to 45 in the next block.
            CoreEntry.netMgr.registerMsgType(48, 30, typeof(MsgData_sZCJBInfo));
            CoreEntry.netMgr.registerMsgType(48, 31, typeof(MsgData_sZCJBAward));

            CoreEntry.netMgr.registerMsgType(48, 32, typeof(MsgData_sTongYongLoginRet));
            CoreEntry.netMgr.registerMsgType(48, 33, typeof(MsgData_sGetTongYongLoginRewardRet));
            CoreEntry.netMgr.registerMsgType(48, 34, typeof(MsgData_sTongYongTaskRet));
            CoreEntry.netMgr.registerMsgType(48, 35, typeof(MsgData_sGetTongYongTaskRewardRet));
            CoreEntry.netMgr.registerMsgType(48, 36, typeof(MsgData_sTongYongItemRet));
            CoreEntry.netMgr.registerMsgType(48, 37, typeof(MsgData_sBuyTongYongItemRet));
            CoreEntry.netMgr.registerMsgType(48, 38, typeof(MsgData_sJieRiLoginRet));
            CoreEntry.netMgr.registerMsgType(48, 39, typeof(MsgData_sGetJieRiLoginRewardRet));
            CoreEntry.netMgr.registerMsgType(48, 40, typeof(MsgData_sJieRiTaskRet));
            CoreEntry.netMgr.registerMsgType(48, 41, typeof(MsgData_sGetJieRiTaskRewardRet));
            CoreEntry.netMgr.registerMsgType(48, 42, typeof(MsgData_sJieRiItemRet));
            CoreEntry.netMgr.registerMsgType(48, 43, typeof(MsgData_sBuyJieRiItemRet));
            CoreEntry.netMgr.registerMsgType(48, 44, typeof(MsgData_sJieRiRechargeRet));
            CoreEntry.netMgr.registerMsgType(48, 45, typeof(MsgData_sGetJieRiRechargeRewardRet));

            // This block takes 48 to 54. Numbers 46 and 47 come a few lines later, and 55 to 57
            // come after them with 55 listed last, so together the later 48 entries fill every
            // number from 30 to 57.
            CoreEntry.netMgr.registerMsgType(48, 48, typeof(MsgData_sRetActivityOnOffCfg));
            CoreEntry.netMgr.registerMsgType(48, 49, typeof(MsgData_sGodCardBoxCfg));
            CoreEntry.netMgr.registerMsgType(48, 50, typeof(MsgData_sPointSetCfg));
            CoreEntry.netMgr.registerMsgType(48, 51, typeof(MsgData_sSingleRechargeCfg));
            CoreEntry.netMgr.registerMsgType(48, 52, typeof(MsgData_sTotalRechargeCfg));
            CoreEntry.netMgr.registerMsgType(48, 53, typeof(MsgData_sDengluPrizeCfg));
            CoreEntry.netMgr.registerMsgType(48, 54, typeof(MsgData_sActivityTaskCfg));

            // (142, 74) extends the 142 run to 74, directly after the last PK1v1 number, 73.
            CoreEntry.netMgr.registerMsgType(142, 74, typeof(MsgData_sRetPvpScoreRankInfo));

            CoreEntry.netMgr.registerMsgType(16, 7, typeof(MsgData_sGetTeamInfoByIndex));
            // These two 48 entries take 46 and 47, which sit between the 45 used above and the 48
            // used by the config entries.
            CoreEntry.netMgr.registerMsgType(48, 46, typeof(MsgData_sGetTurnTableInfo));
            CoreEntry.netMgr.registerMsgType(48, 47, typeof(MsgData_sGetTurnTable));

            // (20, 31) follows (20, 30) from the earlier block. With it, the 20 group covers 9 to
            // 19, 21 to 28 and 30 to 39, plus 41.
            CoreEntry.netMgr.registerMsgType(20, 31, typeof(MsgData_sRetFubenPowerInfo));

            // The 48 group ends here with 56, 57 and then 55, the highest 48 numbers in this
            // method.
            CoreEntry.netMgr.registerMsgType(48, 56, typeof(MsgData_sRetDailyRechargeInfo));
            CoreEntry.netMgr.registerMsgType(48, 57, typeof(MsgData_sRetDailyRechargePrizeResult));
            CoreEntry.netMgr.registerMsgType(48, 55, typeof(MsgData_sDailyTotalRechargeCfg));

            // These last entries take 48 to 50 under 34, continuing from 47 above. After them, 51
            // is the lowest number above 50 not paired with 34 in this method.
            CoreEntry.netMgr.registerMsgType(34, 48, typeof(MsgData_sPetWingUpLevel));
            CoreEntry.netMgr.registerMsgType(34, 49, typeof(MsgData_sPetWingSkill));
            CoreEntry.netMgr.registerMsgType(34, 50, typeof(MsgData_sPetWingReSkill));


        }
    }
}
