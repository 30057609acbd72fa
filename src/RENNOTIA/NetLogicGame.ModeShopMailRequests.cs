/*
 * Builds and sends client request messages for several game features: PK and team-boss challenges,
 * sky ladder, league, lottery, shop, mail, treasure snatching, challenge modes, seven-day rewards
 * and VIP bags. Each method optionally fills one message object from its arguments and passes it
 * to CoreEntry.netMgr.send with a two-number ID, where the first number groups a feature and the
 * second picks the request. Nothing here reads a reply, so results must come from handlers
 * elsewhere. Some methods check count-style arguments first and return without sending when they
 * are out of range. The three battle-finish senders call CoreEntry.gGameMgr.SendJiaoyanData before
 * building their result message.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA
{
public partial class NetLogicGame
{
	/// <summary>
	/// Cancels a 1v1 real-time PK challenge with ID 142/54. The Moba variant below uses the same
	/// message class but ID 142/71, so only the ID tells the two modes apart.
	/// </summary>
	public void sendReqCancelRealTimePK1V1Challenge(int mapid)
	{
		LogMgr.UnityLog(string.Format("sendReqCancelRealTimePK1V1Challenge mapid:{0}", mapid));
		MsgData_cReqCancelRealTimePK1v1Challenge msg = new MsgData_cReqCancelRealTimePK1v1Challenge();
		msg.mapid = mapid;
		CoreEntry.netMgr.send(142,54, msg);
	}
	/// <summary>
	/// Sends 142/69 with no payload. The log text omits the Moba suffix, so the log alone cannot
	/// tell this request from the non-Moba one.
	/// </summary>
	public void sendReqRealTimePK1V1DataMoba()
	{
		LogMgr.UnityLog(string.Format("sendReqRealTimePK1V1Data"));
		CoreEntry.netMgr.send(142,69);
	}
	
	/// <summary>
	/// Starts a Moba 1v1 challenge on a map, optionally sending a list of item checks with ID
	/// 142/70.
	/// </summary>
	public void sendReqRealTimePK1V1ChallengeMoba(int mapid, List<MsgData_cCheckProp> items)
	{
		LogMgr.UnityLog(string.Format("sendReqRealTimePK1V1Challenge mapid:{0}", mapid));
		MsgData_cReqRealTimePK1v1Challenge msg = new MsgData_cReqRealTimePK1v1Challenge();
		msg.mapid = mapid;
		// When items is null, count and items are not set and keep whatever the new message holds,
		// and the request is still sent.
		if (items != null)
		{
			// The count is cast to byte, which keeps only the low 8 bits in an unchecked context.
			// For example, 300 items give a count of 44 while the list still holds all 300.
			msg.count = (byte)items.Count;
			msg.items = items;
		}
		CoreEntry.netMgr.send(142,70, msg);
	}
	public void sendReqCancelRealTimePK1V1ChallengeMoba(int mapid)
	{
		LogMgr.UnityLog(string.Format("sendReqCancelRealTimePK1V1Challenge mapid:{0}", mapid));
		MsgData_cReqCancelRealTimePK1v1Challenge msg = new MsgData_cReqCancelRealTimePK1v1Challenge();
		msg.mapid = mapid;
		CoreEntry.netMgr.send(142,71, msg);
	}
	
	/// <summary>
	/// Team boss requests use IDs 142/55 to 142/57, covering data, challenge and cancel.
	/// </summary>
	public void sendReqTeamBossData()
	{
		LogMgr.UnityLog(string.Format("sendReqTeamBossData"));
		CoreEntry.netMgr.send(142,55);
	}

	public void sendReqTeamBossChallenge(int mapid)
	{
		LogMgr.UnityLog(string.Format("sendReqTeamBossChallenge mapid:{0}", mapid));
		MsgData_cReqTeamBossChallenge msg = new MsgData_cReqTeamBossChallenge();
		msg.mapid = mapid;
		CoreEntry.netMgr.send(142,56, msg);
	}
	
	public void sendReqCancelTeamBossChallenge(int mapid)
	{
		LogMgr.UnityLog(string.Format("sendReqCancelTeamBossChallenge mapid:{0}", mapid));
		MsgData_cReqCancelTeamBossChallenge msg = new MsgData_cReqCancelTeamBossChallenge();
		msg.mapid = mapid;
		CoreEntry.netMgr.send(142,57, msg);
	}
	/// <summary>
	/// Resetting dungeon times uses feature group 20, not 142 like the challenge modes around it.
	/// </summary>
	public void sendResetFubenTimes(int mapid)
	{
		LogMgr.UnityLog(string.Format("sendResetFubenTimes mapid:{0}", mapid));
		MsgData_cResetFubenTimes msg = new MsgData_cResetFubenTimes();
		msg.mapid = mapid;
		CoreEntry.netMgr.send(20, 23, msg);
	}

	public void sendGetGuideRecordList()
	{
		LogMgr.UnityLog(string.Format("sendGetGuideRecordList"));
		CoreEntry.netMgr.send(46, 1);
	}

	/// <summary>
	/// Marks a guide step as finished, using group 46 like the guide record list above.
	/// </summary>
	public void sendFinishGuide(int gid)
	{
		LogMgr.UnityLog(string.Format("sendFinishGuide gid:{0}", gid));
		MsgData_sFinishGuide msg = new MsgData_sFinishGuide();
		// gid is cast to ushort, so values outside 0 to 65535 wrap. For example, 70000 becomes
		// 4464.
		msg.gid = (ushort)gid;
		CoreEntry.netMgr.send(46, 2, msg);
	}

	public void sendReqSkyLadderBattleState()
	{
		LogMgr.UnityLog(string.Format("sendReqSkyLadderBattleState"));
		CoreEntry.netMgr.send(45, 11);
	}
	/// <summary>
	/// This request is not logged, unlike its neighbours. ActivityID is sent unchanged with ID
	/// 45/12.
	/// </summary>
	public void sendReqReqActivityIsOpen(byte ActivityID)
	{
		MsgData_cActivityIsOpen msg = new MsgData_cActivityIsOpen();
		msg.ActivityID = ActivityID;
		CoreEntry.netMgr.send(45, 12, msg);
	}
	public void sendReqSkyLadderChallengeList()
	{
		LogMgr.UnityLog(string.Format("sendReqSkyLadderChallengeList"));
		CoreEntry.netMgr.send(45, 1);
	}

	public void sendReqSkyLadderRankList()
	{
		LogMgr.UnityLog(string.Format("sendReqSkyLadderRankList"));
		CoreEntry.netMgr.send(45, 5);
	}

	/// <summary>
	/// Asks to challenge a sky ladder opponent, sending the target's actor id, rank and name
	/// together with ID 45/2.
	/// </summary>
	public void sendSkyLadderChallengeActor(int actorid, int rank, string name)
	{
		LogMgr.UnityLog(string.Format("sendSkyLadderChallengeActor target actorid:{0} rank:{1} name:{2}", actorid, rank, name));
		MsgData_cReqSkyLadderDekaron msg = new MsgData_cReqSkyLadderDekaron();
		msg.actorid = actorid;
		msg.rank = rank;
		msg.name = name;
		CoreEntry.netMgr.send(45, 2, msg);
	}
	
	/// <summary>
	/// Reports a sky ladder battle result. iswin is passed through unchanged, so the caller decides
	/// what each byte value means.
	/// </summary>
	public void sendSkyLadderFinish(byte iswin)
	{
        // SendJiaoyanData runs before the result message is built and sent, as it does in the
        // mining and treasure-snatch finish methods.
        CoreEntry.gGameMgr.SendJiaoyanData();
        LogMgr.UnityLog(string.Format("sendSkyLadderFinish result:{0}", iswin));
		MsgData_cReqSkyLadderFinish msg = new MsgData_cReqSkyLadderFinish();
		msg.iswin = iswin;
		CoreEntry.netMgr.send(45, 9, msg);
	}

    /// <summary>
    /// Reports a mining challenge result with ID 50/3. The target and slot are read from
    /// MiningcrackData rather than passed in.
    /// </summary>
    public void SendKuangDongFinish(bool isWin)
    {
        CoreEntry.gGameMgr.SendJiaoyanData();
        UnityEngine.Debug.Log("发送战斗结果消息：" + (isWin ? true : false));
        MsgData_cMineralChallengeResult msg = new MsgData_cMineralChallengeResult();
        // The encoding is inverted from what the parameter suggests: a win is sent as 0 and a loss
        // as 1.
        msg.result = isWin ? (byte)0 : (byte)1;
        // Both values are read from the MiningcrackData singleton when this call runs, so they
        // must already hold the current challenge before it is made. Each is cast to UInt32.
        msg.taractorid = (UInt32)MiningcrackData.Instance.roleID;
        msg.index = (UInt32)MiningcrackData.Instance.mMiningIndex;

        CoreEntry.netMgr.send(50, 3, msg);
    }

	public void sendReqSkyLadderCDErase()
	{
		LogMgr.UnityLog(string.Format("sendReqSkyLadderCDErase"));
		CoreEntry.netMgr.send(45, 10);
	}

	public void sendReqSkyLadderBuyTimes()
	{
		LogMgr.UnityLog(string.Format("sendReqSkyLadderBuyTimes"));
		CoreEntry.netMgr.send(45, 6);
	}

    public void sendReqSkyLadderExchangeItemList()
    {
        LogMgr.UnityLog(string.Format("sendReqSkyLadderChangeItem"));
        CoreEntry.netMgr.send(45, 7);
    }

    /// <summary>
    /// Exchanges sky ladder currency for an item config. count defaults to 1.
    /// </summary>
    public void sendReqSkyLadderExchangeItem(int configid, int count = 1)
    {
        // Only negative counts are rejected, with the CheatTips dialog and no send. Zero passes,
        // and there is no upper bound, unlike the 999999 limit in the points exchange and store
        // purchases.
        if (count < 0)
        {
            MainPanelMgr.Instance.ShowDialog("CheatTips", true);
            return;
        }
        LogMgr.UnityLog(string.Format("sendReqSkyLadderChangeItem configid:{0} count:{1}", configid, count));
        MsgData_cSkyLadderExchangeItem msg = new MsgData_cSkyLadderExchangeItem();
        msg.configid = configid;
        msg.count = count;
        CoreEntry.netMgr.send(45, 8, msg);
    }

	public void sendReqLeagueTrailInfo()
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueTrailInfo"));
		CoreEntry.netMgr.send(45, 13);
	}

	public void sendReqLeagueSignin()
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueSignin"));
		CoreEntry.netMgr.send(45, 14);
	}

	public void sendReqLeagueFinalInfo()
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueFinalInfo"));
		CoreEntry.netMgr.send(45, 15);
	}

	/// <summary>
	/// Sends the league final results with ID 45/16. Both lists must be non-null, because their
	/// Count is read before anything is sent.
	/// </summary>
	public void sendReqLeagueFinalResult(List<byte> iswins, List<MsgData_cReqLiansaiJuesaiHuifangInfo> infos)
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueFinalResult"));
		MsgData_cReqLiansaiJuesairesult msg = new MsgData_cReqLiansaiJuesairesult();
		// fightcount and count are each taken from their own list length and cast to byte, so the
		// two lists may differ in size.
		msg.fightcount = (byte)iswins.Count;
		msg.iswins = iswins;
		msg.count = (byte)infos.Count;
		msg.infos = infos;
		CoreEntry.netMgr.send(45, 16, msg);
	}

	public void sendReqLeagueFightCheck()
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueFightCheck"));
		CoreEntry.netMgr.send(45, 17);
	}

	/// <summary>
	/// jingcaiItem must be non-null. Its length is cast to byte into count before the list is
	/// attached.
	/// </summary>
	public void sendReqLeagueGuess(List<MsgData_LiansaiJuesaiJincaiItem> jingcaiItem)
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueGuess"));
		MsgData_cReqLiansaiJuesaiJincai msg = new MsgData_cReqLiansaiJuesaiJincai();
		msg.count = (byte)jingcaiItem.Count;
		msg.jingcaiItem = jingcaiItem;
		CoreEntry.netMgr.send(45, 18,msg);
	}

	/// <summary>
	/// This and the next request send a bare ID with no payload and no log line.
	/// </summary>
	public void sendReqLeagueAdmireInfo()
	{
		CoreEntry.netMgr.send(45, 20);
	}

	public void sendReqLeagueAdmire()
	{
		CoreEntry.netMgr.send(45, 21);
	}

	/// <summary>
	/// Asks for one league final room's fight info. roomId goes straight into the message with ID
	/// 45/19.
	/// </summary>
	public void sendReqLeagueFightInfo(byte roomId)
	{
		LogMgr.UnityLog(string.Format("senReqLeagueFightInfo"));
		MsgData_cReqLiansaiJuesaiRoomInfo msg = new MsgData_cReqLiansaiJuesaiRoomInfo();
		msg.roomid = roomId;
		CoreEntry.netMgr.send(45, 19, msg);
	}

	public void sendReqLeagueChampionPoolInfo()
	{
		LogMgr.UnityLog(string.Format("sendReqLeagueChampionPoolInfo"));
		CoreEntry.netMgr.send(45, 22);
	}

	// 请求玩家数据
	public void sendReqActorViewData(UInt32 actorid, byte type = eActorViewActorDataReqType.OnClickLook)
	{
		// The default type is the OnClickLook constant, and the value is sent as a byte with ID
		// 26/5.
		LogMgr.UnityLog(string.Format("sendReqActorView actorid:{0} type:{1}", actorid, type));
		MsgData_cReqActorViewData msg = new MsgData_cReqActorViewData();
		msg.actorid = actorid;
		msg.nType = type;
		CoreEntry.netMgr.send(26, 5, msg);
	}

	// 请求抽奖活动数据
	public void sendReqLotteryData()
	{
		LogMgr.UnityLog(string.Format("sendReqLotteryData"));
		CoreEntry.netMgr.send(43, 4);
	}

	// 请求抽奖
	public void sendReqLottery(byte nType)
	{
		if (nType < 0) {
			return;
		}
		// nType is sent unchanged with ID 43/1, and its meaning is up to the caller and server.
		LogMgr.UnityLog(string.Format("sendReqLottery nType:{0}", nType));
		MsgData_cReqLottery msg = new MsgData_cReqLottery();
		msg.ntype = nType;
		CoreEntry.netMgr.send(43, 1, msg);
	}

	// 请求积分兑换
	public void sendReqPointsExchange(int petuid, int itemcnt)
	{
		// itemcnt must lie in 0 to 999999 inclusive. For example, 1000000 or -1 shows the
		// CheatTips dialog and nothing is sent, while 0 is accepted.
		if (itemcnt < 0 || itemcnt > 999999) {
			MainPanelMgr.Instance.ShowDialog("CheatTips", true);
			return;
		}
		LogMgr.UnityLog(string.Format("sendReqPointsExchange petuid:{0} itemcnt:{1}", petuid, itemcnt));
		MsgData_cReqPointsExchange msg = new MsgData_cReqPointsExchange();
		msg.petuid = petuid;
		msg.itemcnt = itemcnt;
		CoreEntry.netMgr.send(43, 2, msg);
	}

	public void sendReqOpenBox(byte nType = 0)
	{
		if (nType < 0) {
			return;
		}
		// The box type defaults to 0 and is sent with ID 43/5, next to the box message list at
		// 43/3.
		LogMgr.UnityLog(string.Format("sendReqOpenBox nType:{0}", nType));
		MsgData_cReqOpenBox msg = new MsgData_cReqOpenBox();
		msg.ntype = nType;
		CoreEntry.netMgr.send(43, 5, msg);
	}

	// 请求开宝箱情况
	public void sendReqOpenBoxMsgList()
	{
		LogMgr.UnityLog(string.Format("sendReqOpenBoxMsgList"));
		CoreEntry.netMgr.send(43, 3);
	}

	// 使用物品
	public void sendUseItem(UInt64 itemguid, int useCnt = 1)
	{
		// useCnt must be at least 1 and at most 999999. With the default of 1, a single-use call
		// always passes, while 0 or -5 shows CheatTips and nothing is sent.
		if (useCnt < 1 || useCnt > 999999) {
			MainPanelMgr.Instance.ShowDialog("CheatTips", true);
			return;
		}
		LogMgr.UnityLog(string.Format("sendUseItem itemguid:{0} useCnt:{1}", itemguid, useCnt));
		MsgData_cUseItem msg = new MsgData_cUseItem();
		msg.series = itemguid;
		msg.useCnt = useCnt;
		CoreEntry.netMgr.send(8, 8, msg);
	}

	// 请求商店列表
	public void sendReqStoreList()
	{
		LogMgr.UnityLog(string.Format("sendReqStoreList"));			
		CoreEntry.netMgr.send(12, 3);
	}

	// 请求购买商品
	public void sendReqBuyStoreItem(int mid, int count)
	{
		// A purchase count must lie in 1 to 999999 inclusive, and a rejected count shows CheatTips
		// instead of sending ID 12/1.
		if (count < 1 || count > 999999) {
			MainPanelMgr.Instance.ShowDialog("CheatTips", true);
			return;
		}
		LogMgr.UnityLog(string.Format("sendReqBuyStoreItem mid:{0} count:{1}", mid, count));
		MsgData_cBuyStoreItem msg = new MsgData_cBuyStoreItem();
		msg.mid = mid;
		msg.count = count;
		CoreEntry.netMgr.send(12, 1, msg);
	}

	// 请求vip商店数据
	public void sendReqVIPMallInfo(sbyte type)
	{
		// type is a signed byte sent unchanged, which selects the shop, with ID 12/10.
		MsgData_cReqWeekDayInfo msg = new MsgData_cReqWeekDayInfo ();
		msg.shoptype = type;
		CoreEntry.netMgr.send(12, 10,msg);
	}

	// 请求vip商店购买商品
	public void sendReqVIPMallBuyItem(sbyte type,int mid,int count = 1)
	{
		// Unlike sendReqBuyStoreItem, count has no range check here and is sent as given,
		// defaulting to 1.
		MsgData_cBuyWeekDayItem msg = new MsgData_cBuyWeekDayItem();
		msg.shoptype = type;
		msg.mid = mid;
		msg.count = count;
		CoreEntry.netMgr.send(12, 11,msg);
	}

	// 请求邮件分页数据
	public void sendReqMailPage(int page, int type)
	{
		// A negative page returns silently with no dialog. page is then cast to byte, so for
		// example page 256 would be sent as 0.
		if (page < 0) {
			return;
		}
		LogMgr.UnityLog(string.Format("sendReqMailPage page:{0}", page));
		MsgData_cReqMailPage msg = new MsgData_cReqMailPage();
		msg.page = (byte)page;
		// type gets no range check and is truncated to its low 8 bits by the cast.
		msg.type = (byte)type;
		CoreEntry.netMgr.send(41, 1, msg);
	}

	// 请求邮件道具
	public void sendReqMailGetItem(int mailid)
	{
		LogMgr.UnityLog(string.Format("sendReqMailGetItem id:{0}", mailid));
		MsgData_cReqGetItem msg = new MsgData_cReqGetItem();
		msg.id = mailid;
		CoreEntry.netMgr.send(41, 4, msg);
	}

	// 发送私人邮件
	public void sendPrivateMail(int reciverid, string recivername, string sender, string title, string body)
	{
		LogMgr.UnityLog(string.Format("sendPrivateMail"));
		MsgData_cSendPrivateMail msg = new MsgData_cSendPrivateMail();

		// A reciverid of 0 leaves the field at its initial value, so the recipient must then be
		// identified by recivername alone.
		if (reciverid != 0)
			msg.reciverid = reciverid;
		msg.recivername = recivername;
		msg.sender = sender;
		msg.title = title;
		msg.body = body;
		CoreEntry.netMgr.send(41, 5, msg);
	}

	// 删除申请
	public void sendReqMailDelete(int[] mailid)
	{
		// mailid must be non-null, because its Length is read here before any message is built.
		LogMgr.UnityLog(string.Format("sendReqMailDelete count:{0}", mailid.Length));
		MsgData_cReqDeleteMail msg = new MsgData_cReqDeleteMail();
		// count is the array length cast to byte, while szId receives every id. With 256 ids,
		// count becomes 0 but all 256 are still listed.
		msg.count = (byte)mailid.Length;
		msg.szId = new List<int>();
		for (int i = 0; i < mailid.Length; i++)
		{
			msg.szId.Add(mailid[i]);
		}
		CoreEntry.netMgr.send(41, 3, msg);
	}

	// 请求邮件内容
	public void sendReqMailBody(int mailid)
	{
		LogMgr.UnityLog(string.Format("sendReqMailBody id:{0}", mailid));
		MsgData_cReqMailBody msg = new MsgData_cReqMailBody();
		msg.id = mailid;
		CoreEntry.netMgr.send(41, 2, msg);
	}

	// 点击夺宝目标 进入夺宝系统 
	public void sendReqDuoBaoTarget(int itemid)
	{
		// Selects a treasure item as the snatch target, with ID 130/4. The later fight and sweep
		// requests repeat the item id together with a target actor.
		LogMgr.UnityLog(string.Format("sendReqDuoBaoTarget itemid:{0}", itemid));
		MsgData_cReqDuoBaoTarget msg = new MsgData_cReqDuoBaoTarget();
		msg.itemid = itemid;
		CoreEntry.netMgr.send(130, 4, msg);
	}


	// 点击开始 夺宝
	public void sendReqDuoBao(int itemid,int targetActorID)
	{
		LogMgr.UnityLog(string.Format("sendReqDuoBao itemid:{0} targetActorID:{1}",itemid,targetActorID));
		MsgData_cReqDuoBao msg = new MsgData_cReqDuoBao();
		msg.itemid = itemid;
		msg.targetActorID = targetActorID;
		CoreEntry.netMgr.send(130, 5, msg);
	}

	// 推送夺宝战斗列表
	public void sendReqDuoBaoBattleList()
	{
		LogMgr.UnityLog(string.Format("sendReqDuoBaoBattleList"));
		CoreEntry.netMgr.send(130, 11);
	}

	// 点击扫荡
	public void sendReqDuoBaoSweep(int itemid,int targetActorID)
	{
		LogMgr.UnityLog(string.Format("sendReqDuoBaoSweep itemid:{0} targetActorID:{1}",itemid,targetActorID));
		MsgData_cReqDuoBaoSweep msg = new MsgData_cReqDuoBaoSweep();
		msg.itemid = itemid;
		msg.targetActorID = targetActorID;
		CoreEntry.netMgr.send(130, 9, msg);
	}

	// 发送战斗 结果
	public void sendReqDuoBaoFinish(byte iswin)
	{
		// Called before the result message is built, in the same order as the sky ladder and
		// mining finish methods.
		CoreEntry.gGameMgr.SendJiaoyanData();
		LogMgr.UnityLog(string.Format("sendReqDuoBaoFinish iswin:{0}",iswin));
		MsgData_cReqDuoBaoFinish msg = new MsgData_cReqDuoBaoFinish();
		msg.iswin = iswin;
		CoreEntry.netMgr.send(130, 10, msg);
	}
	// 推送夺宝数据
	public void sendReqDuoBaoData()
	{
		// The log text names a different request from the method, but the request actually sent is
		// the bare ID 130/6.
		LogMgr.UnityLog(string.Format("sendReqDuoBaoNotWarLeftTime"));
		CoreEntry.netMgr.send(130, 6);
	}

	// 购买未战斗宝物
	public void sendReqDuoBaoBuyNotWarItem(int itemid, int type)
	{
		// type is sent as a full int without checks, alongside the item id, with ID 130/7.
		LogMgr.UnityLog(string.Format("sendReqDuoBaoBuyNotWarItem itemid:{0} type:{1}",itemid,type));
		MsgData_cReqDuoBaoNotWarItem msg = new MsgData_cReqDuoBaoNotWarItem();
		msg.itemid = itemid;
		msg.type = type;
		CoreEntry.netMgr.send(130, 7, msg);
	}

	// 合成宝物
	public void sendReqDuoBaoComposeItem(int baowuItemID)
	{
		LogMgr.UnityLog(string.Format("sendReqDuoBaoComposeItem baowuItemID:{0}",baowuItemID));
		MsgData_cReqDuoBaoComposeItem msg = new MsgData_cReqDuoBaoComposeItem();
		msg.baowuitemid = baowuItemID;
		CoreEntry.netMgr.send(130, 8, msg);
	}


	// 请求征战天下数据
	public void sendReqZhengzhantianxiaData()
	{
		LogMgr.UnityLog(string.Format("sendReqZhengzhantianxiaData"));
		CoreEntry.netMgr.send(142, 26);
	}
	
	// 请求征战天下挑战
	public void sendReqZhengzhantianxia(int actid, int mapid)
	{
		// The log prints mapid before actid, while the message fields are filled in the opposite
		// order. The wire layout is defined by the message class, not by this order.
		LogMgr.UnityLog(string.Format("sendReqZhengzhantianxia mapid:{0} actid:{1}", mapid, actid));
		MsgData_cReqZhengzhantianxia msg = new MsgData_cReqZhengzhantianxia();
		msg.actid = actid;
		msg.mapid = mapid;
		CoreEntry.netMgr.send(142, 27, msg);
	}

	// 请求八卦阵数据
	public void sendReqBaguazhenData()
	{
		LogMgr.UnityLog(string.Format("sendReqBaguazhenData"));
		CoreEntry.netMgr.send(142, 44);
	}
	
	// 请求八卦阵挑战
	public void sendReqBaguazhenChallenge(int actid, int mapid)
	{
		// Baguazhen uses IDs 142/44 and 142/45, one pair of the 142-group challenge modes listed
		// here.
		LogMgr.UnityLog(string.Format("sendReqBaguazhenChallenge mapid:{0} actid:{1}", mapid, actid));
		MsgData_cReqBaguazhenChallenge msg = new MsgData_cReqBaguazhenChallenge();
		msg.actid = actid;
		msg.mapid = mapid;
		CoreEntry.netMgr.send(142,45, msg);
	}
	
	// 请求南蛮入侵数据
	public void sendReqNanmanruqinData()
	{
		LogMgr.UnityLog(string.Format("sendReqNanmanruqinData"));
		CoreEntry.netMgr.send(142, 46);
	}
	
	// 请求南蛮入侵挑战
	public void sendReqNanmanruqinChallenge(int mapid = 0)
	{
		// mapid defaults to 0 when callers omit it, and the message is built before the log line.
		MsgData_cNanmanruqinChallenge msg = new MsgData_cNanmanruqinChallenge();
		msg.mapid = mapid;
		LogMgr.UnityLog(string.Format("sendReqNanmanruqinChallenge mapid:{0}", mapid));
		CoreEntry.netMgr.send(142,47, msg);
	}
	
	// 请求南蛮入侵胜利经验
	public void sendReqNanmanruqinAward(byte iswin, byte waveno)
	{
		if (waveno < 0) {
			MainPanelMgr.Instance.ShowDialog("CheatTips", true);
			return;
		}
		// Reports a Nanmanruqin wave result, sending both bytes unchanged with ID 142/48.
		LogMgr.UnityLog(string.Format("sendReqNanmanruqinAward iswin:{0} waveno:{1}", iswin, waveno));
		MsgData_cReqNanmanruqinAward msg = new MsgData_cReqNanmanruqinAward();
		msg.iswin = iswin;
		msg.waveno = waveno;
		CoreEntry.netMgr.send(142,48, msg);
	}

	// 请求王者霸业数据
	public void sendReqWangzhebayeData()
	{
		LogMgr.UnityLog(string.Format("sendReqWangzhebayeData"));
		CoreEntry.netMgr.send(142, 28);
	}
	
	// 请求王者霸业挑战列表
	public void sendReqWangzhebayeChallengeList(int stateid)
	{
		// Wangzhebaye requests span 142/28 to 142/33. The challenge itself is 29, while the list
		// request for a state is 30.
		LogMgr.UnityLog(string.Format("sendReqWangzhebayeChallengeList stateid:{0}", stateid));
		MsgData_cReqWangzhebayeChallengeList msg = new MsgData_cReqWangzhebayeChallengeList();
		msg.stateid = stateid;
		CoreEntry.netMgr.send(142,30, msg);
	}
	
	// 请求王者霸业挑战
	public void sendReqWangzhebaye(int challengeid)
	{
		LogMgr.UnityLog(string.Format("sendReqWangzhebaye challengeid:{0}", challengeid));
		MsgData_cReqWangzhebaye msg = new MsgData_cReqWangzhebaye();
		msg.challengeid = challengeid;
		CoreEntry.netMgr.send(142,29, msg);
	}

	//请求王者霸业购买次数
	public void sendReqWangzhebayeBuyTimes()
	{
		LogMgr.UnityLog(string.Format("sendReqWangzhebayeBuyTimes"));
		CoreEntry.netMgr.send(142, 31);
	}
	
	// 请求王者霸业刷新
	public void sendReqWangzhebayeRefresh(int stateid)
	{
		LogMgr.UnityLog(string.Format("sendReqWangzhebayeRefresh stateid:{0}", stateid));
		MsgData_cReqWangzhebayeRefresh msg = new MsgData_cReqWangzhebayeRefresh();
		msg.stateid = stateid;
		CoreEntry.netMgr.send(142,32, msg);
	}
	
	// 请求王者霸业刷新推送
	public void sendReqWangzhebayeRefreshMsg()
	{
		LogMgr.UnityLog(string.Format("sendReqWangzhebayeRefreshMsg"));
		CoreEntry.netMgr.send(142, 33);
	}

	/// <summary>
	/// Seven-day requests use 142/58 to 142/61. The Ex methods below reuse the same message classes
	/// with 142/64 to 142/67, so only the ID separates the two sets.
	/// </summary>
	public void sendReqSevenDayInfo()
	{
		LogMgr.UnityLog("sendReqSevenDayInfo");

		CoreEntry.netMgr.send(142, 58);
	}

	public void sendReqTakeSevenDayAward(int day)
	{
		// A negative day returns without a dialog. Otherwise day is cast to byte, so for example
		// 256 would be sent as 0.
		if (day < 0) {
			return;
		}
		LogMgr.UnityLog("sendReqTakeSevenDayAward");

		MsgData_cReqTakeSevenDayAward msg = new MsgData_cReqTakeSevenDayAward();
		msg.day = (byte)day;
		CoreEntry.netMgr.send(142, 59, msg);
	}

	public void sendReqTakeSevenDayPay(int day)
	{
		if (day < 0) {
			return;
		}
		LogMgr.UnityLog("sendReqTakeSevenDayPay");

		MsgData_cReqTakeSevenDayPay msg = new MsgData_cReqTakeSevenDayPay();
		msg.day = (byte)day;
		CoreEntry.netMgr.send(142, 60, msg);
	}

	public void sendReqTakeSevenDayBuy(int day)
	{
		if (day < 0) {
			return;
		}
		LogMgr.UnityLog(string.Format("sendReqTakeSevenDayBuy day: {0}", day));

		MsgData_cReqTakeSevenDayBuy msg = new MsgData_cReqTakeSevenDayBuy();
		msg.day = (byte)day;
		CoreEntry.netMgr.send(142, 61, msg);
	}

	public void sendReqSevenDayInfoEx()
	{
		LogMgr.UnityLog("sendReqSevenDayInfoEx");
		
		CoreEntry.netMgr.send(142, 64);
	}

	public void sendReqTakeSevenDayAwardEx(int day)
	{
		if (day < 0) {
			return;
		}
		// The log text is the same as the non-Ex award request, so the logs cannot tell 142/59 and
		// 142/65 apart.
		LogMgr.UnityLog("sendReqTakeSevenDayAward");
		
		MsgData_cReqTakeSevenDayAward msg = new MsgData_cReqTakeSevenDayAward();
		msg.day = (byte)day;
		CoreEntry.netMgr.send(142, 65, msg);
	}

	public void sendReqTakeSevenDayPayEx(int day)
	{
		if (day < 0) {
			return;
		}
		LogMgr.UnityLog("sendReqTakeSevenDayPayEx");
		
		MsgData_cReqTakeSevenDayPay msg = new MsgData_cReqTakeSevenDayPay();
		msg.day = (byte)day;
		CoreEntry.netMgr.send(142, 66, msg);
	}

	public void sendReqTakeSevenDayBuyEx(int day)
	{
		if (day < 0) {
			return;
		}
		LogMgr.UnityLog(string.Format("sendReqTakeSevenDayBuyEx day: {0}", day));
		
		MsgData_cReqTakeSevenDayBuy msg = new MsgData_cReqTakeSevenDayBuy();
		msg.day = (byte)day;
		CoreEntry.netMgr.send(142, 67, msg);
	}


	/// <summary>
	/// Buys extra Nanmanruqin attempts with the bare ID 142/68.
	/// </summary>
	public void sendReqNanmanruqinbuytime()
	{
		LogMgr.UnityLog(string.Format("sendReqNanmanruqinbuytime"));
		CoreEntry.netMgr.send(142, 68);
	}

	// 请求每日副本数据
	public void sendReqRichangfubenData()
	{
		LogMgr.UnityLog(string.Format("sendReqRichangfubenData"));
		CoreEntry.netMgr.send(142, 34);
	}
	
	// 请求每日副本切换
	public void sendReqRichangfubenChallengeList()
	{
		LogMgr.UnityLog(string.Format("sendReqRichangfubenChallengeList"));
		CoreEntry.netMgr.send(142, 36);
	}
	
	// 请求每日副本挑战
	public void sendReqRichangfuben(int challengeid)
	{
		// Daily dungeon requests use 142/34 to 142/37. The challenge at 35 carries the chosen
		// challenge id as an int.
		LogMgr.UnityLog(string.Format("sendReqRichangfuben challengeid:{0}", challengeid));
		MsgData_cReqRichangfuben msg = new MsgData_cReqRichangfuben();
		msg.challengeid = challengeid;
		CoreEntry.netMgr.send(142,35, msg);
	}
	
	// 请求每日副本刷新
	public void sendReqRichangfubenRefresh()
	{
		LogMgr.UnityLog(string.Format("sendReqRichangfubenRefresh"));
		CoreEntry.netMgr.send(142, 37);
	}

	/// 请求战场数据
	public void sendReqZhanchangData()
	{
		LogMgr.UnityLog(string.Format("sendReqZhanchangData"));
		CoreEntry.netMgr.send(142, 49);
	}
	
	/// <summary>
	/// id defaults to 1 and is cast to byte into challengeid, so values above 255 wrap.
	/// </summary>
	public void sendReqZhanchangChallenge(int id = 1)
	{
		MsgData_cReqZhanchangChallenge msg = new MsgData_cReqZhanchangChallenge();
		msg.challengeid = (byte)id;
		LogMgr.UnityLog(string.Format("sendReqZhanchangChallenge"));
		CoreEntry.netMgr.send(142,50, msg);
	}
	
	public void sendReqZhanchangFinish(byte iswin)
	{
		MsgData_cReqZhanchangFinish msg = new MsgData_cReqZhanchangFinish();
		msg.iswin = iswin;
		// The log reads iswin back from the message, which has just been set from the argument.
		LogMgr.UnityLog(string.Format("sendReqZhanchangFinish iswin:{0}", msg.iswin));
		CoreEntry.netMgr.send(142,51, msg);
	}

	public void sendReqYuanZhengData()
	{
		LogMgr.UnityLog(string.Format("sendReqYuanZhengData"));
		CoreEntry.netMgr.send(142, 38);
	}
	
	public void sendReqYuanZhengChallenge(byte challengeid)
	{
		MsgData_cReqYuanZhengChallenge msg = new MsgData_cReqYuanZhengChallenge();
		msg.challengeid = challengeid;
		LogMgr.UnityLog(string.Format("sendReqYuanZhengChallenge challengeid:{0}", challengeid));
		CoreEntry.netMgr.send(142,39, msg);
	}

	/// <summary>
	/// Both HP arrays must be non-null. Each is copied element by element into a new list, and its
	/// length is cast to byte into the matching count field.
	/// </summary>
	public void sendReqYuanZhengFinish(byte iswin, MsgData_cardhp[] targethplist, MsgData_cardhp[] selfhplist)
	{
		MsgData_cReqYuanZhengFinish msg = new MsgData_cReqYuanZhengFinish();
		msg.iswin = iswin;
		msg.targethpcount = (byte)targethplist.Length;
		msg.targethplist = new List<MsgData_cardhp>();
		for (int i = 0; i < targethplist.Length; i++)
		{
			msg.targethplist.Add(targethplist[i]);
		}
		msg.selfhpcount = (byte)selfhplist.Length;
		msg.selfhplist = new List<MsgData_cardhp>();
		for (int i = 0; i < selfhplist.Length; i++)
		{
			msg.selfhplist.Add(selfhplist[i]);
		}
		// The counts logged here are the byte-cast values, so they show any wrap, for example 256
		// entries logged as 0.
		LogMgr.UnityLog(string.Format("sendReqYuanZhengFinish iswin:{0} targethpcount:{1} selfhpcount:{2}", msg.iswin, msg.targethpcount, msg.selfhpcount));
		CoreEntry.netMgr.send(142,41, msg);
	}

	public void sendReqYuanZhengGetAward(byte awardid)
	{
		MsgData_cReqYuanZhengGetAward msg = new MsgData_cReqYuanZhengGetAward();
		msg.awardid = awardid;
		// awardid is sent unchanged with ID 142/40, which sits below the finish request's 41.
		LogMgr.UnityLog(string.Format("sendReqYuanZhengGetAward awardid:{0}", awardid));
		CoreEntry.netMgr.send(142,40, msg);
	}

	public void sendReqYuanZhengReset()
	{
		LogMgr.UnityLog(string.Format("sendReqYuanZhengReset"));
		CoreEntry.netMgr.send(142, 42);
	}
	
	public void sendReqYuanZhengBuffRefresh()
	{
		LogMgr.UnityLog(string.Format("sendReqYuanZhengBuffRefresh"));
		CoreEntry.netMgr.send(142, 43);
	}

	//vip礼包信息请求
	public void sendReqGetVipBagInfo()
	{
		// VIP bag and recharge requests use feature group 129.
		LogMgr.UnityLog(string.Format ("sendReqGetVipBagInfo"));
		CoreEntry.netMgr.send (129, 22);
	}

	//vip领取指定vip等级礼包请求
	public void sendReqTakeVipLevelBag(byte viplevel)
	{
		// viplevel is sent unchanged with ID 129/23, and the server decides which levels can be
		// claimed.
		if (viplevel < 0) {
			return;
		}
		LogMgr.UnityLog (string.Format ("sendReqTakeVipLevelBag viplevel:{0}",viplevel));
		MsgData_cReqTakeVipLevelBag msg = new MsgData_cReqTakeVipLevelBag ();
		msg.viplevel = viplevel;
		CoreEntry.netMgr.send (129, 23, msg);
	}

	//领取充值翻倍奖励
	public void sendReqTakeRechargeDailyAward()
	{
		LogMgr.UnityLog (string.Format ("sendReqTakeRechargeDailyAward"));
		CoreEntry.netMgr.send (129, 59);
	}

	public void sendReqGetRechargeInfo()
	{
		// Asks for recharge info with ID 129/58, one below the daily recharge award claim at
		// 129/59.
		LogMgr.UnityLog (string.Format ("sendReqGetRechargeInfo"));
		CoreEntry.netMgr.send (129, 58);
	}
}
}
