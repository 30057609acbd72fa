/*
 * Shows the team boss room as a 3D panel with three role slots: slot 0 holds the local player's
 * card, and slots 1 and 2 hold other actors who join. Awake finds the buttons and either reuses an
 * existing 3D panel under UIRoot3d or loads a new one. OnEnable subscribes to the room events,
 * frees the two guest slots, clears every model and requests team boss info. OnGetInfo fills slot
 * 0 and, when EnterRoomInitData is set, requests view data for each listed member.
 * OtherStartEnterRoom waits for that data and places each actor in the first free guest slot.
 * OtherLeaveRoom frees the slot again, and OnDisable unsubscribes and clears the static room
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;


public class TeamBossRoomUI : PanelBase
{

    GameObject mPanel3D;
    string prefabPath3D = "UI/Prefabs/MainUI/PanelMainUI3D";
    /// <summary>
    /// Name of the instantiated 3D panel under UIRoot3d; when it is found, Awake reuses it instead
    /// of loading the prefab again.
    /// </summary>
    string prefabPath3DObjName = "1PanelMainUI3D(Clone)";
    /// <summary>
    /// Static, and set only when the 3D panel is newly created; it is handed to each slot's drag
    /// control in loadRoleModel.
    /// </summary>
    public static Camera s_3dCamera;
    /// <summary>
    /// Index 0 is the local player's slot and indexes 1 and 2 are the other members' slots; the
    /// same indexes are used for cardRoleDrag, mModelObj and mModelObjPath.
    /// </summary>
    public GameObject[] roleParentArray = new GameObject[3];
    public CardTeamRoleCtrl[] cardRoleDrag = new CardTeamRoleCtrl[3];

    GameObject[] mModelObj = new GameObject[3];


    /// <summary>
    /// Static room data; when non-null, OnGetInfo hides the start button and loads the listed
    /// members. OnDisable and OnDestroy set it back to null.
    /// </summary>
    public static MsgData_sEnterRoom EnterRoomInitData;
    /// <summary>
    /// Entry i-1 holds the actor id shown in slot i, and 0 marks a free slot. For example, if actor
    /// 501 enters while the list is {0,0}, the list becomes {501,0} and the actor is shown in slot
    /// 1.
    /// </summary>
    List<int> m_OtherActorId = new List<int>(){0, 0};

    GameObject m_ButtonStart;
    GameObject m_ButtonInviteFriend;
    GameObject m_ButtonWorldInvit;

    private void Awake(){
        m_ButtonStart = FindComponentDeepSearch<Transform>("ButtonStart").gameObject;
        m_ButtonInviteFriend = FindComponentDeepSearch<Transform>("ButtonInviteFriend").gameObject;
        m_ButtonWorldInvit = FindComponentDeepSearch<Transform>("ButtonWorldInvit").gameObject;
        GameObject uiRoot3d = mPanelMgr.UIRoot3d;

        // A panel left by an earlier open is only reactivated, so its scale and camera stay as
        // first set.
        Transform tran = uiRoot3d.transform.FindChild(prefabPath3DObjName);
        if (tran != null)
        {
            mPanel3D = tran.gameObject;
            NGUITools.SetActive(mPanel3D, true);
        }
        else
        {
            GameObject obj = CoreEntry.gResLoader.Load(prefabPath3D, 0, string.Empty, true) as GameObject;
            NGUITools.SetActive(obj, true);
            mPanel3D = NGUITools.AddChild(uiRoot3d, obj);
            // The scale is applied only on fresh creation, so reopening the room does not multiply
            // it again.
            mPanel3D.transform.localScale *= 300;
            s_3dCamera = mPanel3D.transform.GetComponentInChildren<Camera>();

            // Slot parents named roleParent1 to roleParent3 are looked up and hidden, but only for
            // entries that are not already assigned.
            for (int i = 0; i < 3; i++)
            {
                if (roleParentArray[i] == null)
                {
                    roleParentArray[i] = mPanel3D.transform.FindChild("roleParent" + (i + 1)).gameObject;
                    roleParentArray[i].SetActive(false);
                }
            }
        }


    }

    void Start(){

        UIEventListener.Get(m_ButtonStart).onClick = OnStartClick;
        UIEventListener.Get(m_ButtonInviteFriend).onClick = OnFriendClick;
        UIEventListener.Get(m_ButtonWorldInvit).onClick = OnWorldClick;
    }

    void OnFriendClick(GameObject obj){
        MainPanelMgr.Instance.ShowDialog ("TeamBossInviteUI", true);
    }

    void OnWorldClick(GameObject obj){

        // Builds "RoomId_MapId" (for example room 12 on map 3 gives "12_3") and places it as a
        // '#'-separated field in the world chat message. The success tip is shown before the
        // message is sent.
        string value = string.Format("{0}_{1}", TeamBossHallUI.RoomId, TeamBossHallUI.MapId);
        string content = string.Format("TeamBoss#OpendUI#TeamBossRoomUI#{0}#[u][25ea00]{1}[-]组队boss等你来战![/u]    [u](点击跳转)[/u]", value, string.Empty);
        Tips.SetTipsText("发送成功");
        NetLogicGame.Instance.sendChat(content, EnumChatType.ECT_WORLD, 0, 0);
    }

	void OnDisable () {
		if (mPanel3D != null) mPanel3D.SetActive (false);
        // Clearing the static data means a later open shows the start button unless
        // EnterRoomInitData is set again.
        EnterRoomInitData = null;
        TeamBossMgr.Instance.SetCurrentMapID(0);

        CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_TEAMBOSS_INFO, OnGetInfo);
        CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_TEAMBOSS_OTHER_ENTER_ROOM, OtherEnterRoom);
        CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_TEAMBOSS_OTHER_LEAVE_ROOM, OtherLeaveRoom);
        CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_TEAMBOSS_HOST_CHANGE, OnHostChange);
        CoreEntry.gEventMgr.RemoveListener (GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
	}

    void OnEnable(){
        // The top bar is opened 0.1 s later; OnReturnPrePanel needs m_CommonTopBar to have been
        // set by then.
        Invoke("DelayShowTopBar", 0.1f);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_INFO, OnGetInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_OTHER_ENTER_ROOM, OtherEnterRoom);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_OTHER_LEAVE_ROOM, OtherLeaveRoom);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_TEAMBOSS_HOST_CHANGE, OnHostChange);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);

        // Depends on Awake having set mPanel3D.
        mPanel3D.SetActive (true);
        // A fresh list frees both guest slots, so actors left from a previous open are not kept.
        m_OtherActorId = new List<int>(){0, 0};
        // The listener is registered above before this request, so the reply reaches OnGetInfo.
        NetLogicGame.Instance.sendTeamBossInfo();
        for (var i = 0; i < 3; i++)
        {
            removeModel(i);
        }
        TeamBossMgr.Instance.SetCurrentMapID(TeamBossHallUI.MapId);
        TeamBossMgr.Instance.Reset();
    }

    void OnHostChange(GameEvent ge, EventParameter paramter){
        
        MsgData_sChangeLeader msg = paramter.msgParameter as MsgData_sChangeLeader;
        // The start button is only shown when the local actor becomes leader; a leader change
        // never hides it here.
        if(msg.nActorid == MainRole.Instance.actorid){
            m_ButtonStart.SetActive(true);
        }
    }

    void OnStartClick(GameObject obj){
        TeamBossMgr.Instance.TeamBossMatchingShow = true;
		NetLogicGame.Instance.sendStartTeamBoss();
    }

    void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter paramter)
    {
        // Scene-enter events without a message are ignored.
        if (paramter == null) return;
        if (paramter.msgParameter == null) return;
        TeamBossMgr.Instance.TeamBossMatchingShow = true;
        TeamBossMgr.Instance.OnEnterScene();
    }

    void OnGetInfo(GameEvent ge, EventParameter paramter){
        MsgData_sGetTeamBossInfo msg = paramter.msgParameter as MsgData_sGetTeamBossInfo;
        // Uses the first card id in tbjoins that CardMgr knows and shows it in slot 0 with the
        // local player's name, guild and power, then stops. If no id is known, slot 0 stays empty.
        for (int i = 0; i < msg.tbjoins.Count; i++) {
            int cardID = msg.tbjoins [i];
            PlayerAttr cardAttr = CardMgr.Instance.getCard (cardID);
            if (cardAttr == null)
                continue;
            if (cardAttr != null && roleParentArray [0] != null) {
                cardRoleDrag [0].setCardAttr (cardAttr);
                loadRoleModel (roleParentArray [0], cardAttr, 0);
                cardRoleDrag [0].setCardName (MainRole.Instance.name);
                cardRoleDrag [0].setGuildName (GuildDataMgr.Instance.GuildName ());
                cardRoleDrag [0].setPower (CardMgr.Instance.getFightPower ());
                break;
            }
        }

        // The room is being joined rather than hosted, so start is hidden and each listed member
        // gets a view-data request and its own waiting coroutine.
        if (EnterRoomInitData != null) {
            m_ButtonStart.SetActive(false);
            for (int i = 0; i < EnterRoomInitData.tbjoins.Count; i++) {
                NetLogicGame.Instance.sendReqActorViewData ((uint)EnterRoomInitData.tbjoins [i], eActorViewActorDataReqType.OnClickLook);
                StartCoroutine (OtherStartEnterRoom (EnterRoomInitData.tbjoins [i]));
            }
        }else{
            m_ButtonStart.SetActive(true);
        }
    }
   

    void OtherEnterRoom(GameEvent ge, EventParameter paramter){
        
        MsgData_sOtherEnterRoom msg = paramter.msgParameter as MsgData_sOtherEnterRoom;
        // The request is sent before the coroutine starts, and the coroutine first removes any
        // cached view for this actor before it polls.
        NetLogicGame.Instance.sendReqActorViewData ((uint)msg.nActorid, eActorViewActorDataReqType.OnClickLook);
        StartCoroutine(OtherStartEnterRoom(msg.nActorid));
    }

    /// <summary>
    /// Waits for the actor view data requested just before (an older view of the actor, without
    /// the cards it sends now, is dropped), polling every 0.1 s. It stops if the panel is
    /// deactivated, since OnDisable no longer delivers events.
    /// </summary>
    IEnumerator OtherStartEnterRoom(int actorid){
        GameMgr.ActorViewDict.Remove(actorid);

        while(!GameMgr.ActorViewDict.ContainsKey(actorid)){
            if (!gameObject.activeInHierarchy) yield break;
            yield return new WaitForSeconds(0.1f);
        }
        MsgData_sActorViewActorData actorData = GameMgr.ActorViewDict [actorid];
        PlayerAttr attr = null;
        // Takes the first positive team boss id that matches one of the actor's pets and builds
        // its attributes from that pet's level, star, awakening, quality and skills. If nothing
        // matches, attr stays null.
        for (int i = 0; i < actorData.teambossids.Count; i++) {
            bool bk = false;
            if (actorData.teambossids [i] > 0) {
                for (int j = 0; j < actorData.pets.Count; j++) {
                    MsgData_stPetData pet = actorData.pets[j];
                    if (pet.petid == actorData.teambossids [i]) {
						attr = new PlayerAttr ((int)actorData.pets [j].petid);
                        attr.SetLevel(pet.level);
                        attr.SetStarLevel(pet.star);
                        attr.SetWakeupLevel(pet.juexinglevel);
                        attr.TuPoLevel = pet.quality;
                        attr.SetSkillLevelData(new int[]{pet.inbornskill1, pet.inbornskill2, pet.inbornskill3});
                        attr.WakeupPropPercentList = pet.juexingprop;
                        bk = true;
                        break;
                    }
                }
            }
            if (bk) {
                break;
            }
        }
        // Claims the first free guest slot even when attr is null, in which case the slot is
        // reserved but no model is shown. If both guest slots are taken, the actor is not
        // recorded.
        for (int i = 1; i < 3; i++) {
            if (m_OtherActorId [i - 1] == 0) {
                m_OtherActorId [i - 1] = actorid;
                if (attr != null && roleParentArray [i] != null) {
                    cardRoleDrag [i].setCardAttr (attr);
                    loadRoleModel (roleParentArray [i], attr, i);
                    cardRoleDrag [i].setCardName (actorData.actorname);
                    cardRoleDrag [i].setGuildName (actorData.guildname);
                    cardRoleDrag [i].setPower ((int)actorData.toppower);
                }
                break;
            }
        }
    }

    void OtherLeaveRoom(GameEvent ge, EventParameter paramter){
        MsgData_sOtherLeaveRoom msg = paramter.msgParameter as MsgData_sOtherLeaveRoom;
        // Frees the slot that holds the leaving actor and removes its model; an actor that is not
        // in either slot is ignored.
        for (int i = 1; i < 3; i++) {
            if(m_OtherActorId[i-1] == msg.nActorid){
                m_OtherActorId[i-1] = 0;
                removeModel(i);
                break;
            }
        }
    }

    //移除角色模型
    public void removeModel(int index)
    {
        cardRoleDrag [index].removeModel ();
        roleParentArray [index].SetActive (false);
        mModelObjPath [index] = string.Empty;
        if (mModelObj [index] != null) {
            GameObject.Destroy (mModelObj [index]);
            mModelObj [index] = null;
        }
    }

    /// <summary>
    /// Model path per slot; loadRoleModel compares against it to skip reloading the same model.
    /// </summary>
    string[] mModelObjPath = new string[3];
    //加载角色模型
    public void loadRoleModel(GameObject parentObj, BaseAttr cardData, int index)
    {
        Card mCard = cardData.CardRecord;
        if (mCard == null)
        {
            LogMgr.UnityError("mCard == null");
            return;
        }       
        CreatureDisplayDesc recordCreatureDisplayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);
        string path = recordCreatureDisplayDesc.modelPath + "_UI";
           
        if (mModelObjPath [index] == path) {
            parentObj.SetActive (true);
            cardRoleDrag [index].Animator.Play ("standby");
            return;
        }

        removeModel (index);

        GameObject o = CoreEntry.gResLoader.Load (path, 0, string.Empty, true) as GameObject;
        
        if (o == null)
            return;
        parentObj.SetActive (true);
        // The prefab's own rotation is applied as the local rotation, so the model faces the same
        // way relative to its slot parent whatever the parent's rotation.
        Quaternion startup = o.transform.rotation;
        GameObject g = Instantiate (o) as GameObject;
        g.transform.parent = parentObj.transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = new Vector3 (1f, 1f, 1f);
        Quaternion local = g.transform.rotation;
        g.transform.localRotation = startup;
        Animation anim = g.gameObject.GetComponent<Animation>();
        // The path and object are recorded before playback, so removeModel can later destroy this
        // instance.
        mModelObjPath [index] = path;
        mModelObj [index] = g;
        anim.PlayQueued ("standby");
        cardRoleDrag [index].setModel(g, "standby", s_3dCamera);
        cardRoleDrag [index].setCardAttr (cardData);

    }

    void OnDestroy() {
		EnterRoomInitData = null;
        TeamBossMgr.Instance.SetCurrentMapID(0);
		if (mPanel3D != null) {
			GameObject.Destroy (mPanel3D);
			mPanel3D = null;
		}

    }

    public override string getPanelName()
    {
        return "组队房间";
    }


    void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true) as CommonTopBar;

    }

    CommonTopBar m_CommonTopBar;
    public override void OnReturnPrePanel(bool hasEffect)
    {
        // The top bar plays its leave animation first, and the hall panel is shown after
        // PanelMainUI.ANIM_TIME.
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("TeamBossHallUI");
    }

    
}
