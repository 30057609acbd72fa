/*
 * Drives the login screen. It either restores saved credentials or starts a third-party SDK login,
 * then loads the server list from a bundled XML asset. The player picks a server through range,
 * recent and recommended tabs, and the panel connects to the login server. Progress comes back as
 * GE_CONNECTINFO events, whose integer code updates a status label and triggers analytics, account
 * creation or entry into the game. A small text file keeps each user's recently used servers;
 * ReadRecentServerList reads it, and SaveLastlyServerArea and the static SaveLastChar rewrite it.
 * The static mSelServerId is the shared selection that every path and the connect step use as a
 * key into mServerList.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Text;
using RENNOTIA;
using System;
using System.Xml.Serialization;

namespace RENNOTIA
{
    /// <summary>
    /// Awake runs once per instance and sets up fixed state. OnEnable runs each time the panel is
    /// shown and chooses the login path. OnDisable and OnDestroy undo the event registrations and
    /// the pending connect timeout.
    /// </summary>
    public class LoginWndMgr : PanelBase
    {
        public GameObject mUserInfoPanel;
        public GameObject mAreaListPanel;
        public GameObject mAreaListGrid;
        public GameObject mSelectAreaPanel;
        public GameObject mLoginBackgroundJq;
        public GameObject mLoginbackground;

        public GameObject mLoginTypePanel;
        public GameObject mThirdPartyLoginPanel;

        public UILabel mUserNameLabel;
        public UILabel mCurrAreaId;
        public UILabel mCurrAreaName;
        public UISprite mSpriteServerStatus;
        public UISprite mServerStatusLabel;
        public UILabel mVersionLabel;

        public GameObject mNoticeBtn;
        public GameObject mAccountBnt;
        public CommonUIButton HestroyServerBtn;
        public CommonUIButton RecommendBtn;
        public UIGrid mBtnGrid;
        public GameObject mSDKAcountBtn;
        /// <summary>
        /// Copied from the useThirdPartyLogin client setting in Awake. It decides whether the
        /// account buttons lead to the SDK login or to the local login type panel.
        /// </summary>
        private bool needLoginFromThirdParty = false;
        private string mUserName = string.Empty;
        private string mPassword = string.Empty;

        private int mSelRoleFromId = 1;
        /// <summary>
        /// Static so that the static SaveLastChar records the character under the same server the
        /// panel selected. It is set from config or the recent list in LoadXML and by ItemOnClick,
        /// and every mServerList lookup in this class uses it as the key.
        /// </summary>
        public static int mSelServerId = 1;
        /// <summary>
        /// Saved through NGUITools as UTF-8 text of the form "name|password". OnEnable and
        /// SaveLastChar read it; OnLoginBtn writes it, and connect code 8 writes it for fast login
        /// outside the SDK.
        /// </summary>
        public static string mUseConfig = "password.txt";
        /// <summary>
        /// Holds one line per user, "user|serverId#cardId#level|serverId#cardId#level", with each
        /// user's most recent server first.
        /// </summary>
        public static string mServerConfig = "defaultserver.txt";
        private int m_selectFirstPetId = 1;

        /// <summary>
        /// True when OnEnable found saved credentials, in which case the panel skips the input
        /// panel and logs in automatically.
        /// </summary>
        private bool hasCount = false;
        /// <summary>
        /// Seconds OnAreaEnterGame waits for connect code 7 before OnConnectTimeOut shows its tip.
        /// The default of 40 gives a 40-second window per press.
        /// </summary>
        public float ConnectTime = 40;
        /// <summary>
        /// The local client version as three integers, filled by FormatVersion in Awake.
        /// PreEnterGame checks it only when version[0] is not negative, and CheckVersion compares
        /// only the first two entries.
        /// </summary>
        int[] version = new int[3];

     
        private List<GameObject> mCachAreaList = new List<GameObject>();
        /// <summary>
        /// Keyed by the AreaID attribute from the ServerList XML and filled by LoadXML. If an
        /// AreaID appears twice, the later element replaces the earlier one.
        /// </summary>
        private Dictionary<int, ServerInfo> mServerList = new Dictionary<int, ServerInfo>();

        /// <summary>
        /// Maps a ServerStatus string to a sprite name. It is static but filled only in Awake, so
        /// it has entries only after some instance of this panel has awakened.
        /// </summary>
        public static Dictionary<string, string> mServerStatusIconMap = new Dictionary<string, string>();
        public static Dictionary<string, string> mRecommendStatusIconMap = new Dictionary<string, string>();
        private Dictionary<string, string> mServerStatusTxtMap = new Dictionary<string, string>();

        private bool FormatVersion(string versionString, int[] versionList)
        {
            string[] versionStrList = versionString.Split('.');
            if (versionStrList.Length < 3)
            {
                LogMgr.UnityError("版本号格式出错");
              
                return false;
            }
            for (int i = 0; i < versionList.Length; ++i)
            {
                if (i >= versionStrList.Length)
                {
                    LogMgr.UnityError("版本号格式出错");
                    return false;
                }
                else
                {
                    if (!int.TryParse(versionStrList[i], out versionList[i]))
                    {
                        LogMgr.UnityError("版本号解析出错");
                        return false;
                    }
                }
            }
            return true;
        }

        void Awake()
        {
            // Wires the recent-servers button that exists in the scene. LoadXML later replaces
            // HestroyServerBtn with a newly created button that gets its own callback.
            HestroyServerBtn.SetClickCallBack(OnServerBtnClick, HestroyServerBtn);
            string localVersion = ClientSetting.Instance.GetStringValue("version");
            FormatVersion(localVersion, version);
            mVersionLabel.text = "版本号：" + localVersion;
            bool useThirdPartyLogin = ClientSetting.Instance.GetBoolValue("useThirdPartyLogin");
            needLoginFromThirdParty = useThirdPartyLogin;
            // 初始化服务器状态资源
            mServerStatusIconMap["火爆"] = "Dl_Panel_03";
            mServerStatusIconMap["良好"] = "Dl_Panel_01";
            mServerStatusIconMap["维护"] = "Dl_Panel_04";

            mServerStatusTxtMap["火爆"] = "DL_hb_word";
            mServerStatusTxtMap["良好"] = "DL_lh_word";
            mServerStatusTxtMap["维护"] = "DL_wh_word";

            mRecommendStatusIconMap["火爆"] = "DL_XQ_Icon_01";
            mRecommendStatusIconMap["新"] = "DL_XQ_Icon_02";

            //初始化日志管理器
            LogMgr.LoginInit();

            CoreEntry.gGameDBMgr.loadDatas(0);

            // Blanks the current-server widgets so nothing stale shows until LoadXML finds a
            // default server to display.
            mCurrAreaId.text = string.Empty;
            mCurrAreaName.text = string.Empty;
            mSpriteServerStatus.spriteName = string.Empty;
            mServerStatusLabel.spriteName = string.Empty;

            // The list panel's background mask acts as a close control. Clicking anywhere on it
            // calls ShowSelAreaPanel, which returns to the selection panel.
            GameObject clickWndMask = mAreaListPanel.transform.FindChild("backgroundMask").gameObject;
            UIEventListener.Get(clickWndMask).onClick += ShowSelAreaPanel;

            // Resets the global time scale to normal speed. It also sets the screen never to
            // sleep; both are global settings that stay in force after this panel.
            CoreEntry.gTimeMgr.TimeScale = 1f;

            MapMgr.Instance.init();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            m_selectFirstPetId = 1;
            CoreEntry coreEntry = SingletonMonoBehaviour<CoreEntry>.Instance;

            RoleSelectCardMgr.Instance.RegisterSelectCardMsg();
        }
        /// <summary>
        /// Registers the event handlers, restores saved credentials, hides every panel, then takes
        /// one of three paths: SDK login, automatic login with the saved name, or the login type
        /// panel.
        /// </summary>
        void OnEnable()
        {
            mLoginBackgroundJq.SetActive(false);

            // Only GE_MSG_CREATE_ROLE is removed in OnDisable. The other six handlers are removed
            // in OnDestroy, so they keep receiving events while the panel is disabled.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CONNECTINFO, onEventConnectInfo);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_CREATEACTOR, onEventCreateActor);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_STORY_Guide_LoginSelectRole_finish, OnGuidLonginSlectRoleFinish);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_LOGINGAME, onEventLoginGame);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_THIRDPARTY_INIT, OnThirdPartyInit);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_THIRDPARTY_LOGIN, OnThirdPartyLogin);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CREATE_ROLE, GE_MSG_CREATE_ROLE);
            //read username and password from local
            byte[] bytes = NGUITools.Load(mUseConfig);
            // A saved "player1|abc" fills the name input with "player1" and the password input
            // with "abc", copies both into the fields, and shows "player1" on the name label.
            if (bytes != null)
            {
                string password = UTF8Encoding.UTF8.GetString(bytes);
                UIInput localNameInput = mUserInfoPanel.transform.FindChild("Sprite/user").GetComponent<UIInput>();
                UIInput localPassWordInput = mUserInfoPanel.transform.FindChild("Sprite/password").GetComponent<UIInput>();
                string[] usePass = password.Split('|');
                localNameInput.value = usePass[0];
                localPassWordInput.value = usePass[1];

                mUserName = localNameInput.value;
                mPassword = localPassWordInput.value;
                mUserNameLabel.text = mUserName;
                hasCount = true;
            }
            else
            {
                hasCount = false;
            }
            // Everything starts hidden, so the branch below alone decides which panel becomes
            // visible.
            mSelectAreaPanel.SetActive(false);
            mAreaListPanel.SetActive(false);
            mUserInfoPanel.SetActive(false);
            mLoginTypePanel.SetActive(false);
            mThirdPartyLoginPanel.SetActive(false);

            mNoticeBtn.SetActive(false);
            mAccountBnt.SetActive(false);
            // SDK mode returns here. The ClearData calls and the timeout cancel below therefore
            // run only for local login.
            if(needLoginFromThirdParty)
            {
                mSDKAcountBtn.SetActive(true);
                PrepareSDKLogin();
                return;
            }
            else
            {
                mSDKAcountBtn.SetActive(false);
                if(hasCount)
                {
                   // Goes straight to server selection with the saved name and does not show the
                   // input panel. isFastLogin is not changed here, so it keeps its earlier value.
                   PostLogin(mUserName);
                }
                else
                {
                    mLoginTypePanel.SetActive(true);
                    mThirdPartyLoginPanel.SetActive(false);
                }
            }

            // Drops card, bag, FbPass and story trigger data left from any earlier session before
            // the next login fills them again.
            CardMgr.Instance.ClearData();
            BagMgr.Instance.ClearData();
            FbPassMgr.Instance.ClearData();
            StoryDlg.StoryTiggerMgr.Instance.ClearData();

            // Removes any connect timeout still pending from an earlier attempt, so its tip cannot
            // appear over a fresh login.
            CancelInvoke("OnConnectTimeOut");
        }
        void OnDisable()
        {
            // Pairs with the registration in OnEnable. Cancelling the timeout keeps the tip from
            // appearing after the panel is hidden.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CREATE_ROLE, GE_MSG_CREATE_ROLE);

            CancelInvoke("OnConnectTimeOut");
        }

        /// <summary>
        /// Handles every tab button in mBtnGrid; obj is the clicked CommonUIButton, passed back by
        /// SetClickCallBack. The loop shows the highlight sprite only on the button that is the
        /// same object as obj. The dispatch then checks identity: the recent button lists recent
        /// servers, the recommend button lists recommended ones, and any other button lists a
        /// ten-server range chosen by its mIndex.
        /// </summary>
        private void OnServerBtnClick(object obj)
        {
            var childArray = mBtnGrid.GetChildList();
            for (int i = 0; i < childArray.size; ++i)
            {
                var child = childArray.buffer[i];
                if (child == null)
                    continue;
                var btnComponent = child.GetComponent<CommonUIButton>();
                if (btnComponent == null)
                    continue;
                var item = btnComponent as CommonUIButton;
                // Compares references, so only the exact button instance that was clicked gets
                // highlighted, even if two buttons share a label.
                if ((object)item == obj)
                {
                    item.mUiSprite.gameObject.SetActive(true);
                }
                else
                {
                    item.mUiSprite.gameObject.SetActive(false);
                }
            }

            CommonUIButton commonbtn = obj as CommonUIButton;

            if (commonbtn == HestroyServerBtn)
                {
                    ReadLastlyServerArea();
                }
            else if (commonbtn == RecommendBtn)
            {
                RecommendArea();
            }
            else
            {
                // Range buttons made in LoadXML carry mIndex values from 1 up to the number of
                // range buttons.
                InitSelAreaList(commonbtn.mIndex);
            }

        }
        /// <summary>
        /// Shows the username and password input panel on its own and hides the selection, list and
        /// login type panels.
        /// </summary>
        public void OnAccountLoginClick()
        {
            mSelectAreaPanel.SetActive(false);
            mAreaListPanel.SetActive(false);
            mUserInfoPanel.SetActive(true);
            mLoginTypePanel.SetActive(false);
            mThirdPartyLoginPanel.SetActive(false);  
        }
        void OnDestroy()
        {
            // Removes the handlers that OnDisable leaves registered. This is the last point at
            // which they are detached.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CONNECTINFO, onEventConnectInfo);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_CREATEACTOR, onEventCreateActor);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_STORY_Guide_LoginSelectRole_finish, OnGuidLonginSlectRoleFinish);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_LOGINGAME, onEventLoginGame);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_THIRDPARTY_INIT, OnThirdPartyInit);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_THIRDPARTY_LOGIN, OnThirdPartyLogin);
        }

        public void onEventLoginGame(GameEvent ge, EventParameter paramter)
        {
            SwitchToMainUI();
        }

        /// <summary>
        /// An intParameter of 1 means the SDK initialised and the login starts. Any other value
        /// falls back to the login type panel, so the player can still choose another way in.
        /// </summary>
        public void OnThirdPartyInit(GameEvent ge, EventParameter paramter)
        {
            if(paramter.intParameter == 1)
            {
                PrepareSDKLogin();
            }
            else
            {
                mLoginTypePanel.SetActive(true);
            }
        }

        public void OnThirdPartyLogin(GameEvent ge, EventParameter parameter)
        {
            // Acts only on success with a ThirdPartyLoginMessage payload; every other code is
            // ignored. The SDK uid becomes the account name, and userName is used only for
            // display.
            if(parameter.intParameter == 1)
            {
                ThirdPartyLoginMessage list = parameter as ThirdPartyLoginMessage;
                if(list != null)
                {
                    Internal_FastLogin(list.uid, list.userName);
                }
            }
        }


        public void SwitchToMainUI()
        {
            MapMgr.Instance.EnterMainUI();
        }

        public void OnGuidLonginSlectRoleFinish(GameEvent ge, EventParameter paramter)
        {

            // Runs when the role-selection guide story ends. It loads the RoleUI level and
            // switches the main panels to RolePanel.
            CoreEntry.gResLoader.LoadLevel("RoleUI", 8);
            MainPanelMgr.gotoPanel("RolePanel");
        }

        /// <summary>
        /// Flags account creation and reports it to analytics, passing the account id in both id
        /// slots. It then hides the login UI and schedules the startup animation one second later.
        /// The mServerList lookups sit inside the try, so a selection missing from the list is only
        /// logged.
        /// </summary>
        public void onEventCreateActor(GameEvent ge, EventParameter paramter)
        {

            DataAnalyser.instance.NeedCreateAccount = true;
            try
            {
                DataAnalyser.instance.OnLoginCallback
                    (
                    CoreEntry.netMgr.getAccountId().ToString(),
                    CoreEntry.netMgr.getAccountId().ToString(),
                    MainRole.Instance.level.ToString(),
                    mServerList[mSelServerId].AreaID.ToString(),
                    mServerList[mSelServerId].name.ToString(),
                    MainRole.Instance.viplevel.ToString()
                    );
            }
            catch(Exception ex)
            {
                UnityEngine.Debug.LogError(ex.Message);
            }
            this.mLoginbackground.SetActive(false);
            this.mSelectAreaPanel.SetActive(false);
            this.mNoticeBtn.SetActive(false);
            this.mAccountBnt.SetActive(false);

            // When StartUpAnimation already exists from an earlier load, this disables the
            // AudioSource on the scene object named "logic", if that object and component are
            // present.
            if (this.StartUpAnimation != null)
            {
                GameObject logicObj = GameObject.Find( "logic");
                if(logicObj != null)
                {
                    AudioSource logic_as = logicObj.GetComponent<AudioSource>();
                    if(logic_as != null)
                    {
                        logic_as.enabled = false;
                    }
                }
            }
            // Invoke finds the method by its name string. Renaming DelayStartUpAnimation would
            // stop it from running without any compile error.
            this.Invoke("DelayStartUpAnimation", 1.0f);

        }

        public void EffectHide()
        {
            // Hides the named effect child under the login background, and does nothing when the
            // child is absent. It is hidden when the enter button is pressed and shown again by
            // connect codes 2 and 3.
            Transform effect = transform.FindChild("Panelbackground/backgroundLogin/uf_denglujiemian");
            if (effect != null)
            {
                effect.gameObject.SetActive(false);
            }
        }

        public void EffectShow()
        {
            Transform effect = transform.FindChild("Panelbackground/backgroundLogin/uf_denglujiemian");
            if (effect != null)
            {
                effect.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Loads the animation if needed. When there is no animation, or it is not active in the
        /// hierarchy, this shows the background and raises GE_STORY_Guide_LoginSelectRole at once.
        /// Otherwise the animation's end callback does both later.
        /// </summary>
        void DelayStartUpAnimation()
        {
            this.LoadStartUpAnimation();
            if (this.StartUpAnimation == null || this.StartUpAnimation.gameObject.activeInHierarchy == false)
            {
                this.mLoginBackgroundJq.SetActive(true);
                CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_LoginSelectRole, null);
            }
        }

        /// <summary>
        /// Holds the instance created by LoadStartUpAnimation until HideAimation unloads it and
        /// clears the reference.
        /// </summary>
        private ImbededAnimation anim;
        /// <summary>
        /// Called by name 0.2 seconds after the animation's end callback. It unloads the animation
        /// and forgets it, and a second call does nothing.
        /// </summary>
        public void HideAimation()
        {
            if (anim != null)
            {
                anim.Unload();
                anim = null;
            }            
        }

        /// <summary>
        /// Creates the animation only while StartUpAnimation is null. When playback ends, the
        /// callback raises the guide event, shows the background and schedules HideAimation. The
        /// Animator is cached, and SkipTheAnimation is added to the animation object.
        /// </summary>
        public void LoadStartUpAnimation()
        {
            if ( this.StartUpAnimation == null)
            {
                anim = new ImbededAnimation("Animation/movie/startup/StartupAnim", 
                    (ImbededAnimation ia, AnimationEventFromScript aefs) =>
                {
                    //播放结束
                    CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_STORY_Guide_LoginSelectRole, null);
                    this.mLoginBackgroundJq.SetActive(true);
                    Invoke("HideAimation", 0.2f);
                });
                // If no GameObj was produced, StartUpAnimation stays null, and
                // DelayStartUpAnimation takes its direct path instead.
                if (anim != null && anim.GameObj != null)
                {
                    this.StartUpAnimation = anim.GameObj.GetComponent<Animator>();
                    anim.GameObj.AddComponent<SkipTheAnimation>();
                }
            }
            
        }


        private Animator StartUpAnimation;

        /// <summary>
        /// Turns a connect progress code into status text on the selection panel's "connectinfo"
        /// label, with side effects. Code 1 starts the analytics login, 2 reports bad credentials,
        /// 3 disconnects, 5 sets the map state to role selection, 7 cancels the timeout and waits
        /// for main-role properties, and 8 handles fast-login account creation. Codes outside 0 to
        /// 9 leave str empty, which clears the label.
        /// </summary>
        public void onEventConnectInfo(GameEvent ge, EventParameter paramter)
        {
            string str = string.Empty;

            switch (paramter.intParameter)
            {
                case 0:
                    str = "连接登陆服...";
                    break;
                case 1:
                    str = "登陆成功...";
                    OnLoginOk();
                    break;
                case 2:
                    str = "帐号或密码错误，请检查...";
                    MainPanelMgr.Instance.HideDialog("WaitDialog");
                    // Re-enabling the enter button's collider lets the player correct the
                    // credentials and press enter again. The wait dialog is hidden as well.
                    mSelectAreaPanel.transform.FindChild("Backgroundarea/enterSeRoleBtn").GetComponent<BoxCollider>().enabled = true;
                    EffectShow();
                    break;
                case 3:
                    str = "连接登陆服失败！请检查是否已连接网络";
                    EffectShow();
                    // Drops the failed connection and closes the wait dialog, so a new press of
                    // the enter button starts cleanly.
                    CoreEntry.netMgr.disconnect();
                    MainPanelMgr.Instance.HideDialog("WaitDialog");
                    break;
                case 4:
                    str = "获取角色信息...";
                    break;
                case 5:
                    str = "角色获取成功...";
                    MapMgr.Instance.m_curMapState = MapMgr.MapState.STATE_selRoleUI;
                    break;
                case 6:
                    str = "登陆游戏服...";
                    break;
                case 7:
                    str = "进入游戏...";
                    // The connection got through, so the pending OnConnectTimeOut is cancelled
                    // before the game is entered.
                    CancelInvoke("OnConnectTimeOut");
                    OnEnterGame();
                    break;
                case 8:
                    // Acts only for fast login, through guest or SDK. Ordinary login ignores code
                    // 8. Either way the method returns before the label update, so the status text
                    // stays as it was.
                    if (isFastLogin == true)
                    {
                        string id = "110000200001010000";
                        //save username and password to local
                        if (!DataAnalyser.instance.IsUsingThirdPartySDK())
                        {
                            // Only guest login reaches this save. It stores the device id and the
                            // fixed password, so the next OnEnable logs in with them
                            // automatically.
                            string scrinfo = mUserName + "|" + mPassword;
                            NGUITools.Save(mUseConfig, UTF8Encoding.UTF8.GetBytes(scrinfo));
                        }

                        // The password is sent hashed by NetCommon.GetMd5Hash, the same form
                        // OnAreaEnterGame sends when it connects.
                        NetLogicLogin.Instance.sendCreateAccount(mUserName, NetCommon.GetMd5Hash(mPassword), id);
                    }
                    return;
                case 9:
                    str = "服务器正在维护中..";
                    break;
            }
            UILabel label = mSelectAreaPanel.transform.FindChild("connectinfo").GetComponent<UILabel>();
            label.text = str;
        }

        public void OnConnectTimeOut()
        {
            // Reached only through Invoke by name, armed in OnAreaEnterGame when connect code 7
            // does not arrive within ConnectTime seconds.
            TipsDialog.SetTipsText("服务器正在维护中..", "确定", "取消", null, null);
        }

        /// <summary>
        /// Closes the server list and the input panel and returns to the selection panel. It is
        /// bound to the list's background mask, and obj is not used.
        /// </summary>
        public void ShowSelAreaPanel(GameObject obj)
        {   
            mUserInfoPanel.SetActive(false);
            mAreaListPanel.SetActive(false);
            mSelectAreaPanel.SetActive(true);
        }

        //显示最近登陆过的服

        private void ReadLastlyServerArea()
        {
            // Rebuilds the list from the current user's recent servers in their saved order,
            // newest first. Servers no longer in mServerList are skipped, and DestroyAll clears
            // earlier items first.
            var grid = mAreaListGrid.GetComponent<UIGrid>();
            grid.DestroyAll();

            var localServerInfoList = ReadRecentServerList();
            for (int i = 0; i < localServerInfoList.Count; ++i)
            {
                LocalServerInfo localServerInfo = localServerInfoList[i];
                if (localServerInfo.username.Equals(mUserName))
                {
                    for (int j = 0; j < localServerInfo.serverList.Count; ++j)
                    {
                        int serverId = localServerInfo.serverList[j].serverId;
                        ServerInfo info;
                        if (mServerList.TryGetValue(serverId, out info))
                        {
                            SelAreaItem item = GetSelfAreaItem();
                            item.SetItemStyle2(info);
                        }
                    }
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Moves the selected server to the front of the current user's entry, keeping that entry's
        /// stored card id and level, or appends a new line for a user not yet listed. It then
        /// rewrites the whole file. Example: "player1|3#7#20|5#9#12" with server 5 selected becomes
        /// "player1|5#9#12|3#7#20".
        /// </summary>
        private void SaveLastlyServerArea()
        {
            List<LocalServerInfo> localServerInfoList = ReadRecentServerList();
            bool invokeWork = false;
            for (int i = 0; i < localServerInfoList.Count; ++i)
            {
                LocalServerInfo localServerInfo = localServerInfoList[i];
                if (localServerInfo.username.Equals(mUserName))
                {
                    LocalCharInfo localChar = localServerInfo.serverList.Find(s => s.serverId == mSelServerId);
                    if (localChar != null)
                    {
                        // Removing before Insert(0) keeps each server at most once per user and
                        // puts the newest server first.
                        localServerInfo.serverList.Remove(localChar);
                    }
                    else
                    {
                        localChar = new LocalCharInfo();
                    }
                    localChar.serverId = mSelServerId;
                    localServerInfo.serverList.Insert(0, localChar);
                    invokeWork = true;
                }
            }
            // No line matched the current user, so a new line holding only the selected server is
            // added at the end.
            if (!invokeWork)
            {
                LocalServerInfo localServerInfo = new LocalServerInfo();
                localServerInfo.username = mUserName;
                localServerInfo.serverList = new List<LocalCharInfo>();
                LocalCharInfo localChar = new LocalCharInfo();
                localChar.serverId = mSelServerId;
                localServerInfo.serverList.Add(localChar);
                localServerInfoList.Add(localServerInfo);
            }
            //保存给LocalServerInfoList
            string storeStr = string.Empty;
            // The format must stay in step with ReadRecentServerList: the name, then
            // "|id#card#level" for each server, then a newline for each user.
            for (int i = 0; i < localServerInfoList.Count; ++i)
            {
                LocalServerInfo localServerInfo = localServerInfoList[i];
                storeStr += localServerInfo.username;
                for (int j = 0; j < localServerInfo.serverList.Count; ++j)
                {
                    storeStr += "|";
                    storeStr += localServerInfo.serverList[j].serverId.ToString();
                    storeStr += "#";
                    storeStr += localServerInfo.serverList[j].cardId.ToString();
                    storeStr += "#";
                    storeStr += localServerInfo.serverList[j].level.ToString();
                }
                storeStr += "\n";
            }
            NGUITools.Save(mServerConfig, UTF8Encoding.UTF8.GetBytes(storeStr));
        }

        /// <summary>
        /// Static so it can be called without a panel instance. The username comes from the saved
        /// credentials and is empty when there are none. The card id comes from the first occupied
        /// slot of CardMgr.Instance.CurTeam, or -1 when every slot is empty, and the level from
        /// MainRole. Like SaveLastlyServerArea, it moves mSelServerId to the front and rewrites the
        /// file, but it also overwrites the card id and level.
        /// </summary>
        public static void SaveLastChar()
        { 
            string username = string.Empty;
            byte[] bytes = NGUITools.Load(mUseConfig);
            if (bytes != null)
            {
                string password = UTF8Encoding.UTF8.GetString(bytes);
                string[] usePass = password.Split('|');
                username = usePass[0];
            }

            int cardId = -1;
            BaseAttr card = null;

            for (int i = 0; i < CardMgr.Instance.CurTeam.Length; ++i)
            {
                card = CardMgr.Instance.CurTeam[i];
                if (card != null)
                {
                    // Stops at the first non-null slot, so a team whose slot 0 is empty still
                    // reports the card in slot 1.
                    break;
                }
            }
            if (card != null)
            {
                cardId = card.CardRecord.id;
            }

            List<LocalServerInfo> localServerInfoList = ReadRecentServerList();
            bool invokeWork = false;
            for (int i = 0; i < localServerInfoList.Count; ++i)
            {
                LocalServerInfo localServerInfo = localServerInfoList[i];
                if (localServerInfo.username.Equals(username))
                {
                    LocalCharInfo localChar = localServerInfo.serverList.Find(s => s.serverId == mSelServerId);
                    if (localChar != null)
                    {
                        localServerInfo.serverList.Remove(localChar);
                    }
                    else
                    {
                        localChar = new LocalCharInfo();
                    }
                    localChar.serverId = mSelServerId;
                    localChar.cardId = cardId;
                    localChar.level = MainRole.Instance.level;
                    localServerInfo.serverList.Insert(0, localChar);
                    invokeWork = true;
                }
            }
            if (!invokeWork)
            {
                LocalServerInfo localServerInfo = new LocalServerInfo();
                localServerInfo.username = username;
                localServerInfo.serverList = new List<LocalCharInfo>();
                LocalCharInfo localChar = new LocalCharInfo();
                localChar.serverId = mSelServerId;
                localChar.cardId = cardId;
                localChar.level = MainRole.Instance.level;
                localServerInfo.serverList.Add(localChar);
                localServerInfoList.Add(localServerInfo);
            }
            //保存给LocalServerInfoList
            string storeStr = string.Empty;
            for (int i = 0; i < localServerInfoList.Count; ++i)
            {
                LocalServerInfo localServerInfo = localServerInfoList[i];
                storeStr += localServerInfo.username;
                for (int j = 0; j < localServerInfo.serverList.Count; ++j)
                {
                    storeStr += "|";
                    storeStr += localServerInfo.serverList[j].serverId.ToString();
                    storeStr += "#";
                    storeStr += localServerInfo.serverList[j].cardId.ToString();
                    storeStr += "#";
                    storeStr += localServerInfo.serverList[j].level.ToString();
                }
                storeStr += "\n";
            }
            NGUITools.Save(mServerConfig, UTF8Encoding.UTF8.GetBytes(storeStr));
        }

        /// <summary>
        /// Called by each SelAreaItem. The index is used as the key into mServerList and becomes
        /// mSelServerId, so an index not in the list throws KeyNotFoundException. It shows
        /// "&lt;DisplayerId&gt;服", the server name, and a status sprite when the status has a
        /// mapping, then returns to the selection panel.
        /// </summary>
        public void ItemOnClick(int index)
        {
            mSelServerId = index;
            mCurrAreaId.text = mServerList[mSelServerId].DisplayerId + "服";
            mCurrAreaName.text = mServerList[mSelServerId].name;
            if (mServerStatusIconMap.ContainsKey(mServerList[mSelServerId].ServerStatus))
            {
                mSpriteServerStatus.spriteName = mServerStatusIconMap[mServerList[mSelServerId].ServerStatus];
            }
            if (mServerStatusIconMap.ContainsKey(mServerList[mSelServerId].ServerStatus))
            {
                mServerStatusLabel.spriteName = mServerStatusIconMap[mServerList[mSelServerId].ServerStatus];
            }

            mAreaListPanel.SetActive(false);
            mSelectAreaPanel.SetActive(true);
        }

        /// <summary>
        /// Writes "name|password" to mUseConfig before logging in, so the next OnEnable logs in
        /// automatically. It clears isFastLogin so that connect code 8 does not create an account
        /// for this login.
        /// </summary>
        public void OnLoginBtn()
        {
            //store username and password to local
            UIInput localNameInput = mUserInfoPanel.transform.FindChild("Sprite/user").GetComponent<UIInput>();
            UIInput localPassWordInput = mUserInfoPanel.transform.FindChild("Sprite/password").GetComponent<UIInput>();
            string scrinfo = localNameInput.value + "|" + localPassWordInput.value;
            NGUITools.Save(mUseConfig, Encoding.UTF8.GetBytes(scrinfo));

            mUserName = localNameInput.value;
            mPassword = localPassWordInput.value;
            mUserNameLabel.text = mUserName;
            isFastLogin = false;
            PostLogin(mUserName);
        }

        /// <summary>
        /// Shows the selection panel, sets NetLogicLogin.usenet to 1 and loads the server list.
        /// LoadXML must run after mUserName is set, because it matches recent entries against that
        /// name.
        /// </summary>
        private void PostLogin(string userName)
        {
            OnSelAreaPanelBtn();
            NetLogicLogin.Instance.usenet = 1;
            LoadXML();
        }

        /// <summary>
        /// Shows the selection panel with the notice and account buttons and hides the SDK button.
        /// Hiding NoticePanel before showing it reopens it fresh on every login.
        /// </summary>
        public void OnSelAreaPanelBtn()
        {
            mLoginTypePanel.SetActive(false);
            mUserInfoPanel.SetActive(false);
            mAreaListPanel.SetActive(false);
            mThirdPartyLoginPanel.SetActive(false);
            mSelectAreaPanel.SetActive(true);
            mNoticeBtn.SetActive(true);
            mAccountBnt.SetActive(true);
            mSDKAcountBtn.SetActive(false);
            MainPanelMgr.Instance.HideDialog("NoticePanel");
            MainPanelMgr.Instance.ShowDialog("NoticePanel", true);
        }

        /// <summary>
        /// Parses Data/ServerList from the asset bundle into mServerList, copying card id and level
        /// from the current user's recent entries. It then rebuilds the tab buttons and picks the
        /// default server in this order: the configured id, else the highest AreaID, then the
        /// user's most recent server if it is still listed.
        /// </summary>
        private void LoadXML()
        {
            List<LocalServerInfo> localServerInfoList = ReadRecentServerList();
            LocalServerInfo localServerInfo = localServerInfoList.Find(s => s.username == mUserName);
            XmlData xmlData = new XmlData();

            TextAsset bytes2 = Bundle.AssetBundleLoadManager.Instance.Load("Data/ServerList", typeof(TextAsset), true) as TextAsset;

            xmlData.OpenString(bytes2.text);
            XmlNodeList configList = xmlData.ReadAll();
            foreach (XmlElement element in configList)
            {
                ServerInfo serverInfo = new ServerInfo();
                // AreaID and port are read with Int32.Parse, which throws when the attribute is
                // missing or not a number. For DisplayerId, an absent attribute gives an empty
                // string from GetAttribute, TryParse fails, and DisplayerId becomes 0.
                serverInfo.AreaID = Int32.Parse(element.GetAttribute("AreaID"));
                if (element.GetAttribute("DisplayerId") != null)
                {
                    int.TryParse(element.GetAttribute("DisplayerId"),out serverInfo.DisplayerId);      
                }
                 serverInfo.name = element.GetAttribute("name");
                 serverInfo.ServerStatus = element.GetAttribute("ServerStatus");
          
                serverInfo.ip = element.GetAttribute("ip");
                serverInfo.port = Int32.Parse(element.GetAttribute("port"));
                serverInfo.version = element.GetAttribute("ver");
                serverInfo.Recommend = element.GetAttribute("Recommend");
                // 是否最近登陆过？
                if (localServerInfo != null)
                {
                    LocalCharInfo localChar = localServerInfo.serverList.Find(s => s.serverId == serverInfo.AreaID);
                    if (localChar != null)
                    {
                        serverInfo.cardid = localChar.cardId;
                        serverInfo.level = localChar.level;
                    }
                }
                mServerList[serverInfo.AreaID] = serverInfo;
            }

            // Children are copied into a list first, because destroying while indexing by
            // childCount would shift the indices. DestroyImmediate removes them right away, so the
            // new buttons are the only children when the grid repositions.
            List<Transform> btnList = new List<Transform>();
            for (int i = 0; i < mBtnGrid.transform.childCount; ++i)
            {
                btnList.Add(mBtnGrid.transform.GetChild(i));
            }

            for (int i = 0; i < btnList.Count; ++i)
            {
                DestroyImmediate(btnList[i].gameObject);
            }

            //最近登录区服
            HestroyServerBtn = GetSelfAreaCommonBtn();
            // Both fields are re-pointed to the new buttons, so OnServerBtnClick's identity checks
            // and OnSelAreaBtn's simulated click use the buttons now shown.
            HestroyServerBtn.mLabel.text = "最近登录";

            //推荐服务器
            RecommendBtn = GetSelfAreaCommonBtn();
            RecommendBtn.mLabel.text = "推荐服务器";

            // Ceiling division by ten. For example 23 servers give (23+9)/10 = 3 range buttons, 20
            // servers give 2, and an empty list gives none.
            int num = (mServerList.Count + 10 - 1) / 10;

            // Counting down adds the highest range first, after the recent and recommend buttons.
            // With num 3 the labels are "20-30服", "10-20服" and "1-10服", with mIndex 3, 2 and 1;
            // Math.Max raises the first lower bound from 0 to 1.
            for (int i = num; i > 0; --i)
            {
                CommonUIButton commonbtn = GetSelfAreaCommonBtn();
                commonbtn.mLabel.text = string.Format("{0}-{1}服", Math.Max(i * 10 - 10, 1), i * 10);
                commonbtn.mIndex = i;
            }
            // Asks the grid to lay out the new buttons on its next update instead of right away.
            mBtnGrid.repositionNow = true;

            mSelServerId = ClientSetting.Instance.GetIntValue("DefeaultLoginServerId");

            ServerInfo serInfo = null;
            // If the configured id is not in the list, the highest AreaID is used. An empty list
            // keeps the configured id, and the display below is then skipped.
            if (!mServerList.TryGetValue(mSelServerId, out serInfo))
            {
                var idList = new List<int>(mServerList.Keys);
                idList.Sort();
                if (idList.Count > 0)
                {
                    mSelServerId = idList[idList.Count - 1];
                }
            }

            // The boolean result is not needed. The call changes mSelServerId only when the user's
            // most recent server is still in the list.
            LoadTempServer();

            ServerInfo defaultInfo = null;
            // When the chosen id is missing, the current-server widgets stay blank as Awake left
            // them.
            if (mServerList.TryGetValue(mSelServerId, out defaultInfo))
            {
                SerDefaultServerInfo(defaultInfo);
            }
        }

        /// <summary>
        /// Shows the server's name, "&lt;DisplayerId&gt;服" and its status sprite. The status is
        /// read through mServerList[mSelServerId], so the caller must already have pointed
        /// mSelServerId at this server, as LoadXML does. MakePixelPerfect then resizes both sprites
        /// to their native size.
        /// </summary>
        private void SerDefaultServerInfo(ServerInfo serverInfo)
        {
            mCurrAreaName.text = serverInfo.name;
            mCurrAreaId.text = serverInfo.DisplayerId.ToString()+"服";
            //服务器状态
            if (mServerStatusIconMap.ContainsKey(mServerList[mSelServerId].ServerStatus))
            {
                mSpriteServerStatus.spriteName = mServerStatusIconMap[mServerList[mSelServerId].ServerStatus];
            }
            if (mServerStatusIconMap.ContainsKey(mServerList[mSelServerId].ServerStatus))
            {
                mServerStatusLabel.spriteName = mServerStatusIconMap[mServerList[mSelServerId].ServerStatus];
            }
            mSpriteServerStatus.MakePixelPerfect();
            mServerStatusLabel.MakePixelPerfect();
        }


        /// <summary>
        /// Takes the first, most recent server of the first line whose name equals mUserName. It
        /// sets mSelServerId and returns true only when that server is in mServerList. With no
        /// matching line or an empty entry, serverId stays -1, and the lookup fails unless the list
        /// has a server with that id.
        /// </summary>
        private bool LoadTempServer()
        {
            bool ret = false;
            List<LocalServerInfo> localServerInfoList = ReadRecentServerList();
            int serverId = -1;
            for (int i = 0; i < localServerInfoList.Count; ++i)
            {
                LocalServerInfo localServerInfo = localServerInfoList[i];
                if (localServerInfo.username.Equals(mUserName))
                {
                    if (localServerInfo.serverList.Count > 0)
                    {
                        serverId = localServerInfo.serverList[0].serverId;
                    }
                    break;
                }
            }
            ServerInfo info = null;
            if (mServerList.TryGetValue(serverId, out info))
            {
                mSelServerId = info.AreaID;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Parses mServerConfig into one LocalServerInfo per line and returns an empty list when
        /// the file does not exist. Lines without "|" are skipped, including the empty piece after
        /// the final newline. In each "id#card#level" field, missing parts stay -1 and parts that
        /// fail to parse become 0 through TryParse. For example "player1|5#7" gives server 5, card
        /// 7 and level -1.
        /// </summary>
        public static List<LocalServerInfo> ReadRecentServerList()
        {
            List<LocalServerInfo> localServerInfoList = new List<LocalServerInfo>();
            //读取本地的服务器列表缓存
            byte[] bytes = NGUITools.Load(mServerConfig);
            if (bytes != null)
            {
                string str = UTF8Encoding.UTF8.GetString(bytes);
                string[] lines = str.Split('\n');
                if (lines != null)
                {
                    for (int i = 0; i < lines.Length; ++i)
                    {
                        string line = lines[i];
                        if (line == null)
                        {
                            continue;
                        }
                        string[] info = line.Split('|');
                        if (info != null && info.Length > 1)
                        {
                            LocalServerInfo localServerInfo = new LocalServerInfo();
                            localServerInfo.username = info[0];
                            localServerInfo.serverList = new List<LocalCharInfo>();
                            for (int j = 1; j < info.Length; ++j)
                            {
                                LocalCharInfo localChar = new LocalCharInfo();
                                string[] serverInfo = info[j].Split('#');
                                int serverId = -1;
                                int cardId = -1;
                                int level = -1;
                                if (serverInfo.Length > 0)
                                {
                                    int.TryParse(serverInfo[0], out serverId);
                                }
                                if (serverInfo.Length > 1)
                                {
                                    int.TryParse(serverInfo[1], out cardId);
                                }
                                if (serverInfo.Length > 2)
                                {
                                    int.TryParse(serverInfo[2], out level);
                                }
                                localChar.serverId = serverId;
                                localChar.cardId = cardId;
                                localChar.level = level;
                                localServerInfo.serverList.Add(localChar);
                            }
                            localServerInfoList.Add(localServerInfo);
                        }
                    }
                }
            }
            return localServerInfoList;
        }

        /// <summary>
        /// Lists the servers whose Recommend attribute is non-empty, with the highest AreaID first,
        /// by walking the sorted ids backwards.
        /// </summary>
        private void RecommendArea()
        {
            var grid = mAreaListGrid.GetComponent<UIGrid>();
            grid.DestroyAll();

            var idList = new List<int>(mServerList.Keys);
            idList.Sort();


            // The dictionary and idList have the same count, so i always indexes a valid id, and
            // the lookup always finds its entry.
            for (int i = mServerList.Count - 1; i >= 0; --i)
            {
                var serverInfo = mServerList[idList[i]];
                if (!String.IsNullOrEmpty(serverInfo.Recommend))
                {
                    SelAreaItem item = GetSelfAreaItem();
                    item.SetItemStyle2(serverInfo);
                }
            }
            grid.Reposition();
        }

        /// <summary>
        /// Lists the servers whose DisplayerId lies between (startArea-1)*10 and startArea*10
        /// inclusive, highest AreaID first. For example startArea 2 covers DisplayerId 10 to 20,
        /// and startArea 1 covers 0 to 10, which includes servers whose DisplayerId defaulted to 0.
        /// </summary>
        private void InitSelAreaList(int startArea)
        {
            var grid = mAreaListGrid.GetComponent<UIGrid>();
            grid.DestroyAll();

            var idList = new List<int>(mServerList.Keys);
            idList.Sort();


            for (int i = mServerList.Count - 1; i >= 0; --i)
            {
                var serverInfo = mServerList[idList[i]];
                // Filters on DisplayerId, not on AreaID, so the ranges follow the numbers shown to
                // the player.
                if( serverInfo.DisplayerId>=(startArea - 1) * 10&& serverInfo.DisplayerId<=(startArea) * 10)
                {
                    SelAreaItem item = GetSelfAreaItem();
                    item.SetItemStyle2(serverInfo);
                }
                
            }
            grid.Reposition();
        }

        /// <summary>
        /// Creates a NewAreaBtn prefab under mBtnGrid and wires its click to OnServerBtnClick with
        /// the button itself as the argument, which the identity checks there depend on.
        /// </summary>
        private CommonUIButton GetSelfAreaCommonBtn()
        {
            GameObject AreaBtnGo = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Login/NewAreaBtn", 0, string.Empty, true);
            var go = NGUITools.AddChild(mBtnGrid.gameObject,AreaBtnGo);
            var item = go.GetComponent<CommonUIButton>();
            item.SetClickCallBack(OnServerBtnClick, item);

            return item;
        }

        /// <summary>
        /// Creates a SelAreaItem prefab under mAreaListGrid. A click reaches ItemOnClick, which
        /// makes that server the selection.
        /// </summary>
        private SelAreaItem GetSelfAreaItem()
        {
            GameObject NewAreaBtnGo = (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Login/SelAreaItem", 0, string.Empty, true); 
            var go = NGUITools.AddChild(this.mAreaListGrid, NewAreaBtnGo);
            var item = go.GetComponent<SelAreaItem>();
            item.registerItemOnClick(ItemOnClick);

            return item;
        }

        /// <summary>
        /// Opens the server list panel and simulates a click on the recent tab, so the list always
        /// opens on the user's recent servers with that tab highlighted.
        /// </summary>
        public void OnSelAreaBtn()
        {
            mUserInfoPanel.SetActive(false);
            mSelectAreaPanel.SetActive(false);
            mLoginTypePanel.SetActive(false);
            mThirdPartyLoginPanel.SetActive(false);

            mAreaListPanel.SetActive(true);
            OnServerBtnClick(HestroyServerBtn);
        }

        /// <summary>
        /// Closes the server panels and returns to the login type panel for local login. In SDK
        /// mode it starts the SDK login instead.
        /// </summary>
        public void SwitchAccountBtn()
        {
            mSelectAreaPanel.SetActive(false);
            mAreaListPanel.SetActive(false);
            mUserInfoPanel.SetActive(false);
            if (!needLoginFromThirdParty)
            {
                mLoginTypePanel.SetActive(true);
                mThirdPartyLoginPanel.SetActive(false);
            }
            else
            {
                PrepareSDKLogin();
            }
        }

        /// <summary>
        /// Shows a failure tip when no servers are loaded. The version check is skipped for names
        /// that start with "debug" or when the local major version is negative. It then loads the
        /// guide-skip config for the user and sets NetLogicLogin's host and port from the selected
        /// server.
        /// </summary>
        private void PreEnterGame(string userName)
        {
            if (mServerList.Count == 0)
            {
                Tips.SetTipsText("获取服务器列表失败", "OnAreaEnterGame");
                return;
            }

            if (!mUserName.StartsWith("debug") && version[0] >= 0)
            {
                bool ok = CheckVersion();
                if (!ok)
                {
                    Tips.SetTipsText("版本号不对，请更新版本", "OnAreaEnterGame");
                    return;
                }
            }
            GuidMgr.LoadSkipGuidCfg(userName);
            NetLogicLogin.Instance.host = mServerList[mSelServerId].ip;
            NetLogicLogin.Instance.port = mServerList[mSelServerId].port;
        }

        /// <summary>
        /// Refuses a server whose status is "维护" and shows a tip. Otherwise it arms the timeout,
        /// passes the name and the hashed password to NetLogicLogin, connects, and records the
        /// server as recently used. Results arrive later through onEventConnectInfo.
        /// </summary>
        public void OnAreaEnterGame()
        {
            PreEnterGame(mUserName);
            if(mServerList[mSelServerId].ServerStatus.Equals("维护"))
            {
                Tips.SetTipsText("服务器维护中...", "OnAreaEnterGame");
                return;
            }
            // Cancelling before Invoke keeps a single pending timer, so repeated presses restart
            // the ConnectTime countdown and do not stack tips.
            CancelInvoke("OnConnectTimeOut");
            Invoke("OnConnectTimeOut", ConnectTime);
            NetLogicLogin.Instance.username = mUserName;
            NetLogicLogin.Instance.password = NetCommon.GetMd5Hash(mPassword);
            NetLogicLogin.Instance.connectLogin();

			MainUILoadingProgress.OnEngerGameBtnClick();
            
			EffectHide();
            // The server is recorded when the button is pressed, before the connect result is
            // known.
            SaveLastlyServerArea();
        }

        /// <summary>
        /// Compares the first two parts of the selected server's "ver" attribute with the local
        /// version and ignores the third. With a local version of 1.2.3, a server "1.2.9" passes
        /// and "1.3.0" fails; an unparsable server version also fails.
        /// </summary>
        bool CheckVersion()
        {
            int[] serverVer = new int[3];
            if (FormatVersion(mServerList[mSelServerId].version, serverVer))
            {
                if (serverVer[0] != version[0])//大版本不一样
                {
                    return false;
                }
                else
                {
                    if (serverVer[1] != version[1])//小版本不一样
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// These four presets write the global RenderSettings, so the last preset called applies to
        /// the whole scene. This one uses linear fog from 2 to 26.72 units with a fixed fog colour
        /// and ambient light.
        /// </summary>
        public void LoginBgSetting()
        {
            RenderSettings.fog = true;
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogStartDistance = 2;
            RenderSettings.fogEndDistance = 26.72f;
            RenderSettings.fogColor = new Color(8.0f / 255, 23.0f / 255, 39.0f / 255);
            RenderSettings.ambientLight = new Color(167.0f / 255, 191.0f / 255, 249.0f / 255);
        }

        /// <summary>
        /// Fog is switched off here, so the mode, distances and colour take effect only if fog is
        /// enabled again later. The ambient colour is the only visible change, and it is also the
        /// only difference from SelectRoleSetting.
        /// </summary>
        public void SelectMainUISetting()
        {
            RenderSettings.fog = false;
            RenderSettings.fogMode = FogMode.Exponential;
            RenderSettings.fogStartDistance = 2f;
            RenderSettings.fogEndDistance = 45f;
            RenderSettings.fogColor = new Color(121.0f / 255, 180.0f / 255, 199.0f / 255);
            RenderSettings.ambientLight = new Color(6.0f / 255, 7.0f / 255, 17.0f / 255);
        }

        public void SelectRoleSetting()
        {
            RenderSettings.fog = false;
            RenderSettings.fogMode = FogMode.Exponential;
            RenderSettings.fogStartDistance = 2f;
            RenderSettings.fogEndDistance = 45f;
            RenderSettings.fogColor = new Color(121.0f / 255, 180.0f / 255, 199.0f / 255);
            RenderSettings.ambientLight = new Color(177.0f / 255, 180.0f / 255, 236.0f / 255);
        }
        
        public void SelectRoleAniSetting()
        {
            // Linear fog from distance 0 to 25, with a dim grey ambient light at 0.2 per channel.
            RenderSettings.fog = true;
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogStartDistance = 0;
            RenderSettings.fogEndDistance = 25;
            RenderSettings.fogColor = new Color(114.0f / 255, 148.0f / 255, 159.0f / 255);
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
        }

        /// <summary>
        /// True after a guest or SDK login through Internal_FastLogin, and false after OnLoginBtn.
        /// Connect code 8 reads it to decide whether to create an account.
        /// </summary>
        private bool isFastLogin;
        public void FastLogin()
        {
            // Guest login: the device's unique identifier becomes the account name, and "游客" is
            // shown on the name label.
            Internal_FastLogin(SystemInfo.deviceUniqueIdentifier, "游客");
        }



        /// <summary>
        /// Shared by guest and SDK login. It sets a fixed password, logs the account name as a
        /// warning and flags fast login, then continues like a normal login while showing
        /// displayName. Nothing is saved here; connect code 8 saves the credentials unless the SDK
        /// is in use.
        /// </summary>
        private void Internal_FastLogin(string useName, string displayName)
        {
            mUserName = useName;
            mPassword = "111111";
            mUserNameLabel.text = displayName;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("login:Name--{0}",useName);
            Debug.LogWarning (sb.ToString());
            isFastLogin = true;
            PostLogin(displayName);
        }

        private void OnLoginOk()
        {
            // Runs on connect code 1. It sets the analytics identity first, then logs out and back
            // in with the new AccountId. Exceptions are logged as warnings, so an analytics
            // failure does not stop the login.
            DataAnalyser_SetAccundId();
            try
            {
                DataAnalyser.instance.Logout();//每次都先登出
                DataAnalyser.instance.Login(DataAnalyser.instance.AccountId);
                DataAnalyser.instance.SetVersion(ClientSetting.Instance.GetStringValue("version"));
            }
            catch (Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
           
        }

        /// <summary>
        /// AccountId joins the channel, the area and the user name with underscores; for example
        /// channel "10", area 5 and "player1" give "10_5_player1". The ServerID lookup happens
        /// before the try, so a selection missing from mServerList throws to the caller.
        /// </summary>
        private void DataAnalyser_SetAccundId()
        {
            string thirdPartyID = ThirdPartyEntry.ChannelID;
            string ServerID = mServerList[mSelServerId].AreaID.ToString();
            try
            {
                DataAnalyser.instance.AccountId = thirdPartyID + "_" + ServerID + "_" + mUserName;
                DataAnalyser.instance.ServerId = ServerID;
                DataAnalyser.instance.ServerName = mServerList[mSelServerId].name.ToString();
                DataAnalyser.instance.ServerZoneId = mServerList[mSelServerId].AreaID.ToString();
                DataAnalyser.instance.UserName = mUserName;
                DataAnalyser.instance.SetGender(DAGender.DA_MALE);
            }
            catch(Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }

        private void OnEnterGame()
        {
            // Listens for the first main-role property message after entering the game. The
            // handler removes itself, so it reports once per entry.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRoleProperty);
        }

        private void onMainRoleProperty(GameEvent ge, EventParameter parameter)
        {
            try
            {
                // The listener is removed first, so even if the reporting below throws, the
                // handler does not run again for later property messages.
                CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRoleProperty);
                DataAnalyser.instance.SetRoleName(MainRole.Instance.name.ToString());
                DataAnalyser.instance.OnLoginCallback
                    (
                    CoreEntry.netMgr.getAccountId().ToString(),
                    DataAnalyser.instance.RoleName,
                    MainRole.Instance.level.ToString(),
                    mServerList[mSelServerId].AreaID.ToString(),
                    mServerList[mSelServerId].name.ToString(),
                    MainRole.Instance.viplevel.ToString()
                    );
            }
            catch(Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Records the random actor name for analytics, or an empty name when NetLogicActor has
        /// none.
        /// </summary>
        private void GE_MSG_CREATE_ROLE(GameEvent ge,EventParameter parameter)
        {
            if(NetLogicActor.Instance.m_actorRandomName != null)
            {
                DataAnalyser.instance.SetRoleName(NetLogicActor.Instance.m_actorRandomName);
            }
            else
            {
                DataAnalyser.instance.SetRoleName(string.Empty);
            }
        }

        /// <summary>
        /// Starts the SDK login through DataAnalyser. It is shared by OnEnable, SDK init, the
        /// account buttons and the third-party login button.
        /// </summary>
        private void PrepareSDKLogin()
        {
            Debug.Log("PrepareSDKLogin");
            DataAnalyser.instance.SwitchToThirdPartyLogin("false");
        }

        public void OnClick_ThirdPartyLogin()
        {
            PrepareSDKLogin();
        }

        public void OnClickNoticeBtn()
        {
            // Opens NoticePanel on request from the notice button, with the extra argument 0.
            MainPanelMgr.Instance.ShowDialog("NoticePanel", true, 0);
        }


        /// <summary>
        /// In local mode it hides all panels and the notice and account buttons and shows the login
        /// type panel. In SDK mode it logs out of the SDK when a session is active, or otherwise
        /// starts the SDK login.
        /// </summary>
        public void OnCliAccountBtn()
        {
           if (!needLoginFromThirdParty)
            {
                mSelectAreaPanel.SetActive(false);
                mAreaListPanel.SetActive(false);
                mUserInfoPanel.SetActive(false);
                mThirdPartyLoginPanel.SetActive(false);

                mNoticeBtn.SetActive(false);
                mAccountBnt.SetActive(false);
                mLoginTypePanel.SetActive(true);
            }
            else
            {
                if (DataAnalyser.instance.IsLogin)
                {
                    DataAnalyser.instance.ThirdPartyLogout();
                }
                else
                {
                    PrepareSDKLogin();
                }
            }
        }
    }
}
