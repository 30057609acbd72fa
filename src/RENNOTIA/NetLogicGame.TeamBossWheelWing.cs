/*
 * Connects game features to the network layer. Each send method builds a request packet from its
 * arguments, narrowing them to the packet's field types, and passes it to CoreEntry.netMgr.send
 * with a fixed pair of numbers. Some requests pass null because they carry no body. Each on method
 * takes an incoming MsgData and republishes the same object through CoreEntry.gEventMgr under its
 * own GameEvent, so other code reacts by listening to those events. Only onGetTeamBossInfo keeps
 * state: it copies the joins list onto MainRole.Instance before raising its event.
 */
namespace RENNOTIA {
    public partial class NetLogicGame {
        public void onGetTeamInfoByIndex(MsgData msg) {
            // The cast result is not what listeners receive. The EventParameter wraps the original
            // msg, so subscribers must cast it to the concrete message type themselves, and every
            // handler in this class does the same.
            MsgData_sGetTeamInfoByIndex retVal = msg as MsgData_sGetTeamInfoByIndex;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAM_INFO_INDEX, (EventParameter)(new EventParameter(msg)));
        }
        public void sendAreaId(ushort id) {
            // The area id travels in the type field of a MsgData_cLangVersion packet. It is logged
            // before sending, so the log entry exists even if send throws.
            MsgData_cLangVersion msgData_cLangVersion = new MsgData_cLangVersion();
            msgData_cLangVersion.type = id;
            LogMgr.UnityLog.Invoke("sendAreaId" + id.ToString());
            CoreEntry.netMgr.send(0, 21, msgData_cLangVersion);
        }
        public void sendTeamBossRoomList(int mapid) {
            MsgData_cReqJoinDaTing msgData_cReqJoinDaTing = new MsgData_cReqJoinDaTing();
            // The int map id is cast to uint, which in an unchecked context wraps negatives: -1
            // becomes 4294967295. The other map-id requests below use the same cast.
            msgData_cReqJoinDaTing.nMapID = (uint)mapid;
            CoreEntry.netMgr.send(20, 38, msgData_cReqJoinDaTing);
        }
        public void onGetTeamBossRoomList(MsgData msg) {
            MsgData_sJoinDaTing retVal = msg as MsgData_sJoinDaTing;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_ROOM_LIST, (EventParameter)(new EventParameter(msg)));
        }
        public void sendTeamBossAdjustTeam(System.Collections.Generic.List<uint> ids) {
            MsgData_cReqSetTeamInfoByTeamBoss msgData_cReqSetTeamInfoByTeamBoss = new MsgData_cReqSetTeamInfoByTeamBoss();
            // count is the list length cut to a byte. Three ids give 3, but 300 ids give 44 while
            // the list still holds 300 entries. A null list throws here, before anything is sent.
            msgData_cReqSetTeamInfoByTeamBoss.count = (byte)ids.Count;
            // The packet stores a reference to the caller's list, so changes made to that list
            // before serialization change what is sent.
            msgData_cReqSetTeamInfoByTeamBoss.ids = ids;
            CoreEntry.netMgr.send(16, 8, msgData_cReqSetTeamInfoByTeamBoss);
        }
        public void onTeamBossTeamAdjust(MsgData msg) {
            MsgData_sSetTeamInfoByTeamBoss retVal = msg as MsgData_sSetTeamInfoByTeamBoss;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_ADJUST_TEAM, (EventParameter)(new EventParameter(msg)));
        }
        public void sendTeamBossInfo() {
            // The request has no fields, so send is given a null packet.
            CoreEntry.netMgr.send(20, 39, null);
        }
        public void onGetTeamBossInfo(MsgData msg) {
            // msg must really be a MsgData_sGetTeamBossInfo. Otherwise the as-cast yields null,
            // the tbjoins read below throws, and the event is never raised.
            MsgData_sGetTeamBossInfo retVal = msg as MsgData_sGetTeamBossInfo;
            // The list is stored before the event fires, so listeners that read
            // MainRole.Instance.teambossTeam during the event already see the new value.
            MainRole.Instance.teambossTeam = retVal.tbjoins;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_INFO, (EventParameter)(new EventParameter(msg)));
        }
        public void sendCreateTeamBossRoom(int mapid) {
            MsgData_cReqCreatRoom msgData_cReqCreatRoom = new MsgData_cReqCreatRoom();
            msgData_cReqCreatRoom.nMapID = (uint)mapid;
            CoreEntry.netMgr.send(20, 40, msgData_cReqCreatRoom);
        }
        public void onCreateTeamBossRoom(MsgData msg) {
            MsgData_sCreatRoom retVal = msg as MsgData_sCreatRoom;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_CREATE_ROOM, (EventParameter)(new EventParameter(msg)));
        }
        public void sendEnterTeamBossRoom(int roomid, int mapid) {
            MsgData_cReqEnterRoom msgData_cReqEnterRoom = new MsgData_cReqEnterRoom();
            // Room id and map id are both cast from int to uint, so negative values wrap the same
            // way as in sendTeamBossRoomList.
            msgData_cReqEnterRoom.nRoomID = (uint)roomid;
            msgData_cReqEnterRoom.nMapID = (uint)mapid;
            CoreEntry.netMgr.send(20, 41, msgData_cReqEnterRoom);
        }
        public void onEnterTeamBossRoom(MsgData msg) {
            MsgData_sEnterRoom retVal = msg as MsgData_sEnterRoom;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_ENTER_ROOM, (EventParameter)(new EventParameter(msg)));
        }
        public void onOtherEnterTeamBossRoom(MsgData msg) {
            // The same republishing pattern serves notices about other players entering, leaving
            // or changing host. Each uses its own message type and its own GameEvent, so listeners
            // can tell them apart.
            MsgData_sOtherEnterRoom retVal = msg as MsgData_sOtherEnterRoom;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_OTHER_ENTER_ROOM, (EventParameter)(new EventParameter(msg)));
        }
        public void sendLeaveTeamBossRoom() {
            CoreEntry.netMgr.send(20, 42, null);
        }
        public void onLeaveTeamBossRoom(MsgData msg) {
            MsgData_sLeaveRoom retVal = msg as MsgData_sLeaveRoom;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_LEAVE_ROOM, (EventParameter)(new EventParameter(msg)));
        }
        public void onOtherLeaveTeamBossRoom(MsgData msg) {
            MsgData_sOtherLeaveRoom retVal = msg as MsgData_sOtherLeaveRoom;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_OTHER_LEAVE_ROOM, (EventParameter)(new EventParameter(msg)));
        }
        public void onTeamBossHostChange(MsgData msg) {
            MsgData_sChangeLeader retVal = msg as MsgData_sChangeLeader;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_HOST_CHANGE, (EventParameter)(new EventParameter(msg)));
        }
        public void sendStartTeamBoss() {
            CoreEntry.netMgr.send(20, 43, null);
        }
        public void sendTeamBossRevive(int index) {
            MsgData_cReqTeamBossFuhuo msgData_cReqTeamBossFuhuo = new MsgData_cReqTeamBossFuhuo();
            // The revive index is cut to a byte, so 257 is sent as 1 and only 0 to 255 reach the
            // packet unchanged.
            msgData_cReqTeamBossFuhuo.nIndex = (byte)index;
            CoreEntry.netMgr.send(20, 44, msgData_cReqTeamBossFuhuo);
        }
        public void onTeamBossRevive(MsgData msg) {
            MsgData_sTeamBossFuhuo retVal = msg as MsgData_sTeamBossFuhuo;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_REVIVE, (EventParameter)(new EventParameter(msg)));
        }
        public void sendBuyTeamBossTimes() {
            CoreEntry.netMgr.send(20, 45, null);
        }
        public void onTeamBossBuyTimes(MsgData msg)
        {
            // This handler skips even the cast and forwards msg as it arrived.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_TEAMBOSS_BUY_TIMES, (EventParameter)(new EventParameter(msg)));
        }
        public void sendWheelInfo() {
            // The wheel info request has no body, while sendStartWheel below sends a one-byte
            // type.
            CoreEntry.netMgr.send(48, 46, null);
        }
        public void sendStartWheel(int type) {
            MsgData_cReqGetTurnTable msgData_cReqGetTurnTable = new MsgData_cReqGetTurnTable();
            // type is narrowed to a byte, so 256 is sent as 0.
            msgData_cReqGetTurnTable.ntype = (byte)type;
            CoreEntry.netMgr.send(48, 47, msgData_cReqGetTurnTable);
        }
        public void onGetWheelInfo(MsgData msg) {
            MsgData_sGetTurnTableInfo retVal = msg as MsgData_sGetTurnTableInfo;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WHEEL_INFO, (EventParameter)(new EventParameter(msg)));
        }
        public void onGetWheelAward(MsgData msg) {
            MsgData_sGetTurnTable retVal = msg as MsgData_sGetTurnTable;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WHEEL_AWARD, (EventParameter)(new EventParameter(msg)));
        }
        public void SendcReqFubenPowerInfo(int mapid)
        {
            MsgData_cReqFubenPowerInfo packet = new MsgData_cReqFubenPowerInfo();
            // The map id is cast to uint and placed in the packet's mapid field.
            packet.mapid = (uint)mapid;
            CoreEntry.netMgr.send(20, 37, packet);
        }
        public void OnRetFubenPowerInfo(MsgData msg)
        {
            MsgData_sRetFubenPowerInfo retVal = (msg as MsgData_sRetFubenPowerInfo);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_FUBEN_POWERINFO, new EventParameter(msg));
        }
        public void SendReqDailyRechargeInfo()
        {
            CoreEntry.netMgr.send(48, 50, null);
        }
        public void SendcReqGetDailyRechargePrize(int index)
        {
            MsgData_cReqGetDailyRechargePrize packet = new MsgData_cReqGetDailyRechargePrize();
            // The index is narrowed to ushort and sent as id, so 65537 becomes 1.
            packet.id = (ushort)index;
            CoreEntry.netMgr.send(48, 51, packet);
        }
        public void OnRetDailyRechargeInfo(MsgData msg)
        {
            MsgData_sRetDailyRechargeInfo retVal = msg as MsgData_sRetDailyRechargeInfo;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYRECHAREINFO, new EventParameter(msg));
        }
        public void OnRetDailyRechargeGetPrizeResult(MsgData msg)
        {
            MsgData_sRetDailyRechargePrizeResult retVal = msg as MsgData_sRetDailyRechargePrizeResult;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYRECHARGEPRIZER_RESULT, new EventParameter(msg));
        }
        public void OnRetDailyTotalRechargeCfg(MsgData msg)
        {
            // This handler forwards a config message in the same way as the result messages above
            // it, with its own GameEvent.
            MsgData_sDailyTotalRechargeCfg retVal = msg as MsgData_sDailyTotalRechargeCfg;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_DAILYTOTALRECHARGECFG, new EventParameter(msg));
        }
        public void sendWingUpLevel(ulong itemGuid)
        {
            MsgData_cReqPetWingUpLevel packet = new MsgData_cReqPetWingUpLevel();
            // Only the item guid is sent, as an unsigned 64-bit value passed through unchanged.
            packet.itemguid = itemGuid;
            CoreEntry.netMgr.send(34, 46, packet);
        }
        public void onWingUpLevel(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WING_UP, new EventParameter(msg));
        }
        public void sendWingSkillUpdate(byte ntype, ulong wingGuid, byte index, ulong stoneGuid)
        {
            MsgData_cReqPetWingSkill packet = new MsgData_cReqPetWingSkill();
            // The parameters pass through without conversion. stoneGuid is stored in itemguid and
            // index in nindex, so the field names differ from the parameter names.
            packet.ntype = ntype;
            packet.wingguid = wingGuid;
            packet.itemguid = stoneGuid;
            packet.nindex = index;
            CoreEntry.netMgr.send(34, 47, packet);
        }
        public void onWingSkill(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WING_SKILL_UPDATE, new EventParameter(msg));
        }
        public void sendWingSkillRefresh(ulong itemGuid)
        {
            MsgData_cReqPetWingReSkill packet = new MsgData_cReqPetWingReSkill();
            // The wing skill refresh request carries just one item guid.
            packet.itemguid = itemGuid;
            CoreEntry.netMgr.send(34, 48, packet);
        }
        public void onWingRefresh(MsgData msg)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_WING_SKILL_REFRESH, new EventParameter(msg));
        }
        public void sendGuildSkillInfo()
        {
            // The guild skill info request has no body.
            CoreEntry.netMgr.send(10, 74, null);
        }
        public void onGuildSkillInfo(MsgData msg)
        {
            MsgData_sRetGuildSkillInfo retVal = msg as MsgData_sRetGuildSkillInfo;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_SKILL_INFO, new EventParameter(msg));
        }
        public void sendUpgradeGuildSkill(int id)
        {
            MsgData_cGuildSkillUpgrade packet = new MsgData_cGuildSkillUpgrade();
            // The skill id is cast from int to uint for the skillid field.
            packet.skillid = (uint)id;
            CoreEntry.netMgr.send(10, 75, packet);
        }
        public void sendGuildWarScoreAward(int id)
        {
            MsgData_cGuildWarScoreAward packet = new MsgData_cGuildWarScoreAward();
            // The award id is cut to a byte for nID, so values above 255 wrap: 300 becomes 44.
            packet.nID = (byte)id;
            CoreEntry.netMgr.send(10, 76, packet);
        }
        public void onUpgradeGuildSkill(MsgData msg)
        {
            // This reply is cast to MsgData_cRetGuildSkillUpgrade and, like the other handlers,
            // raises its event with the original msg.
            MsgData_cRetGuildSkillUpgrade retVal = msg as MsgData_cRetGuildSkillUpgrade;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_SKILL_UPGRADE, new EventParameter(msg));
        }
        public void onRetGuildWarScoreAward(MsgData msg)
        {
            MsgData_sRetGuildWarScoreAward retVal = msg as MsgData_sRetGuildWarScoreAward;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GUILD_WAR_SCOREAWARD, new EventParameter(msg));
        }
    }
}
