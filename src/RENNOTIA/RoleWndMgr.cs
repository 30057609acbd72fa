/*
 * Drives the character-creation panel. Awake finds the 3D platform under the UI 3D root and maps
 * the login cards from the global config to 1-based role ids. It also hooks click handlers on the
 * role and skill icons and shows the model for the selected pet id, which lives on the
 * RoleSelectCardMgr singleton. OnEnable subscribes to the random-name, connection-close,
 * create-failure and create-role events and requests a name for the selected role; OnDisable
 * removes those listeners. Picking a role runs icon tweens in a coroutine, then swaps the model
 * and requests a new name. OnEnterMainBtn checks the name and sends the create request, disabling
 * the button until a failure event or an 8-second timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Configs;


namespace RENNOTIA
{
    public class RoleWndMgr : PanelBase
    {
        public GameObject mCreateRolePanel;

        /// <summary>
        /// Country name and icon, set in SetModel from the card's camp through two fixed camp maps.
        /// </summary>
        public UILabel mCountyName;
        /// <summary>
        /// Role description and skill text, filled in SetModel from global config arrays at the
        /// selected id minus one.
        /// </summary>
        public UILabel mLabelDesc;
        public UILabel mLabelDesc1;
        public UISprite mCountyIcon;
        
        public LoginRoleDrag mRoleDrag;
        public UILabel m_charName;
        /// <summary>
        /// The 3D platform found by name in Awake; SetModel activates it and drives its enter and
        /// stand animations.
        /// </summary>
        private GameObject mPanel3D;
        /// <summary>
        /// Parent of the instantiated role model and of the login effect object toggled in
        /// SetModel.
        /// </summary>
        private GameObject modelParent;
        /// <summary>
        /// The currently shown model; SetModel destroys the previous one before creating the next,
        /// and the skill and standby handlers play clips on it.
        /// </summary>
        private GameObject mRoleModel;

		//mrole1 mrole icon
		public GameObject[] m_ChIcon;
		/// <summary>
		/// Two highlight backgrounds kept mutually exclusive: index 0 is active when the icon named
		/// 1bg is selected, index 1 otherwise.
		/// </summary>
		public GameObject[] m_ChIconBg;
		/// <summary>
		/// Rotated to 0 or 30 degrees on z when the selected role changes.
		/// </summary>
		public GameObject m_cirlebg;

        public UISprite[] m_skillIcon;  //0,1,2  图标1 2 3
        public UILabel [] m_skillname;
        public UIInput randomnameInput;
        public Vector3 mInputPos;
        public GameObject randomnametop;
        public UILabel randomnametopLable;
        public bool isShowLabel;

        /// <summary>
        /// Forwards to the singleton, so the selection outlives this panel; the value is a 1-based
        /// key into mCardMap.
        /// </summary>
        public int m_SelectFirstPetId
        {
            set{RoleSelectCardMgr.Instance.m_SelectFirstPetId = value;}
            get{ return RoleSelectCardMgr.Instance.m_SelectFirstPetId; }
        }

        /// <summary>
        /// Role type sent with create and random-name requests; kept at the selected id minus one,
        /// e.g. id 2 gives 1.
        /// </summary>
        int mSelRoleFromId = 1;
        private string[] RandomName = new string[2];
        /// <summary>
        /// Maps 1-based role ids to card ids, e.g. LoginCard[0] is stored under key 1.
        /// </summary>
        Dictionary<int, int> mCardMap = new Dictionary<int, int>();
		/// <summary>
		/// Cleared while a skill preview or role switch animates and restored by CanClickReset
		/// through Invoke.
		/// </summary>
		public bool m_bCanClick = true;

        private void Awake(){
            // Both objects are found by name, so renaming them in the scene breaks Awake.
            mPanel3D = mPanelMgr.UIRoot3d.transform.FindChild("cs_map_juesepingtai001").gameObject;
            modelParent = mPanel3D.transform.FindChild("modelParent").gameObject;
            GlobalConfigure globalconfig = CsvMgr.GetGlobalConfig();

            //===设置一级nvren nanren 对应卡牌
            for (int i = 0; i < globalconfig.LoginCard.Length; ++i)
            {
                mCardMap[i + 1] = globalconfig.LoginCard[i];
            }
			// Each role icon's name must begin with its role id digit, which OnSelRoleToggle
			// parses.
			for (int i = 0; i < m_ChIcon.Length; i++) {
				UIEventListener.Get(m_ChIcon[i]).onClick = OnSelRoleToggle;
			}
            for (int j=0; j < m_skillIcon.Length; j++){
                UIEventListener.Get(m_skillIcon[j].gameObject).onClick = OnSkillIconClick;
            }

            RoleSelectCardMgr.Instance.RegisterSelectCardMsg();

            // Shows the stored selection's model; an id with no mCardMap entry makes the
            // dictionary indexer throw.
            SetModel(mCardMap[m_SelectFirstPetId]);
			// The first icon's background starts active and the second is set to its inverse, so
			// exactly one shows.
			m_ChIconBg [0].SetActive (true);
			m_ChIconBg [1].SetActive (!m_ChIconBg [0].activeSelf);
        }
        private void Start()
        {
            // Keeps the mobile keyboard's own text field visible while the name is typed.
            TouchScreenKeyboard.hideInput = false;
        }


        
        //初始化
        private void OnEnable() {

            CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANDOMNAME, onEventRandomName);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CONNECT_CLOSE, OnConnectClose);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR_FAILED, OnCreateActor_failed);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CREATE_ROLE, GE_MSG_CREATE_ROLE);
            
            // Derives the role type before requesting a name, because OnRandomBtn sends
            // mSelRoleFromId.
            mSelRoleFromId = m_SelectFirstPetId - 1;
            OnRandomBtn();
            mActiveInput = true;
            
        }

        //关闭面板
        void OnDisable()
        {
             
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANDOMNAME, onEventRandomName);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CONNECT_CLOSE, OnConnectClose);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR_FAILED, OnCreateActor_failed);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CREATE_ROLE, GE_MSG_CREATE_ROLE);
            // Every disable also raises GE_UI_PANEL_CONNECT_SUCCESS with a null parameter.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);         
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Handles a failed create: hides the wait dialog, re-enables the create button that
        /// OnEnterMainBtn disabled, and shows an error tip.
        /// </summary>
        public void OnCreateActor_failed(GameEvent ge, EventParameter paramter)
        {
            MainPanelMgr.Instance.HideDialog("WaitDialog");
            //创建角色按扭变可点击
            mCreateRolePanel.transform.FindChild("backgroundbottom/EnterMainBtn").GetComponent<BoxCollider>().enabled = true;
            //弹出出错提示
            Tips.SetTipsText("角色名已经存在", "OnCreateActor_failed");
        }
        /// <summary>
        /// On a dropped connection, shows a two-button dialog whose buttons call the reconnect
        /// object's retry and back-to-login handlers.
        /// </summary>
        public void OnConnectClose(GameEvent ge, EventParameter paramter)
        {
            NetReconnect netReconnect = CoreEntry.netMgr.Reconnect;
            TipsDialog.SetTipsText("发生网络异常，已断开连接!", "重新连接", "返回登陆", new TipsDialog.OnDelegateClick(netReconnect.onBtnReconnect),new TipsDialog.OnDelegateClick(netReconnect.onBtnGotoLogin));
        }
        public void onBtnGotoLogin()
        {
        }

        private void Update()
        {

        }

        /// <summary>
        /// Set false on submit, back to true one second later by ResetActiveInput, and true on each
        /// enable.
        /// </summary>
        bool mActiveInput = true;
        public void OnChange()
        {
        }

        /// <summary>
        /// CancelInvoke first, so repeated submits restart the one-second timer rather than
        /// stacking resets.
        /// </summary>
        public void OnSumbmit()
        {
            mActiveInput = false;
            CancelInvoke("ResetActiveInput");
            Invoke("ResetActiveInput", 1.0f);
        }

        public void ResetActiveInput()
        {
            mActiveInput = true;
        }
		/// <summary>
		/// Sends the create request with the field's text as is and sets MapMgr.BEnterGame; the
		/// name checks live in OnEnterMainBtn.
		/// </summary>
		public void OnRoleEnterBtn()
		{
			// The same role type value is passed as both the first and third arguments of
			// sendCreateActor.
			sbyte ncid = (sbyte)mSelRoleFromId;

			UIInput createInput = mCreateRolePanel.transform.FindChild("backgroundbottom/randomname").GetComponent<UIInput>();
			string ncname = createInput.value;
			NetLogicActor.Instance.sendCreateActor(ncid,ncname, ncid);
            MapMgr.BEnterGame = true;
		}



        /// <summary>
        /// 接受 名字随机 消息
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="paramter"></param>
        public void onEventRandomName(GameEvent ge, EventParameter paramter)
        {     
            // Copies the name NetLogicActor holds into the input field, then passes it to
            // DataAnalyser, substituting an empty string when it is null.
            UIInput createInput = mCreateRolePanel.transform.FindChild("backgroundbottom/randomname").GetComponent<UIInput>();

            createInput.value = NetLogicActor.Instance.m_actorRandomName;

            if (NetLogicActor.Instance.m_actorRandomName != null)
            {
                DataAnalyser.instance.SetRoleName(NetLogicActor.Instance.m_actorRandomName);
            }
            else
            {
                DataAnalyser.instance.SetRoleName(string.Empty);
            }
             
        }
		void CanClickReset(){
			m_bCanClick = true;
		}

        /// <summary>
        /// Plays skill00N on the model for the clicked icon, where N is its index plus one, e.g.
        /// the third icon plays skill003.
        /// </summary>
        public void OnSkillIconClick(GameObject obj)
        {
			if (!m_bCanClick) {
				return;
			}
            for (int i = 0; i < m_skillIcon.Length; i++){
                if (m_skillIcon[i].gameObject.Equals(obj)){
                        Animation anima = mRoleModel.gameObject.GetComponent<Animation>();
                        anima.Play("skill00" + (i + 1));
						m_bCanClick = false;
                        // Standby blending starts 0.6 s before the clip ends, and clicks reopen
                        // only at its full length, e.g. a 2.0 s clip schedules standby at 1.4 s
                        // and the reset at 2.0 s.
                        Invoke("Do3DModleStandbyAni", anima["skill00" + (i + 1)].clip.length - 0.6f);
						Invoke ("CanClickReset", anima ["skill00" + (i + 1)].clip.length);
                }
            }
        }

        //===
        public void OnSelRoleToggle(GameObject __obj)
        {
            // The role id is the first character of the object's name, e.g. 1bg gives 1; a name
            // not starting with a digit makes int.Parse throw.
            string strId = __obj.name;
            int charId = int.Parse(strId.Substring(0, 1));
            if (m_SelectFirstPetId == charId)
            {
                return;
            }

			if (!m_bCanClick) {

				return;
			}
			// Locks clicks for two seconds, longer than the 0.3 s tweens plus the extra frame the
			// coroutine waits.
			m_bCanClick = false;
			Invoke ("CanClickReset", 2.0f);

			// Stops any running switch coroutine so two swaps cannot interleave.
			StopAllCoroutines();
			StartCoroutine (startSelectRoleAnaimation(__obj));

			
        }

		/// <summary>
		/// Animates the ring and both icons for 0.3 s, favouring icon 0 for the object named 1bg
		/// and icon 1 for any other, then one frame later commits the new id, rebuilds the model
		/// and requests a name.
		/// </summary>
		IEnumerator startSelectRoleAnaimation(GameObject __obj){

			string objname = __obj.name;
			int prePetid = m_SelectFirstPetId;

			if (objname.Equals ("1bg")) {
				TweenRotation.Begin (m_cirlebg, 0.3f, Quaternion.Euler (0, 0, 0));
				TweenColor.Begin (m_ChIcon [1].gameObject, 0.3f, Color.grey);
				TweenColor.Begin (m_ChIcon [0].gameObject, 0.3f, Color.white);

				TweenScale.Begin (m_ChIcon [1].gameObject, 0.3f, new Vector3(0.8f,0.8f,0.8f));
				TweenScale.Begin (m_ChIcon [0].gameObject, 0.3f, new Vector3(1.0f,1.0f,1.0f));
				// Start positions are snapped before tweening: here icon 0 ends white and full
				// size at (19,-39) and icon 1 grey and 0.8 scale at (93,97); the else branch
				// mirrors this with icon 1 at (26,16) and icon 0 at (93,-100).
				m_ChIcon [1].transform.localPosition = new Vector3(26,16,0);
				m_ChIcon [0].transform.localPosition = new Vector3(93,-100,0);
				TweenPosition.Begin (m_ChIcon [1].gameObject, 0.3f,new Vector3(93,97,0));
				TweenPosition.Begin (m_ChIcon [0].gameObject, 0.3f, new Vector3(19,-39,0));
			} else {
				TweenRotation.Begin (m_cirlebg, 0.3f, Quaternion.Euler (0, 0, 30f));
				TweenColor.Begin (m_ChIcon [0].gameObject, 0.3f, Color.grey);
				TweenColor.Begin (m_ChIcon [1].gameObject, 0.3f, Color.white);


				TweenScale.Begin (m_ChIcon [0].gameObject, 0.3f, new Vector3(0.8f,0.8f,0.8f));
				TweenScale.Begin (m_ChIcon [1].gameObject, 0.3f, new Vector3(1.0f,1.0f,1.0f));
				m_ChIcon [1].transform.localPosition = new Vector3(93,97,0);
				m_ChIcon [0].transform.localPosition = new Vector3(19,-39,0);
				TweenPosition.Begin (m_ChIcon [1].gameObject, 0.3f,new Vector3(26,16,0));
				TweenPosition.Begin (m_ChIcon [0].gameObject, 0.3f, new Vector3(93,-100,0));
			}
			yield return new WaitForSeconds (0.3f);

			// Backgrounds switch only after the 0.3 s wait, when the tweens have ended.
			m_ChIconBg [0].SetActive (objname.Equals ("1bg"));
			m_ChIconBg [1].SetActive (!m_ChIconBg [0].activeSelf);


			yield return null;

			// prePetid was captured before the wait, so the model is rebuilt only when the id
			// really changed.
			m_SelectFirstPetId = int.Parse(objname.Substring(0, 1));
			if (prePetid != m_SelectFirstPetId) {

				SetModel (mCardMap [m_SelectFirstPetId]);
				mSelRoleFromId = m_SelectFirstPetId - 1;
				OnRandomBtn ();
			}
		}



        //点击随机按钮
        public void OnRandomBtn()
        {
            // The role type goes out as a signed byte; onEventRandomName, the GE_RANDOMNAME
            // listener, later reads the name NetLogicActor holds.
            NetLogicActor.Instance.sendRandomName((sbyte)mSelRoleFromId);
        }

        //点击创建角色按钮
        public void OnEnterMainBtn()
        {
            LogMgr.UnityLog("OnEnterMainBtn");
            UIInput createInput = mCreateRolePanel.transform.FindChild("backgroundbottom/randomname").GetComponent<UIInput>();           
            // Each non-empty illegalChar record is matched case-insensitively as a substring of
            // the name; the empty-name test sits inside the loop, so it runs at the first
            // non-empty record.
            CsvTable table = CsvMgr.Instance.getTable("illegalChar");

            foreach (object item in table.mList)
            {
                Configs.illegalChar record = item as Configs.illegalChar;
                if (record.name == string.Empty) {
                    continue;
                }
                if (createInput.value == string.Empty || createInput.value.ToLower().Contains(record.name.ToLower()))
                {
                    Tips.SetTipsText("输入非法字符", "OnEnterMainBtn" + Random.Range(0, 10000));
                    return;
                }
            }


            // Each CJK ideograph in U+4E00 to U+9FA5 is counted as two characters, so the limit of
            // 10 allows 5 ideographs; e.g. 4 ideographs plus 3 Latin letters count as 11 and are
            // rejected.
            int nLen = Regex.Replace(createInput.value, "[\u4e00-\u9fa5]", "zz", RegexOptions.IgnoreCase).Length;

            if (nLen > 10)
            {
                Tips.SetTipsText("字符串长度不得超过5个", string.Empty);
                return;
            }
            

            //创建角色按扭变不可点击
            mCreateRolePanel.transform.FindChild("backgroundbottom/EnterMainBtn").GetComponent<BoxCollider>().enabled = false;
			// The role type doubles as the third argument, as in OnRoleEnterBtn.
			sbyte ncid = (sbyte)mSelRoleFromId;
			string ncname = createInput.value;

			NetLogicActor.Instance.sendCreateActor(ncid,ncname, ncid);
            Invoke("EnterMainEnableBtn", 8f);//8秒后恢复可点击状态
            // Raises the connect-start event once the request is sent.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null); 
        }


        //进入游戏按钮
        public void EnterMainEnableBtn(){
            // Re-enables the create button; run by the 8-second timer and matching the re-enable
            // in OnCreateActor_failed.
            mCreateRolePanel.transform.FindChild("backgroundbottom/EnterMainBtn").GetComponent<BoxCollider>().enabled = true;
        }

        //=======2.拿到role对象身上的一部分组件
        public void SetModel(int cardId)//configId
        {
            // Description texts come from global arrays at the selected id minus one, e.g. id 2
            // reads element 1.
            GlobalConfigure global = CsvMgr.GetGlobalConfig();
            if (m_SelectFirstPetId >= 0 && m_SelectFirstPetId <= 3)
            { 
                mLabelDesc.text = global.wujiangmiaoshu[m_SelectFirstPetId - 1];
                mLabelDesc1.text = global.wujiangjineng[m_SelectFirstPetId - 1];
            }
            // Card, display and creature records are looked up in turn; a missing card or display
            // record logs and returns before the model changes.
            Card card = CsvLoader.GetRecordCard(cardId);
            if (card == null){
                LogMgr.UnityLog("卡牌id没找到 " + cardId);
                return;
            }
            
            m_charName.text = card.name;
            CreatureDisplayDesc box = CsvLoader.GetRecordCreatureDisplayDesc(card.creatureID);
            if (box == null)
            {
                LogMgr.UnityLog("卡牌生物没找到id "+ card.creatureID);
                return;
            }

            CreatureDesc cd = CsvLoader.GetRecordCreatureDesc(card.creatureID);

            // The creature's first three special skill ids give the names from SkillDesc and the
            // icons from SkillComboDesc, keyed by the same id.
            SkillDesc skillickesc1 = CsvLoader.GetRecordSkillDesc(cd.SpecialSkillDescSkillID[0]);
            SkillDesc skillickesc2 = CsvLoader.GetRecordSkillDesc(cd.SpecialSkillDescSkillID[1]);
            SkillDesc skillickesc3 = CsvLoader.GetRecordSkillDesc(cd.SpecialSkillDescSkillID[2]);

            SkillComboDesc skillcombickesc1 = CsvLoader.GetRecordSkillComboDesc(cd.SpecialSkillDescSkillID[0]);
            SkillComboDesc skillcombickesc2 = CsvLoader.GetRecordSkillComboDesc(cd.SpecialSkillDescSkillID[1]);
            SkillComboDesc skillcombickesc3 = CsvLoader.GetRecordSkillComboDesc(cd.SpecialSkillDescSkillID[2]);

            m_skillIcon[0].spriteName = skillcombickesc1.skillIcon;
            m_skillIcon[1].spriteName = skillcombickesc2.skillIcon;
            m_skillIcon[2].spriteName = skillcombickesc3.skillIcon;

            m_skillname[0].text = skillickesc1.name;
            m_skillname[1].text = skillickesc2.name;
            m_skillname[2].text = skillickesc3.name;

            // The idle voice plays before loading; the prefab path is the display model path with
            // _DL appended, and a failed load logs and returns.
            CoreEntry.gAudioMgr.PlayUISound(box.idleVoice);
            string modePath = box.modelPath + "_DL";
            GameObject ob = CoreEntry.gResLoader.Load(modePath) as GameObject;
            if (ob == null) {
                LogMgr.UnityLog("模型路径错误: " + modePath);
                return;
            }
            // Camps 1, 3 and 4 share one icon and name and camp 2 has another; any other camp
            // value makes the indexers below throw.
            Dictionary<int,string> careIcon_name = new Dictionary<int, string>(){{1,"XZWJ_wg_icon"},{2,"XZWJ_sg_icon"},{3,"XZWJ_wg_icon"},{4,"XZWJ_wg_icon"}};
            Dictionary<int,string> careIcon_countyName = new Dictionary<int, string>(){{1,"吴国"},{2,"蜀国"},{3,"吴国"},{4,"吴国"}};
            mCountyIcon.spriteName = careIcon_name[card.cardCamp];
            mCountyName.text = careIcon_countyName[card.cardCamp];


            // The old model is destroyed at once, so only one model stays under modelParent.
            if (mRoleModel != null)
            {
                DestroyImmediate(mRoleModel);
            }
            mRoleModel = (GameObject)Instantiate(ob);
            mRoleModel.transform.parent = modelParent.transform;
            mRoleModel.transform.localPosition = Vector3.zero;
            mRoleModel.transform.localScale = Vector3.one;
            mRoleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);

            // The drag control receives the card's attributes, the new model with standby as its
            // idle clip, and the platform stand object.
            mRoleDrag.setCardAttr(new PlayerAttr(cardId));
            mRoleDrag.setModel(mRoleModel, "standby");
            mRoleDrag.SetPinTai(mPanel3D.transform.FindChild("Object/cs_map_jspt/cs_map_jspt_stand").gameObject);

            //1.开始动作 2.idel动作
            Animation anima = mRoleModel.gameObject.GetComponent<Animation>();
            // The login effect is switched off and re-enabled by a near-zero Invoke, so it turns
            // back on in a later frame.
            mPanel3D.transform.FindChild("modelParent/fx_denglujiemian").gameObject.SetActive(false);
            Invoke("Do3DModleEffect", 0.0001f);
            // Any pending standby from an earlier model or skill is cancelled and rescheduled for
            // the end of enter001.
            CancelInvoke("Do3DModleStandbyAni");
            Invoke("Do3DModleStandbyAni", anima["enter001"].clip.length);
            anima.Play("enter001");
            // Two seconds later DowupAni moves the platform from its enter clip to its stand clip.
            Invoke("DowupAni", 2.0f);
            mPanel3D.transform.FindChild("Object/cs_map_jspt/cs_map_jspt_stand").GetComponent<Animation>().Stop();
            mPanel3D.transform.FindChild("Object/cs_map_jspt/cs_map_jspt_stand").GetComponent<Animation>().Play("cs_map_jspt_enter");

            mPanel3D.SetActive(true);
        }
        
        public void DowupAni(){
            mPanel3D.transform.FindChild("Object/cs_map_jspt/cs_map_jspt_stand").GetComponent<Animation>().Play("cs_map_jspt_stand");
        }

        public void Do3DModleStandbyAni()
        {
            // Blends the current model into standby over two seconds.
            Animation anima = mRoleModel.gameObject.GetComponent<Animation>();
            anima.CrossFade("standby",2.0f);
        }

        public void Do3DModleEffect()
        {
            mPanel3D.transform.FindChild("modelParent/fx_denglujiemian").gameObject.SetActive(true);
        }

        private void GE_MSG_CREATE_ROLE(GameEvent ge , EventParameter parameter )
		{
		
		}
	}
}
