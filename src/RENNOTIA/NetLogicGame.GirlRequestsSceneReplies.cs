/*
 * Builds the network requests and handles the replies for NetLogicGame's camp choice, harem and
 * beauty (美人) features, conquer dungeon, bag, scene entities and card list. Each send method fills
 * a MsgData_c* object, or passes null when the request has no body, and hands it to
 * CoreEntry.netMgr.send with a pair of numbers: a message type and a sub-id. Most on* handlers
 * take a MsgData, sometimes cast it to log its fields, and pass the same object on as a GameEvent
 * through CoreEntry.gEventMgr. onCreateMainActor is the login fan-out: once MainRole is
 * initialised it sends the batch of initial data requests, and onPetList later chooses between the
 * first-card flow and GE_LOGINGAME. The state this code reads or writes is m_MsgData_sEnterScene,
 * isInited and teamEraseMask; the last is used by the team bit helpers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENNOTIA
{
	public partial class NetLogicGame
	{
		///////////////////////////////////////request msg/////////////////////////////////////////////////////////////////
		
		/// <summary>
		/// 请求帮派申请列表
		/// </summary>
		public void sendGetGuildAppList()
		{
			LogMgr.UnityLog("sendGetGuildAppList");
			// Passes null as the body, so this request carries only its type 10 and sub-id 55.
			CoreEntry.netMgr.send (10, 55, null);
		}

		//////////////////////////////////////////////////////国家选择//////////////////////////////////////////////////////
		
		public void sendJoinCountry(byte countryid)
		{
			// countryid is stored in the campid field. onCreateMainActor calls this with 1
			// whenever the main role's campid is not already 1.
			MsgData_cJoinCamp msg = new MsgData_cJoinCamp ();
			msg.campid = countryid;
			LogMgr.UnityLog (string.Format("sendJoinCountry countryid:{0}",countryid));
			CoreEntry.netMgr.send (32, 1, msg);
		}		
		
		/////////////////////////////////////////////////////NetLogicHarem.cs/////////////////////////////////////////////////////
		/// <summary>
		/// 请求天下后宫
		/// </summary>
		public void sendReqHaremList()
		{
			LogMgr.UnityLog ("========== request HaremList =============");
			CoreEntry.netMgr.send(144, 1, null);
		}

		/// <summary>
		/// The harem id is a ushort here, so ids above 65535 cannot be passed. itemid names the
		/// item used, and both go out under 144/2.
		/// </summary>
		public void sendComfortHarem(ushort id, uint itemid)
		{
			MsgData_cComforHarem msg = new MsgData_cComforHarem();
			msg.id = id;
			msg.itemid = itemid;
			LogMgr.UnityLog ("========== send ComfortHarem =============");
			CoreEntry.netMgr.send(144, 2, msg);
		}
		
		/// <summary>
		/// Lock-on takes a uint id under sub-id 7, unlike the ushort id that sendComfortHarem
		/// takes.
		/// </summary>
		public void sendLockOnHarem(uint id)
		{
			MsgData_cSelectHarem msg = new MsgData_cSelectHarem();
			msg.id = id;
			LogMgr.UnityLog ("========== send Lock On Harem =============");
			CoreEntry.netMgr.send(144, 7, msg);
		}
		
		/// <summary>
		/// Like sendBeChallengNotes below (144/4), this request (144/3) sends no body.
		/// </summary>
		public void sendBeChallengerHarem()
		{
			LogMgr.UnityLog ("========== sendBeChallengerHarem =============");
			CoreEntry.netMgr.send(144, 3, null);
		}
		
		public void sendBeChallengNotes()
		{
			LogMgr.UnityLog ("========== sendBeChallengNotes =============");
			CoreEntry.netMgr.send(144, 4, null);
		}
		
		/// <summary>
		/// roleid is stored in taractorid, the same field that sendChallengHaremResult fills for
		/// the result of the fight.
		/// </summary>
		public void sendHaremWar(uint roleid)
		{
			MsgData_cHaremWar msg = new MsgData_cHaremWar();
			msg.taractorid = roleid;
			LogMgr.UnityLog ("========== sendHaremWar =============");
			CoreEntry.netMgr.send(144, 5, msg);
		}
		
		/// <summary>
		/// result is passed through as a byte with no range check and is sent under 144/6 together
		/// with the target roleid.
		/// </summary>
		public void sendChallengHaremResult(byte result, uint roleid)
		{
			MsgData_cChallengHaremResult msg = new MsgData_cChallengHaremResult();
			msg.result = result;
			msg.taractorid = roleid;
			LogMgr.UnityLog ("========== sendChallengHaremResult =============");
			CoreEntry.netMgr.send(144, 6, msg);
		}
		///////////////////////////////////////////////////////美人/////////////////////////////////////////////////////
		/// <summary>
		/// 请求信息
		/// </summary>
		public void sendRequestGirlInfo()
		{
			LogMgr.UnityLog ("========== sendRequestGirlInfo =============");
			// No body is sent. onCreateMainActor issues this during login, so beauty data is
			// requested on every main-actor creation.
			CoreEntry.netMgr.send(51, 1, null);
		}
		
		/// <summary>
		/// 服务器返回信息
		/// </summary>
		public void onGetGirlInfo(MsgData msg)
		{
			// Raises GE_GIRL_INFO with the raw message. Nothing is parsed or cached here, so
			// listeners must cast it themselves. The other beauty handlers follow the same
			// pattern.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_INFO, new EventParameter(msg));
		}
		
		/// <summary>
		/// 获取美人错误列表
		/// </summary>
		public void onGetGirlState(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_STATE, new EventParameter(msg));
		}

		/// <summary>
		/// 美人升级
		/// </summary>
		public void sendGirlUpgrade(int type, int itemId, int beautyid)
		{
			// The int arguments are narrowed. opt keeps only the low 8 bits, so type 258 becomes
			// 2, and negative ids wrap to large uint values, so -1 becomes 4294967295.
			MsgData_cBeautyUpgrade msg = new MsgData_cBeautyUpgrade();
			msg.opt = (byte)type;
			msg.itemid = (uint)itemId;
			msg.beautyid = (uint)beautyid;
			LogMgr.UnityLog ("========== sendGirlUpgrade =============");
			CoreEntry.netMgr.send(51, 2, msg);
		}
		/// <summary>
		/// 美人升级结果返回
		/// </summary>
		/// <param name="msg">Message message.</param>
		public void onGirlUpgradeResult(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_UPGRADE, new EventParameter(msg));
		}

		/// <summary>
		/// 获得挑战列表
		/// </summary>
		public void sendChallengeGirlList()
		{
			LogMgr.UnityLog ("========== sendChallengeGirlList =============");
			// Sent with no body under 51/3. The reply's handler, onGetChallengeGirlList, only
			// re-raises it as GE_GIRL_CHALLENGE_LIST.
			CoreEntry.netMgr.send(51, 3, null);
		}

		/// <summary>
		/// 请求挑战列表返回数据
		/// </summary>
		public void onGetChallengeGirlList(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_CHALLENGE_LIST, new EventParameter(msg));
		}

		/// <summary>
		/// 请求对手信息
		/// </summary>
		public void sendGirlChallengeRecord()
		{
			LogMgr.UnityLog ("========== sendGirlChallengeRecord =============");
			CoreEntry.netMgr.send(51, 4, null);
		}

		/// <summary>
		/// 返回对手信息
		/// </summary>
		/// <param name="msg">Message.</param>
		public void onGetGirlChallengeRecord(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_CHALLENGE_RECORD, new EventParameter(msg));
		}

		/// <summary>
		/// 挑战美人
		/// </summary>
		public void sendRequestChallengeGirl(uint actorId, byte type, uint beautyid)
		{
			// Unlike sendChallengeGirlFinish, this takes uint and byte values, so the caller does
			// any narrowing before calling.
			MsgData_cBeautyWarTar msg = new MsgData_cBeautyWarTar();
			msg.taractorid = actorId;
			msg.wartype = type;
			msg.beautyid = beautyid;
			LogMgr.UnityLog ("========== sendRequestChallengeGirl =============");
			CoreEntry.netMgr.send(51, 5, msg);
		}

		/// <summary>
		/// Ons the request challenge girl result.
		/// </summary>
		/// <param name="msg">Message.</param>
		public void onRequestChallengeGirlResult(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_REQUEST_CHALLENGE, new EventParameter(msg));
		}

		/// <summary>
		/// 完成挑战
		/// </summary>
		public void sendChallengeGirlFinish(int result, int actorId, int type, int beautyid)
		{
			// gGameMgr.SendJiaoyanData is called first, before the finish message is built and
			// sent. Moving it below the send would reverse the order of the two calls.
			CoreEntry.gGameMgr.SendJiaoyanData();
			MsgData_cChallengBeautyResult msg = new MsgData_cChallengBeautyResult();
			// These are narrowed the same way as in sendGirlUpgrade. For example, result 256 is
			// sent as 0 and type 300 as 44.
			msg.result = (byte)result;
			msg.taractorid = (uint)actorId;
			msg.wartype = (byte)type;
			msg.beautyid = (uint)beautyid;
			LogMgr.UnityLog ("========== sendChallengeGirlFinish =============");
			CoreEntry.netMgr.send(51, 6, msg);
		}

		/// <summary>
		/// 挑战结果
		/// </summary>
		public void onGetGirlChallengeFinish(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_CHALLENGE_RESULT, new EventParameter(msg));
		}

		/// <summary>
		/// 戒指防守阵容
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="beautyid">Beautyid.</param>
		/// <param name="items">Items.</param>
		public void sendSetRobTeam(int type, int beautyid, List<int> items)
		{
			// Each int in items is cast to a byte, keeping only its low 8 bits, so 300 becomes 44
			// and -1 becomes 255. items must not be null. An empty list sends cnt 0 with an empty
			// item list.
			List<byte> list = new List<byte>();
			for (int i=0;i<items.Count;i++)
			{
				list.Add((byte)items[i]);
			}
			MsgData_cSetBeautyRobTeamInfo msg = new MsgData_cSetBeautyRobTeamInfo();
			msg.type = (byte)type;
			msg.beautyid = (uint)beautyid;
			// cnt is taken from the converted list rather than from a parameter, so it always
			// matches the item list, up to 255 entries. Past that the byte cast wraps, so 256
			// entries give cnt 0.
			msg.cnt = (byte)list.Count;
			msg.items = list;
			// Sent under 51/15 without a log line.
			CoreEntry.netMgr.send(51, 15, msg);
		}

		/// <summary>
		/// 设置阵容回复
		/// </summary>
		/// <param name="msg">Message.</param>
		public void onSetRobTeamResult(MsgData msg)
		{	
			MsgData_sSetBeautyRobTeamResult result = msg as MsgData_sSetBeautyRobTeamResult;
			// The event carries the original msg, not the cast result, so listeners receive it
			// even if it is not a MsgData_sSetBeautyRobTeamResult.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_SET_ROB_TEAM, new EventParameter(msg));
		}

		/// <summary>
		/// 锁仙
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void sendLockOnGirl(int id)
		{
			MsgData_cSelectBeauty msg = new MsgData_cSelectBeauty();
			// The int id is cast to uint, so negative values wrap instead of being rejected.
			msg.id = (uint)id;
			LogMgr.UnityLog ("========== sendLockOnGirl =============");
			CoreEntry.netMgr.send(51, 8, msg);
		}

		/// <summary>
		/// 获得新美人
		/// </summary>
		public void onGetNewGirl(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_GET_NEW, new EventParameter(msg));
		}

		/// <summary>
		/// 升级情眼
		/// </summary>
		public void sendGirlSkillUpgrade()
		{
			LogMgr.UnityLog ("========== sendGirlSkillUpgrade =============");
			// No body is sent: the request names no beauty or skill, only its type 51 and sub-id
			// 7.
			CoreEntry.netMgr.send(51, 7, null);
		}
		/// <summary>
		/// 升级情眼结果返回
		/// </summary>
		/// <param name="msg">Message message.</param>
		public void onGirlSkillUpgradeResult(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_GIRL_SKILL_UPGRADE_RESULT, new EventParameter(msg));
		}

		/// <summary>
		/// 使用额外经验道具
		/// </summary>
		public void sendGirlAddExtraExp(sbyte type, int exp)
		{
			MsgData_cBeautyAddExp msg = new MsgData_cBeautyAddExp();
			msg.opt = type;
			// exp is narrowed to a signed 16-bit short, so values outside -32768..32767 wrap;
			// 40000 is sent as -25536. type is already an sbyte and is stored in opt unchanged.
			msg.exp = (short)exp;
			LogMgr.UnityLog ("========== sendGirlAddExtraExp =============");
			CoreEntry.netMgr.send(51, 9, msg);
		}

		/// <summary>
		/// 请求美人游历信息
		/// </summary>
		public void sendGirlJourneyInfo()
		{
			// Journey info request, 51/10. It sends no body and writes no log line.
			CoreEntry.netMgr.send(51, 10, null);
		}
		/// <summary>
		/// 获得美人游历信息回来
		/// </summary>
		/// <param name="msg">Message message.</param>
		public void onGetGirlJourneyInfo(MsgData msg)
		{
			MsgData_sBeautyTravelList list = msg as MsgData_sBeautyTravelList;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GIRL_JOURNEY_INFO, new EventParameter(msg));
		}

		/// <summary>
		/// 开始游历
		/// </summary>
		public void sendStartJourney(int type, int girlId, int pos1, int pos2, int pos3)
		{
			// Every int is cast down: type becomes the timetype byte and each position becomes a
			// byte. All three position fields are always set, whatever values the caller passes.
			MsgData_cSelectBeautyTravel msg = new MsgData_cSelectBeautyTravel();
			msg.timetype = (byte)type;
			msg.beautyid = (uint)girlId;
			msg.pos1 = (byte)pos1;
			msg.pos2 = (byte)pos2;
			msg.pos3 = (byte)pos3;
			CoreEntry.netMgr.send(51, 12, msg);
		}
		/// <summary>
		/// 开启游历的回应
		/// </summary>
		/// <param name="msg">Message message.</param>
		public void onStartJourneyResult(MsgData msg)
		{
			MsgData_sSelectBeautyTravelResult result = msg as MsgData_sSelectBeautyTravelResult;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GIRL_START_JOURNEY, new EventParameter(msg));
		}

		/// <summary>
		/// 游历收获
		/// </summary>
		public void sendTakeJourneyAward(int girlId)
		{
			// Journey prizes are claimed under 51/13 with only the beauty id. sendTakeRobAward
			// below uses 51/14 and adds an actorid.
			MsgData_cGetBeautyTravelPrize msg = new MsgData_cGetBeautyTravelPrize();
			msg.beautyid = (uint)girlId;
			CoreEntry.netMgr.send(51, 13, msg);
		}

		
		/// <summary>
		/// 掠夺收获
		/// </summary>
		public void sendTakeRobAward(uint actorid, uint beautyid)
		{
			MsgData_cGetBeautyRobPrize msg = new MsgData_cGetBeautyRobPrize();
			msg.actorid = actorid;
			msg.beautyid = beautyid;
			CoreEntry.netMgr.send(51, 14, msg);
		}

		/// <summary>
		/// 收获结果返回
		/// </summary>
		/// <param name="msg">Message msg.</param>
		public void onGetJourneyAward(MsgData msg)
		{
			MsgData_sBeautyTravelPrizeResult result = msg as MsgData_sBeautyTravelPrizeResult;
			// As in onSetRobTeamResult, the unmodified msg is what listeners of
			// GE_MSG_GIRL_JOURNEY_AWARD receive.
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GIRL_JOURNEY_AWARD, new EventParameter(msg));
		}

		/// <summary>
		/// Counterpart of onGetJourneyAward for rob prizes. It raises GE_MSG_GIRL_ROB_AWARD with
		/// the message as received.
		/// </summary>
		public void onGetRobAward(MsgData msg)
		{
			MsgData_sGetBeautyRobPrizeResult result = msg as MsgData_sGetBeautyRobPrizeResult;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GIRL_ROB_AWARD, new EventParameter(msg));
		}
		
		/// <summary>
		/// 美人掠夺列表
		/// </summary>
		public void sendGirlRobList()
		{
			// Rob list request, 51/11, sent with no body. onGetGirlRobList below raises
			// GE_MSG_GIRL_ROB_LIST for the reply.
			CoreEntry.netMgr.send(51, 11, null);
		}
		/// <summary>
		/// 获得掠夺列表
		/// </summary>
		public void onGetGirlRobList(MsgData msg)
		{
			MsgData_sBeautyRobList result = msg as MsgData_sBeautyRobList;
			CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GIRL_ROB_LIST, new EventParameter(msg));
		}

		/////////////////////////////////////////NetLogicFuben/////////////////////////////////////////////////
		/// <summary>
		/// Sends the req conquer score.
		/// </summary>
		public void sendReqConquerScore(int mapID, ushort score)
		{
			// mapID goes into the mapid field and score stays a ushort. This uses type 20, which
			// all the conquer and treasure-chest requests in this block share.
			MsgData_cBushidoScore msg = new MsgData_cBushidoScore();
			msg.mapid = mapID;
			msg.score = score;
			LogMgr.UnityLog ("========== sendReqConquerScore =============");
			CoreEntry.netMgr.send(20, 27, msg);
		}
		
		/// <summary>
		/// Sends the req conquer sweep.
		/// </summary>
		public void sendReqConquerSweep()
		{
			LogMgr.UnityLog ("========== sendReqConquerSweep =============");
			// The sweep, state, reset and reward requests (sub-ids 28 to 31) all send null as the
			// body.
			CoreEntry.netMgr.send(20, 28, null);
		}
		
		/// <summary>
		/// Sends the req conquer state.
		/// </summary>
		public void sendReqConquerState()
		{
			LogMgr.UnityLog ("========== sendReqConquerState =============");
			CoreEntry.netMgr.send(20, 29, null);
		}
		
		/// <summary>
		/// Sends the req conquer reset.
		/// </summary>
		public void sendReqConquerReset()
		{
			LogMgr.UnityLog ("========== sendReqConquerReset =============");
			CoreEntry.netMgr.send(20, 30, null);
		}
		

		
		/// <summary>
		/// Sends the req conquer reward.
		/// </summary>
		public void sendReqConquerReward()
		{
			LogMgr.UnityLog ("========== sendReqConquerReward =============");
			CoreEntry.netMgr.send(20, 31, null);
		}
		
		/// <summary>
		/// Gets the req conquer pass reward.
		/// </summary>
		/// <param name="fbid">Fbid.</param>
		public void sendReqConquerPassReward(ushort fbid)
		{
			LogMgr.UnityLog ("========== sendReqConquerPassReward =============");
			// fbid is the only field of the pass-prize message sent under 20/34.
			MsgData_cGetBushidoPassPrize msg = new MsgData_cGetBushidoPassPrize ();
			msg.fbid = fbid;
			CoreEntry.netMgr.send(20, 34, msg);
		}
		
		/// <summary>
		/// Sends the req conquer team info.
		/// </summary>
		public void sendReqConquerTeamInfo()
		{
			LogMgr.UnityLog ("========== sendReqConquerTeamInfo =============");
			// An empty MsgData_cGetBushidoTeamInfo object is sent rather than null, unlike the
			// conquer requests above that carry no body.
			MsgData_cGetBushidoTeamInfo msg = new MsgData_cGetBushidoTeamInfo ();
			CoreEntry.netMgr.send(20, 32, msg);
		}
		
		/// <summary>
		/// Sends the req conquer team set.
		/// </summary>
		/// <param name="opt">Opt.</param>
		/// <param name="fbid">Fbid.</param>
		/// <param name="cnt">Cnt.</param>
		/// <param name="items">Items.</param>
		public void sendReqConquerTeamSet(byte opt, ushort fbid, byte cnt, List<MsgData_sC2SBushidoTeamInfo> items)
		{
			LogMgr.UnityLog ("========== sendReqConquerTeamSet =============");
			MsgData_cBushidoTeamSet msg = new MsgData_cBushidoTeamSet ();
			msg.opt = opt;
			msg.fbid = fbid;
			// cnt is sent exactly as passed and is not checked against items.Count, so the caller
			// must keep the two consistent.
			msg.cnt = cnt;
			msg.items = items;
			CoreEntry.netMgr.send(20, 33, msg);
		}

		/// <summary>
		/// 请求获取宝箱奖励
		/// </summary>
		/// <param name="infoList">Info list.</param>
		/// <param name="count">Count.</param>
		public void sendReqGetBaoXiangAward(List<MsgData_BaoXiangAwardInfo> infoList ,byte count)
		{
			LogMgr.UnityLog ("========== sendReqGetBaoXiangAward =============");
			MsgData_cReqGetBaoXiangAward msg = new MsgData_cReqGetBaoXiangAward();
			msg.items = infoList;
			// As in sendReqConquerTeamSet, ncnt comes from the caller and is not derived from
			// infoList.
			msg.ncnt = count;
			CoreEntry.netMgr.send(20, 36, msg);
		}

		//////////////////////////////////////////end///////////////////////////////////////////////////////////////////


		///////////////////////////////////////////response msg//////////////////////////////////////////////////////////////
		
		
		/// <summary>
		/// Ons the Heartbeat
		/// </summary>
		public void onHeartBeat(MsgData msg)
		{		
			// The reply is only cast. This handler raises no event and stores nothing.
			MsgData_sHeartBeat result = msg as MsgData_sHeartBeat;
		}
		/// <summary>
		/// 进入场景
		/// </summary>
		public void onEnterScene(MsgData msg)
		{		
			//切换场景菊花
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_CONNECTINFO, new EventParameter(7));
			
			// msg is expected to be a MsgData_sEnterScene. The log line below reads its fields at
			// once, so a message of any other type would throw there.
			MsgData_sEnterScene result = msg as MsgData_sEnterScene;
			LogMgr.UnityWarning(string.Format("############## onEnterScene mapid:{0} sceneid:{1} x:{2} y:{3}", 
			                                 result.mapid,result.sceneid,result.x,result.y));
			// The main role is updated with the full message first, before the cached ids and the
			// event below.
			MainRole.Instance.onEnterScene(result);  //必须设置

			
			// m_MsgData_sEnterScene is created on the first scene entry and reused afterwards.
			// Only mapid and sceneid are copied into it; x and y are not.
			if(m_MsgData_sEnterScene==null)
			{
				m_MsgData_sEnterScene = new MsgData_sEnterScene();
			}
			m_MsgData_sEnterScene.mapid = result.mapid;
			m_MsgData_sEnterScene.sceneid = result.sceneid;

			// Listeners hear about scene entry only when isInited is true. Entries before that
			// still update MainRole and the cached ids.
			if(isInited)
				CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, new EventParameter(msg));
		}

		/// <summary>
		/// 请求心跳
		/// </summary>
		public void sendHeartbeat()
		{
			// A new heartbeat message is built on every call and sent as type 0, sub-id 2.
			MsgData_cHeartbeat msg = new MsgData_cHeartbeat();
			CoreEntry.netMgr.send(0, 2, msg);
		}

		/// <summary>
		/// Ons the create main actor.
		/// </summary>
		public void onCreateMainActor(MsgData msg)
		{
			MsgData_sCreateMainActor result = msg as MsgData_sCreateMainActor;
			LogMgr.UnityLog(string.Format("onCreateMainActor handle:{0} mapid:{1} sceneid:{2} isfirstlogin:{3} firstlogintime:{4}",
			                              result.handle,result.mapid,result.sceneid,result.isfirstlogin,result.actor_db_data.firstlogintime));
			// MainRole is initialised before the request burst below because later steps read
			// MainRole.Instance.guildid and campid.
			MainRole.Instance.onInit(result);  //必须设置

            SendReqActivityOnOffCfg();
            // i runs from 1 up to 16 and stops before 17, so exactly 16 activity data requests go
            // out, one per id.
            for (int i = 1; i < 17; ++i) { SendReqActivityDataCfg((ushort)i); }

            // 初始化区域ID
            sendAreaId((ushort)ClientSetting.Instance.GetIntValue("areaid"));

            //发送获取世界BOSS的信息
            WorldBossDataMGr.Instance.GetWorldBossData();

            sendRequestGirlInfo();   // 美人数据

            sendQueryItems(); // 物品数据

            sendReqSevenDayInfo(); // 7日签到数据

            sendReqSevenDayInfoEx(); // 超值豪礼数据 (普通充值)

            sendReqSkillJoinAtkList();

            sendGuildSkillInfo();	//帮派信息

            sendPetGetList(); //游历数据

            sendGetFubenPassList(); //副本信息

            //章节奖励信息
            sendGetChapterAwardInfo();

            //新手指引信息
            sendGetGuideRecordList();

            //天梯系统信息
            sendReqSkyLadderRankList();
            sendReqSkyLadderExchangeItemList();
            sendReqSkyLadderChallengeList();

            sendReqFriendList(); //好友列表数据
            sendReqFriendRecommend(); //推荐好友列表数据

            //夺宝相关的信息
            sendReqLotteryData();

            //豪礼礼包领取列表
            sendReqGetVipBagInfo();

            //请求领取充值信息
            sendReqGetRechargeInfo();

            // 请求关于充值累计
            sendReqRechargeAwardResult();

            //获取折扣的时间
            sendBuyTiliTimes();

            //获取幸运庄家领取的时间
            sendBuyHuoliTimes();

            //获取绑定仙玉领取的时间
            sendBuyGoldTimes();

            //给我收集7日登陆每日礼金的信息
            sendReqGetSevendayLoginList();

            // 请求开服活动是否开启
            sendReqReqActivityIsOpen(1);

            //每日任务数据
            sendDailyTaskInfo();

            //成就数据
            sendGetAchieveData();

            //竞技场数据1V1
            sendReqRealTimePK1V1Data();

            //组队BOSS
            sendReqTeamBossData();

            //寻宝NPC
            sendReqStoneNPC();

            // Guild boss info is requested whether or not the role belongs to a guild. The guild
            // info and member requests below are sent only when guildid is nonzero.
            sendGetGuildBossInfo();

            if (MainRole.Instance.guildid != 0)
            {
                sendGetGuildInfo(); //公会信息
                sendGetGuildMember(); //公会成员信息
            }

            SendGetGodCardBoxInfo();		//神卡盒子

            SendReqDianJiangTaiInfo();	//点将台信息

            // If campid is anything other than 1, the client immediately requests to join camp 1
            // through sendJoinCountry.
            if (MainRole.Instance.campid != 1)
                sendJoinCountry(1);	//巨龙部落

            // sendReqSkillJoinAtkList is also called earlier in this method, so it is issued twice
            // per main-actor creation.
            sendReqSkillJoinAtkList();	//心法技能信息

            //刷新宝物活动
            sendGetBaoWuHdInfo();

            //宝物闯关
            SendReqZCJBInfo();

			//商店
			Instance.sendReqStoreList ();

			
			// GE_MSG_MAINACTOR_CREATE is raised only after every request above has been issued.
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_MAINACTOR_CREATE, new EventParameter(msg));

			// MainPanelHintMgr.Instance.SendMsg is the last step, after the main-actor event has
			// been triggered.
			MainPanelHintMgr.Instance.SendMsg();
		}

		/// <summary>
		/// 主角属性变化
		/// </summary>
		public void onMainPlayerProperty(MsgData msg)
		{
			MsgData_sMainactorPropertyChange result = msg as MsgData_sMainactorPropertyChange;
			// Property changes go straight to MainRole.Instance.onMainRoleProperty. No event is
			// raised here.
			MainRole.Instance.onMainRoleProperty(result);  //必须设置
		}

		//==========================================折扣商店============================================================

		/// <summary>
		/// 获取给折扣商店购买次数
		/// </summary>
		public void onBuyDiscountStoresTime(MsgData msg)
		{
			MsgData_sBuyTiliTimes result = msg as MsgData_sBuyTiliTimes;
			// The discount-store count arrives as MsgData_sBuyTiliTimes. Its times field is logged
			// before GE_MSG_DISCOUNT_STORES_BUY_TIME is raised.
			LogMgr.UnityLog(string.Format("onBuyDiscountStoresTime times:{0} ",result.times));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_DISCOUNT_STORES_BUY_TIME, new EventParameter(msg));
		}

		//===============点将豪强辅助界面返回==========================================================================
		public void onGetDominateInfo(MsgData msg)
		{
			// Each of the three dominate-assist handlers forwards its message unparsed, to the
			// INFO, AWARD and UPDATE events respectively.
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_DOMINATEASSIT_INFO, new EventParameter(msg));
		}

		public void onGetDominateAward(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_DOMINATEASSIT_AWARD, new EventParameter(msg));
		}

		public void onGetDominateUpdata(MsgData msg)
		{
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_DOMINATEASSIT_UPDATE, new EventParameter(msg));
		}

		//======================折扣商店时间============================================================

		/// <summary>
		/// 折扣商店时间返回  ---体力商店
		/// </summary>
		/// <param name="msg">Message.</param>
		public void onDiscountStoresRecoveryTime(MsgData msg)
		{
			// Shares MsgData_sTiliRecoveryTime with onTiliRecoveryTime. The two differ only in the
			// log text and the event raised, so which event fires depends on which handler
			// receives the message.
			MsgData_sTiliRecoveryTime result = msg as MsgData_sTiliRecoveryTime;
			LogMgr.UnityLog(string.Format("====onDiscountStoresRecoveryTime singlelefttime:{0} totallefttime:{1}",result.singlelefttime,result.totallefttime));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_DISCOUNT_STORES_RECOVERY_TIME, new EventParameter(msg));
		}

		/// <summary>
		/// 体力商店时间返回  ---体力商店
		/// </summary>
		/// <param name="msg">Message.</param>
		public void onTiliRecoveryTime(MsgData msg)
		{
			MsgData_sTiliRecoveryTime result = msg as MsgData_sTiliRecoveryTime;
			LogMgr.UnityLog(string.Format("====onTiliRecoveryTime singlelefttime:{0} totallefttime:{1}",result.singlelefttime,result.totallefttime));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_TILI_RECOVERY_TIME, new EventParameter(msg));
		}

		/// <summary>
		/// 活力商店时间返回  ---活力商店
		/// </summary>
		/// <param name="msg">Message.</param>
		public void onHuoliRecoveryTime(MsgData msg)
		{
			// Same shape as the tili handler but with MsgData_sHuoliRecoveryTime. Both single and
			// total remaining times are logged.
			MsgData_sHuoliRecoveryTime result = msg as MsgData_sHuoliRecoveryTime;
			LogMgr.UnityLog(string.Format("====onHuoliRecoveryTime singlelefttime:{0} totallefttime:{1}",result.singlelefttime,result.totallefttime));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_HUOLI_RECOVERY_TIME, new EventParameter(msg));
		}


		/// <summary>
		/// 其他角色出现
		/// </summary>
		public void onOtherActorAppear(MsgData msg)
		{
			MsgData_sOtherActorAppear result = msg as MsgData_sOtherActorAppear;
			// Logged at warning level, like scene entry, entity appear and entity disappear.
			// Movement and skill results use UnityLog instead.
			LogMgr.UnityWarning(string.Format("====onOtherActorAppear handle:{0} actorid:{1} x:{2} y:{3}",result.handle,result.entityid,
			                                 result.x, result.y));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_OTHERACTOR_APPEAR, new EventParameter(msg));
		}
		
		/// <summary>
		/// 其他实体出现
		/// </summary>
		public void onEntityAppear(MsgData msg)
		{
			// A null message is dropped here without raising GE_MSG_ENTITY_APPEAR. The other
			// handlers in this file have no such check.
			if(msg==null) return;
			MsgData_sEntityAppear result = msg as MsgData_sEntityAppear;
			LogMgr.UnityWarning(string.Format("====onEntityAppear handle:{0} entityid:{1} x:{2} y:{3} hp:{4}",result.handle,result.entityid,
			                                 result.x, result.y, result.hp));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_ENTITY_APPEAR, new EventParameter(msg));
		}
		
		/// <summary>
		/// 实体消失
		/// </summary>
		public void onEntityDisappear(MsgData msg)
		{
			MsgData_sEntityDisappear result = msg as MsgData_sEntityDisappear;
			LogMgr.UnityWarning(string.Format("====onEntityDisappear handle:{0}",result.handle));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_ENTITY_DISAPPEAR, new EventParameter(msg));
		}

		/// <summary>
		/// 换卡牌
		/// </summary>
		public void onEntitySwitchCard(MsgData msg)
		{
			MsgData_sSwitchCard result = msg as MsgData_sSwitchCard;
			LogMgr.UnityLog(string.Format("====onEntitySwitchCard handle:{0} petuid:{1}",result.handle,result.petuid));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_SWITCHCARD, new EventParameter(msg));
		}
		
		/// <summary>
		/// 实体移动
		/// </summary>
		public void onEntityMove(MsgData msg)
		{
			MsgData_sEntityMove result = msg as MsgData_sEntityMove;
			LogMgr.UnityLog(string.Format("====onEntityMove handle:{0} posx:{1} posy:{2} dir:{3} destx:{4} desty:{5}",result.handle,result.posx,result.posy,
			                              result.dir,result.destx,result.desty));
			// Position, direction and destination are logged. The message itself is passed to
			// GE_MSG_ENTITYMOVE unchanged.
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_ENTITYMOVE, new EventParameter(msg));
		}
		
		/// <summary>
		/// 战斗结果
		/// </summary>
		public void onSkillResult(MsgData msg)
		{
			MsgData_sSkillResult result = msg as MsgData_sSkillResult;
			LogMgr.UnityLog(string.Format("====MsgData_skillResult handle:{0} petuid:{1} skillid:{2} posx:{3} posy:{4} dir:{5} attackhandle:{6}",
			                              result.handle,result.petuid,result.skillid,result.posx,result.posy,result.dir,result.attackhandle));
			// Each hit unit in result.items gets its own log line before the single
			// GE_MSG_SKILLRESULT event. items must be non-null; an empty list logs only the header
			// line.
			for(int i=0; i<result.items.Count; ++i)
			{
				MsgData_skillResultUnit unit = result.items[i];
				LogMgr.UnityLog(string.Format("beattack handle:{0} petuid:{1} hp:{2} damage:{3} damagetype:{4}",
				                              unit.handle,unit.petuid,unit.hp,unit.damage,unit.damagetype));
			}
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_SKILLRESULT, new EventParameter(msg));
		}




		
		
		/// <summary>
		/// 初始化列表
		/// </summary>
		public void onItemList(MsgData msg)
		{
			MsgData_sInitBagItem result = msg as MsgData_sInitBagItem;
			// The count logged is result.items.Count, followed by one line per bag item.
			LogMgr.UnityLog(string.Format("====onItemList cnt:{0}",result.items.Count));
			for(int i=0; i<result.items.Count; ++i)
			{
				MsgData_stBagItemInfo info = result.items[i];
				LogMgr.UnityLog(string.Format("itemguid:{0} itemid:{1} itemstrong:{2} itemlevel:{3} itemquality:{4} itemcnt:{5}",
				                              info.itemguid,info.itemid,info.strong,info.level,info.quality,info.count));
			}
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_INITLIST, new EventParameter(msg));
		}

		/// <summary>
		/// 添加物品
		/// </summary>
		public void onAddItem(MsgData msg)
		{
			MsgData_sAddItem result = msg as MsgData_sAddItem;
			// Added items are not logged; the message goes straight to GE_MSG_BAG_ADDITEM.
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_ADDITEM, new EventParameter(msg));
		}

		/// <summary>
		/// 物品信息更改
		/// </summary>
		public void onItemInfoChange(MsgData msg)
		{
			// Here the whole message is a MsgData_stBagItemInfo, the same type as the entries of
			// the initial bag list in onItemList.
			MsgData_stBagItemInfo result = msg as MsgData_stBagItemInfo;
			LogMgr.UnityLog(string.Format("itemguid:{0} itemid:{1} strong:{2} level:{3}",result.itemguid,result.itemid,result.strong,result.level));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_UPDATEITEM, new EventParameter(msg));
		}
		
		/// <summary>
		/// 卖出物品
		/// </summary>
		public void onSellItem(MsgData msg)
		{
			MsgData_sSellItem result = msg as MsgData_sSellItem;
			LogMgr.UnityLog(string.Format("onSellItem result:{0} itemid:{1} itemcnt:{2} gold:{3}",
			                              result.result,result.itemid,result.itemcnt,result.gold));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_SELLITEM, new EventParameter(msg));
		}
		
		/// <summary>
		/// 删除物品
		/// </summary>
		public void onDelItem(MsgData msg)
		{
			MsgData_sDelItem result = msg as MsgData_sDelItem;
			LogMgr.UnityLog(string.Format("onDelItem itemguid:{0}",result.itemguid));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_DELITEM, new EventParameter(msg));
		}
		
		/// <summary>
		/// 物品数量变化
		/// </summary>
		public void onItemCountChange(MsgData msg)
		{
			MsgData_sItemCountChange result = msg as MsgData_sItemCountChange;
			// series is printed under the label itemguid and cnt under itemcount.
			LogMgr.UnityLog(string.Format("onItemCountChange itemguid:{0} itemcount:{1}",result.series,result.cnt));
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_UPDATEITEMCOUNT, new EventParameter(msg));
		}
		
		public void onUseItemResult(MsgData msg)
		{
			MsgData_sUseItemResult result = msg as MsgData_sUseItemResult;
			LogMgr.UnityLog(string.Format("===========onUseItemResult id:{0} result:{1} cnt:{2}",result.id,result.result,result.cnt));
			// After the id, result and cnt line, each awarded item gets its own log line.
			for(int i=0; i<result.items.Count; ++i)
			{
				MsgData_sAwardItem info = result.items[i];
				LogMgr.UnityLog(string.Format("itemid:{0},itemcnt:{1}",info.itemid,info.itemcnt));
			}

			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_USEITEM, new EventParameter(msg));
		}

		//装备合成
		public void onEquipCompose(MsgData msg)
		{
			MsgData_sEquipCompose result = msg as MsgData_sEquipCompose;
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_COMPOSEITEM, new EventParameter(msg));
		}


        //转移结果
        public void onStoneRefine(MsgData msg)
        {
            MsgData_sStoneRefine result = msg as MsgData_sStoneRefine;
            LogMgr.UnityLog(string.Format("onStoneRefine itemguid:{0}",result.series));
            // The refine, one-key refine, upgrade, NPC and guess results each raise their own
            // GE_MSG_BAG_STONE_* event with the message as received.
            CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_STONE_REFINE, new EventParameter(msg)); 
        }

        //转移一键结果
        public void onStoneRefineOnekey(MsgData msg)
        {
            MsgData_sStoneRefineOnekey result = msg as MsgData_sStoneRefineOnekey;
            LogMgr.UnityLog(string.Format("onStoneRefine result:{0}, soul:{1}",result.ret, result.stonemoney));
            CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_STONE_REFINE_ONEKEY, new EventParameter(msg)); 
        }

        //升级
        public void onStoneUpgrade(MsgData msg)
        {
            MsgData_sStoneUpgrade result = msg as MsgData_sStoneUpgrade;
            LogMgr.UnityLog(string.Format("onStoneRefine result:{0}, olditemguid:{1}",result.ret, result.oldItem));
            CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_STONE_UPGRADE, new EventParameter(msg));
        }
        //请NPC
        public void onStoneNPC(MsgData msg)
        {
            MsgData_sStoneNPC result = msg as MsgData_sStoneNPC;
            LogMgr.UnityLog(string.Format("onStoneNPC result:{0}",result.npcid));
            CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_STONE_GUESS_NPC, new EventParameter(msg));
        }

        //寻宝猜物结果
        public void onStoneGuessResult(MsgData msg)
        {
            MsgData_sStoneGuessResult result = msg as MsgData_sStoneGuessResult;
            LogMgr.UnityLog(string.Format("onStoneGuessResult result:{0}, itemid:{1}",result.result, result.itemid));
            CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_BAG_STONE_GUESS_RESULT, new EventParameter(msg));
        }

		/// <summary>
		/// 获取team对应的位置
		/// </summary>
		/// <returns>The team position.</returns>
		/// <param name="teamlist">Teamlist.</param>
		public byte[] getTeamPos(int teamlist)
		{
			// One byte is returned per team slot, four in all, so teamEraseMask must have at least
			// four entries.
			byte[] pos = new byte[4] {0, 0, 0, 0};
			for (int i = 0; i < 4; ++i)
			{
				// For slot i, ~teamEraseMask[i] keeps the teamlist bits that the mask does not
				// clear, the result is shifted right by 8*i, and the cast keeps its low 8 bits.
				// Slot 0 therefore reads from bit 0, slot 1 from bit 8, slot 2 from bit 16 and
				// slot 3 from bit 24.
				pos[i] = (byte)((teamlist & ~teamEraseMask[i]) >> i*8);		
			}
			
			LogMgr.UnityLog(string.Format("team1pos:{0} team2pos:{1} team3pos:{2} team4pos:{3}", pos[0], pos[1], pos[2], pos[3]));
			return pos;
		}

		/// <summary>
		/// 判断petuid是否在某team中
		/// </summary>
		public bool isInTeam(int teamlist, int teamid)
		{
			// teamid 0, or any value above 4, means "no team": the answer is true only when
			// teamlist is 0.
			if(teamid == 0 || teamid > 4)
				return teamlist == 0 ? true : false;
			int id = teamid - 1;
			// teamid 1 to 4 maps to mask index 0 to 3 and shift 0, 8, 16 or 24. For example,
			// teamid 3 shifts the bits left by ~teamEraseMask[2] right by 16, and any positive
			// result counts as being in the team.
			return (teamlist & ~teamEraseMask[id]) >> (id*8) > 0 ? true : false;
		}
		
		
		/// <summary>
		/// 初始化pet列表
		/// </summary>
		public void onPetList(MsgData msg)
		{
			MsgData_sPetSendList result = msg as MsgData_sPetSendList;

			// The count logged is petdata.Count, followed by one line per card with its equipment
			// and innate skill fields.
			LogMgr.UnityLog(string.Format("==========onPetList cnt:{0}",result.petdata.Count));
			
			for(int i=0; i<result.petdata.Count; ++i)
			{
				MsgData_stPetData petdata = result.petdata[i];
				LogMgr.UnityLog(string.Format("petuid:{0} petid:{1} petlevel:{2} petstar:{3} petquality:{4} petteamlist:{5} petequip:{6} {7} {8} {9} {10} {11} {12} {13} {14} {15} {16}",
				                              petdata.petuid,petdata.petid,petdata.level,petdata.star,petdata.quality,petdata.teamlist,petdata.equip1,petdata.equip2,
				                              petdata.equip3,petdata.equip4,petdata.equip5,petdata.equip6,                      
				                              petdata.equip7,petdata.equip8,petdata.inbornskill1,petdata.inbornskill2,petdata.inbornskill3));
			}
			// The branch tests result.count, not petdata.Count. Zero starts the first-card
			// selection; any other value raises GE_LOGINGAME. Neither event carries a parameter.
			if(result.count==0)
			{
				//没有卡，走抽卡流程
				CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_SELECTFIRSTCARD, null);
			}
			else
			{
				//有卡  进入巨龙中国
                LogMgr.UnityLog("onPetList TriggerEvent GameEvent.GE_LOGINGAME");
				CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_LOGINGAME, null);
			}
			// GE_MSG_CARD_INITLIST is raised in both branches, after the flow event, with the
			// original message.
			CoreEntry.gEventMgr.TriggerEvent (GameEvent.GE_MSG_CARD_INITLIST, new EventParameter(msg));
		}


		
	}
}
