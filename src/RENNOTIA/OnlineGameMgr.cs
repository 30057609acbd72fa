/*
 * Keeps per-player team state for online matches, and a base game manager that turns local moves,
 * skill casts, damage and revives into network messages and applies replicated moves and casts
 * from other players. TeamMember is one card in a team. OnlineGamePlayer groups members and tracks
 * the active card slot: a local player's slot is its list position, while a remote player's slot
 * is decoded from TeamList through NetLogicGame.getTeamPos. OnlineGameMgr stores appearance and
 * view-data messages beside PlayerList, and LoadPlayerOther joins them to spawn a remote card.
 * That needs view data in GameMgr.ActorViewDict, a stored appearance, and a matching attribute in
 * the player's QingYuanAttrs. Damage and revive travel as skill uses with negative sentinel ids,
 * and subclasses override the virtual members for mode-specific behaviour.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using System;

namespace RENNOTIA
{
    /// <summary>
    /// One card in a player's team. Hp is the value LoadPlayerOther copies onto the spawned actor,
    /// and IsInit makes sure Hp is seeded from MaxHP only on the first load.
    /// </summary>
    public class TeamMember
    {
        /// <summary>
        /// CardIndex -1 marks the member as not yet placed until InitCardIndexOfMembers assigns a
        /// slot; Hp keeps its default 0 until LoadPlayerOther seeds it.
        /// </summary>
        public TeamMember()
        {
            this.IsInit = false;
            this.CardIndex = -1;
            this.Obj = null;
            this.Actor = null;
        }

        /// <summary>
        /// SwitchAndCheckNextCardIsLivingOrNot treats Hp &lt;= 0 as dead, so a member whose Hp was
        /// never seeded counts as dead.
        /// </summary>
        public int Hp { get; set; }

        /// <summary>
        /// CardID.
        /// </summary>
        public int ID { get; set; }

        public bool IsInit { get; set; }
        /// <summary>
        /// Packed team-position value; InitCardIndexOfMembers and FindCardID read the first byte
        /// returned by getTeamPos as a 1-based slot.
        /// </summary>
        public int TeamList { get; set; }

        /// <summary>
        /// [0 - (RENNOTIA.NetLogicGame.MAX_PLAYERCARD - 1)]
        /// </summary>
        public int CardIndex { get; set; }
        /// <summary>
        /// Matched by FindTeamMemberByPetID.
        /// </summary>
        public int PetUid { get; set; }
        public UnityEngine.GameObject Obj { get; set; }
        public ActorBase Actor { get; set; }
    }

    /// <summary>
    /// One participant in an online match: its team members, the active card slot, its server
    /// handle and actor id, and its spawned object.
    /// </summary>
    public class OnlineGamePlayer
    {
        public OnlineGamePlayer()
        {
            // Clear resets only the scalar identity fields; Members, Obj, Actor, QingYuanAttrs and
            // IsDisconnected are left as they are.
            Clear();
        }

        /// <summary>
        /// For the local player the order of this list is the slot order, because
        /// InitCardIndexOfMembers and FindCardID use the list position as the slot.
        /// </summary>
        public List<TeamMember> Members = new List<TeamMember>();

        /// <summary>
        /// [0 - (RENNOTIA.NetLogicGame.MAX_PLAYERCARD - 1)]
        /// </summary>
        public int CardIndex { get; set; }

        /// <summary>
        /// NetLogicGameAttachPlayer(ulong handle, int actorid);
        /// NetLogicGameLeavePlayer(ulong handle, int actorid);
        /// </summary>
        public ulong Handle { get; set; }

        /// <summary>
        /// IsLocalPlayer == false时, 为了把本地改名为本地的actorid
        /// </summary>
        public int ActorID { get; set; }

        public UnityEngine.GameObject Obj { get; set; }
        public ActorBase Actor { get; set; }
        public bool IsLocalPlayer { get; set; }
        public bool IsAI { get; set; }
        public int DamageToBoss { get; set; }
        /// <summary>
        /// Attribute list that GetPlayerAttr searches by pet id. While it is null no attribute can
        /// be found, so LoadPlayerOther spawns nothing for this player.
        /// </summary>
        public List<PlayerAttr> QingYuanAttrs;

        /// <summary>
        /// 只有当玩家本地真的掉线时，才会置为true
        /// 其他情况包括别人设备超时会自动lua重连然后会被动回来，实际上是没有真正断开连接
        /// </summary>
        public bool IsDisconnected { get; set; }

        public int CampIndex { get; set; }

        public void Clear()
        {
            CardIndex = 0;
            Handle = 0;
            ActorID = 0;
            IsLocalPlayer = false;
            DamageToBoss = 0;
            IsAI = false;

            //具体阵营的index太多了, 不过现在没必要具体化.
            CampIndex = 0;
        }

        /// <summary>
        /// Assigns slots: local members get their list position, and remote members get the first
        /// decoded team byte minus one. For example, remote members whose first bytes are 2, 1, 3
        /// get slots 1, 0, 2. getTeamPos must return at least one byte for every remote member,
        /// since ids[0] is read without a length check.
        /// </summary>
        public void InitCardIndexOfMembers()
        {
            for (int i = 0; i < Members.Count; ++i)
            {
                if (IsLocalPlayer)
                {
                    Members[i].CardIndex = i;
                }
                else
                {
                    byte[] ids = RENNOTIA.NetLogicGame.Instance.getTeamPos(Members[i].TeamList);

                    // ids data from teamlist, just like (201 202 203) when all data equals 0 then indate empty list
                    // in this case just convert 201 to 0 which is valid team index
                    Members[i].CardIndex = ids[0] - 1;
                }
            }
        }

        /// <summary>
        /// 查询玩家队伍里的指定英雄
        /// </summary>
        public TeamMember FindTeamMember(int cardId)
        {
            // Linear search by card id; with duplicate ids the first member in list order wins,
            // and null means no member has that card.
            for (int i = 0; i < Members.Count; ++i)
            {
                if (Members[i].ID == cardId)
                {
                    return Members[i];
                }
            }

            return null;
        }

		/// <summary>
		/// Linear search by pet uid; the first match wins and null means none.
		/// </summary>
		public TeamMember FindTeamMemberByPetID(int petUID)
		{
			for (int i = 0; i < Members.Count; ++i) {
				if(Members[i].PetUid == petUID)
				{
					return Members[i];
				}
			}
			
			return null;
		}

        /// <summary>
        /// Matches by GameObject using Unity's equality; the first match wins and null means none.
        /// </summary>
        public TeamMember FindTeamMember(UnityEngine.GameObject obj)
        {
            for (int i = 0; i < Members.Count; ++i)
            {
                if (Members[i].Obj == obj)
                {
                    return Members[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Cycles forward from the current slot to the first living card and leaves CardIndex on
        /// it, checking the starting slot last. Example with 3 members and CardIndex 1: it checks
        /// 2, then 0, then 1, and returns -1 if all three are dead, with CardIndex back at 1.
        /// Members must not be empty, or the modulo divides by zero. CardIndex must start in [0,
        /// Members.Count), because the loop stops only when it comes back to that value.
        /// </summary>
        public int GetNextLivingMember()
        {
            int headIndex = CardIndex;

            // The first step runs before the loop because the loop condition is false until
            // CardIndex has moved away from headIndex; with a single member this one check is the
            // whole search.
            if (SwitchAndCheckNextCardIsLivingOrNot())
            {
                return CardIndex;
            }

            while (headIndex != CardIndex)
            {
                if (SwitchAndCheckNextCardIsLivingOrNot())
                {
                    return CardIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Advances CardIndex by one, wrapping with modulo, then maps slot to card id through
        /// FindCardID and card id to member. It returns true only when that member exists and has
        /// Hp above zero. CardIndex stays advanced even when the result is false, which is how
        /// GetNextLivingMember walks the team.
        /// </summary>
        public bool SwitchAndCheckNextCardIsLivingOrNot()
        {
            CardIndex += 1;
            CardIndex %= Members.Count;

            int cardId = FindCardID(CardIndex);

            if (cardId > -1)
            {
                TeamMember teamMember = FindTeamMember(cardId);

                if (teamMember != null)
                {
                    if (teamMember.Hp <= 0)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// [0-2]
        /// BOSS本不应该有队伍，但BOSS可能附身，上阵宠物，所以也有队伍的概念
        /// </summary>
        /// <returns>如果没找到就返回-1</returns>
        public int FindCardID(int teamIndex)
        {
            // A local player's slot indexes Members directly. A remote player's slot is matched
            // against the first decoded team byte, so teamIndex 0 matches a member whose first
            // byte is 1.
            if (IsLocalPlayer)
            {
                if (teamIndex < Members.Count)
                {
                    return Members[teamIndex].ID;
                }
            }
            else
            {
                for (int i = 0; i < Members.Count; ++i)
                {
                    byte[] ids = RENNOTIA.NetLogicGame.Instance.getTeamPos(Members[i].TeamList);

                    if (ids[0] == (teamIndex + 1))
                    {
                        return Members[i].ID;
                    }
                }
            }

            return -1;
        }
    }

	/// <summary>
	/// Base manager for online modes. It keeps the remote-player bookkeeping, sends local movement
	/// and combat events through NetLogicGame, and applies replicated moves and casts; subclasses
	/// override the virtual hooks per mode.
	/// </summary>
	public class OnlineGameMgr : GameMgr
    {
        /// <summary>The modes' map function systems, for GetByFunctionSystem.</summary>
        public static class Type
        {
            /// <summary>
            /// Function-system value of the 3v3 mode, taken from the RT3 map function system.
            /// </summary>
            public const sbyte Kof3v3 = (sbyte)Configs.MapDesc.FunctionSystemEnum.RT3;
        }

        /// <summary>
        /// Sentinel skill ids sent through sendUseSkill to carry plain damage and revives.
        /// IsReplicatedDamage recognises both, and Replicated_BeHit skips its position check for
        /// the revive one.
        /// </summary>
        protected const int ReplicatedDamageWithSkill = -10000;
        protected const int ReplicatedActorRevive = -20000;

        public static bool isDebug = true;

        /// <summary>
        /// The base manager reports no PVP type, the common function system, no monster loading, no
        /// panel before entering the game and no automatic door opening; modes override these.
        /// </summary>
        public override PVP_TYPE GameType
        {
            get
            {
                return PVP_TYPE.PVP_TYPE_NONE;
            }
        }

        public override MapDesc.FunctionSystemEnum FunctionSystem
        {
            get
            {
                return MapDesc.FunctionSystemEnum.COMMON;
            }
        }

        public override bool IsNeedLoadMonster
        {
            get
            {
                return false;
            }
        }

        public override string PanelNameBeforeEnterGame
        {
            get
            {
                return string.Empty;
            }
        }

        public override bool IsNeedAutoOpenDoor
        {
            get
            {
                return false;
            }
        }

        #region Duplicate Player

        /// <summary>
        /// LoadPlayerOther returns nothing while this list is empty, even though its own lookup
        /// goes through GameMgr.ActorViewDict.
        /// </summary>
        public List<MsgData_sActorViewActorData> ViewActorDataList = new List<MsgData_sActorViewActorData>();
        /// <summary>
        /// AddToActorAppearList keeps one entry per entityid, holding the newest message.
        /// </summary>
        public List<MsgData_sOtherActorAppear> ActorAppearList = new List<MsgData_sOtherActorAppear>();

        public MsgData_sActorViewActorData FindViewActorDataFromList(int actorid)
        {
            for (int i = 0; i < ViewActorDataList.Count; ++i)
            {
                if (ViewActorDataList[i].actorid == actorid)
                {
                    return ViewActorDataList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the shared static GameMgr.ActorViewDict, not ViewActorDataList; returns null when
        /// the actor id is absent.
        /// </summary>
        public MsgData_sActorViewActorData FindViewActorData(int actorid)
        {
            if (GameMgr.ActorViewDict.ContainsKey(actorid))
            {
                return GameMgr.ActorViewDict[actorid];
            }

            return null;
        }

        /// <summary>
        /// Search by entity id; the first match wins and null means none.
        /// </summary>
        public MsgData_sOtherActorAppear FindActorAppear(int actorid)
        {
            for (int i = 0; i < ActorAppearList.Count; ++i)
            {
                if (ActorAppearList[i].entityid == actorid)
                {
                    return ActorAppearList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Same search keyed on the server handle.
        /// </summary>
        public MsgData_sOtherActorAppear FindActorAppear(ulong handle)
        {
            for (int i = 0; i < ActorAppearList.Count; ++i)
            {
                if (ActorAppearList[i].handle == handle)
                {
                    return ActorAppearList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Removes any older appearance with the same entity id before appending, so the newest
        /// position and handle win; the replaced entry moves to the end of the list.
        /// </summary>
        public void AddToActorAppearList(MsgData_sOtherActorAppear data)
        {
            MsgData_sOtherActorAppear actorAppear = FindActorAppear((int)data.entityid);
            if (actorAppear != null)
            {
                ActorAppearList.Remove(actorAppear);
            }

            ActorAppearList.Add(data);
        }

        /// <summary>
        /// Stores the appearance before requesting view data. LoadPlayerOther returns nothing until
        /// an appearance exists for the actor, so the appearance is already stored by the time view
        /// data reaches ActorViewDict.
        /// </summary>
        public void ProcessWhenOtherActorAppears(MsgData_sOtherActorAppear data)
        {
            AddToActorAppearList(data);
            NetLogicGame.Instance.sendReqActorViewData(data.entityid, eActorViewActorDataReqType.OnClickLook);
        }

        #endregion

        #region netMsg

        /// <summary>
        /// Empty hook for modes that register their own network handlers.
        /// </summary>
        public virtual void RegisterNetMsg()
        {

        }

        #endregion

        #region Player Logic

        /// <summary>
        /// 这个是针对自己的，每一个GameMgr来管理
        /// </summary>
        public Vector2 StartPosition = new Vector2(0.0f, 0.0f);

        /// <summary>
        /// Base modes do not use server-driven death; modes override this.
        /// </summary>
        public virtual bool IsUsingServerDeath(ActorBase actorBase)
        {
            return false;
        }
        #endregion

        // currently we only support 3v3 player battle, if 5v5 battle is designed, needs update here.
        public int GetCurrentCardIndex(MsgData_sActorViewActorData data, out RENNOTIA.MsgData_stPetData petData)
        {
            petData = null;

            if (data != null)
            {
                int PetUIDofCurModel = (int)data.model;

                for (int i = 0; i < data.petcnt; i++)
                {
                    if (data.pets[i].petuid == PetUIDofCurModel)
                    {
                        petData = data.pets[i];

                        byte[] cardIndices = NetLogicGame.Instance.getTeamPos(data.pets[i].teamlist);

                        if (cardIndices.Length > 0)
                        {
                            return cardIndices[0] - 1;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Same lookup over a pet send list, with the current pet's uid passed in as modelId
        /// instead of read from the message.
        /// </summary>
        public int GetCurrentCardIndex(RENNOTIA.MsgData_sPetSendList data, int modelId, out RENNOTIA.MsgData_stPetData petData)
        {
            petData = null;

            if (data != null)
            {
                int PetUIDofCurModel = modelId;

                for (int i = 0; i < data.count; i++)
                {
                    if (data.petdata[i].petuid == PetUIDofCurModel)
                    {
                        petData = data.petdata[i];

                        byte[] cardIndices = NetLogicGame.Instance.getTeamPos(data.petdata[i].teamlist);

                        if (cardIndices.Length > 0)
                        {
                            return cardIndices[0] - 1;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Reverse of GetCurrentCardIndex: returns the first pet whose first team byte minus one
        /// equals cardIndex, or null. data must not be null.
        /// </summary>
        public RENNOTIA.MsgData_stPetData GetPetDataByCardIndex(MsgData_sActorViewActorData data, int cardIndex)
        {
            for (int i = 0; i < data.petcnt; i++)
            {
                byte[] cardIndices = NetLogicGame.Instance.getTeamPos(data.pets[i].teamlist);

                if (cardIndices.Length > 0 && (cardIndices[0] - 1) == cardIndex)
                {
                    return data.pets[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Same reverse lookup over a pet send list.
        /// </summary>
        public RENNOTIA.MsgData_stPetData GetPetDataByCardIndex(MsgData_sPetSendList data, int cardIndex)
        {
            for (int i = 0; i < data.count; i++)
            {
                byte[] cardIndices = NetLogicGame.Instance.getTeamPos(data.petdata[i].teamlist);

                if (cardIndices.Length > 0 && (cardIndices[0] - 1) == cardIndex)
                {
                    return data.petdata[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Starts at the current model's slot and skips forward past pets whose hp is exactly 0,
        /// stopping at the first slot with no pet or when the slot reaches 5. A negative hp counts
        /// as living and sets isFullHp. Example: slot 0 hp 0, slot 1 hp 0, slot 2 hp -1 returns 2
        /// with isFullHp true; if slot 1 had no pet the result would be -1. On -1, petData may
        /// still hold the last pet examined.
        /// </summary>
        public int GetCurrentLivingCardIndex(RENNOTIA.MsgData_sActorViewActorData data, out RENNOTIA.MsgData_stPetData petData, ref bool isFullHp)
        {
            int curCardIndex = GetCurrentCardIndex(data, out petData);

            isFullHp = false;

            if (petData != null)
            {
                while (curCardIndex < 5)
                {
                    if (petData.hp == 0)
                    {
                        ++curCardIndex;
                        petData = GetPetDataByCardIndex(data, curCardIndex);

                        if (petData == null)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (petData.hp < 0)
                        {
                            isFullHp = true;
                        }

                        return curCardIndex;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Mirror of the overload above for a pet send list, with the starting pet chosen by
        /// modelId.
        /// </summary>
        public int GetCurrentLivingCardIndex(RENNOTIA.MsgData_sPetSendList data, int modelId, out RENNOTIA.MsgData_stPetData petData, ref bool isFullHp)
        {
            int curCardIndex = GetCurrentCardIndex(data, modelId, out petData);

            isFullHp = false;

            if (petData != null)
            {
                while (curCardIndex < 5)
                {
                    if (petData.hp == 0)
                    {
                        ++curCardIndex;
                        petData = GetPetDataByCardIndex(data, curCardIndex);

                        if (petData == null)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (petData.hp < 0)
                        {
                            isFullHp = true;
                        }

                        return curCardIndex;
                    }
                }
            }

            return -1;
        }
       

        /// <summary>
        /// Finds the pet in slot index of the view data, then the first attribute whose ResID
        /// equals that pet's petid. It returns null when the slot is empty, the list is null or
        /// nothing matches. realPlayerDesc must not be null.
        /// </summary>
        public PlayerAttr GetPlayerAttr(List<PlayerAttr> PlayerAttrList, MsgData_sActorViewActorData realPlayerDesc, int index)
        {
            PlayerAttr attr = null;
            MsgData_stPetData petData = GetPetDataByCardIndex(realPlayerDesc, index);

            if (petData == null)
            {
                return attr;
            }

            if (PlayerAttrList != null)
            {
                for (int i = 0; i < PlayerAttrList.Count; i++)
                {
                    if (PlayerAttrList[i].ResID == petData.petid)
                    {
                        attr = PlayerAttrList[i];
                        break;
                    }
                }
            }

            return attr;
        }

        /// <summary>
        /// Linear search by actor id; a null list or no match gives null, and the first match wins.
        /// </summary>
        public OnlineGamePlayer FindOnlinePlayer(List<OnlineGamePlayer> playerList, int actorid)
        {
            if (playerList != null)
            {
                for (int i = 0; i < playerList.Count; ++i)
                {
                    if (playerList[i].ActorID == actorid)
                    {
                        return playerList[i];
                    }
                }
            }

            return null;
        }

        public OnlineGamePlayer FindOnlinePlayer(int actorid)
        {
            return FindOnlinePlayer(PlayerList, actorid);
        }

        /// <summary>
        /// Same search by spawned GameObject.
        /// </summary>
        public OnlineGamePlayer FindOnlinePlayer(List<OnlineGamePlayer> playerList, UnityEngine.GameObject obj)
        {
            if (playerList != null)
            {
                for (int i = 0; i < playerList.Count; ++i)
                {
                    if (playerList[i].Obj == obj)
                    {
                        return playerList[i];
                    }
                }
            }

            return null;
        }

        public OnlineGamePlayer FindOnlinePlayer(UnityEngine.GameObject obj)
        {
            return FindOnlinePlayer(PlayerList, obj);
        }

        /// <summary>
        /// Same search by server handle; Find_RelicatedActor relies on this to turn an attacker
        /// handle into an actor.
        /// </summary>
        public OnlineGamePlayer FindOnlineGamePlayerByServerHandle(List<OnlineGamePlayer> playerList, ulong serverHandle)
        {
            if (playerList != null)
            {
                for (int i = 0; i < playerList.Count; ++i)
                {
                    if (playerList[i].Handle == serverHandle)
                    {
                        return playerList[i];
                    }
                }
            }

            return null;
        }

        public OnlineGamePlayer FindOnlineGamePlayerByServerHandle(ulong serverHandle)
        {
            return FindOnlineGamePlayerByServerHandle(PlayerList, serverHandle);
        }

        /// <summary>
        /// Returns the first player flagged IsLocalPlayer, or null.
        /// </summary>
        public OnlineGamePlayer FindSelfPlayer(List<OnlineGamePlayer> playerList)
        {
            if (playerList != null)
            {
                for (int i = 0; i < playerList.Count; ++i)
                {
                    if (playerList[i].IsLocalPlayer)
                    {
                        return playerList[i];
                    }
                }
            }

            return null;
        }

        public OnlineGamePlayer FindSelfPlayer()
        {
            return FindSelfPlayer(PlayerList);
        }


        /// <summary>
        /// Unlike OnlineGamePlayer.FindCardID, this compares teamIndex directly with the first
        /// decoded byte, so the index is 1-based here: teamIndex 1 finds the member in the first
        /// slot.
        /// </summary>
        public int FindCardID(List<OnlineGamePlayer> playerList, int actorid, int teamIndex)
        {
            if (playerList != null)
            {
                OnlineGamePlayer lgp = FindOnlinePlayer(playerList, actorid);

                if (lgp != null)
                {
                    for (int i = 0; i < lgp.Members.Count; ++i)
                    {
                        byte[] ids = RENNOTIA.NetLogicGame.Instance.getTeamPos(lgp.Members[i].TeamList);

                        if (ids[0] == teamIndex)
                        {
                            return lgp.Members[i].ID;
                        }
                    }
                }
            }

            return -1;
        }

        public int FindCardID(int actorid, int teamIndex)
        {
            return FindCardID(PlayerList, actorid, teamIndex);
        }

        /// <summary>
        /// Gate checked by every send method; the base manager is started at once.
        /// </summary>
        public override bool IsStart()
        {
            return true;
        }

        /// <summary>
        /// At most one begin-move message per 0.25 s. Replicated_BeHit also compares this constant
        /// with a squared distance.
        /// </summary>
        const float minSendMovingInterval = 0.25f;
        /// <summary>
        /// Only PlayerBeginToMove updates this; PlayerEndMoving is not throttled.
        /// </summary>
        float lastSendMoveTime = 0.0f;

		/// <summary>
		/// Sends with handle 0.
		/// </summary>
		public virtual void PlayerBeginToMove(GameObject obj, MsgData_sEntityMove data)
		{
			PlayerBeginToMove(obj, data, 0);
		}

        /// <summary>
        /// Only the object TeamMgr reports as the main player sends movement.
        /// </summary>
        public virtual bool ShouldSendMoveEvent(GameObject obj)
        {
            if(TeamMgr.IsMainPlayer(obj))
            {
                return true;
            }

			return false;
        }

        /// <summary>
        /// The checks run in order: started, allowed to send, then throttled. For calls at 10.0,
        /// 10.1 and 10.3 seconds the first sends, the second is dropped (gap 0.1) and the third
        /// sends (gap 0.3). The timestamp is updated before the null check, so a null data still
        /// uses up the interval. The message is sent with move flag 1.
        /// </summary>
        public virtual void PlayerBeginToMove(UnityEngine.GameObject obj, MsgData_sEntityMove data, ulong handle)
        {
            if (!IsStart())
            {
                return;
            }

            bool bShouldSendMove = ShouldSendMoveEvent(obj);

            if (!bShouldSendMove)
            {
                return;
            }

            // lastSendMoveTime starts at 0, so calls within the first 0.25 s of Time.time are
            // dropped.
            if (Time.time - lastSendMoveTime < minSendMovingInterval)
            {
                return;
            }

            lastSendMoveTime = Time.time;

            if (data != null)
            {
                RENNOTIA.NetLogicGame.Instance.sendMove(MainRole.Instance.mapid, data.posx, data.posy, data.dir, data.destx, data.desty, 1, handle);
            }
            else
            {
                LogMgr.LogError("MsgData_sEntityMove data == null");
            }
        }

		public virtual void PlayerEndMoving(GameObject obj)
		{
			PlayerEndMoving(obj, 0);
		}

        /// <summary>
        /// Sends a stop message in which start and destination are both the current position, with
        /// move flag 0. Only IsStart and ShouldSendMoveEvent gate it.
        /// </summary>
        public virtual void PlayerEndMoving(GameObject obj, ulong handle)
        {
            if (!IsStart())
            {
                return;
            }

            bool bShouldSendMove = ShouldSendMoveEvent(obj);

            if (!bShouldSendMove)
            {
                return;
            }

            MsgData_sEntityMove data = new MsgData_sEntityMove();

            // The server's y coordinate is the world Z of the ground plane, and dir is the yaw.
            data.posx = obj.transform.position.x;
            data.posy = obj.transform.position.z;
            data.destx = obj.transform.position.x;
            data.desty = obj.transform.position.z;
            data.dir = obj.transform.eulerAngles.y;

            RENNOTIA.NetLogicGame.Instance.sendMove(MainRole.Instance.mapid, data.posx, data.posy, data.dir, data.destx, data.desty, 0, handle);
        }

        /// <summary>
        /// Reports a skill cast by the local player only, with its ground-plane position and yaw
        /// and an empty result list. attackObj itself must not be null; only its actorBase is
        /// checked.
        /// </summary>
        public virtual void AttackStateEnter(IActorObject attackObj, int skillID)
        {
            if (!IsStart())
            {
                return;
            }

            ActorBase actorBase = attackObj.actorBase;

            if (actorBase == null)
            {
                return;
            }

            if (actorBase.actorType != ActorType.AT_LOCAL_PLAYER)
            {
                return;
            }

            float posx = attackObj.transform.position.x;
            float posy = attackObj.transform.position.z;
            float dir = attackObj.transform.eulerAngles.y;
            List<MsgData_skillResultUnit> skillResults = new List<MsgData_skillResultUnit>();

            // The card's ServerID is cast to a byte for the wire format.
            RENNOTIA.NetLogicGame.Instance.sendUseSkill((byte)attackObj.actorBase.CardAttr.ServerID, skillID, posx, posy, dir, skillResults.ToArray(), actorBase.CardAttr.ServerHandle);
        }

        /// <summary>
        /// Maps an attacker's server handle to the Actor of the matching OnlineGamePlayer; returns
        /// null when no player has that handle.
        /// </summary>
        protected virtual ActorBase Find_RelicatedActor(ulong attackHandle)
        {
            OnlineGamePlayer onlineGamePlayer = FindOnlineGamePlayerByServerHandle(attackHandle);

            if (onlineGamePlayer != null)
            {
                return onlineGamePlayer.Actor;
            }

            return null;
        }

        /// <summary>
        /// Applies a replicated hit to an actor. If its hp is at or below zero and it is not
        /// already dead, it requests the death state, passing the attacker's object when the handle
        /// resolves. For anything other than a revive it then checks how far the reported position
        /// is from the actor's.
        /// </summary>
        public void Replicated_BeHit(ActorBase actorbase, MsgData_sSkillResult data)
        {
            if (actorbase != null)
            {
                if (actorbase.curHp <= 0)
                {
                    if (actorbase.curActorState != ACTOR_STATE.AS_DEATH)
                    {
                        StateParameter deadStateParam = new StateParameter();
                        deadStateParam.state = ACTOR_STATE.AS_DEATH;

                        ActorBase causer = Find_RelicatedActor(data.attackhandle);

                        if (causer != null)
                        {
                            deadStateParam.hitActor = causer.gameObject;
                        }

                        actorbase.RequestChangeState(deadStateParam);
                    }
                }

                // The squared distance is compared with 0.25, so a drift above 0.5 units triggers
                // the check. For example, dx 0.4 and dz 0.4 give 0.32, which passes.
                // PlayerEndMoving then sends a stop only if this actor passes ShouldSendMoveEvent.
                if (data.skillid != ReplicatedActorRevive)
                {
                    float distance = (data.posx - actorbase.transform.position.x) * (data.posx - actorbase.transform.position.x)
                        + (data.posy - actorbase.transform.position.z) * (data.posy - actorbase.transform.position.z);

                    if (distance > minSendMovingInterval)
                    {
                        PlayerEndMoving(actorbase.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Sends damage under the damage sentinel id; the attacker's position is not included and
        /// goes out as zeros.
        /// </summary>
        public void AttackStateDamage(UnityEngine.GameObject attackObj, UnityEngine.GameObject damagedObj, int hp, int damage, byte damagetype)
        {
            SendCustomSkillCommand(ReplicatedDamageWithSkill, attackObj, damagedObj, hp, damage, damagetype, false);
        }

        /// <summary>
        /// A revive names the actor as both attacker and target, carries its current hp and
        /// includes its position and yaw.
        /// </summary>
        public void SendReviveCommand(ActorBase actorBase)
        {
            if (actorBase != null)
            {
                SendCustomSkillCommand(ReplicatedActorRevive, actorBase.gameObject, actorBase.gameObject, actorBase.curHp, 0, 0, true);
            }
        }

        /// <summary>
        /// Builds one result unit describing the target: its handle, the new hp, the damage and
        /// damage type, its ServerID as a byte and its card resource id. The message is sent as
        /// coming from the attacker's card and handle. Both objects must carry an IActorObject
        /// component, since neither lookup is null-checked.
        /// </summary>
        public void SendCustomSkillCommand(int SkillCmd, UnityEngine.GameObject attackObj, UnityEngine.GameObject damagedObj, int hp, int damage, byte damagetype, bool duplicateAttackerPos)
        {
            if (!IsStart())
            {
                return;
            }

            IActorObject damagedObjBase = damagedObj.GetComponent<IActorObject>();
            IActorObject damageObjBase = attackObj.GetComponent<IActorObject>();

            List<MsgData_skillResultUnit> skillResults = new List<MsgData_skillResultUnit>();

            MsgData_skillResultUnit unit = new MsgData_skillResultUnit();
            unit.handle = damagedObjBase.CardAttr.ServerHandle;
            unit.hp = hp;
            unit.damage = damage;
            unit.damagetype = damagetype;
            unit.petuid = (byte)damagedObjBase.CardAttr.ServerID;
            unit.petconfigid = damagedObjBase.actorBase.CardAttr.ResID;
            skillResults.Add(unit);

            float posx = 0.0f;
            float posy = 0.0f;
            float dir = 0.0f;

            // Position and yaw stay zero unless the attacker's placement is asked for, as it is
            // for revives.
            if (duplicateAttackerPos)
            {
                posx = attackObj.transform.position.x;
                posy = attackObj.transform.position.z;
                dir = attackObj.transform.eulerAngles.y;
            }
            RENNOTIA.NetLogicGame.Instance.sendUseSkill((byte)damageObjBase.CardAttr.ServerID, SkillCmd, posx, posy, dir, skillResults.ToArray(), damageObjBase.CardAttr.ServerHandle);
        }

        /// <summary>
        /// Refreshes the health display of the newly controlled actor, then tells the server to
        /// switch to its card.
        /// </summary>
        public virtual void OnChangeMainCharacter(GameObject curObj)
        {
            ActorBase actorBase = curObj.GetComponent<ActorBase>();

            if (actorBase != null)
            {
                PlayerHeath playerHeathScript = actorBase.GetComponent<PlayerHeath>();
                if (playerHeathScript != null)
                {
                    playerHeathScript.RefreshHp();
                }
                NetLogicGame.Instance.sendSwitchCard((byte)actorBase.CardAttr.ServerID);
            }
        }

        /// <summary>
        /// Looks the actor up by handle through the global CoreEntry.gGameMgr. It turns the actor
        /// toward the destination on the ground plane and keeps its current height. A destination
        /// equal to the current position gives a zero direction.
        /// </summary>
        public void Replicated_EntityMove(MsgData_sEntityMove data)
        {
            if (data != null)
            {
                IActorObject actorObject = CoreEntry.gGameMgr.GetActorObjectByHandle(data.handle);

                if (actorObject != null)
                {
                    Vector3 nextPos = new Vector3(0.0f, 0.0f, 0.0f);
                    nextPos.x = data.destx;
                    nextPos.z = data.desty;
                    nextPos.y = actorObject.transform.position.y;

                    Vector3 dir = nextPos - actorObject.transform.position;
                    dir.y = 0.0f;
                    actorObject.MoveToDir(dir.normalized);
                    actorObject.MoveToPos(nextPos, true);
                }
            }
        }

        /// <summary>
        /// Replays a cast for actors that are not the local player. It snaps the actor to the
        /// ground under the reported position, probing down from height 10000, and sets its yaw. It
        /// then clears the AI attack target before casting the skill by id.
        /// </summary>
        public void Replicated_CastSkill(MsgData_sSkillResult data)
        {
            //实例化技能效果
            if (data != null)
            {
                IActorObject actorObject = CoreEntry.gGameMgr.GetActorObjectByHandle(data.attackhandle);

                if (actorObject != null)
                {
                    ActorBase actorbase = actorObject.actorBase;

                    if (!actorbase.IsLocalPlayer())
                    {
                        Vector3 skillBeginPoint = new Vector3(data.posx, 10000.0f, data.posy);
                        skillBeginPoint = CoreEntry.gBaseTool.GetGroundPoint(skillBeginPoint);

                        // A zero ground point is treated as no hit, and the actor keeps its
                        // current position.
                        if (!skillBeginPoint.Equals(Vector3.zero))
                        {
                            BaseTool.SetPosition(actorbase.transform, skillBeginPoint);

                        }

                        actorbase.transform.eulerAngles = new Vector3(0.0f, data.dir, 0.0f);


                        actorbase.m_AiInfo.m_AttackObj = null;
                        actorbase.OnCastSkill(data.skillid);
                    }
                }
            }
        }

        /// <summary>
        /// Spawns the local player from the first non-null card in CardMgr.Instance.CurTeam, at the
        /// grounded start position facing playerPoints[0].angle. The spawned actor gets MainRole's
        /// handle as its server handle. When every team entry is null it returns null and both out
        /// values stay null. playerPoints needs at least one element.
        /// </summary>
        public virtual BaseAttr OnLoadPlayer(TeamMgr teamMgr, SpawnPlayer[] playerPoints, out GameObject obj, out ActorBase outActorBase)
        {
            BaseAttr myBaseAttr = null;
            obj = null;
            outActorBase = null;

            for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
            {
                myBaseAttr = CardMgr.Instance.CurTeam[i];

                if (myBaseAttr != null)
                {
                    break;
                }
            }

            if (myBaseAttr != null)
            {
                Vector3 pos = GetLocalPlayerPosition();
                bool ret = teamMgr.SpawnPlayer(myBaseAttr.ResID, pos, playerPoints[0].angle, out obj);
                ActorBase actorBase = obj.GetComponent<ActorBase>();
                if (actorBase != null)
                {
                    actorBase.CardAttr.ServerHandle = MainRole.Instance.handle;
                    outActorBase = actorBase;
                }
            }

            return myBaseAttr;
        }

        /// <summary>
        /// Probes the ground under StartPosition from height 10000 and falls back to the database
        /// player spawn point when the probe returns zero.
        /// </summary>
        protected Vector3 GetLocalPlayerPosition()
        {
            Vector3 pos = new Vector3(StartPosition.x, 10000.0f, StartPosition.y);
            pos = CoreEntry.gBaseTool.GetGroundPoint(pos);
            if (pos.Equals(Vector3.zero))
            {
                pos = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
            }

            return pos;
        }

        /// <summary>
        /// Midpoint of the two spawn points; spawns at (0,0,0) and (10,0,20) give (5,0,10).
        /// </summary>
        protected Vector3 GetLookingPosition()
        {
            return (CoreEntry.gGameDBMgr.EnemyPlayerSpawnPoint.pos + CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos) * 0.5f;
        }

		/// <summary>
		/// Same ground probe and fallback, using the appearance message's x and y as world X and Z.
		/// </summary>
		protected Vector3 GetRemotePlayerPosition(MsgData_sOtherActorAppear actorAppear)
		{
			Vector3 pos = new Vector3(actorAppear.x, 10000.0f, actorAppear.y);
			pos = CoreEntry.gBaseTool.GetGroundPoint(pos);
			if (pos.Equals(Vector3.zero))
			{
				pos = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
			}
			return pos;
		}
        /// <summary>
        /// Finds the player owning this actor's object and grounds its stored appearance position;
        /// returns Vector3.zero when either lookup fails.
        /// </summary>
        protected Vector3 GetRemotePlayerPosition(ActorBase actorBase)
        {
            Vector3 pos = Vector3.zero;
            OnlineGamePlayer onlineGamePlayer = FindOnlinePlayer(actorBase.gameObject);

            if (onlineGamePlayer != null)
            {
                MsgData_sOtherActorAppear actorAppear = FindActorAppear(onlineGamePlayer.ActorID);

                if (actorAppear != null)
                {
                    pos = GetRemotePlayerPosition(actorAppear);
                }
            }

            return pos;
        }
        
        /// <summary>
        /// Offset for a team member: index 1 goes 3 units to the actor's right, index 2 goes 3
        /// units to its left, and any other index stays in place.
        /// </summary>
        protected virtual Vector3 GetShiftingVector(Transform tr, int index)
        {
            if (index == 1)
            {
                return tr.right * 3.0f;
            }
            else if (index == 2)
            {
                return tr.right * -3.0f;
            }

            return Vector3.zero;
        }

        protected void ShiftingPosition(ActorBase actor, int index)
        {
            Vector3 pos = actor.transform.position + GetShiftingVector(actor.transform, index);
            BaseTool.SetPosition(actor.transform, pos);
        }

        /// <summary>
        /// PVP Remote Player
        /// </summary>
        protected MsgData_sEnterScene msgEnterScene = null;
        /// <summary>
        /// Holds the enter-scene message; it stays null until something assigns it, such as
        /// SimulatedClientMapId.
        /// </summary>
        public MsgData_sEnterScene MsgEnterScene
        {
            get { return msgEnterScene; }
        }

        /// <summary>
        /// Creates a local enter-scene message carrying only the map id, so that OnEnterScene later
        /// restores MapId from it. The id is truncated to 16 bits, so 70000 would become 4464.
        /// </summary>
        public void SimulatedClientMapId(int mapid)
        {
            msgEnterScene = new MsgData_sEnterScene();
            msgEnterScene.mapid = (System.UInt16)mapid;
            MapId = mapid;
        }

        /// <summary>
        /// Takes MapId from the stored message, when there is one, before the base scene-entry
        /// logic runs.
        /// </summary>
        public override void OnEnterScene()
        {
            if (msgEnterScene != null)
            {
                MapId = msgEnterScene.mapid;
            }

            base.OnEnterScene();
        }

        /// <summary>
        /// True for both sentinel ids sent by AttackStateDamage and SendReviveCommand.
        /// </summary>
        protected bool IsReplicatedDamage(int skillId)
        {
            if (skillId == ReplicatedDamageWithSkill || skillId == ReplicatedActorRevive)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Spawns a remote player's card in slot index and returns its actor, or null at the first
        /// missing piece: view data, appearance, attribute or card record. It gives the attribute
        /// the appearance handle, seeds the team member's Hp once, and pools the creature model.
        /// With bPreload set it stops there; otherwise it spawns, grounds and configures the actor.
        /// </summary>
        public virtual ActorBase LoadPlayerOther(int actorid, int index, bool bPreload=false)
        {
            ActorBase actor = null;

            // Only slots 0 to 2 are loaded.
            if (index >= 3 || ViewActorDataList.Count == 0)
            {
                return actor;
            }

            MsgData_sActorViewActorData ActorData = FindViewActorData(actorid);
            if (ActorData != null)
            {
                //没有出现
                MsgData_sOtherActorAppear ActorAppear = FindActorAppear(ActorData.actorid);
                // The actor has to have appeared, since its handle and position come from the
                // appearance message.
                if (ActorAppear == null)
                {
                    return actor;
                }

                OnlineGamePlayer onlineGamePlayer = FindOnlinePlayer(PlayerList, actorid);
                PlayerAttr playerAttr = null;
                if (onlineGamePlayer != null)
                {
                    playerAttr = GetPlayerAttr(onlineGamePlayer.QingYuanAttrs, ActorData, index);
                }

                // playerAttr can only be found through onlineGamePlayer, so from here on that
                // player is non-null. This is why onlineGamePlayer1 can be used without a check
                // further down.
                if (playerAttr == null)
                {
                    return actor;
                }

                // Gives the attribute the server handle from the appearance, so
                // SendCustomSkillCommand addresses this actor correctly.
                playerAttr.ServerHandle = ActorAppear.handle;

                TeamMember teamMember = null;

                if (onlineGamePlayer != null)
                {
                    if (onlineGamePlayer.QingYuanAttrs != null)
                    {
                        playerAttr.SetQingYuanHeroes(onlineGamePlayer.QingYuanAttrs);
                    }
                    else
                    {
                        LogMgr.UnityWarning("QingYuanAttrs is not init for this remote player, actorid: " + actorid);
                    }

                    // Hp is seeded from MaxHP only on the first load. Later loads reuse the stored
                    // Hp, so a reloaded card keeps the damage it had taken.
                    teamMember = onlineGamePlayer.FindTeamMember(playerAttr.ResID);

                    //初始化Hp
                    if (teamMember != null && !teamMember.IsInit)
                    {
                        teamMember.Hp = playerAttr.MaxHP;
                        teamMember.IsInit = true;
                    }
                }

                //预加载模型
                Card cardConf = CsvLoader.GetRecordCard(playerAttr.ResID);
                if (cardConf == null)
                {
                    return actor;
                }
                // The model is pooled even when only preloading, so the later real load can take
                // it from the pool.
                CoreEntry.gObjPoolMgr.PushToPool(cardConf.creatureID);
                if (bPreload)
                {
                    return actor;
                }

                // Spawns at the database player spawn point first, then moves the object to the
                // grounded appearance position below.
                Vector3 pos = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;

                GameObject obj = null;
                CoreEntry.gGameMgr.SpawnMonster(cardConf.creatureID, pos, out obj, false);

                if (obj != null)
                {
                    OnlineGamePlayer onlineGamePlayer1 = FindOnlinePlayer(PlayerList, actorid);
                    if (onlineGamePlayer1 != null)
                    {
                        onlineGamePlayer1.Obj = obj;
                    }

                    ActorBase actorBase = obj.GetComponent<ActorBase>();
                    if (actorBase != null)
                    {
                        actor = actorBase;
                        Vector3 newZ = new Vector3(ActorAppear.x, 10000.0f, ActorAppear.y);
                        newZ = CoreEntry.gBaseTool.GetGroundPoint(newZ);
                        if (newZ.Equals(Vector3.zero))
                        {
                            newZ = CoreEntry.gGameDBMgr.PlayerSpawnPoint.pos;
                        }
                        BaseTool.SetPosition(obj.transform, new Vector3(newZ.x, newZ.y, newZ.z));

                        // Marks the actor as remote and places it on team 1.
                        actorBase.actorType = ActorType.AT_REMOTE_PLAYER;
                        actorBase.TeamType = 1;

                        ActorAgent actorAgent = actorBase.GetComponent<ActorAgent>();
                        // Human remote players have their agent disabled, so replicated messages
                        // drive them; AI players get a PVP agent instead.
                        if (!onlineGamePlayer1.IsAI)
                        {
                            actorAgent.enabled = false;
                        }
                        else
                        {
                            PlayerObject playerObject = actorBase.GetComponent<PlayerObject>();
                            if (playerObject != null )
                            {
                                playerObject.InitPlayerPVPAgent();
                            }
                        }

                        actorBase.CardAttr = playerAttr;
                        actorBase.mainActorObject.CardAttr = playerAttr;
                        // Starts at MaxHP but is overridden by the team member's stored Hp when
                        // the member exists.
                        actorBase.curHp = actorBase.CardAttr.MaxHP;

                        //初始化Hp
                        if (teamMember != null)
                        {
                            actorBase.curHp = teamMember.Hp;
                        }
                        else
                        {
                            LogMgr.LogError("FindTeamMember == null");
                        }
                        
                        // A positive battle speed from the creature info replaces the card speed
                        // and is pushed to the movement component.
                        if (actorBase.actorCreatureInfo.battleSpeed > 0.0f)
                        {
                            actorBase.CardAttr.Speed = actorBase.actorCreatureInfo.battleSpeed;
                            actorBase.mainActorObject.SetSpeed(actorBase.CardAttr.Speed);
                        }
                        actorBase.Addbuff(40002, actorBase, 0, true);
                    }
                }

               
            }

            return actor;
        }

        /// <summary>
        /// Players in the current match, searched by the FindOnlinePlayer,
        /// FindOnlineGamePlayerByServerHandle, FindSelfPlayer and FindCardID overloads that take no
        /// list.
        /// </summary>
        public List<OnlineGamePlayer> PlayerList = new List<OnlineGamePlayer>();

        /// <summary>
        /// Empty hook for modes that must wait for remote players to load.
        /// </summary>
        public virtual void StartWaitingRemotePlayer()
        {
        }

		/// <summary>
		/// 是否需要等待预加载完成后在开始战斗
		/// </summary>
		/// <returns><c>true</c> if this instance need waiting remote player; otherwise, <c>false</c>.</returns>
        public virtual bool NeedWaitingRemotePlayer()
        {
            // The base manager starts combat without waiting for preloads.
            return false;
        }

		/// <summary>
		/// 是否需要客户端自动决定远程玩家控制
		/// 当玩家掉线时，为了战斗继续，默认会启用AI替代掉线的远程玩家，这里是控制是否生成控制远程玩家的类
		/// </summary>
		/// <returns><c>true</c> if this instance need create PVP player agent; otherwise, <c>false</c>.</returns>
        public virtual bool NeedCreatePVPPlayerAgent()
        {
            // By default a PVP player agent is created for remote players.
            return true;
        }

        /// <summary>
        /// Default death handling: nothing is processed here and false is returned.
        /// </summary>
        public virtual bool OnProcessingRemotePlayerWhenDead(DeathState state, ActorBase mainPlayerActor, ActorBase actorBase)
        {
            return false;
        }
    }
}
