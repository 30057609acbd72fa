/*
 * Runs the stage-result screen as a timed chain of coroutines. OnEnable fades the game audio,
 * resets the widgets and destroys icons left from the last showing. It then starts a short intro
 * when the WangZheMgr mode is active, otherwise the full intro with mission results. Both intros
 * update m_curStep and end in ShowDropItem. That runs result2Anim, which counts up experience and
 * gold, waits on a level-up dialog, fills each team card's experience bar and pops in the drop
 * icons. Results come from static JiesuanMgr fields, which OnBtnOk clears before quitting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RENNOTIA
{
    public class PanelResult1 : NGUI_Base
    {
        /// <summary>
        /// Mission label colors, chosen per target in startAnimation by whether that target was
        /// completed.
        /// </summary>
        static Color NOT_COMPLETE_COLOR = NGUIMath.UIntToColor(0xfdeecaff);
        static Color COMPLETE_COLOR = NGUIMath.UIntToColor(0x00ff00ff);
        /// <summary>
        /// Static star count handed to setStarCount by both intros.
        /// </summary>
        public static int resultStarCount = 2;
        Animation mAnimation;
        Animator mAnimator;

        /// <summary>
        /// Each intro loop indexes these arrays from 0 to 2, so all three slots must be filled.
        /// </summary>
        public UISprite[] lightStaList = new UISprite[3];
        public GameObject[] missionBGList = new GameObject[3];
        public UILabel[] missionLabelList = new UILabel[3];


        public GameObject starParent;
        public GameObject commentParent;
        public GameObject result1Parent;
        public GameObject result2Parent;

        public UILabel lblRoleLevel;
        public UILabel lblExp;
        public UILabel lblMoney;
        public UILabel lblPlayerName;
        public UIWidget lblExpParent;
        public UIWidget lblMoneyParent;
        public UIWidget cardParent;
        public UIWidget itemParent;
        public UIWidget btnOk;
        public UIWidget Sprite_bg;
        public UISprite Sprite_headIcon;
        public UISprite Sprite_headIconSmall;
        public UISprite spriteWin;

        public StarEffectCtrl m_starEffectCtrl;

        public  GameObject        m_effctNiuBi;

        public GameObject m_roleLevelUpEffect;
        public ResultRoleLevelUp m_ResultRoleLevelUp;

        /// <summary>
        /// Cleared by both intros and set by ShowDropItem; GoToNextUI only logs it.
        /// </summary>
        private bool isResult2Show = true;

        enum AnimStep
        {
            STEP_Begin = 0,
            STEP_mainRole_end = 1,
            STEP_content_end = 2,
            STEP_ShowDropItem_Start = 3,
            STEP_Exp_begin = 4,
            STEP_all_end = 5,
        }

        private int m_clickTimes = 0;
        private bool isLockClickTimes = true;

        private AnimStep m_curStep = AnimStep.STEP_Begin;
        /// <summary>
        /// Icons spawned under cardParent and itemParent; destroyItems destroys them and empties
        /// both lists.
        /// </summary>
        List<CardCommonItem> mCardList = new List<CardCommonItem>();
        string cardPrefabPath = "UI/Prefabs/StageResult/headIconResult";
        string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";
        string cardList_splitePrefabPath = "UI/CardList/cardList_splite";

        List<DropItemIcon> mDropItemList = new List<DropItemIcon>();

        /// <summary>
        /// Makes ShowFirstAward open its panel at most once per instance of this component.
        /// </summary>
        bool bFirstAward = true;

        GameObject m_tipsDialog;

        void Awake()
        {

        }

        void Start()
        {
        }


        void OnEnable()
        {
            // Fades the game audio source's volume toward 0 over 0.3 seconds while the result is
            // shown.
            TweenVolume.Begin(CoreEntry.gGameMgr.m_audioSource.gameObject, 0.3f , 0.0f);
            CardMgr.Instance.initTestData();
            result1Parent.SetActive(false);
            lblPlayerName.text = string.Empty;
            m_starEffectCtrl.gameObject.SetActive(false);
            starParent.SetActive(false);
            result2Parent.SetActive(false);
            spriteWin.alpha = 1.0f;
            if (CardMgr.Instance.GetSex() == 1)
            {
                Sprite_headIcon.spriteName = "zj1";
                ItemCommonFunc.SetIconBySplitName(ref Sprite_headIconSmall, "UI/Atlas/headIcons/headIcons|ZY_tx1");
            }
            else
            {
                Sprite_headIcon.spriteName = "zj2";
                ItemCommonFunc.SetIconBySplitName(ref Sprite_headIconSmall, "UI/Atlas/headIcons/headIcons|ZY_tx2");
            }

            // Clears icons from a previous showing before either intro spawns new ones through
            // result2Anim.
            destroyItems();
            if (CoreEntry.WangZheMgr.isInWangZheBaYe())
            {
                StartCoroutine(WangZheBaYeStart());
            }
            else
            {
                StartCoroutine(startAnimation());
            }
        }
        IEnumerator WangZheBaYeStart()
        {
            // The head icon starts to the left, the win sprite high above and the background
            // transparent; the tweens below move and fade them into place.
            Sprite_headIcon.transform.localPosition = new Vector3(-552.5f, 0, 0);
            spriteWin.transform.localPosition = new Vector3(0, 1110, 0);
            Sprite_bg.alpha = 0;

            for (int i = 0; i < 3; ++i)
            {
                this.missionBGList[i].SetActive(true);
                this.missionBGList[i].GetComponent<UIWidget>().alpha = 0;
                this.lightStaList[i].gameObject.SetActive(false);
            }
            // This intro waits 2 s, then 0.5, 0.3, 3.5 and 0.5 s, about 6.8 s before the drop
            // section starts.
            yield return new WaitForSeconds(2.0f);
            m_curStep = AnimStep.STEP_mainRole_end;
            TweenAlpha tweenAlpha;
            CoreEntry.gTimeMgr.TimeScale = 1.0f;
            tweenAlpha = TweenAlpha.Begin(Sprite_bg.gameObject, 0.4f, 1.0f);
            yield return new WaitForSeconds(0.5f);
            TweenPosition tweenPos;
            tweenPos = TweenPosition.Begin(Sprite_headIcon.gameObject, 0.3f, Vector3.zero);
            yield return new WaitForSeconds(0.3f);
            starParent.SetActive(true);
            m_starEffectCtrl.gameObject.SetActive(true);
            m_starEffectCtrl.setStarCount(resultStarCount);
            yield return new WaitForSeconds(3.5f);

            // Hidden here and turned back on by ShowDropItem, which also restarts its animation.
            result2Parent.SetActive(false);
            LogMgr.UnityLog("         isResult2Show   ");
            isResult2Show = false;
            m_curStep = AnimStep.STEP_content_end;
            yield return new WaitForSeconds(0.5f);
            ShowDropItem();
        }

        IEnumerator startAnimation()
        {
            // Pauses the game and plays every monster's death action behind the result screen.
            CoreEntry.gGameMgr.pauseGame();

            CoreEntry.gGameMgr.PlayAllMonsterDeathAction();

            TweenAlpha tweenAlpha;
            Sprite_headIcon.transform.localPosition = new Vector3(-552.5f, 0, 0);
            spriteWin.transform.localPosition = new Vector3(0, 1110, 0);
            Sprite_bg.alpha = 0;

            commentParent.SetActive(false);
            for (int i = 0; i < 3; ++i)
            {
                this.missionBGList[i].SetActive(true);
                this.missionBGList[i].GetComponent<UIWidget>().alpha = 0;
                this.lightStaList[i].gameObject.SetActive(false);
            }

            m_curStep = AnimStep.STEP_mainRole_end;
            CoreEntry.gTimeMgr.TimeScale = 1.0f;
            tweenAlpha = TweenAlpha.Begin(Sprite_bg.gameObject, 0.3f, 1.0f);
            yield return new WaitForSeconds(0.2f);

            result1Parent.SetActive(true);

            int result1ParentWidth = result1Parent.GetComponent<UIWidget>().width;
            // Places the panel by its width: x = 800 − 234 − width/2, so a width of 400 gives 366.
            // The tween below then slides it to the origin.
            result1Parent.transform.localPosition = new Vector3(800 - 234 - result1ParentWidth * 0.5f, 0, 0);

            string[] taskDesc = TaskMgr.Instance.GetTaskDescs();
            // With fewer than three descriptions, the remaining labels keep their previous text.
            for (int i = 0; i < 3; ++i)
            {
                if (i < taskDesc.Length)
                {
                    missionLabelList[i].text = taskDesc[i];
                }
            }

            starParent.SetActive(true);
            m_starEffectCtrl.gameObject.SetActive(true);
            m_starEffectCtrl.setStarCount(resultStarCount);
            yield return new WaitForSeconds(0.3f);

            commentParent.SetActive(true);
            for (int i = 0; i < 3; ++i)
            {
                // A completed target gets the complete color and a scale tween on its light star.
                // Otherwise the child named Sprite_lightStar is hidden and the label gets the
                // other color. Either way its background fades in over 0.2 s before the next
                // target.
                if (MainRole.Instance.isCompleteTarget(JiesuanMgr.s_grade, i))
                {
                    missionLabelList[i].color = COMPLETE_COLOR;
                    TweenScale scaleTween = TweenScale.Begin(lightStaList[i].gameObject, 0.2f , new Vector3(1.0f , 1.0f , 1.0f));
                }
                else
                {
                    missionBGList[i].transform.FindChild("Sprite_lightStar").gameObject.SetActive(false);
                    missionLabelList[i].color = NOT_COMPLETE_COLOR;
                }
                tweenAlpha = TweenAlpha.Begin(missionBGList[i], 0.2f, 1.0f);

                yield return new WaitForSeconds(0.2f);
            }
            yield return new WaitForSeconds(0.2f);
            TweenPosition tweenPos;
            tweenPos = TweenPosition.Begin(result1Parent, 0.3f, Vector3.zero);
            yield return new WaitForSeconds(0.3f);
            result2Parent.SetActive(false);
            LogMgr.UnityLog("         isResult2Show   ");
            isResult2Show = false;
            m_curStep = AnimStep.STEP_content_end;
            ShowDropItem();
        }

        /// <summary>
        /// Sets w's color every frame in a loop with no exit, so it stops only when its host object
        /// is deactivated or destroyed. An inactive widget still gets the color after a one-frame
        /// wait.
        /// </summary>
        IEnumerator changeColor(UIWidget w, Color c)
        {
            while(true)
            {
                if(!w.gameObject.activeSelf)
                    yield return 1;
                w.color = c;
                yield return new WaitForEndOfFrame();
            }
        }

        public void GoToNextUI()
        {
            LogMgr.UnityLog("         GoToNextUI   " + this.isResult2Show);
        }

        void ShowDropItem()
        {
            this.isResult2Show = true;
            result2Parent.SetActive(true);
            StartCoroutine(result2Anim());
        }
        /// <summary>
        /// Linear search of the pet level changes for the entry whose petuid equals serverID;
        /// returns null when none matches. Callers first check that sLevelChange itself is not
        /// null.
        /// </summary>
        MsgData_sPetLevelChange findLevelChangeCard(int serverID)
        {
            foreach (MsgData_sPetLevelChange change in JiesuanMgr.sLevelChange.petlevelchangelist)
            {
                if (change.petuid == serverID)
                {
                    return change;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts with every section hidden or zeroed. It then reveals, in order, experience, an
        /// optional player level-up dialog, gold, each team card's experience, the drop icons, a
        /// possible first-award panel and finally the OK button.
        /// </summary>
        IEnumerator result2Anim()
        {
            lblExp.text = "0";
            lblMoney.text = "0";
            lblExpParent.alpha = 0.0f;
            lblMoneyParent.alpha = 0.0f;
            lblRoleLevel.text = MainRole.Instance.level.ToString();

            TweenAlpha tweenAlpha;

            cardParent.alpha = 0.0f;
            itemParent.alpha = 0.0f;
            btnOk.alpha = 0.0f;
            btnOk.gameObject.SetActive(false);

            // Without a result, a fixed one is stored (250 exp, 250 gold, 100 card exp, one item
            // with ID 1 and count 1000) so every later step has data.
            if (JiesuanMgr.sResultData == null)
            {
                MsgData_sSynFuBenResult data = new MsgData_sSynFuBenResult();
                data.exp = 250;
                data.gold = 250;
                lblPlayerName.text = "测试数据,供测试用!";
                data.cardexp = 100;
                JiesuanMgr.mItemList.Clear();
                MsgData_stFuBenAwardItem item = new MsgData_stFuBenAwardItem();
                item.itemid = 1;
                item.count = 1000;
                JiesuanMgr.mItemList.Add(item);
                JiesuanMgr.sResultData = data;
            }
            // Icons are spawned transparent or inactive here and revealed one by one in the loops
            // below.
            loadTeamHeadList();
            loadDropItemList();

            lblPlayerName.text = MainRole.Instance.name;

            m_curStep = AnimStep.STEP_Exp_begin;

            int exp1 = 0;
            tweenAlpha = TweenAlpha.Begin(lblExpParent.gameObject, 0.2f, 1.0f);
            yield return new WaitForSeconds(0.2f);

            if (JiesuanMgr.sResultData != null)
            {
                exp1 = JiesuanMgr.sResultData.exp;
            }

            // Counts the label from 0 up to the gained experience over 0.2 s, prefixed with "+".
            TweenNumberChange tween = TweenNumberChange.Begin(lblExp.gameObject, 0.2f, 0, exp1);
            tween.strPre = "+";

            yield return new WaitForSeconds(0.2f);

            if (JiesuanMgr.sLevelChange != null)
            {
                // On a player level-up, the mission panel is moved far off screen at x = 10000.
                // The dialog is shown, and the sequence pauses until the dialog deactivates
                // itself, then the panel is put back.
                if (JiesuanMgr.sLevelChange.actorlevelchange.newlevel > JiesuanMgr.sLevelChange.actorlevelchange.oldlevel)
                {
                    yield return new WaitForSeconds(1.0f);
                    result1Parent.transform.localPosition = new Vector3(10000, 0, 0);
                    GameObject dialog = FrameManager.FM.LoadUIWithName("roleLevelUpDlg/roleLevelUpDlg" , FRAMESTRATA_T.FS_FULLSCREEN_DIALOG);
                    dialog.SetActive(true);
                    yield return StartCoroutine(WaitLevelUpDilog(dialog));
                    result1Parent.transform.localPosition = new Vector3(0, 0, 0);
                    
                    yield return new WaitForSeconds(0.3f);
                }
            }
            int gold = 0;
            if (JiesuanMgr.sResultData != null)
            {
                gold = JiesuanMgr.sResultData.gold;
            }
            // With no gold, the money row is hidden, though its label tween still runs.
            if (gold > 0)
            {
                lblMoneyParent.gameObject.SetActive(true);
                tweenAlpha = TweenAlpha.Begin(lblMoneyParent.gameObject, 0.2f, 1.0f);
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                lblMoneyParent.gameObject.SetActive(false);
            }
            TweenNumberChange tweenMoney = TweenNumberChange.Begin(lblMoney.gameObject, 0.5f, 0, gold);
            tweenMoney.strPre = "+";

            yield return new WaitForSeconds(0.2f);

            tweenAlpha = TweenAlpha.Begin(cardParent.gameObject, 0.1f, 1.0f);
            foreach (CardCommonItem card in mCardList)
            {
                card.cardLevel.alpha = 0;
                tweenAlpha = TweenAlpha.Begin(card.gameObject, 0.3f, 1.0f);

                yield return new WaitForSeconds(0.15f);
                card.lblExp.gameObject.SetActive(true);
                card.cardLevel.alpha = 1.0f;

                // Bar fill is current exp over the exp needed at the card's level; the target adds
                // cardexp. Example: Exp 50, need 200, cardexp 100 tweens from 0.25 to 0.75. The
                // target can exceed 1 when the card levels.
                Configs.Expcard exp = Configs.CsvLoader.GetRecordExpcard(card.CardAttr.Level);
                card.sliderExp.value = (float)card.CardAttr.Exp / exp.Exp;
                int cardexp = 0;
                if (JiesuanMgr.sResultData != null)
                {
                    cardexp = JiesuanMgr.sResultData.cardexp;
                }
                else
                {
                    Debug.LogError("JiesuanMgr.sResultData 数据为空");
                }
                float toValue = ((float)card.CardAttr.Exp + cardexp) / exp.Exp;
                float remainValue = toValue - 1f;

                TweenAttr2.SetAttr setAttr = card.sliderExp.setValue;
                TweenAttr2.Begin(card.sliderExp.gameObject, setAttr, 0.3f, card.sliderExp.value, toValue);

                tween = TweenNumberChange.Begin(card.lblExp.gameObject, 0.3f, 0, cardexp);
                tween.strPre = "+";

                yield return new WaitForSeconds(0.2f);

                if (JiesuanMgr.sLevelChange != null)
                {
                    MsgData_sPetLevelChange change = findLevelChangeCard(((PlayerAttr)card.CardAttr).ServerID);
                    if (change != null && change.newlevel > change.oldlevel)
                    {
                        // Turning the effect off before on re-enables it, so an already active
                        // effect starts again.
                        card.m_levelUpEffect.SetActive(false);
                        card.m_levelUpEffect.SetActive(true);
                        // Shows the old level, then after 0.3 s the new one, with a pulse to 1.5×
                        // and back to 1×.
                        card.setLevel(change.oldlevel);
                        yield return new WaitForSeconds(0.3f);
                        card.setLevel(change.newlevel);
                        TweenScale scale = TweenScale.Begin(card.cardLevel.gameObject, 0.1f, new Vector3(1.5f, 1.5f, 1.5f));
                        yield return new WaitForSeconds(0.1f);
                        scale = TweenScale.Begin(card.cardLevel.gameObject, 0.2f, new Vector3(1f, 1f, 1f));
                        yield return new WaitForSeconds(0.1f);
                      
                    }
                }
            }

            tweenAlpha = TweenAlpha.Begin(itemParent.gameObject, 0.1f, 1.0f);
            yield return new WaitForSeconds(0.1f);
            foreach (DropItemIcon item in mDropItemList)
            {
                item.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.001f);
                // Each icon appears at a large scale and shrinks to 1 over 0.2 s with a UI sound,
                // one after another.
                item.gameObject.transform.localScale = new Vector3(6.0f, 6.0f, 7.0f);
                TweenScale tweenScale = TweenScale.Begin(item.gameObject, 0.2f, new Vector3(1, 1, 1));
                CoreEntry.gAudioMgr.PlayUISound(100062);
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(0.2f);
            CoreEntry.gTimeMgr.TimeScale = 1.0f;
            // Runs after all drops are shown, so a first-award panel opens on top of the finished
            // result.
            ShowFirstAward();
            tweenAlpha = TweenAlpha.Begin(btnOk.gameObject, 0.8f, 1.0f);
            btnOk.gameObject.SetActive(true);

            yield return new WaitForSeconds(0.2f);
            // Tells the guide system the result screen has finished, for any guide step waiting on
            // it.
            GuidDataMgr.SendMsgToGuideMgr("PanelResult1");
        }

        

        public void destroyItems()
        {
            foreach (CardCommonItem card in mCardList)
            {
                Destroy(card.gameObject);
            }

            foreach (DropItemIcon item in mDropItemList)
            {
                Destroy(item.gameObject);
            }
            mCardList.Clear();
            mDropItemList.Clear();
        }

        /// <summary>
        /// Opens the first-award panel only under all of these conditions: it has not already
        /// opened for this instance, the map's pass data shows exactly one clear, and the map has a
        /// first-award record with at least one nonzero item. Example: totalTimes 2 or firstitem
        /// {0, 0} returns early.
        /// </summary>
        void ShowFirstAward()
        {
            if(!bFirstAward)
                return;
            PassData pd = FbPassMgr.Instance.GetPassData(CoreEntry.gGameMgr.CurMapDesc.iD);
            if(pd == null || pd.totalTimes != 1)
                return;
            Configs.MapDescNum mapDescNum = Configs.CsvLoader.GetRecordMapDescNum(CoreEntry.gGameMgr.CurMapDesc.iD);
            if(mapDescNum == null)
                return;

            int i = 0;
            for (; i < mapDescNum.firstitem.Length; i++)
            {
                if(mapDescNum.firstitem[i] != 0)
                    break;
            }
            if(i == mapDescNum.firstitem.Length)
                return;
            bFirstAward = false;
            FrameManager.FM.LoadUIWithName("StageResult/FirstAwardPanel" , FRAMESTRATA_T.FS_FULLSCREEN_DIALOG, true, true);
        }

        /// <summary>
        /// Clearing the static result data keeps the next showing from reusing this run's data.
        /// </summary>
        public void OnBtnOk()
        {
            JiesuanMgr.sResultData = null;
            JiesuanMgr.sLevelChange = null;
            LogMgr.UnityLog("         OnBtnOk");
            this.gameObject.SetActive(false);
            FrameManager.FM.DestroyUIByName("StageResult/PanelResult1");
            GameMgr.QuitGame();
        }

        public void onFinished_LblMoney()
        {

        }


        private void loadTeamHeadList()
        {
            // The prefab is loaded once only to read its collider size for spacing.
            GameObject card_go = (GameObject)CoreEntry.gResLoader.Load(cardPrefabPath, typeof(GameObject), 0.0f, string.Empty);
            Vector2 item_size = card_go.GetComponent<BoxCollider>().size;
            float item_width_offset = item_size.x * 0.5f;
            float item_height_offset = 0;
            // Icons are spaced by width + 20, starting half a width in. Example: a width of 100
            // gives x = 50, 170, 290.
            item_size.x += 20;

            mCardList.Clear();
            int count = 0;
            // Empty team slots are skipped without leaving a gap, since count only grows for
            // filled slots.
            for (int i = 0; i < CardMgr.Instance.CurTeam.Length; ++i)
            {
                BaseAttr cardData = CardMgr.Instance.CurTeam[i];
                if (cardData == null)
                {
                    continue;
                }


                GameObject itemPrefabObj = (GameObject)CoreEntry.gResLoader.Load(cardPrefabPath, 0.0f, string.Empty,true);
                GameObject obj = NGUITools.AddChild(cardParent.gameObject, itemPrefabObj);
                obj.transform.localScale = itemPrefabObj.transform.localScale;
                CardCommonItem cardItem = obj.GetComponent<CardCommonItem>();
                obj.GetComponent<UIWidget>().alpha = 0.0f;
                mCardList.Add(cardItem);

                cardItem.lblExp.gameObject.SetActive(false);
                cardItem.CardAttr = cardData;
                cardItem.m_levelUpEffect.SetActive(false);
                obj.transform.localPosition = new Vector3(count * item_size.x + item_width_offset, item_height_offset, 0.0f);
                count++;
            }

        }


        /// <summary>
        /// Lays out the reward items like loadTeamHeadList, but every entry gets an inactive icon,
        /// and presses and clicks are wired to the handlers below.
        /// </summary>
        private void loadDropItemList()
        {
            mDropItemList.Clear();
            GameObject item_go = (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, typeof(GameObject), 0.0f, string.Empty);
            Vector2 item_size = (Vector2)item_go.GetComponent<BoxCollider>().size;
            float item_width_offset = item_size.x * 0.5f;
            float item_height_offset = 0;
            item_size.x += 20;

            int count = 0;
            for (int i = 0; i < JiesuanMgr.mItemList.Count; ++i)
            {
                // count always equals i here, so each reward is read in list order.
                MsgData_stFuBenAwardItem data = JiesuanMgr.mItemList[count];
                GameObject itemPrefabObj = (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, 0.0f, string.Empty, true);
                GameObject obj = NGUITools.AddChild(itemParent.gameObject, itemPrefabObj);

                // Raises each icon's depth by 4 per position, so later icons draw above earlier
                // ones.
                NGUITools.AdjustDepth(obj, count * 4);
                DropItemIcon dropItem = obj.GetComponent<DropItemIcon>();
                obj.SetActive(false);
                mDropItemList.Add(dropItem);

                UIEventListener.Get(obj).onClick = OnClick_Item;
                UIEventListener.Get(obj).onPress = OnItemPress;

                dropItem.ItemCount = data.count;
                dropItem.ItemResID = data.itemid;

                obj.transform.localPosition = new Vector3(count * item_size.x + item_width_offset, item_height_offset, 0.0f);
                count++;
            }
        }

        /// <summary>
        /// Pressing loads the item tips dialog and fills it with the pressed icon's item and count,
        /// pushed forward on z. Releasing hides the dialog stored by the last press.
        /// </summary>
        public void OnItemPress(GameObject obj, bool state)
        {
            if (state)
            {
                GameObject tempTips = FrameManager.FM.LoadUIWithName("Tips/ItemTips" , FRAMESTRATA_T.FS_FULLSCREEN_DIALOG);
                m_tipsDialog = tempTips;
                ItemTips itemTips = tempTips.GetComponent<ItemTips>();
                Vector3 ret = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
                DropItemIcon item = obj.GetComponent<DropItemIcon>();
                itemTips.SetDetail(obj.transform.position, item.ItemResID);
                itemTips.m_LabelNumber.text = item.itemCount.text;
                itemTips.transform.localPosition = new Vector3(0, 0, -2111.0f);
                Vector3 vc = itemTips.m_SmallBG.transform.localPosition;
                itemTips.m_SmallBG.transform.localPosition = new Vector3(vc.x, vc.y, 0.0f);
                tempTips.SetActive(true);
            }
            else
            {
                m_tipsDialog.SetActive(false);
            }
        }


        void OnClick_Item(GameObject obj)
        {
            DropItemIcon item = obj.GetComponent<DropItemIcon>();

            int data = item.ItemResID;

        }

        /// <summary>
        /// Checks every 0.01 s and finishes once the dialog object is no longer active.
        /// </summary>
        IEnumerator WaitLevelUpDilog(GameObject go)
        {
            while (true)
            {
                if (!go.active)
                {
                    break;
                }
                yield return new WaitForSeconds(0.01f);
            }
        }
    }
}
