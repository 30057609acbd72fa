/*
 * Shows the outcome of a card draw. setLotteryResult takes a result, or LotteryCardChip builds a
 * one-card result, and prepares the panel; the PlayEffect coroutine started in OnEnable then walks
 * the entries one by one. Plain items fly into a five-column row. Card entries are first shown as
 * a 3D model in a separate 3D panel, and the walk pauses until the card background is clicked. The
 * draw-again and exit buttons depend on shared state: for type 2 on the whole list having been
 * shown and the last tween finished, and for other types on static one-second tick timers, polled
 * every 0.5 s by CheckUpBtnCD.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;
namespace RENNOTIA
{
    public class ChoukaAwardWnd : PanelBase
    {
        /// <summary>
        /// Draw type, overwritten with the result's ntype. UpdateWnd handles 0, 1 and 2 for the
        /// cost line. Type 2 gates the buttons on the animation having finished. Type 4 marks a
        /// single card handed in by LotteryCardChip.
        /// </summary>
        private int mChoukaType = 1;
        public GameObject mEffect;
        public UITexture mTextureBackground;

        public UISprite mMoneyBg;
        public UILabel mMoney;
        public UIAtlas mAtlas;

        public GameObject mChoukaContain;
        public GameObject mChoukaContain3d;

        public UILabel mCardDesc;
        public UILabel mChoukaOnce;
        public UILabel mGenCardChip;
        // 每隔0.3秒出现一个item
        private float fTime = 0.3f;
        // 模式 parent
        public GameObject mModeParent;
        /// <summary>
        /// Set false when an item's fly-in tween starts, and true when it finishes or when the
        /// item's config is missing. Together with a null mLotterList, it tells the type-2 buttons
        /// that every item has been shown.
        /// </summary>
        public bool mBEffectTimeEnd = false;
        // 抽到的 item
        private List<MsgData_stLotteryItem> mLotterList;
        // 第几个 item
        private int mLotterAnimationTime;

        //0默认 1show
        private int mShowModel;
        /// <summary>
        /// Set after a card model is shown: 0 while a card without an item waits for its dialog, 2
        /// when the entry also carried an item, and 1 once the dialog has been opened.
        /// ExitBtnClickCard closes the card view only when this is above zero.
        /// </summary>
        private int mShowJiBan;
        /// <summary>
        /// Set by setLotteryResult for every type except 4. PlayEffect clears it on the first entry
        /// and toggles the award container off and on once per result.
        /// </summary>
        private bool bShoubaoxiang;

        private String choukaPath = "Effect/skill/remain/fx_choujiang";
        public UILabel mCardName;
        public UIStart mCardStart;
        /// <summary>
        /// One slot per result entry, filled by PlayEffectOnce at the entry's index. A slot stays
        /// null when the entry's item config is missing, which is why prePlayEfect skips null slots
        /// when destroying.
        /// </summary>
        private GameObject[] spriteitems;
        public GameObject mCardBackground;
        //card
        private GameObject mPanel3D;
        private GameObject modelParent;
        private GameObject mRoleModel;
        private Transform choukaawardContainer;
        /// <summary>
        /// Camera in the 3D panel; PlayEffect adds a ModelCameral component to it for each card and
        /// removes it again before the next.
        /// </summary>
        private Transform mFBCamera;
        private Transform mAudio;

        String prefabPath3D = "UI/Prefabs/Shoppe/cs_map_dianjiangAward";
        public String titleeffectpath = "Effect/ui/uf_gongxihuode";

 
        private Transform mCardDescBackground;
        private Transform mCardNameBackground;
        private Transform mChouKaCardDetailInfo;
        public chouKaCardDetailInfo mCardDetailInfo;
        public UILabel mTileLabel;
        public SpriteSwith RoleTypeSperite;
        public SpriteSwith AttributeTypeSprite;

        /// <summary>
        /// A click on the card background is how the user leaves the 3D card view; see
        /// ExitBtnClickCard.
        /// </summary>
        private void Awake()
        {
            mTextureBackground = gameObject.GetComponent<UITexture>();
            UIEventListener.Get(mCardBackground).onClick = ExitBtnClickCard;

            
        }
        /// <summary>
        /// Static, so the one-second cooldowns are shared by every instance and persist across
        /// closing and reopening. Both are started in Start, so the buttons begin locked until the
        /// elapsed count reaches 1000.
        /// </summary>
        public static NcTickTimerTool tickTimerAgain = new NcTickTimerTool();
        public static NcTickTimerTool tickTimerOk = new NcTickTimerTool();
        private void Start()
        {
            tickTimerAgain.StartTickCount();
            tickTimerOk.StartTickCount();
        }
        /// <summary>
        /// The 3D references are looked up only once, while modelParent is still null. The cost
        /// line is refreshed now and kept current through the main-role property event. PlayEffect
        /// is started by name so that OnDisable can stop it by the same name.
        /// </summary>
        void OnEnable()
        {
            if (modelParent == null)
            {
                load3D(prefabPath3D);
            }
            UpdateWnd();
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEventMainRoleProperty);
            
            StartCoroutine("PlayEffect");
            //背景音乐禁用
            GameObject logic = GameObject.Find("logic");
            if (logic != null)
            {
                AudioSource a = logic.GetComponent<AudioSource>();
                if (a != null)
                {
                    a.enabled = false;
                }
            }

            // Starts the button-state poll, which re-schedules itself every 0.5 s until OnDisable
            // cancels it.
            this.Invoke("CheckUpBtnCD", 0.5f);
        }
        /// <summary>
        /// Undoes OnEnable: it cancels the poll, removes the listener and stops the coroutine. It
        /// then re-enables the background music and plays it unless muted, and hides the 3D panel.
        /// </summary>
        void OnDisable()
        {
            this.CancelInvoke("CheckUpBtnCD");
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onEventMainRoleProperty);
            StopCoroutine("PlayEffect");
            //背景音乐启用
            GameObject logic = GameObject.Find("logic");
            if (logic != null)
            {
                AudioSource a = logic.GetComponent<AudioSource >();
                if (a != null)
                {
                    a.enabled = true;
                    if (!a.mute)
                    {
                        a.Play();
                    }
                }
            }
            if (mPanel3D != null)
            {
                mPanel3D.gameObject.SetActive(false);
            }
        }



        /// <summary>
        /// Schedules the next poll before anything else, so the 0.5 s cycle continues whatever
        /// follows. For type 2, both buttons are enabled only once PlayEffect has cleared the list
        /// and the last tween has finished. For other types, they stay disabled until
        /// tickTimerAgain has counted 1000 since its last restart.
        /// </summary>
        public void CheckUpBtnCD()
        {
            this.Invoke("CheckUpBtnCD", 0.5f);
             UIButton once = (transform.FindChild("choukaAward/Container/onceBtn")).GetComponent<UIButton>();
            UIButton again = (transform.FindChild("choukaAward/Container/okBtn")).GetComponent<UIButton>();
            if (mChoukaType == 2)
            {
                if (mLotterList == null && mLotterAnimationTime >= 0 && mBEffectTimeEnd)
                {
                    once.SetState(UIButtonColor.State.Normal, true);
                    again.SetState(UIButtonColor.State.Normal, true);
                }
                else
                {
                    once.SetState(UIButtonColor.State.Disabled, true);
                    again.SetState(UIButtonColor.State.Disabled, true);
                }
            }
                         else if (tickTimerAgain.GetStartedTickCount() < 1 * 1000)
                         {
                             once.SetState(UIButtonColor.State.Disabled, true);
                             again.SetState(UIButtonColor.State.Disabled, true);
                         }
                         else
                         {
                             once.SetState(UIButtonColor.State.Normal, true);
                             again.SetState(UIButtonColor.State.Normal, true);
                         }
                     
        }

      
        /// <summary>
        /// The model is destroyed here because it sits under modelParent in the separate 3D panel,
        /// not under this panel's own transform.
        /// </summary>
        private void OnDestroy()
        {
            
            if (mPanel3D != null)
            {
                mPanel3D.SetActive(false);
                if (mRoleModel != null)
                {
                    GameObject.DestroyImmediate(mRoleModel);
                    mRoleModel = null;
                }

            }
        }
        /// <summary>
        /// Caches what the card view needs: the shared 3D panel found by name under the 3D UI root,
        /// its model parent, camera and audio child, and the description, name and detail
        /// backgrounds inside mChoukaContain3d. It also activates the 3D panel. Callers test
        /// modelParent for null to avoid repeating the lookup.
        /// </summary>
        public void load3D(string prefabPath, GameObject where = null)
        {

            mPanel3D = (mPanelMgr.UIRoot3d.transform.FindChild("cs_map_dianjiangAward")).gameObject;
            choukaawardContainer = this.transform.FindChild("choukaAward/Container");

            mCardDescBackground = mChoukaContain3d.transform.FindChild("cardDescBackground");
            mCardNameBackground = mChoukaContain3d.transform.FindChild("cardNameBackground");
            mChouKaCardDetailInfo = mChoukaContain3d.transform.FindChild("chouKaCardDetailInfo");

            modelParent = mPanel3D.transform.FindChild("modelParent").gameObject;
            mPanel3D.SetActive(true);
            mFBCamera = mPanel3D.transform.FindChild("FBCamera");
            mAudio = modelParent.transform.FindChild("audio");

        }


        /// <summary>
        /// Fills the card view for cardId with name, base stars, job and quality icons, plays the
        /// creature's idle voice, and places a fresh copy of the creature's _UI model at the model
        /// parent's origin. The current list entry decides whether the description is shown: only
        /// when it has a non-zero item id and a positive count. A missing card, display record or
        /// model is logged, and the method returns with the view partly filled.
        /// </summary>
        public void SetModel(int cardId)
        {
            ShowContain3d(true);
           
            MsgData_stLotteryItem item = mLotterList[mLotterAnimationTime];
           

            Card cardRecord = CsvLoader.GetRecordCard(cardId);
            if (cardRecord == null)
            {
                LogMgr.UnityLog("卡牌id没找到 " + cardId);
                return;
            }

            mCardName.text = cardRecord.name;
            mCardStart.CurValue = cardRecord.baseStarLevel;
            if (item.itemid!=0&&item.itemcount>0)
            {
                mCardDesc.gameObject.SetActive(true);
            }
            else
            {
                mCardDesc.gameObject.SetActive(false);
            }

            AttributeTypeSprite.SetSpriteByIndex(cardRecord.cardJob);
            int index = Math.Min((int)cardRecord.quality, 5) + 1 - 3;
            ItemCommonFunc.SetIconBySplitName(ref RoleTypeSperite.mTargetSprite, cardRecord.qualityIcon);
            RoleTypeSperite.mTargetSprite.MakePixelPerfect(); ;

            //播放音效
            CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardRecord.creatureID);
            if (displayDesc == null)
            {
                LogMgr.UnityLog("卡牌生物没找到id " + cardRecord.creatureID);
                return;
            }
            CoreEntry.gAudioMgr.PlayUISound(displayDesc.idleVoice);
            string modelpath = displayDesc.modelPath + "_UI";
            GameObject role = CoreEntry.gResLoader.Load(modelpath, 0.0f, string.Empty, true) as GameObject;
            if (role == null)
            {
                LogMgr.UnityLog("模型路径错误: " + modelpath);
                return;
            }

            // The previous card's model is found by the fixed name given to each new model below.
            Transform player = modelParent.transform.FindChild("player");

            if (player != null)
            {
                GameObject.Destroy(player.gameObject);

            }
            mRoleModel = GameObject.Instantiate(role) as GameObject;
            mRoleModel.transform.parent = modelParent.transform;
            mRoleModel.transform.localPosition = Vector3.zero;
            mRoleModel.transform.localScale = Vector3.one;
            mRoleModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mRoleModel.name = "player";
            Animation animation = mRoleModel.gameObject.GetComponent<Animation>();
            animation.Play("idle");
            // After 3 s the idle animation gives way to standby. SwitchStandbyAni reads mRoleModel
            // only then, so it acts on whichever model is current at that time.
            this.Invoke("SwitchStandbyAni", 3f);
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_Guide_Hide_Guide_Panel, null);
            mCardDetailInfo.SetCardInfo(CardMgr.Instance.getCard(cardId));
        }
        public void SwitchStandbyAni()
        {
            Animation animation = mRoleModel.gameObject.GetComponent<Animation>();
            animation.Play("standby");

        }
        public void onEventMainRoleProperty(GameEvent ge, EventParameter paramter)
        {
            UpdateWnd();
        }
        /// <summary>
        /// Fills the cost line for drawing again. Type 0 counts ChoukaWnd.sZhaoMulingID items
        /// against 1, type 1 compares yuanbao with ChoukaWnd.schouka1, and type 2 compares it with
        /// ChoukaWnd.schouka10. The amount turns red when short: with yuanbao 250 and schouka1 300,
        /// type 1 shows 250/300 in red. Any other type leaves the line unchanged.
        /// </summary>
        private void UpdateWnd()
        {
            switch (mChoukaType)
            {
                case 0:
                    {
                        int count = BagMgr.Instance.GetItemCountByItemID(ChoukaWnd.sZhaoMulingID);
                        mMoney.text = String.Format("{0}/1", count);
                        mMoneyBg.spriteName = "Prop_zhaomuling";
                        mChoukaOnce.text = "再招一次";
                        if (count >= 1)
                        {
                            mMoney.color = Color.white;
                        }
                        else
                        {
                            mMoney.color = Color.red;
                        }
                    }
                    break;
                case 1:
                    {
                        mMoney.text = String.Format("{0}/{1}", MainRole.Instance.yuanbao, ChoukaWnd.schouka1);
                        mChoukaOnce.text = "再招一次";
                        mMoneyBg.spriteName = "jb_icon";
                        if (MainRole.Instance.yuanbao >= ChoukaWnd.schouka1)
                        {
                            mMoney.color = Color.white;
                        }
                        else
                        {
                            mMoney.color = Color.red;
                        }
                    }
                    break;
                case 2:
                    {
                        mMoney.text = String.Format("{0}/{1}", MainRole.Instance.yuanbao, ChoukaWnd.schouka10);
                        mChoukaOnce.text = "再招五次";
                        mMoneyBg.spriteName = "jb_icon";
                        if (MainRole.Instance.yuanbao >= ChoukaWnd.schouka10)
                        {
                            mMoney.color = Color.white;
                        }
                        else
                        {
                            mMoney.color = Color.red;
                        }
                    }
                    break;
            }
        }

     



        /// <summary>
        /// Returns to the previous panel, or shows ChoukaPanel when ReturnPrePanel(true) returns
        /// false. Type 2 ignores the click until every entry has been shown. Other types ignore
        /// clicks within 1000 of tickTimerOk's last restart, and restart it on each accepted click.
        /// </summary>
        public void ExitBtnClick()
        {
            if (mChoukaType == 2)
            {
                if (mLotterList == null && mLotterAnimationTime >= 0 && mBEffectTimeEnd)
                {
                    if (!MainPanelMgr.Instance.ReturnPrePanel(true))
                    {

                        MainPanelMgr.Instance.ShowPanel("ChoukaPanel");
                    }
                }
            }
            else
            {
                if (tickTimerOk.GetStartedTickCount() < 1 * 1000)
                {
                    return;
                }
                tickTimerOk.StartTickCount();
                    if (!MainPanelMgr.Instance.ReturnPrePanel(true))
                    {
                    MainPanelMgr.Instance.ShowPanel("ChoukaPanel");
                    }
            }
        }


        /// <summary>
        /// Ends the card view. mShowModel is 1 only while PlayEffect is paused on a shown card, and
        /// mShowJiBan must be positive. Setting mShowModel to 2 tells PlayEffect to skip the model
        /// step for this entry and show it in the row instead. A type-4 result goes back to the
        /// previous panel, or to PanelCardTeam when ReturnPrePanel(true) returns false.
        /// </summary>
        public void ExitBtnClickCard(GameObject obj)
        {
            if (mShowModel != 1)
            {
                return;
            }
            if (mShowJiBan <= 0)
            {
                return;
            }
            mShowModel = 2;
            ShowContain3d(false);
            if (mChoukaType == 4)
            {
                if (!MainPanelMgr.Instance.ReturnPrePanel(true))
                {
                    MainPanelMgr.Instance.ShowPanel("PanelCardTeam");
                }
            }
        }


        /// <summary>
        /// true shows the 3D card view and hides the 2D row and background texture; false does the
        /// reverse. modelParent and mPanel3D are dereferenced, so load3D must have run first.
        /// </summary>
        public void ShowContain3d(bool v)
        {
            mTextureBackground.enabled = !v;
            mChoukaContain.SetActive(!v);

            UITexture texture = gameObject.GetComponent<UITexture>();
            if (texture != null)
            {
                texture.enabled = !v;
            }

            mChoukaContain3d.SetActive(v);
            modelParent.SetActive(v);
            mPanel3D.SetActive(v);
        }

        /// <summary>
        /// Draw-again button. Type 2 accepts the click only once every entry has been shown, then
        /// requests the draw and rewinds the entry index. Other types use the 1000 cooldown on
        /// tickTimerAgain, restarting it before the request. The connect-start event is raised only
        /// when CheckChouKa approves, but ChouKa is called either way.
        /// </summary>
        public void BtnClick(GameObject obj)
        {
          
            if (mChoukaType == 2)
            {
                if (mLotterList == null && mLotterAnimationTime >= 0 && mBEffectTimeEnd)
                {
                   
                    if (ChoukaWnd.CheckChouKa((byte) mChoukaType))
                    {
                        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START);
                     
                    }
                    ChoukaWnd.ChouKa((byte) mChoukaType);
                    mLotterAnimationTime = 0;
                }
            }
            else
            {
             
                        if (tickTimerAgain.GetStartedTickCount() < 1 * 1000)
                        {
                            
                            LogMgr.DebugLog("--------");
                            return;
                        }
                   
                    
                    
                    
                    if (ChoukaWnd.CheckChouKa((byte) mChoukaType))
                    {
                        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START);
                       
                    }
                tickTimerAgain.StartTickCount();
                    ChoukaWnd.ChouKa((byte) mChoukaType);
               
            }
        }

        /// <param name="cardID"></param>
        public static void LotteryCardChip(int cardID)
        {
            // Builds a one-entry type-4 result for cardID and hands it to the choukaAwardPanel
            // instance before showing that panel. itemcount -1 makes PlayEffect treat the entry as
            // a card to show as a model. The id is cast to ushort, so only its low 16 bits are
            // kept.
            LogMgr.DebugLog(string.Format("换得卡牌 cardID: {0}", cardID));

            MsgData_sLotteryResult mLottery1 = new MsgData_sLotteryResult();
            mLottery1.szItemList = new List<MsgData_stLotteryItem>();
            mLottery1.count = 1;
            mLottery1.ntype = 4;
            mLottery1.result = 0;
            MsgData_stLotteryItem item = new MsgData_stLotteryItem();
            item.itemcount = -1;
            item.itemid = (ushort) cardID;
            mLottery1.szItemList.Add(item);

            ChoukaAwardWnd wnd = (ChoukaAwardWnd) MainPanelMgr.Instance.GetPanel("choukaAwardPanel");
            wnd.setLotteryResult(mLottery1);
            MainPanelMgr.Instance.ShowPanel("choukaAwardPanel");

            return;
        }

        public void SetChouKatype(int value)
        {
            // setLotteryResult overwrites this with the result's ntype.
            mChoukaType = value;
        }

        // 设置返回结果

        public void setLotteryResult(MsgData_sLotteryResult data )
        {
            
            // A non-zero result code, or a count below 1, is logged and ignored, leaving the
            // previous list and type in place.
            if (data.result != 0)
            {
                LogMgr.UnityLog("抽卡失败");
                return;
            }

            if (data.count < 1)
            {
                LogMgr.UnityLog(" 抽卡结果数量为零");
                return;
            }
            // The list reference itself is stored. PlayEffect sets the field to null once the last
            // entry has been shown.
            mLotterList = data.szItemList;
            mChoukaType = data.ntype;
            if (modelParent == null)
            {
                load3D(prefabPath3D);
            }
            
            // Type 4 hides the 2D row and background only after prePlayEfect has reset the view,
            // then shows the 3D panel and puts the camera at ModelCameral.mFrom, since its single
            // entry goes straight to the card view. Other types set bShoubaoxiang so PlayEffect
            // re-activates the award container.
            if (mChoukaType == 4)
            {
                bShoubaoxiang = false;
                prePlayEfect();
                mChoukaContain.SetActive(false);
                UITexture texture = gameObject.GetComponent<UITexture>();
                if (texture != null)
                {
                    texture.enabled = false;
                }
                if (modelParent == null)
                {
                    load3D(prefabPath3D);

                }

                if (mPanel3D != null)
                {
                    mPanel3D.SetActive(true);
                }
                if (mFBCamera != null)
                {
                    mFBCamera.transform.localPosition = ModelCameral.mFrom;
                }

            }
            else
            {
                bShoubaoxiang = true;
                prePlayEfect();
            }
        }



        /// <summary>
        /// Resets for a new result. For types 0 to 2, the chip line shows only when
        /// GeneralChipsPerChouKa for that type is above zero. It destroys the previous row objects,
        /// allocates one slot per new entry, rewinds the index and model state, refreshes the cost
        /// line and returns to the 2D view. mLotterList must already be set.
        /// </summary>
        void prePlayEfect()
        {

            if (mChoukaType > -1 && mChoukaType < 3)
            {
                GlobalConfigure globalConfig = CsvMgr.GetGlobalConfig();
                transform.FindChild("choukaAward/Container/xiaokuan").gameObject.SetActive((globalConfig.GeneralChipsPerChouKa[mChoukaType] > 0));
                mGenCardChip.text = globalConfig.GeneralChipsPerChouKa[mChoukaType].ToString();
            }

            if (spriteitems != null)
            {
                for (int i = 0; i < spriteitems.Length; i++)
                {
                    if (spriteitems[i] == null)
                    {
                        continue;
                    }
                    NGUITools.Destroy(spriteitems[i].gameObject);
                }
                spriteitems = null;
            }
            spriteitems = new GameObject[mLotterList.Count];
            mLotterAnimationTime = 0;
            mShowModel = 0;
            UpdateWnd();
            ShowContain3d(false);
        }


        // 播放物品的动画 逐个播完
        IEnumerator PlayEffect()
        {
            // Runs for the panel's whole enabled life, one pass per frame or wait. Each pass
            // handles the entry at mLotterAnimationTime. A card entry first goes to the 3D view,
            // and the walk pauses with mShowModel at 1 until ExitBtnClickCard sets it to 2. The
            // next pass then puts the entry in the row, advances the index and waits fTime.
            while (true)
            {
                if (mLotterList == null || mShowModel == 1)
                {
                    yield return 0;
                }

                // Clearing the list once the index has passed the last entry is the signal the
                // button checks read as finished.
                if (mLotterList != null && mLotterAnimationTime == mLotterList.Count)
                {
                    mLotterList = null;
                }

                if (mShowModel != 1 && mLotterList != null && mLotterAnimationTime < mLotterList.Count)
                {
                    MsgData_stLotteryItem LotteryItem = mLotterList[mLotterAnimationTime];
                    int index = mLotterAnimationTime;

                    if (mRoleModel != null)
                    {
                        GameObject.DestroyImmediate(mRoleModel);
                        mRoleModel = null;
                    }
                    // A near-zero wait that still yields at least one frame between destroying the
                    // old model and building the next view.
                    yield return new WaitForSeconds(0.00001f);
                    if (bShoubaoxiang)
                    {
                        bShoubaoxiang = false;
                        choukaawardContainer.gameObject.SetActive(false);
                        choukaawardContainer.gameObject.SetActive(true);
                    }

                    if (mShowModel != 2)
                    {
                        // cardid wins over itemid when the entry also has a positive count. For
                        // example, itemcount 3 with cardid 12 shows card 12, and itemcount -1 with
                        // itemid 7 shows card 7.
                        if (LotteryItem.itemcount < 0 || (LotteryItem.itemcount > 0 && LotteryItem.cardid != 0))
                        {
                            int cardId = LotteryItem.itemid;
                            if (LotteryItem.itemcount > 0 && LotteryItem.cardid != 0)
                            {
                                cardId = LotteryItem.cardid;
                            }

                            // The previous card's camera mover is removed so that the camera stays
                            // put until a new one is added below.
                            ModelCameral cam = mFBCamera.GetComponent<ModelCameral>();
                            if (cam != null)
                            {
                                NGUITools.DestroyImmediate(cam);
                            }
                            CoreEntry.gAudioMgr.PlayUISound(100042, mAudio.gameObject);
                            ShowContain3d(true);
                            this.mCardDescBackground.gameObject.SetActive(false);
                            this.mCardNameBackground.gameObject.SetActive(false);
                            this.mChouKaCardDetailInfo.gameObject.SetActive(false);
                            SetModel(cardId);

                            // Per card: 1.2 s of the model alone, then the camera starts a 0.8 s
                            // move. One second later the name, description and detail panels
                            // appear, and one second after that the card waits for a click, 3.2 s
                            // in all.
                            yield return new WaitForSeconds(1.2f);
                            cam = mFBCamera.gameObject.AddComponent<ModelCameral>();
                            cam.StartMove(0.8f);
                            yield return new WaitForSeconds(1f);
                            this.mCardDescBackground.gameObject.SetActive(true);
                            this.mCardNameBackground.gameObject.SetActive(true);
                            this.mChouKaCardDetailInfo.gameObject.SetActive(true);

							if(LotteryItem.itemid==0||LotteryItem.itemcount<=0)
							{
								mShowJiBan = 0;
							}
							else
							{
                                mShowJiBan = 2;
							}
                            yield return new WaitForSeconds(1f);
                            AudioSource audio = mAudio.gameObject.GetComponent<AudioSource>();
                            if (audio != null)
                            {
                                NGUITools.DestroyImmediate(audio);
                            }
                            mShowModel = 1;

							// A card with no accompanying item opens the QingYuanNewCard dialog,
							// and setting mShowJiBan to 1 then lets the background click close the
							// view.
							if(LotteryItem.itemid==0||LotteryItem.itemcount<=0)
							{
								QingYuanNewCard.ShowDialog(cardId,0);
								mShowJiBan=1;
							}
                    			
							continue;

                        }
                    }

                    if (mShowModel == 2)
                    {
                        mShowModel = 0;
                    }

                    // A card passed with a negative count appears in the row as its fragment item,
                    // with the card marker hidden.
                    if (LotteryItem.itemcount < 0)
                    {
                        Card mCard =CsvLoader.GetRecordCard(LotteryItem.itemid);
                        PlayEffectOnce(index, mCard.fragmentId);
                        ChoukaItem choukaitem = spriteitems[index].GetComponent<ChoukaItem>();
                        choukaitem.mCard.gameObject.SetActive(false);
                    }
                    else
                    {
                        PlayEffectOnce(index, LotteryItem.itemid);
                    }
                    mLotterAnimationTime++;

                    // fTime spaces the entries by the same 0.3 s the fly-in tween lasts.
                    yield return new WaitForSeconds(fTime);
                }
            }
        }

        // 播放特效的函数

        public void PlayEffectOnce(int i, int itemid)
        {
            // Creates the row entry at slot i for itemid from the chouKaItem prefab. The entry
            // starts at the top centre at half scale and tweens over fTime to its place. It reads
            // the entry at mLotterAnimationTime, so it must run before that index advances. An
            // unknown item id only sets mBEffectTimeEnd, so the buttons are not held back.
            ItemDataInfo mdata = new ItemDataInfo();
            mdata.ItemConfig = CsvLoader.GetRecordItemDesc(itemid);
            if (mdata.ItemConfig == null)
            {
                mBEffectTimeEnd = true;
                LogMgr.UnityLog("没找到物品id" + itemid);
                return;
            }
            MsgData_stLotteryItem LotteryItem = mLotterList[mLotterAnimationTime];

            float pitch = 150;
            float pitch1 = 170;
            GameObject spriteItem =
                NGUITools.AddChild(mChoukaContain,
                                   (GameObject) CoreEntry.gResLoader.Load("UI/Prefabs/Shoppe/chouKaItem"));
            CoreEntry.gAudioMgr.PlayUISound(100052, spriteItem);
            spriteitems[i] = spriteItem;
            spriteitems[i].transform.localPosition = new Vector3(0, Screen.height / 2, 0);
            spriteitems[i].transform.localScale = new Vector3(.5f, .5f, 0);
            ChoukaItem choukaItem = spriteItem.GetComponent<ChoukaItem>();
            Card mCard;
            // For a card passed with a negative count, the name and frame are set further down
            // from the card record instead.
            if (LotteryItem.itemcount < 0)
            {
                mCard = CsvLoader.GetRecordCard(LotteryItem.itemid);
                

            }
            else
            {
                choukaItem.mItemId = mdata.ItemID;
                choukaItem.mName.text = ItemCommonFunc.GetItemColorString(mdata.Category, mdata.ItemQuality) + mdata.ItemName +
                               "[-][FFFFFF]"+" x" + LotteryItem.itemcount;
           
            }

            // Five columns 150 apart starting at x = -300: index 7 gives 7 % 5 = 2, so x = 0.
            // Every entry sits at y = 100, and a single-entry result is centred.
            Vector3 newpos = new Vector3(-300 + i%5*pitch, 100, 0);

            if (mLotterList.Count == 1)
            {
                newpos = new Vector3(0, 100, 0);

            }
            TweenPosition tp = TweenPosition.Begin(spriteitems[i].gameObject, fTime, newpos);
            TweenScale ts = TweenScale.Begin(spriteitems[i].gameObject, fTime, new Vector3(1, 1, 0));
            tp.delay = ts.delay = 0;
            choukaItem.Invoke("CancelAnimation", fTime);
            ItemCommonFunc.SetIconBySplitName( ref choukaItem.mIcon, mdata.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref choukaItem.mQuality, mdata);
            // Card quality is shifted up by one for both the frame sprite name and the name
            // colour; for example, quality 3 uses sprite 4.
            if (LotteryItem.itemcount<0)
            {
                mCard = CsvLoader.GetRecordCard(LotteryItem.itemid);
                choukaItem.mQuality.spriteName = (mCard.quality +1).ToString();
                choukaItem.mName.text = ItemCommonFunc.GetItemColorString(mdata.Category, mCard.quality + 1) + mCard.name;
            }

            // The card marker is shown only for card-fragment items.
            choukaItem.mCard.gameObject.SetActive(mdata.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP);
            // Cleared for each new tween and set again when its position tween finishes, so the
            // flag follows the most recent entry.
            mBEffectTimeEnd = false;
            EventDelegate.Add(tp.onFinished, tweePositionFinish);
        }


        /// <summary>
        /// Tween-finished callback: it marks the latest entry as settled and passes the panel name
        /// to the guide manager.
        /// </summary>
        private void tweePositionFinish()
        {
            mBEffectTimeEnd = true;


            GuidDataMgr.SendMsgToGuideMgr("choukaAwardPanel");

            return;
        }
    }
}
