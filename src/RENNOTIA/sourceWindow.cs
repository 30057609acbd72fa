/*
 * Shows a popup that lists where an item can be obtained and jumps to the matching game system
 * when an entry is clicked. ShowSourceItem opens the dialog, starts its scale-in tween and stores
 * the item with InitWindowByDataInfo. When the tween finishes, a coroutine fills the header and
 * builds one cached sourceItem row per nonzero source type, waiting two frames after each row. A
 * row click calls OnItemClick with the row's index, which reads the item source record again and
 * dispatches on the source type to an enter or goto method. Most of those methods compare the
 * record's parameter with the player's level, then show a tip or open a panel.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Configs;
using UnityEngine;

namespace RENNOTIA
{
    public class sourceWindow : PanelBase
    {
        public static int jinjiJumpID = -1;
        public GameObject mGrid;

        private ItemSource itemsource;

        public UIGrid m_SourceGrid;
        private ulong m_ItemIndex;
        private ItemDataInfo m_ItemDataInfo;
        public UISprite mQuality;
        public UISprite mIcon;
        public UILabel mName;
        public UILabel mNumber;
        public GameObject mBackground;
        //缓存的itemobj列表
        public List<sourceItem> mListCache = new List<sourceItem>();

        /// <summary>
        /// Sorts rows by the sprite name of their go-to icon in descending order, because the
        /// CompareTo result is negated. For example, sprite names "b" and "a" put the "b" row
        /// first. Rows with equal sprite names compare as equal.
        /// </summary>
        public static int SortByName(Transform a, Transform b)
        {
            sourceItem _a = a.GetComponent<sourceItem>();
            sourceItem _b = b.GetComponent<sourceItem>();

            int ans = _a.mGotoIcon.spriteName.CompareTo(_b.mGotoIcon.spriteName);

            return -ans;
        }
        void Awake()
        {

        }

        void Start()
        {
            // A background click closes the window through the same scale-out tween as
            // OnReturnClick.
            UIEventListener.Get(mBackground).onClick += OnClose;
            Depth = 20000;
        }

        void OnEnable()
        {
            // Sorting is set on every enable, so the repositionNow requests in the coroutine
            // always apply SortByName.
            m_SourceGrid.onCustomSort = SortByName;
            m_SourceGrid.sorting = UIGrid.Sorting.Custom;
        }

        void OnDisable()
        {
        }

        void Update()
        {
            // Depth is forced back to 20000 every frame, so any other code that changes it is
            // overridden on the next Update.
            if (Depth != 20000)
            {
                Depth = 20000;
            }
        }


        private void OnClose(GameObject obj)
        {
            OnReturnClick();
        }

        /// <summary>
        /// Only stores the values. The display is filled later by the coroutine, which reads
        /// m_ItemDataInfo, so this must run before the show tween finishes.
        /// </summary>
        public void InitWindowByDataInfo(ulong index, ItemDataInfo info)
        {
            m_ItemIndex = index;
            m_ItemDataInfo = info;
        }

        /// <summary>
        /// Hides the quality sprite and the grid during scale-in, so the content appears only when
        /// OnWindowShowFinish runs. Requires a child named ScaleContainer.
        /// </summary>
        public void StartTweenScale()
        {

            mQuality.gameObject.SetActive(false);
            mGrid.gameObject.SetActive(false);

            base.StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
        }

        void OnWindowShowFinish(GameObject obj)
        {
            // Runs the fill as a coroutine so the rows are built over several frames instead of
            // all in one frame.
            StartCoroutine(OnWindowShowFinishForTime());
        }

        IEnumerator<WaitForEndOfFrame> OnWindowShowFinishForTime()
        {
            mGrid.gameObject.SetActive(true);

            mQuality.gameObject.SetActive(true);

            // Hides every cached row first. Rows are reused by position, so any cached row beyond
            // the current record's count stays hidden.
            for (int i = 0; i < mListCache.Count; i++)
            {
                mListCache[i].gameObject.SetActive(false);
            }

            string color = ItemCommonFunc.GetItemColorString(m_ItemDataInfo.Category, m_ItemDataInfo.ItemQuality);
            mName.text = color + m_ItemDataInfo.ItemName;
            // An ItemID of 1 shows the player's money instead of a bag count.
            if (m_ItemDataInfo.ItemID == 1)
            {

                mNumber.text = MainRole.Instance.money.ToString();
            }
            else
                mNumber.text = BagMgr.Instance.GetItemCountByItemID(m_ItemDataInfo.ItemID).ToString();

            if (m_ItemDataInfo.ItemIcon != null)
                ItemCommonFunc.SetIconBySplitName(ref mIcon, m_ItemDataInfo.ItemIcon);
            // Card chips use the raw quality number as the sprite name, so quality 3 selects
            // sprite "3". Other categories go through setQuartyByItemDataInfo.
            if(m_ItemDataInfo.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
            {
                mQuality.spriteName = m_ItemDataInfo.ItemQuality.ToString();
            }
            else
                ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, m_ItemDataInfo, string.Empty);

            ItemSource itemSource = CsvLoader.GetRecordItemSource(m_ItemDataInfo.ItemConfig.sourceId);
            // With no source record the header stays filled and no rows are shown.
            if (itemSource == null)
                yield break;

            // sourceType and param are parallel arrays read at the same index. A source type of 0
            // ends the list, so [3,5,0,7] shows only two rows.
            for (int i = 0; i < itemSource.sourceType.Length; i++)
            {
                int sourceId = itemSource.sourceType[i];
                if (sourceId == 0)
                    break;

                sourceItem itemUI = null;

                // Reuses row i when it is cached, otherwise instantiates the prefab under the grid
                // and caches it. The click handler is wired only when a row is created, and reused
                // rows keep it. If the prefab fails to load, this source gets no row.
                if (mListCache.Count > i)
                {
                    itemUI = mListCache[i];
                    itemUI.gameObject.SetActive(true);
                }
                else
                {
                    GameObject itemObj = NGUITools.AddChild(m_SourceGrid.gameObject,
               CoreEntry.gResLoader.Load("UI/Prefabs/Bag/sourceItem") as GameObject);

                    if (itemObj == null)
                        continue;

                    itemUI = itemObj.GetComponent<sourceItem>();
                    itemUI.mItemOnClick = OnItemClick;
                    mListCache.Add(itemUI);
                }

                // The row's index matches position i in sourceType and param, which OnItemClick
                // indexes with its argument.
                itemUI.index = i;

                ItemSourceType sourceType = CsvLoader.GetRecordItemSourceType(sourceId);
                // Without a type record the row stays visible and keeps whatever texts it already
                // had.
                if (sourceType == null)
                    continue;
                // JT_Stage and JT_CaiJi entries treat param as a map ID and gate it with
                // checkStage. Every other entry treats param as the required level.
                if (sourceId == (int)ItemJumpType.JT_Stage || sourceId == (int)ItemJumpType.JT_CaiJi)
                {
                    int mapid = itemSource.param[i];
                    MapDesc mapdesc = CsvLoader.GetRecordMapDesc(mapid);

                    if (checkStage(mapid))
                    {
                        itemUI.mGotoLabel.text = "前往";
                    }
                    else
                    {
                        itemUI.mGotoLabel.text = "未开启";
                    }

                    itemUI.mTitle.text = sourceType.title;
                    // The description is built from the map record's client chapter, section and
                    // name.
                    itemUI.mDesc.text = string.Format("【{0}-{1}】  {2}", mapdesc.clientChapter, mapdesc.section, mapdesc.name);
                }
                else
                {
                    // The level gate compares param with the player's level. With param 30, a
                    // level-25 player sees "30级开启", and a level-30 player sees the go label.
                    if (itemSource.param[i] <= MainRole.Instance.level)
                    {
                        itemUI.mGotoLabel.text = "前往";
                    }
                    else
                    {
                        itemUI.mGotoLabel.text = string.Format("{0}级开启", itemSource.param[i]);
                    }
                    itemUI.mTitle.text = sourceType.title;
                    itemUI.mDesc.text = sourceType.describe;
                }

                itemUI.mIcon.spriteName = sourceType.systemIcon;
                itemUI.mIcon.MakePixelPerfect();
                itemUI.mIconname.spriteName = sourceType.systemWord;
                itemUI.mIconname.MakePixelPerfect();

                // Requests a grid reposition after each row. The two yields wait two frames per
                // row, so a record with four rows takes about eight frames to fill.
                m_SourceGrid.repositionNow = true;
                yield return null;
                yield return null;
            }

        }

        public void OnReturnClick()
        {
            // Tweens ScaleContainer out, and OnHideFinish then deactivates the whole object.
            // Cached rows survive for the next time the window opens.
            StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
        }

        void OnHideFinish(GameObject obj)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Reads the item's source record again and dispatches on sourceType[index], passing
        /// param[index] to the matching method. Source types with no branch do nothing.
        /// </summary>
        public void OnItemClick(int index)
        {
            ItemSource message = CsvLoader.GetRecordItemSource(m_ItemDataInfo.ItemConfig.sourceId);
            if (message == null)
                return;

            int itemType = message.sourceType[index];
            LogMgr.Log(index.ToString());
            if (itemType == (int)ItemJumpType.JT_Stage || itemType == (int)ItemJumpType.JT_CaiJi)
            {
                int stageid = message.param[index];
                // checkStage is repeated here so a locked stage only logs and the window stays
                // open.
                bool isunpass = checkStage(stageid);
                if (!isunpass)
                {
                    LogMgr.UnityLog("没通关！！");
                    return;
                }
                enterStage(stageid);
            }
            else if (itemType == (int)ItemJumpType.JT_Shop)
            {
                enterShop(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_ChouKa)
            {
                ChouKa(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_Pvp)
            {
                gotoPvp(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_ZhanQuTask)
            {
                gotoJunTunCharge(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_ZhenGuanZhanJiang)
            {
                gotoYuanzhen(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_DuoBao)
            {
                gotoDuoBao(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_DailyDungeon)
            {
                gotoRiChang(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_SouthSavagry)
            {
                gotoNanman(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_HeroChallenge)
            {
                gotoHeroFight(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_EightDiamondDungeon)
            {
                gotoBaGuaZhen(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_Arena)
            {
                gotoDianJiangTai(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_LegionCraft)
            {
                gotoGongChengZhan(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_GodBeastHall)
            {
                goShenShouDian(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_BloodHall)
            {
                gotoXueZhanTai(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_Recahrge)
            {
                gotoGoBuyGold(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_Sign)
            {
                gotoSigin(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_VipPanel)
            {
                gotoVipPanel(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_WorldBossPanel)
            {
                gotoWorldBoss(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_DailyTask)
            {
                gotoDailRask(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_NewZhenZhan)
            {
                gotoZhenZhanTianXia(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_OnlineGift)
            {
                gotoMinecrackPanel(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_Activity)
            {
                gotoOperationalActivityPanel(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.JT_WuDaoHui)
            {
                gotoWudaohui(message.param[index]);
            }
            else if(itemType == (int)ItemJumpType.GT_Friend)
            {
                gotoMeiRen(message.param[index]);
            }
            else if(itemType == (int)ItemJumpType.GT_SpecialHero)
            {
                gotoExchangeChip(message.param[index]);
            }
            else if (itemType == (int)ItemJumpType.GT_Convert)
            {
                gotoConvertChip(message.param[index]);
            }
        }

        /// <summary>
        /// Opens the dialog and takes the item from the bag, or builds it from the item description
        /// config when the bag has none. The tween starts before the data is set, so the fill
        /// relies on the finish callback running later.
        /// </summary>
        public static void ShowSourceItem(int itemid)
        {
            sourceWindow w = MainPanelMgr.Instance.ShowDialog("sourceWindow", true) as sourceWindow;

            ItemDataInfo info = BagMgr.Instance.GetItemByItemID(itemid);
            if (info == null)
                info = BagMgr.GetItemFromItemDescConfig(itemid);

            w.StartTweenScale();

            w.InitWindowByDataInfo(info.Index, info);
        }

        public void show()
        {

        }

        /// <summary>
        /// Returns true only when the map exists, the player's level reaches mapLevel, and each
        /// nonzero prerequisite ID has pass data. A frontId1 of 0 is ignored, while a nonzero
        /// frontId2 with no pass data returns false.
        /// </summary>
        public bool checkStage(int mapID)
        {
            MapDesc mapDesc = CsvLoader.GetRecordMapDesc(mapID);
            if (mapDesc == null)
                return false;

            if (MainRole.Instance.level < mapDesc.mapLevel)
                return false;

            //判断前置副本是否通关
            PassData passdata1 = FbPassMgr.Instance.GetPassData(mapDesc.frontId1);
            PassData passdata2 = FbPassMgr.Instance.GetPassData(mapDesc.frontId2);
            if ((passdata1 == null && mapDesc.frontId1 != 0) || (passdata2 == null && mapDesc.frontId2 != 0))
            {
                return false;
            }

            return true;
        }

        public bool enterStage(int mapID)
        {
            // The gate is checked again so direct callers get the same rule. On failure it returns
            // false without jumping.
            if (!checkStage(mapID))
            {
                LogMgr.UnityError(" 没通关 不能切换");
                return false;
            }

            PanelChooseStage.JumpToMapID(mapID);

            return true;
        }

        /// <summary>
        /// Level gate: a param above the player's level shows a tip and returns. Otherwise it opens
        /// fast purchase for this item, when one is set, and closes the window.
        /// </summary>
        public void enterShop(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "enterShop");
                return;
            }

            if (m_ItemDataInfo != null)
            {
                CommonPurchaseTips.FastPurchase(m_ItemDataInfo.ItemID);
            }
            OnReturnClick();
        }

        /// <summary>
        /// The goto methods below share one gate: a param above the player's level shows a tip,
        /// keyed by a method name, and returns. Otherwise the named panel or dialog is shown.
        /// </summary>
        public void gotoPvp(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoPvp");
                return;
            }

            MainPanelMgr.Instance.ShowPanel("ArenaUI", true);
            ArenaUI panel = (ArenaUI)MainPanelMgr.Instance.GetPanel("ArenaUI");
        }

        public void ChouKa(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "ChouKa");
                return;
            }

            MainPanelMgr.Instance.ShowPanel("ChoukaPanel", true);
        }

        public void gotoJunTunCharge(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoJunTunCharge");
                return;
            }

            // Hides this dialog first. It then opens guild creation when guildid is 0, and the
            // guild panel otherwise.
            MainPanelMgr.Instance.HideDialog("sourceWindow", true);
            if (MainRole.Instance.guildid == 0)
                MainPanelMgr.Instance.ShowDialog("CreateGuildPanel", true);
            else
                MainPanelMgr.Instance.ShowPanel("GuildPanel", true);
        }


        public void gotoYuanzhen(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoPvp");
                return;
            }

            MainPanelMgr.Instance.ShowPanel("YuanZhengUI", true);
        }

        public void gotoDuoBao(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoPvp");
                return;
            }
            // Records this item as the last book before searching the Duobao table. When no row
            // matches the item's ID, no panel opens.
            DuoBaoMgr.Instance.LastBookType = m_ItemDataInfo.SmallCategory;
            DuoBaoMgr.Instance.LastBookId = m_ItemDataInfo.ItemID;

            CsvTable csv = CsvMgr.Instance.loadFile("Duobao");
            for (int i = 0; i < csv.Count; i++)
            {
                Duobao bio = csv.mList[i] as Duobao;

                if (bio.baowuID == m_ItemDataInfo.ItemID)
                {
                    // If any part of the matching row is in the bag, DuoBaoUI opens and LastBookId
                    // keeps this item. Otherwise LastBookId is reset to 0 before the panel opens.
                    for (int j = 0; j < bio.part.Length; j++)
                    {
                        int id = bio.part[j];
                        if (BagMgr.Instance.GetItemCountByItemID(id) > 0)
                        {
                            MainPanelMgr.Instance.ShowPanel("DuoBaoUI", true);
                            return;
                        }
                    }

                    DuoBaoMgr.Instance.LastBookId = 0;
                    MainPanelMgr.Instance.ShowPanel("DuoBaoUI", true);

                    return;
                }
            }
        }

        public void gotoRiChang(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoRiChang");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("richangPanel", true);
        }

        public void gotoNanman(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoNanman");
                return;
            }

            MainPanelMgr.Instance.ShowPanel("NanManMapUI", true);
        }

        public void gotoHeroFight(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoHeroFight");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("ZhenZhan", true);
        }

        public void gotoBaGuaZhen(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoBaGuaZhen");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("BaGuaUI", true);
        }

        public void gotoDianJiangTai(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoDianJiangTai");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("PanelWangZheBaYe", true);
        }

        public void gotoGongChengZhan(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoGongChengZhan");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("GongChengUI", true);
        }

        public void goShenShouDian(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "goShenShouDian");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("TeamBossMatching", true);
        }

        public void gotoXueZhanTai(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoXueZhanTai");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("SoloMatch3v3UI", true);
        }

        /// <summary>
        /// Has no level check. Opens the gold purchase and deactivates this window directly,
        /// without the scale-out tween.
        /// </summary>
        public void gotoGoBuyGold(int level = 1)
        {
            TipsBuyMgr.Inistance.goTobuyJinBi();
            gameObject.SetActive(false);
        }

        public void gotoSigin(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoSigin");
                return;
            }
            MainPanelMgr.Instance.ShowDialog("MonthSignInPanel", true);
        }

        public void gotoVipPanel(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoVipPanel");
                return;
            }

            // Delegates to TipsBuyMgr once the level gate passes.
            TipsBuyMgr.Inistance.goVipPanel();
        }

        public void gotoWorldBoss(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoWorldBoss");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("WordBossPanel", true);
        }

        public void gotoDailRask(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoDailRask");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("DailyTaskPanel", true);
        }

        public void gotoZhenZhanTianXia(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoZhenZhanTianXia");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("ConquerMapPanel", true);
        }

        public void gotoMinecrackPanel(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoMinecrackPanel");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("MinecrackPanel", true);
        }

        public void gotoOperationalActivityPanel(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoOperationalActivityPanel");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("OperationalActivityPanel", true);
        }

        public void gotoWudaohui(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoWudaohui");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("LeaguePanel", true);
        }

        public void gotoMeiRen(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoMeiRen");
                return;
            }
            MainPanelMgr.Instance.ShowPanel("GirlSelectUI", true);
        }

        public void gotoExchangeChip(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoExchangeChip");
                return;
            }
            // Closes this window with the scale-out tween before the exchange dialog is shown.
            OnReturnClick();
            MainPanelMgr.Instance.ShowDialog("ChoukaExchangePanel", true);
        }

        public void gotoConvertChip(int level = 1)
        {
            if (level > MainRole.Instance.level)
            {
                Tips.SetTipsText(string.Format("等级{0}级开放", level), "gotoConvertChip");
                return;
            }

            // Sets the static mLianHuaType to 2 before the panel is shown.
            BSLianHuaPanel.mLianHuaType = 2;
            MainPanelMgr.Instance.ShowPanel("BSLianHuaPanel", true);
        }
    }
}
