/*
 * Runs the three-versus-three MOBA mode on top of MobaBaseMgr. The target-info message fills a
 * local and a remote list of server handles, and every later loading step indexes into those
 * lists, so that message has to be processed first. OnAfterLoadLocalPlayer pairs each local handle
 * with the next card of the current team and spawns extra heroes beside the main one.
 * OnLoadOtherPlayer builds or refreshes the remote players for each appeared actor and loads up to
 * three heroes for it. It then binds each hero to the next remote handle through
 * RecordOtherPlayer, drops players that have no actor and reports ready to the server. The
 * movement hooks send moves under each actor's own server handle.
 */
using RENNOTIA;
using Configs;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class Moba3v3Mgr : MobaBaseMgr
    {
        public Moba3v3Mgr()
        {
        }

        //////////////////////////////////////////////////////////////////////////
        // property refer to base class comment
        override public PVP_TYPE GameType
        {
            get { return PVP_TYPE.PVP_TYPE_MOBA; }
        }

        public override MapDesc.FunctionSystemEnum FunctionSystem
        {
            get { return MapDesc.FunctionSystemEnum.MO3; }
        }

        //////////////////////////////////////////////////////////////////////////
        public override string PanelNameBeforeEnterGame
        {
            get { return "RealMoba3v3UI"; }
        }

        /// <summary>
        /// Server handles of the local side's heroes, in the order the message lists them. Entry i
        /// goes to the i-th player created in OnAfterLoadLocalPlayer.
        /// </summary>
        private List<UInt64> LocalHandleList = new List<UInt64>();
        /// <summary>
        /// Server handles of the opposing side's heroes, taken from the first target item. During
        /// loading it is indexed by remoteHandleIndex.
        /// </summary>
        private List<UInt64> RemoteHandleList = new List<UInt64>();

        /// <summary>
        /// Stores both handle lists from the target-info message for the loading steps below.
        /// </summary>
        override protected void ProcessTargetActorInfo(MsgData_sRealTimePK1v1TargetInfo data)
        {
            LocalHandleList.Clear();
            RemoteHandleList.Clear();

            // After this assignment the field refers to the message's own list, so the list
            // cleared above is dropped rather than refilled.
            LocalHandleList = data.handle;
            // Only the first target item is read. If it is null, the remote list stays as the
            // cleared list.
            MsgData_1v1TargetItemInfo Item = data.items[0];
            if (Item != null)
            {
                RemoteHandleList = Item.handle;
            }
        }

        /// <summary>
        /// Creates one OnlineGamePlayer per local handle and adds it to PlayerList before a card is
        /// found, so a handle without a card still leaves a player with no members. The hero whose
        /// ResID equals resID reuses the loaded obj and outActorBase. Every other hero is spawned
        /// at pos.
        /// </summary>
        override public void OnAfterLoadLocalPlayer(GameObject obj, ActorBase outActorBase, int resID, Vector3 pos, Vector3 eulerAngle)
        {
            // This is declared outside the loop so that each handle's card search resumes after
            // the slot used by the previous handle.
            int pos_index = 0;  // 英雄在队伍中的位置索引
            for (int i = 0; i < LocalHandleList.Count; i++)
            {
                OnlineGamePlayer onlinePlayer = new OnlineGamePlayer();
                if (onlinePlayer == null)
                    continue;

                PlayerList.Add(onlinePlayer);

                onlinePlayer.IsLocalPlayer = true;
                onlinePlayer.CampIndex = localPlayerCampIndex;
                onlinePlayer.Handle = LocalHandleList[i];

                onlinePlayer.InitCardIndexOfMembers();

                // 将保存的卡牌设置到这个OnlineGamePlayer实例里面
                BaseAttr cardAttr = null;
                // Searches from the slot after the previous handle's card for the first non-null
                // card, so gaps in CurTeam shift later heroes forward and each card is used once.
                for (pos_index = (i == 0) ? 0 : pos_index + 1; pos_index < CardMgr.Instance.CurTeam.Length; pos_index++)
                {
                    BaseAttr att = CardMgr.Instance.CurTeam[pos_index];
                    if (att != null)
                    {
                        cardAttr = att;
                        break;
                    }
                }

                // Example: with CurTeam [A, null, B] and two handles, handle 0 takes A at slot 0.
                // Handle 1 starts at slot 1, skips the gap and takes B at slot 2. A third handle
                // would start at slot 3, find nothing and leave its player without members or an
                // actor.
                if (cardAttr == null)
                    continue;
                
                TeamMember member = new TeamMember();
                if (member == null)
                    continue;

                // The member starts at full HP from the card's MaxHP, and PetUid holds the card's
                // server id.
                member.ID = cardAttr.ResID;
                member.Hp = cardAttr.MaxHP;
                member.PetUid = cardAttr.ServerID;
                member.IsInit = true;

                onlinePlayer.Members.Add(member);

                if (resID == member.ID)
                { //在3v3情况下，只有当前主角的资源id和member的id一致的情况，才需要传递。
                    member.Obj = obj;
                    member.Actor = outActorBase;
                }
                else
                {
                    GameObject A_obj = null;
                    // Extra heroes spawn at the same pos and eulerAngle as the main hero. The
                    // ShiftingPosition call below then receives their handle index i.
                    CoreEntry.gTeamMgr.SpawnPlayer(member.ID, pos, eulerAngle, out A_obj);
                    member.Obj = A_obj;
                    if (A_obj != null)
                    {
                        ActorBase A_actor = A_obj.GetComponent<ActorBase>();
                        member.Actor = A_actor;
                    }

                    // A failed spawn leaves member.Obj null and skips auto move.
                    PlayerObject A_pc = (member.Obj != null) ? member.Obj.GetComponent<PlayerObject>() : null;
                    if (A_pc != null)
                    {
                        // Auto move is switched on only for spawned companions. The main hero's
                        // object is left as it was loaded.
                        A_pc.m_bAutoMove = true;
                        A_pc.InitAutoMove();
                    }
                }

                if (member.Actor != null && i < LocalHandleList.Count)
                {
                    // Tags the actor with its handle, which the movement overrides below send
                    // along with its moves.
                    member.Actor.CardAttr.ServerHandle = LocalHandleList[i];
                }

                // 设置数据实体对象，同时，设定他们配置阵营等属性。
                onlinePlayer.Obj = member.Obj;
                // The player record points at this one member's object and actor, so each local
                // OnlineGamePlayer here stands for a single hero.
                onlinePlayer.Actor = member.Actor;
                if (onlinePlayer.Actor != null)
                {
                    onlinePlayer.Actor.TeamType = onlinePlayer.CampIndex;
                    onlinePlayer.Actor.m_AiInfo.m_AttackObj = null;
                    // Sets the actor's team from the camp index and clears its attack target. It
                    // then turns the actor toward GetLookingPosition before ShiftingPosition is
                    // applied with index i.
                    onlinePlayer.Actor.transform.LookAt(GetLookingPosition());

                    ShiftingPosition(onlinePlayer.Actor, i);
                }
            }
        }

        /// <summary>
        /// Both arguments go unused. The answer comes from remoteHandleIndex, which
        /// OnLoadOtherPlayer advances after each recorded hero, and it falls back to 0 once the
        /// index passes the end of the remote list.
        /// </summary>
        override protected UInt64 GetServerHandleOfOtherPlayer(MsgData_sOtherActorAppear actorAppear, int index)
        {
            return (remoteHandleIndex < RemoteHandleList.Count) ? RemoteHandleList[remoteHandleIndex] : 0;
        }

        /// <summary>
        /// Position in RemoteHandleList of the next remote hero to record. It is reset to 0 for
        /// each viewed actor.
        /// </summary>
        private int remoteHandleIndex = 0;
        /// <summary>
        /// For one viewed remote actor, looks up the player behind each remote handle. A handle
        /// with no player yet gets a new player built from the view data, with its in-team pets as
        /// members. A handle that already has a player gets its shown object swapped or re-enabled
        /// to match the card that is currently alive. In both cases the player receives handle i
        /// and is marked connected.
        /// </summary>
        override protected void PrepareOtherPlayerInfo(MsgData_sActorViewActorData actorView)
        {
            List<OnlineGamePlayer> otherPlayerList = new List<OnlineGamePlayer>();
            for (int step = 0; step < RemoteHandleList.Count; ++step)
            {
                // An entry is null when its handle has no player yet. The creation branch below
                // fills those positions.
                OnlineGamePlayer gmPlayer =  FindOnlineGamePlayerByServerHandle(RemoteHandleList[step]);
                otherPlayerList.Add(gmPlayer);
            }

            for (int i = 0; i < otherPlayerList.Count; ++i)
            {
                if (actorView != null)
                {
                    // The whole update for entry i is skipped unless an appear message exists for
                    // this actor id.
                    MsgData_sOtherActorAppear actor_other = FindActorAppear(actorView.actorid);
                    if (actor_other != null)
                    {

                        OnlineGamePlayer player_other = otherPlayerList[i];
                        if (player_other == null)
                        {
                            // On the first call for a handle, the new player gets card index 0,
                            // and its camp comes from the remote target info when that info is
                            // found.
                            player_other = new OnlineGamePlayer();
                            player_other.ActorID = actorView.actorid;
                            player_other.CardIndex = 0;
                            MsgData_1v1TargetItemInfo pInfo_other = FindRemotePlayerInfoByActorId(player_other.ActorID);
                            if (pInfo_other != null)
                            {
                                player_other.CampIndex = pInfo_other.camp;
                            }
                            player_other.QingYuanAttrs = ChallengeTeamManager.InitRemoteRealPlayerAttrList(actorView);

                            // 在战斗开始之前，需要把其他玩家的阵营信息存储到相应的数据结构中去。

                            PlayerList.Add(player_other);

                            for (int j = 0; j < actorView.petcnt; ++j)
                            {
                                MsgData_stPetData memberInfo = actorView.pets[j];
                                if (memberInfo != null)
                                {
                                    // Only pets for which isInTeam with 1 holds become members.
                                    if (NetLogicGame.Instance.isInTeam(memberInfo.teamlist, 1))
                                    {
                                        TeamMember member = new TeamMember();

                                        // This is a placeholder. RecordOtherPlayer later
                                        // overwrites a member's Hp with its loaded actor's curHp.
                                        member.Hp = 1;  // 设定玩家的血量
                                        member.ID = memberInfo.petid;
                                        member.PetUid = memberInfo.petuid;
                                        member.TeamList = memberInfo.teamlist;

                                        player_other.Members.Add(member);

                                        // This runs after each added member, so the card indexes
                                        // cover every member added so far.
                                        player_other.InitCardIndexOfMembers();
                                    }
                                }

                            }
                        }
                        else
                        {
                            MsgData_stPetData pet_info;
                            bool hasCatched = false;
                            // A value above -1 means a living card was found, and pet_info then
                            // describes it. While hasCatched stays false, the shown actor's HP is
                            // reset from pet_info.hp below.
                            int card_idx = GetCurrentLivingCardIndex(actorView, out pet_info, ref hasCatched);
                            if (card_idx > -1)
                            {
                                // The member is matched by the pet's uid. A missing member, or one
                                // without a loaded object, leads to the branch that hides the
                                // player's current object.
                                TeamMember member = player_other.FindTeamMemberByPetID(pet_info.petuid);
                                if (member != null && member.Obj != null)
                                {
                                    // The living card is a different hero from the one shown. The
                                    // old object is taken out of the world and hidden, and the new
                                    // one is enabled, given its HP and shown.
                                    if (member.Obj != player_other.Obj)//更换对象了
                                    {
                                        // 把之前的对象卸载
                                        GameObject obj_un_loaded = player_other.Obj;
                                        if (obj_un_loaded != null)
                                        {
                                            ActorBase actor_old = obj_un_loaded.GetComponent<ActorBase>();
                                            if (actor_old != null)
                                            {
                                                actor_old.DisableInWorld();
                                            }
                                            obj_un_loaded.SetActive(false);
                                        }
                                        // 把新的对象替换为最新的对象
                                        GameObject obj_new = member.Obj;
                                        ActorBase actor = member.Obj.GetComponent<ActorBase>();
                                        if (actor != null)
                                        {
                                            actor.EnableInWorld();
                                            if (hasCatched == false)
                                            {
                                                actor.curHp = pet_info.hp;
                                            }

                                            // RefreshHp runs after curHp is set, so the health
                                            // display shows the new value.
                                            PlayerHeath health = actor.GetComponent<PlayerHeath>();
                                            if (health != null)
                                            {
                                                health.RefreshHp();
                                            }
                                        }
                                        obj_new.SetActive(true);
                                        // Takes the previous object's place and facing when there
                                        // was one.
                                        if (obj_un_loaded != null)
                                        {
                                            // The new object takes over the old object's position
                                            // and rotation.
                                            BaseTool.SetPosition(obj_new.transform, obj_un_loaded.transform.position);
                                            obj_new.transform.rotation = obj_un_loaded.transform.rotation;
                                        }


                                        // Later calls compare against this object, so the same
                                        // hero is not swapped in again.
                                        player_other.Obj = obj_new;
                                    }
                                    else//对象没有变化
                                    {
                                        // The same hero is still shown, though it may have been
                                        // hidden earlier. It is reactivated and its HP is resynced
                                        // the same way.
                                        GameObject obj = player_other.Obj;
                                        if (obj != null)
                                        {
                                            obj.SetActive(true);

                                            ActorBase actor = obj.GetComponent<ActorBase>();
                                            if (actor != null)
                                            {
                                                actor.EnableInWorld();

                                                if (hasCatched == false)
                                                {
                                                    actor.curHp = pet_info.hp;
                                                }

                                                PlayerHeath health = actor.GetComponent<PlayerHeath>();
                                                if (health != null)
                                                {
                                                    health.RefreshHp();
                                                }
                                            }

                                        }


                                    }

                                }
                                else
                                {
                                    //通过server 卡牌id 没有拿到队员信息
                                    //如果该玩家还有存在GameObject，那么把它禁止掉
                                    if (player_other.Obj != null)
                                    {
                                        // The player's current object is taken out of the world
                                        // and hidden.
                                        ActorBase tmp_actor = player_other.Obj.GetComponent<ActorBase>();
                                        if (tmp_actor != null)
                                        {
                                            tmp_actor.DisableInWorld();
                                        }

                                        player_other.Obj.SetActive(false);
                                    }


                                }
                            }
                            
                        }

                        // Handle i is written to the player and to its shown actor's card, whether
                        // the player was just created or updated. A newly created player has no
                        // object yet, so only the player gets it.
                        player_other.Handle = RemoteHandleList[i];
                        if (player_other.Obj != null)
                        {
                            ActorBase actor_tmp = player_other.Obj.GetComponent<ActorBase>();
                            if (actor_tmp != null)
                            {
                                actor_tmp.CardAttr.ServerHandle = RemoteHandleList[i];
                            }
                        }

                        // Reaching this line means the player has fresh view data, so it is marked
                        // connected again.
                        player_other.IsDisconnected = false;
                    }
                }
            }
        }

        //处理其他玩家,Load第三个玩家后开始战斗。
        override public void OnLoadOtherPlayer()
        {
            // 在加载的时候，先把玩家的卡牌数据填充完整，以便在后面选择的时候，选用正当的卡牌
            NextPlayerOtherIndex = 0;

            int mainPlayerPos = FindViewActorPos();
            mainPlayerPos -= 1;
            // For each appeared actor, remoteHandleIndex restarts at 0, so its heroes take the
            // remote handles in load order. Example: if the hero in slot 1 fails to load, the hero
            // in slot 2 is recorded with index 1.
            for (int i = 0; i < ActorAppearList.Count; ++i)
            {
                MsgData_sActorViewActorData viewActorData = FindViewActorData((int)ActorAppearList[i].entityid);
                if (viewActorData != null)
                {
                    remoteHandleIndex = 0;

                    // 把玩家的第一张卡牌数据加载出来
                    PrepareOtherPlayerInfo(viewActorData);

                    ActorBase other_player_1 = LoadPlayerOther(viewActorData.actorid, 0, false);
                    if (other_player_1 != null)
                    {
                        // Passing true means that each loaded hero that matches a member ends up
                        // enabled and active.
                        RecordOtherPlayer(viewActorData.actorid, other_player_1.gameObject, true, remoteHandleIndex);
                        remoteHandleIndex++;
                    }

                    ActorBase other_player_2 = LoadPlayerOther(viewActorData.actorid, 1, false);
                    if (other_player_2 != null)
                    {
                        RecordOtherPlayer(viewActorData.actorid, other_player_2.gameObject, true, remoteHandleIndex);
                        remoteHandleIndex++;
                    }

                    ActorBase other_player_3 = LoadPlayerOther(viewActorData.actorid, 2, false);
                    if (other_player_3 != null)
                    {
                        RecordOtherPlayer(viewActorData.actorid, other_player_3.gameObject, true, remoteHandleIndex);
                        remoteHandleIndex++;
                    }

                    // Drops every player, local or remote, that still has no Actor.
                    RemoveUselessPlayer();
                }
                else
                {
                    Debug.LogError("OnLoadOtherPlayer: viewActorData is null.");
                }
            }

            // This is sent after the loop even when no actor appeared or a view lookup failed.
            NetLogicGame.Instance.sendRealTimePK1v1ReadyMoba();
        }

        void RemoveUselessPlayer()
        {
            // Iterates backwards so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = PlayerList.Count - 1; i >= 0; --i)
            {
                if (PlayerList[i].Actor == null)
                {
                    PlayerList.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// Binds a loaded remote hero. It shifts the actor by index, sets its server handle from
        /// RemoteHandleList[index] when index is in range, and finds the player with that handle.
        /// It then stores the object and current HP in the member with the matching ResID.
        /// isMainPlayer decides whether the hero ends enabled and active or disabled and hidden.
        /// </summary>
        override public void RecordOtherPlayer(int actorid, GameObject otherPlayer, bool isMainPlayer, int index)
        {
            if (otherPlayer != null)
            {
                IActorObject tmp_obj = otherPlayer.GetComponent<IActorObject>();
                if (tmp_obj != null)
                {
                    ActorBase tmp_actor = tmp_obj.actorBase;
                    {
                        if (tmp_actor != null)
                        {
                            ShiftingPosition(tmp_actor, index);
                        }

                        // 把队员的server handle设置下
                        if (index < RemoteHandleList.Count)
                        {
                            tmp_actor.CardAttr.ServerHandle = RemoteHandleList[index];
                        }
                        // When index is out of range, the actor keeps the handle it already had,
                        // and the lookup uses that value.
                        OnlineGamePlayer onlinePlayer = FindOnlineGamePlayerByServerHandle(tmp_actor.CardAttr.ServerHandle);

                        if (onlinePlayer != null)
                        {
                            // The player's actor is set here even when no member matches.
                            onlinePlayer.Actor = tmp_actor;
                            if (tmp_obj.CardAttr != null)
                            {
                                TeamMember member = onlinePlayer.FindTeamMember(tmp_obj.CardAttr.ResID);
                                if (member != null)
                                {
                                    member.Obj = otherPlayer;
                                    if (tmp_actor != null)
                                    {
                                        member.Hp = tmp_actor.curHp;
                                        tmp_actor.DisableInWorld();
                                        if (isMainPlayer == true)
                                        {
                                            tmp_actor.EnableInWorld();
                                            otherPlayer.SetActive(true);
                                        }
                                        else
                                        {
                                            tmp_actor.DisableInWorld();
                                            otherPlayer.SetActive(false);
                                        }
                                    } 
                                }
                            }

                        }
                    }

                }
            }
        }


        /// <summary>
        /// Forwards the move with the moving actor's own server handle, so each of a player's
        /// heroes moves under its own handle. Objects without an ActorBase are ignored.
        /// </summary>
        public override void PlayerBeginToMove(GameObject obj, MsgData_sEntityMove data)
        {
            ActorBase actor = obj.GetComponent<ActorBase>();
            if (actor != null)
            {
                base.PlayerBeginToMove(obj, data, actor.CardAttr.ServerHandle);
            }
        }

        /// <summary>
        /// Ends the move under the actor's own server handle, the same handle used when the move
        /// began.
        /// </summary>
        public override void PlayerEndMoving(GameObject obj)
        {
            ActorBase actor = obj.GetComponent<ActorBase>();
            if (actor != null)
            {
                base.PlayerEndMoving(obj, actor.CardAttr.ServerHandle);
            }
        }

        /// <summary>
        /// Only local actors report their movement.
        /// </summary>
        public override bool ShouldSendMoveEvent(GameObject obj)
        {
            ActorBase actor = obj.GetComponent<ActorBase>();
            if (actor.IsLocalPlayer())
            {
                return true;
            }
            return false;
        }

    }
}
