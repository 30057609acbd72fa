/*
 * Runs the real-time 3v3 mode on top of KofMgr. ProcessTargetActorInfo stores the local team's
 * server handles and those of the first opponent item, so it has to run before any actors load.
 * The opponent actors (camp 3) and the local team members (camp 1) then take these handles by
 * index. Each loaded actor is wrapped in an OnlineGamePlayer and added to PlayerList. Its
 * CardAttr.ServerHandle is the key that movement messages and damage lookups use. OnPlayerDeath
 * counts the living actors of each camp in PlayerList, then switches the local hero or, when AI is
 * used, reports the round result.
 */
using RENNOTIA;
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    public class Kof3v3Mgr : KofMgr
    {
        /// <summary>
        /// Local team handles; list index n belongs to the nth local OnlineGamePlayer built in
        /// OnAfterLoadLocalPlayer.
        /// </summary>
        private List<ulong> LocalHandleList = new List<ulong>();
        /// <summary>
        /// Opponent handles from the first target item; index n goes to the nth opponent actor that
        /// actually loaded.
        /// </summary>
        private List<ulong> RemoteHandleList = new List<ulong>();

        public override PVP_TYPE GameType
        { get { return PVP_TYPE.PVP_TYPE_REAL_TIME; } }

        public override Configs.MapDesc.FunctionSystemEnum FunctionSystem
        { get { return Configs.MapDesc.FunctionSystemEnum.RT3; } }

        public override string PanelNameBeforeEnterGame
        { get { return "SoloMatch3v3UI"; } }


        protected override void ProcessTargetActorInfo(MsgData_sRealTimePK1v1TargetInfo data)
        {
            LocalHandleList.Clear();
            RemoteHandleList.Clear();

            //handle下标
            LocalHandleList = data.handle;

            // If items[0] is null, RemoteHandleList stays empty, so opponents get no handle and
            // GetServerHandleOfOtherPlayer returns 0.
            MsgData_1v1TargetItemInfo targetItemInfo =  data.items[0];
            if (targetItemInfo != null)
            {
                RemoteHandleList = targetItemInfo.handle;
            }
        }

        public override void OnLoadOtherPlayer()
        {
            // index counts only successful loads. Example: if slot 0 fails and slots 1 and 2 load,
            // they get RemoteHandleList[0] and [1] and shift offsets 0 and 1.
            int index = 0;
            ActorBase otherActorBase = LoadPlayerOther(0,false);
            if(otherActorBase != null)
            {
                RecordOtherPlayer(otherActorBase,index);
                index++;
            }

            otherActorBase = LoadPlayerOther(1,false);
            if(otherActorBase != null)
            {
                RecordOtherPlayer(otherActorBase,index);
                index++;
            }

            otherActorBase = LoadPlayerOther(2,false);
            if(otherActorBase != null)
            {
                RecordOtherPlayer(otherActorBase,index);
                index++;
            }

            //通知服务器
            NetLogicGame.Instance.sendRealTimePK1v1Ready();
        }

        private void RecordOtherPlayer(ActorBase actor,int index)
        {
            OnlineGamePlayer playerData = new OnlineGamePlayer();
            if(playerData != null)
            {
                PlayerList.Add(playerData);
                playerData.Actor = actor;
                playerData.IsLocalPlayer = false;
                playerData.Obj = actor.gameObject;
                playerData.QingYuanAttrs = RemotePlayerAttr;
                // Camp 3 marks the opponent side, while local entries use camp 1.
                playerData.CampIndex = 3;

                //服务器数据
                if(index < RemoteHandleList.Count)
                {
                    actor.CardAttr.ServerHandle = RemoteHandleList[index];
                    playerData.Handle = actor.CardAttr.ServerHandle;
                }
            }

            //Hack:位移
            if (actor != null)
            {
                // Offsets the actor by its load-order index so team members do not stack on one
                // point.
                ShiftingPosition(actor,index);
            }
        }

        protected override ulong GetServerHandleOfOtherPlayer(MsgData_sOtherActorAppear actorAppear,int index)
        {
            // An index past the end of the handle list gives 0.
            if(index < RemoteHandleList.Count)
            {
                return RemoteHandleList[index];
            }

            return 0;
        }

        public override void OnAfterLoadLocalPlayer(GameObject obj, ActorBase outActorBase, int resID, Vector3 pos, Vector3 eulerAngle)
        {
            // Builds one OnlineGamePlayer per local handle. Each takes the first non-null card at
            // or after its own index in CurTeam. Example: CurTeam [A, null, C] with three handles
            // gives index 0 card A, index 1 card C (the null is skipped) and index 2 card C.
            for(int index = 0 ; index < LocalHandleList.Count; index++)
            {
                OnlineGamePlayer playerInfo = new OnlineGamePlayer();
                if(playerInfo != null)
                {
                    PlayerList.Add(playerInfo);
                    playerInfo.IsLocalPlayer = true;
                    playerInfo.CampIndex = 1;
                    playerInfo.Handle = LocalHandleList[index];
                    playerInfo.InitCardIndexOfMembers();

                    BaseAttr baseAttr =  null;
                    //获取当前使用的掌卡
                    for (int j = index; j < CardMgr.Instance.CurTeam.Length; j++)
                    {
                        BaseAttr item = CardMgr.Instance.CurTeam[j];
                        if (item != null)
                        {
                            baseAttr = item;
                            break;
                        }
                    }

                    //当前没有使用的掌卡
                    if(baseAttr == null)
                    {
                        continue;
                    }

                    TeamMember teamMember = new TeamMember();
                    if(teamMember != null)
                    {
                        teamMember.ID = baseAttr.ResID;
                        teamMember.Hp = baseAttr.MaxHP;
                        teamMember.PetUid = baseAttr.ServerID;
                        teamMember.IsInit = true;
                        playerInfo.Members.Add(teamMember);

                        //初始玩家
                        if(resID == teamMember.ID)
                        {
                            teamMember.Obj = obj;
                            teamMember.Actor = outActorBase;
                        }
                        else
                        {
                            GameObject teamMemberObject = null;
                            CoreEntry.gTeamMgr.SpawnPlayer(teamMember.ID, pos, eulerAngle, out teamMemberObject);
                            teamMember.Obj = teamMemberObject;
                            
                            if (teamMemberObject != null)
                            {
                                ActorBase actor = teamMemberObject.GetComponent<ActorBase>();
                                teamMember.Actor = actor;
                            }

                            // SpawnPlayer may return no object; auto move is then skipped.
                            PlayerObject playerObj = teamMember.Obj != null ? teamMember.Obj.GetComponent<PlayerObject>() : null;
                            if (playerObj != null)
                            {
                                playerObj.m_bAutoMove = true;
                                playerObj.InitAutoMove();
                            }
                        }

                        if (teamMember.Actor != null && index < LocalHandleList.Count)
                        {
                            teamMember.Actor.CardAttr.ServerHandle = LocalHandleList[index];
                        }

                        playerInfo.Obj = teamMember.Obj;
                        playerInfo.Actor = teamMember.Actor;

                        if (playerInfo.Actor != null)
                        {
                            // Setting TeamType to CampIndex 1 is what lets GetTeamLivingNum(1)
                            // count this actor.
                            playerInfo.Actor.TeamType = playerInfo.CampIndex;
                            // Turns the actor toward the looking position, then offsets it by its
                            // index.
                            playerInfo.Actor.transform.LookAt(GetLookingPosition());
                            //Hack:位移
                            ShiftingPosition(playerInfo.Actor,index);
                        }
                    }
                }
            }
        }

        public override void OnPlayerDeath(ActorBase actorBase)
        {
            // Deaths are ignored before the fight starts, outside the real-time PVP type and for
            // summoned monsters.
            if (!IsKofStart())
                return;
            if (CoreEntry.gGameMgr.PvpType != PVP_TYPE.PVP_TYPE_REAL_TIME)
                return;

            if (actorBase.m_bSummonMonster)
            {
                return;
            }

            //找到当前死亡的玩家所在的阵营
            if (actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                // The actor that just died is already dead, so it is not counted. If teammates
                // remain, the hero switches; if none remain and AI is used, a lost round (false)
                // is reported.
                int teamLivingNum = GetTeamLivingNum(1);
                if (teamLivingNum > 0)
                {
                    //切换英雄
                    CoreEntry.gTeamMgr.AutoChangeMainPlayer(actorBase);
                }

                if (teamLivingNum<=0)
                {
                    if (IsUseAI)
                    {
                        NetLogicGame.Instance.sendReqRealTimePKRotFinish(false);
                    }
                }
            }
            else if (actorBase.actorType == ActorType.AT_PVP_PLAYER)
            {
                //!Attention!:对方英雄死亡，不需要切换，需要等玩家自己进去选择要挑战哪个角色

                //如果对方死光了，则当前小局结束，需要重新抓取数据
                int teamLivingNum = GetTeamLivingNum(3);
                if (teamLivingNum<=0)
                {
                    if (IsUseAI)
                    {
                        NetLogicGame.Instance.sendReqRealTimePKRotFinish(true);
                    }
                }
            }
        }

        private int GetTeamLivingNum(int i)
        {
            int number = 0;
            for (int j = 0; j < PlayerList.Count; ++j)
            {
                OnlineGamePlayer player = PlayerList[j];
                // Entries with no actor never count, nor do actors whose TeamType differs from i.
                if (player.Actor != null && player.Actor.TeamType == i && !player.Actor.IsDeath())
                    number++;
            }

            return number;
        }

        //玩家开始移动
        public override void PlayerBeginToMove(GameObject obj, MsgData_sEntityMove data)
        {
            ActorBase actor = obj.GetComponent<ActorBase>();
            if (actor != null)
            {
                // Passes the actor's own ServerHandle so the move message names the specific team
                // member, not the player as a whole.
                base.PlayerBeginToMove(obj, data, actor.CardAttr.ServerHandle);
            }
        }

        //玩家结束移动
        public override void PlayerEndMoving(GameObject obj)
        {
            ActorBase actor = obj.GetComponent<ActorBase>();
            if(actor != null)
            {
                base.PlayerEndMoving(obj, actor.CardAttr.ServerHandle);
            }
        }


        public override bool ShouldSendMoveEvent(GameObject obj)
        {
            ActorBase actor = obj.GetComponent<ActorBase>();
            // Only locally controlled actors send move events; replicated actors return false.
            if (actor.IsLocalPlayer())
                return true;
            else
                return false;
        }

        protected override void DoAccumlateDamage(MsgData_sSkillResult data, ActorBase behitActor)
        {
            // Looks up the attacker by attackhandle. Only the first result item's damage is added;
            // if the attacker is not found, nothing is added.
            ActorBase fromActor = Find_RelicatedActor(data.attackhandle);
            if (fromActor != null)
            {
                AccumlateDamage(fromActor, behitActor, data.items[0].damage);//只考虑单体技能，复杂的技能必须使用AP技能
            }
        }
    }
}
