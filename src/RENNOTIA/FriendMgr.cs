/*
 * Holds the client's friend list, its friend recommendations and a cache of viewed actor data, and
 * keeps them current from network messages sent through the event manager. RegisterNetMsg wires
 * the handlers. Each handler casts the message payload, changes the stored lists and then
 * refreshes a FriendUI if one exists in the scene. When a friend or recommendation list arrives, a
 * view-data request goes out for every listed actor, and the replies fill ViewDict through
 * onGetActorContext. CheakHint reads the stored list to decide whether the main-menu friend button
 * shows a hint, and broadcasts that state.
 */
using System;
                              using System.Collections.Generic;
using Configs;
using UnityEngine;

                               namespace RENNOTIA
{

                               /// <summary>
    /// 好友最基本信息
    /// </summary>                                   
    public class FriendMgr
    {
        /// <summary>
        /// Created on the first access to Instance.
        /// </summary>
        private static FriendMgr mInstance;
        /// <summary>
        /// Actor id to the latest view data received for it. Entries are replaced here but never
        /// removed.
        /// </summary>
        private Dictionary<uint,MsgData_sActorViewActorData> m_ViewDict = new Dictionary<uint, MsgData_sActorViewActorData>();
        /// <summary>
        /// Replaced as a whole by onGetFriendList. Until then, the FriendList property puts in an
        /// empty placeholder.
        /// </summary>
        private MsgData_sFriendList m_FriendList;
        private MsgData_sFriendRecommendList m_RecommendList;

                               /// <summary>
                               /// Cleared by onGetAdd and after every recommendation list. If it is
                               /// true when a recommendation list arrives and a FriendUI is open, a
                               /// tip is shown.
                               /// </summary>
                               public bool ShowRecommendTips;

                               public FriendMgr() { }

                               public static FriendMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new FriendMgr();
                }
                return mInstance;
            }
        }

                               /// <summary>
                               /// Builds empty items and ivts lists so callers can read counts
                               /// before the server list arrives. The placeholder is dropped when
                               /// onGetFriendList stores the real message.
                               /// </summary>
                               public MsgData_sFriendList FriendList
        {
            get
            {
                if (m_FriendList == null)
                {
                    m_FriendList = new MsgData_sFriendList();
                    m_FriendList.items = new List<MsgData_stFriendItem>();
                    m_FriendList.ivts = new List<MsgData_stFriendItem>();
                }
                return m_FriendList;
            }
        }

                               public Dictionary<uint, MsgData_sActorViewActorData> ViewDict
        {
            get { return m_ViewDict; }
        }

                               public MsgData_sFriendRecommendList RecommendList
        {
            get { return m_RecommendList; }
        }
        
                               /// <summary>
                               /// The view-actor listener is what fills ViewDict. The same event is
                               /// also cached by GameMgr's static listener.
                               /// </summary>
                               public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, onGetActorContext);

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_LIST, onGetFriendList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_RECOMMENDLIST, onGetRecommendList);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_ADD, onGetAdd);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_ADDASK, onGetAddAsk);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_GETTILI, onGetPresentTili);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_DEL, onDeleteFriend);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_PROPUPDATE, onFriendUpdate);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_PRESENT_ONKEY, onSendToAll);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_GETTILI_RESULT, onGetTiliResult);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FRIEND_GET_PRESENT_ONKEY, onGetAll);
            
        }

                               /// <summary>
                               /// After playing a UI sound, sets canpickpresent to 0 for every
                               /// stored friend whose actorid is in the message's friendid
                               /// collection.
                               /// </summary>
                               private void onGetAll(GameEvent ge, EventParameter parameter)
        {
            MsgData_sFriendGetPresentOnkey msg = parameter.msgParameter as MsgData_sFriendGetPresentOnkey;
            CoreEntry.gAudioMgr.PlayUISound(300005, null);
            for (int i = 0; i < m_FriendList.items.Count; i++)
            {
                if (msg.friendid.Contains( m_FriendList.items[i].actorid))
                {
                    m_FriendList.items[i].canpickpresent = 0;
                }
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
            }
        }

                               /// <summary>
                               /// Unlike onGetAll, this also decrements counts once for each
                               /// matching item. CheakHint scans for pickable presents only while
                               /// counts is above zero.
                               /// </summary>
                               private void onGetTiliResult(GameEvent ge, EventParameter parameter)
        {
            MsgData_sGetTiliResult msg = parameter.msgParameter as MsgData_sGetTiliResult;
            CoreEntry.gAudioMgr.PlayUISound(300005, null);
            for (int i = 0; i < m_FriendList.items.Count; i++)
            {
                if (m_FriendList.items[i].actorid == msg.actorid )
                {
                    m_FriendList.items[i].canpickpresent = 0;
                    m_FriendList.counts--;
                }
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
            }
        }

                               /// <summary>
                               /// Sets cansendpresent to 0 for every stored friend listed in the
                               /// message.
                               /// </summary>
                               private void onSendToAll(GameEvent ge, EventParameter parameter)
        {
            MsgData_sFriendPresentOnkey msg = parameter.msgParameter as MsgData_sFriendPresentOnkey;
            CoreEntry.gAudioMgr.PlayUISound(300004, null);
            for (int i = 0; i < m_FriendList.items.Count; i++)
            {               
                if (msg.friendid.Contains( m_FriendList.items[i].actorid))
                {
                    m_FriendList.items[i].cansendpresent = 0;
                }
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
            }
        }

                               /// <summary>
                               /// Removes only the first matching entry. The break also stops the
                               /// index loop right after the list has shifted.
                               /// </summary>
                               private void onDeleteFriend(GameEvent ge, EventParameter parameter)
        {
            MsgData_sDelFriend msg = parameter.msgParameter as MsgData_sDelFriend;
           
            for (int i = 0; i < m_FriendList.items.Count; i++)
            {
                MsgData_stFriendItem item = m_FriendList.items[i];
                if (item.actorid == msg.actorid)
                {
                    m_FriendList.items.Remove(item);
                    break;
                }
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
            }
        }

                               /// <summary>
                               /// Sets canpickpresent to 1 for the first matching friend; CheakHint
                               /// looks for exactly this value.
                               /// </summary>
                               private void onGetPresentTili(GameEvent ge, EventParameter parameter)
        {
            MsgData_sGetPresentTili msg = parameter.msgParameter as MsgData_sGetPresentTili;
            for (int i = 0; i < m_FriendList.items.Count; i++)
            {
                if (m_FriendList.items[i].actorid == msg.actorid)
                {
                    m_FriendList.items[i].canpickpresent = 1;
                    break;
                }
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
            }
        }

                               private void onGetFriendList(GameEvent ge, EventParameter parameter)
        {
            // Stores the message object itself, replacing the previous list and any placeholder.
            m_FriendList = parameter.msgParameter as MsgData_sFriendList;

            // One view-data request per friend and per ivts entry. For example, 3 items and 2 ivts
            // send 5 requests, and the replies reach onGetActorContext.
            for (int i = 0; i < m_FriendList.items.Count; i++)
            {
                NetLogicGame.Instance.sendReqActorViewData(m_FriendList.items[i].actorid, eActorViewActorDataReqType.OnClickLook);
            }

            for (int i = 0; i < m_FriendList.ivts.Count; i++)
            {
                NetLogicGame.Instance.sendReqActorViewData(m_FriendList.ivts[i].actorid, eActorViewActorDataReqType.OnClickLook);
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
            }
        }

                               private void onGetAdd(GameEvent ge, EventParameter parameter)
        {
            MsgData_sAddFriend msg = parameter.msgParameter as MsgData_sAddFriend;
            NetLogicGame.Instance.sendReqFriendList();
            // Cleared before the recommendation refresh so that this refresh shows no tip.
            ShowRecommendTips = false;      
            NetLogicGame.Instance.sendReqFriendRecommend();
        }

                               private void onGetAddAsk(GameEvent ge, EventParameter parameter)
        {
            
            // Only re-requests the friend list; the message content is not read.
            NetLogicGame.Instance.sendReqFriendList();
        }

                               private void onGetRecommendList(GameEvent ge, EventParameter parameter)
        {
            // Replaces the stored recommendations and requests view data for each recommended
            // actor.
            m_RecommendList = parameter.msgParameter as MsgData_sFriendRecommendList;
            for (int i = 0; i < m_RecommendList.items.Count; i++)
            {
                NetLogicGame.Instance.sendReqActorViewData(m_RecommendList.items[i].actorid, eActorViewActorDataReqType.OnClickLook);
            }

            FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
            if (ui != null)
            {
                ui.UpdatingByCall();
                // The tip needs both an open FriendUI and the flag. The flag is reset afterwards
                // in every case.
                if (ShowRecommendTips)
                {
                    Tips.SetTipsText("刷新成功", "onGetRecommendList");
                }
            }
            ShowRecommendTips = false;
        }

                               private void onFriendUpdate(GameEvent ge, EventParameter parameter)
        {
            MsgData_sFriendPropUpdate msg = parameter.msgParameter as MsgData_sFriendPropUpdate;
            // Only prop 3 changes state. Props 0 to 2 are accepted but ignored.
            if (msg.prop ==  0)//ACTOR_PROPERTY_NAME = 0;
            { }
            else if (msg.prop == 1)//ACTOR_PROPERTY_LEVEL = 1;
            { }
            else if (msg.prop == 2)//ACTOR_PROPERTY_JOB = 2;
            { }
            else if (msg.prop == 3)//意味着也好有变动
            {
                for (int i = 0; i < m_FriendList.items.Count; i++)
                {
                    MsgData_stFriendItem item = m_FriendList.items[i];
                    if (item.actorid == msg.actorid)
                    {
                        // msg.value is narrowed to byte and stored as online on every matching
                        // friend. The UI is refreshed only in this branch.
                        item.online = (byte)msg.value;
                    }
                }
                FriendUI ui = GameObject.FindObjectOfType(typeof(FriendUI)) as FriendUI;
                if (ui != null)
                {
                    ui.UpdatingByCall();
                }
            }
            
        }

                               public void onGetActorContext(GameEvent ge, EventParameter parameter)
        {
            MsgData_sActorViewActorData msg = parameter.msgParameter as MsgData_sActorViewActorData;
                 
            // Adds or overwrites under the actorid cast to uint, so the latest reply for an actor
            // wins.
            if (m_ViewDict.ContainsKey((uint)msg.actorid))
            {                
                m_ViewDict[(uint)msg.actorid] = msg;
            }
            else
            {
                m_ViewDict.Add((uint)msg.actorid, msg);
            }
        }

                               public bool IsFriend(uint actorId)
        {
            // Reads through FriendList so that a missing list gives an empty placeholder and
            // false. The later field access relies on the property having just set it.
            for (int i = 0; i < FriendList.items.Count; i++)
            {
                if (m_FriendList.items[i].actorid == actorId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 确定好友界面上主菜单按钮的显示状态,并通知菜单做出相应的改变
        /// </summary>
        public bool CheakHint()
        {
            //获取是否显示好友提示
            bool isFlag = false;
            
            // The hint is on if either condition holds. The first is any friend with
            // canpickpresent 1, checked only when counts is above 0.
            if (FriendList.counts > 0)
            {
                for (int i = 0; i < m_FriendList.items.Count; i++)
                {
                    MsgData_stFriendItem item = m_FriendList.items[i];
                    //如果有人可领取体力,直接设置成存在提示
                    if (item.canpickpresent == 1)
                    {
                        isFlag = true;
                        break;
                    }
                }
            }
            
            // The second is pending ivts entries while the list holds fewer than 30 friends. For
            // example, 2 ivts with 29 items gives true, and with 30 items it gives false.
            if (m_FriendList.ivts.Count > 0 && m_FriendList.items.Count < 30)
            {
                isFlag = true;
            }
            
            // Broadcast on every call, whether or not the state changed.
            TrigerHitActiveEvent(MainUIButtonFunType.type_HaoYou, isFlag);
            return isFlag;
        }
        
        /// <summary>
        /// One shared parameter object, whose fields are overwritten on each trigger.
        /// </summary>
        EventParameter hitParameter = new EventParameter();
        public void TrigerHitActiveEvent(MainUIButtonFunType type, bool isActive)
        {
            hitParameter.intParameter = (int)type;
            // intParameter carries the button type; intParameter1 is 1 for active and 0 otherwise.
            hitParameter.intParameter1 = isActive == true? 1 : 0;
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MAINUI_HIT_UPDATE, hitParameter);
        }

    }
}
