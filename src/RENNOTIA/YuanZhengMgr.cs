/*
 * Holds client-side state for the expedition mode in a lazily created singleton. That state covers
 * the player's eligible team, the server-reported HP of both sides' units, cached views of other
 * players and the chosen opponent. RegisterNetMsg wires four event handlers that fill this state
 * from server messages. A successful challenge reply arms a one-shot flag. The next arena
 * scene-enter message that arrives while an expedition UI exists then copies the opponent data
 * into PvpPlayerDataSource and starts loading the fight scene. After the fight, CalculateResult
 * merges live actor HP into the stored dictionaries and sends the finish request, and
 * AddTeamSetItemToGrid draws one unit's row from those dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 主要用于管理远征队伍的数据。
    /// </summary>
    public class YuanZhengMgr
    {
        private static YuanZhengMgr mInstance;
        /// <summary>
        /// The card list and both HP dictionaries are created only here, on first access, so code
        /// that reads them should go through Instance rather than a separately constructed object.
        /// </summary>
        public static YuanZhengMgr Instance
        {
            get { 
                if (mInstance == null)
                {
                    mInstance = new YuanZhengMgr();
                    mInstance.CardIdList = new List<int>();
                    mInstance.SelfHPDict = new Dictionary<byte, int>();
                    mInstance.TargetHPDict = new Dictionary<byte, int>();
                } 
                return YuanZhengMgr.mInstance; 
            }
        }

        public Dictionary<uint, MsgData_sActorViewActorData> ViewDict { get { return m_ViewDict; } }
        /// <summary>
        /// Keyed by the viewed actor's id cast to uint, and onGetActorContext replaces an existing
        /// entry, so it holds the latest view received for each actor.
        /// </summary>
        private Dictionary<uint, MsgData_sActorViewActorData> m_ViewDict = new Dictionary<uint, MsgData_sActorViewActorData>(); // 查看玩家伙伴轮缓存数据

        private List<int> m_CardIdList; // 远征队伍ID列表
        public List<int> CardIdList
        {
            get { return m_CardIdList; }
            set { m_CardIdList = value; }    
        }

        private MsgData_sActorViewActorData m_ViewActorData;
        public MsgData_sActorViewActorData ViewActorData
        {
            get { return m_ViewActorData; }
            set { m_ViewActorData = value; }
        }

        private MsgData_sYuanZhengData m_YuanZhengData;
        public MsgData_sYuanZhengData YuanZhengData
        {
            get { return m_YuanZhengData; }
            set { m_YuanZhengData = value; }
        }

        private Configs.robot m_RobotPlayerDesc;
        public Configs.robot RobotPlayerDesc
        {
            get { return m_RobotPlayerDesc; }
            set {  m_RobotPlayerDesc = value; }
        }

        private bool m_IsRealPlayer;//是否战斗对手是真实玩家还是机器人
        public bool IsRealPlayer
        {
            get { return m_IsRealPlayer; }
            set { m_IsRealPlayer = value;  }
        }

        private int m_ChallengeIndex;
        public int ChallengeIndex
        {
            get { return m_ChallengeIndex; }
            set { m_ChallengeIndex = value; }
        }


        private int m_ChallengeBuffId;
        public int ChallengeBuffId
        {
            get { return m_ChallengeBuffId; }
            set { m_ChallengeBuffId = value; }
        }


        private Dictionary<byte, int> m_SelfHPDict;
        public Dictionary<byte, int> SelfHPDict
        {
            get { return m_SelfHPDict; }
            set { m_SelfHPDict = value; }
        }


        private Dictionary<byte, int> m_TargetHPDict;
        public Dictionary<byte, int> TargetHPDict
        {
            get { return m_TargetHPDict; }
            set { m_TargetHPDict = value; }
        }

        /// <summary>
        /// Set to true only by a challenge reply with result 0 and cleared by
        /// onEnterChallengeScene, so one accepted challenge permits at most one transition into the
        /// fight scene.
        /// </summary>
        private bool m_CanEnterFuben = false;

        public void InitTeamData()
        {
            YuanZhengMgr.Instance.CardIdList.Clear();
            // Rebuilds CardIdList from CardMgr's current team, skipping empty slots and members
            // below level 20; for example members at levels 25, empty and 15 leave only the first
            // member's ResID in the list.
            for (int i = 0; i < CardMgr.Instance.CurTeam.Length; i++)
            {
                BaseAttr attr = CardMgr.Instance.CurTeam[i];
                if (attr == null)
                    continue;

                if (attr.Level < 20)
                    continue;

                YuanZhengMgr.Instance.CardIdList.Add(attr.ResID);
            }
        }

        public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, onGetActorContext);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_YUANZHENG_DATA, onGetYuanZhengData);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_YUANZHENG_CHALLENGE, onRequestChallenge);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, onEnterChallengeScene);
        }

        private void onGetYuanZhengData(GameEvent ge, EventParameter parameter)
        {
            // DataEvent runs before the field is overwritten so it can compare the previously
            // stored progress with the incoming message.
            DataEvent(parameter);
            m_YuanZhengData = parameter.msgParameter as MsgData_sYuanZhengData;
            // Both dictionaries are rebuilt from the server lists on every message; Dictionary.Add
            // throws if the same petuid appears twice in one list.
            m_SelfHPDict.Clear();
            m_TargetHPDict.Clear();
            for(int i=0;i< m_YuanZhengData.selfhplist.Count; i++)
            {
                m_SelfHPDict.Add(m_YuanZhengData.selfhplist[i].petuid, m_YuanZhengData.selfhplist[i].hp);
            }
            for(int i=0; i< m_YuanZhengData.targethplist.Count; i++)
            {
                m_TargetHPDict.Add(m_YuanZhengData.targethplist[i].petuid, m_YuanZhengData.targethplist[i].hp);
            }
        }

        private void DataEvent(EventParameter parameter)
        {
            MsgData_sYuanZhengData data = parameter.msgParameter as MsgData_sYuanZhengData;
            // On the first message the stored data is still null, so nothing is logged; only later
            // changes in progress are reported.
            if(this.m_YuanZhengData == null || data == null)
            {
                return;
            }
            if(this.m_YuanZhengData.fubenprogress != data.fubenprogress)
            {
                Dictionary<string, string> eventparam = new Dictionary<string, string>(); ;
                eventparam["actorId"] = MainRole.Instance.actorid.ToString();
                eventparam["进度"] = data.fubenprogress.ToString();
                // The change time is taken from the server clock rather than the device clock.
                eventparam["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent("过关斩将", eventparam);
            }
        }

        private void onGetActorContext(GameEvent ge, EventParameter parameter)
        {
            MsgData_sActorViewActorData actorContext = parameter.msgParameter as MsgData_sActorViewActorData;
            if (m_ViewDict.ContainsKey((uint)actorContext.actorid))
            {
                m_ViewDict[(uint)actorContext.actorid] = actorContext;
            }
            else
            {
                m_ViewDict.Add((uint)actorContext.actorid, actorContext);
            }
        }

        private void onRequestChallenge(GameEvent ge, EventParameter parameter)
        {
            MsgData_sYuanZhengChallenge resultdata = parameter.msgParameter as MsgData_sYuanZhengChallenge;
            // Any nonzero result leaves the flag as it was, so a rejected challenge does not allow
            // the next scene entry to start a fight.
            if (resultdata.result == 0)
            {
                m_CanEnterFuben = true;
            }
        }

        /// <summary>
        /// 进入远征挑战地图消息解析方法
        /// </summary>
        public void onEnterChallengeScene(GameEvent ge, EventParameter parameter)
        {
            // The handler acts only while an expedition UI object exists in the scene, so scene
            // entries made from elsewhere are ignored.
            YuanZhengUI ui = GameObject.FindObjectOfType<YuanZhengUI>();
            if(ui == null)
            {
                return;
            }
            MsgData_sEnterScene data = parameter.msgParameter as MsgData_sEnterScene;
            if(data == null)
            {
                return;
            }
            Configs.MapDesc curMapDesc = Configs.CsvLoader.GetRecordMapDesc(data.mapid);
            if (curMapDesc == null)
                return;
            // Only maps whose function system is ARENA lead into the expedition fight; other maps
            // return here.
            if (curMapDesc.functionSystem != (int)Configs.MapDesc.FunctionSystemEnum.ARENA)
            {
                return;
            }
            if(m_CanEnterFuben == false)
            {
                return;
            }
            // Cleared before the transition so that a repeated enter-scene message cannot start
            // the fight a second time.
            m_CanEnterFuben = false;
            // The opponent fields (RobotPlayerDesc, ViewActorData, IsRealPlayer) must already be
            // set on this manager before the challenge, because they are copied into the PVP data
            // source here.
            PvpPlayerDataSource.Instance.RobotPlayerDesc = m_RobotPlayerDesc;
            PvpPlayerDataSource.Instance.ViewActorData = m_ViewActorData;
            PvpPlayerDataSource.Instance.IsRealPlayer = m_IsRealPlayer;
            PvpPlayerDataSource.Instance.FightStart = false;
            CoreEntry.gGameMgr.AutoFight = false;
            CoreEntry.GameStart = false;
            CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
            CoreEntry.CoreInit();
            CoreEntry.enterFight();
            // The panel name and PVP type are set before LoadScene begins loading the map's scene.
            CoreEntry.PanelNameBeforeEnterGame = "YuanZhengUI";
            CoreEntry.gGameMgr.PvpType = PVP_TYPE.PVP_TYPE_YUANZHENG;
            LoadingWindowImpl.LoadScene(curMapDesc.sceneName);
            Dictionary<string, string> eventparam = new Dictionary<string, string>(); ;
            eventparam["actorId"] = MainRole.Instance.actorid.ToString();
            eventparam["actorName"] = MainRole.Instance.name;
            eventparam["关卡序号"] = ChallengeIndex.ToString();
            eventparam["state"] = "挑战";
            DataAnalyser.instance.OnEvent("过关斩将", eventparam);
        }

        /// <summary>
        /// 计算远征挑战战斗结果数据，包括血量数据和战斗结果
        /// </summary>
        /// <param name="win">战斗结果：true为我们获胜，false为对方获胜</param>
        public void CalculateResult(bool win)
        {
            CoreEntry.gGameMgr.SendJiaoyanData();
            //统计自己队伍的血量
            for (int i = 0; i < CoreEntry.gTeamMgr.playerList.Count; i++)
            {
                ActorBase actor = CoreEntry.gTeamMgr.playerList[i].GetComponent<ActorBase>();
                // Units are keyed by ResID cast to byte, matching the byte keys of the server HP
                // lists; existing entries are overwritten with the live HP and new ones are added.
                byte key = (byte)(actor.CardAttr.ResID);
                if (m_SelfHPDict.ContainsKey(key))
                {
                    m_SelfHPDict[key] = actor.curHp;
                }
                else
                {
                    m_SelfHPDict.Add(key, actor.curHp);
                }
            }
            // The self HP array covers every key in the merged dictionary, including units from
            // the server data that have no actor on the field.
            MsgData_cardhp[] selfHp = new MsgData_cardhp[this.m_SelfHPDict.Count];
            // Stays empty on a win, so the opponent's remaining HP is sent only after a loss.
            MsgData_cardhp[] targetHp = new MsgData_cardhp[0]; ;
            int index = 0;
            foreach (byte key in this.m_SelfHPDict.Keys)
            {
                MsgData_cardhp item = new MsgData_cardhp();
                item.petuid = key;
                item.hp = this.m_SelfHPDict[key];
                selfHp.SetValue(item, index);
                index++;
            }

            byte result = 0;
            //统计目标队伍的血量
            if (win == false)
            {
                //如果血量字典里面有数据
                if (this.m_TargetHPDict.Count > 0)
                {
                    index = 0;
                    targetHp = new MsgData_cardhp[this.m_TargetHPDict.Count];
                    // Each stored opponent key takes the HP of the matching challenge-team actor,
                    // or 0 when no actor matches; if several actors match, the last one written to
                    // that slot wins. For example, stored keys 3 and 7 with only key 3 on the
                    // field at 450 HP give {3:450, 7:0}.
                    foreach (byte key in this.m_TargetHPDict.Keys)
                    {
                        bool isFindActor = false;
                        for (int i = 0; i < CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
                        {
                            ActorBase actor = CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<ActorBase>();
                            if((byte)actor.CardAttr.ResID == key)
                            {
                                isFindActor = true;
                                MsgData_cardhp item = new MsgData_cardhp();
                                item.petuid = key;
                                item.hp = actor.curHp;
                                targetHp.SetValue(item, index);
                            }
                        }
                        if(isFindActor == false)
                        {
                            MsgData_cardhp item = new MsgData_cardhp();
                            item.petuid = key;
                            item.hp = 0;
                            targetHp.SetValue(item, index);
                        }
                        index++;
                    }
                }
                else
                {
                    //否则按照挑战队伍的数据进行发送
                    targetHp = new MsgData_cardhp[CoreEntry.gChallengeTeamMgr.playerList.Count];
                    // With no stored opponent HP, the array mirrors the challenge team as it is
                    // now, one entry per actor in list order.
                    for (int i = 0; i < CoreEntry.gChallengeTeamMgr.playerList.Count; i++)
                    {
                        MsgData_cardhp item = new MsgData_cardhp();
                        ActorBase actor = CoreEntry.gChallengeTeamMgr.playerList[i].GetComponent<ActorBase>();
                        item.petuid = (byte)actor.CardAttr.ResID;
                        item.hp = actor.curHp;
                        targetHp.SetValue(item, i);
                    }
                }
                result = 0;//我们获失败
            }
            else
            {
                result = 1;//我们赢啦
            }
            // The result byte is 1 for a win and 0 for a loss, sent together with the opponent and
            // own HP arrays.
            NetLogicGame.Instance.sendReqYuanZhengFinish(result, targetHp, selfHp);
        }

        /// <summary>
        /// 添加远征队伍伙伴数据到gridObj的GameObject中
        /// </summary>
        public void AddTeamSetItemToGrid(GameObject gridObj, BaseAttr attr,Dictionary<byte, int> hpDict,bool showInTeam = false, UIEventListener.VoidDelegate clickCallback = null)
        {
            byte key = (byte)(attr.ResID);
            // The row prefab is loaded and added under gridObj, and the new child is named after
            // the byte key.
            GameObject item = NGUITools.AddChild(gridObj, (GameObject)Bundle.AssetBundleLoadManager.Instance.Load("UI/Prefabs/TeamSet/TeamSetItem", typeof(GameObject), true));
            item.name = key.ToString();
            var component = item.GetComponent<TeamSetItem>();
            component.m_SpriteQuality.spriteName = attr.StarLevelView.ToString();
            ItemCommonFunc.SetIconBySplitName(ref component.m_SpriteIcon, attr.CreatureDisplayDesc.headIcon);
            // The star slider has a fixed maximum of 8, and StarLevel is shown against it.
            component.m_SliderStars.MaxValue = 8;
            component.m_SliderStars.CurValue = attr.StarLevel;
            component.m_LabelName.text = attr.CreatureDesc.RoleName;
            component.m_LabelLevel.text = attr.Level.ToString();
            component.m_SpriteTag.gameObject.SetActive(showInTeam);
            component.m_SliderHealth.MaxValue = attr.MaxHP;
            component.m_DeadTag.SetActive(false);
            // HP comes from hpDict when it has the key, and a value of 0 or below shows the dead
            // tag; a unit missing from the dictionary is drawn at full health, so MaxHP 1000 with
            // no entry shows 1000 of 1000.
            if (hpDict.ContainsKey(key))
            {
                component.m_SliderHealth.CurValue = hpDict[key];
                if (component.m_SliderHealth.CurValue <= 0)
                    component.m_DeadTag.SetActive(true);
            }
            else
            {
                component.m_SliderHealth.CurValue = attr.MaxHP;
            }
            // A click handler is attached only when one is passed in.
            if(clickCallback != null)
                UIEventListener.Get(item).onClick = clickCallback;
        }
    }
}
