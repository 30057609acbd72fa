/*
 * Shows a scrolling picker of bag bingshu that can be equipped into, or swapped into, the selected
 * slot of the current card. Show registers two event listeners, lays out the list's clip region
 * according to whether the slot is empty, and fills a DragParent from GeChanageBingshu. One click
 * on a row sends the equip request straight away. If another card already wears the chosen
 * bingshu, an unequip request for that card is sent first. The panel then waits for
 * GE_MSG_EQUIP_CHANGE, which closes it through the scale tween. Hide removes the listeners and
 * turns BSMainPanel's circle effect back on.
 */
using Configs;
using System.Collections.Generic;
using UnityEngine;
namespace RENNOTIA
{
    public class BSChangePanel : PanelBase
    {
        public UIScrollView mScrollview;
        public UITable mTable = null;
        public UIButton mOkBtn = null;
        public Transform mBackground = null;
        public UISprite mSpriteTile;
        public UILabel mLabelTile;
        /// <summary>
        /// Row position in BingShuDataGroup of the clicked bingshu; -1 means nothing has been
        /// picked, and OnOk then only closes the panel.
        /// </summary>
        int mSelitem = -1;
        List<BingshuItem.BingshuItemData> BingShuDataGroup = new List<BingshuItem.BingshuItemData>();
        /// <summary>
        /// Loads the row prefab through the resource loader on every access.
        /// </summary>
        private GameObject ChildItemPrefab
        {
            get
            {
                object obj = CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BingshuItem", 0.0f, string.Empty, true);
                return obj as GameObject;
            }
        }
        public BingshuItem mSelItemControl = null;
        public DragParent mItemDragParent = null;
        public UISprite mSpriteAddBackground = null;
        int DefaultItemNum = 10;
        void Awake()
        {
            // Clicking the dimmed backdrop closes the panel through the hide tween.
            mBackground = FindComponentDeepSearch<Transform>("blackMast");
            if (mBackground != null)
            {
                UIEventListener.Get(mBackground.gameObject).onClick += OnReturnBtn;
            }
        }

        // Use this for initialization
        void Start()
        {
        }
        public void SetCirelEffect(bool v)
        {
            // The effect is toggled only when BSMainPanel is the current panel, so opening this
            // picker from anywhere else leaves the effect alone.
            if (MainPanelMgr.Instance.CurPanelName != null && MainPanelMgr.Instance.CurPanelName.Equals("BSMainPanel"))
            {
                BSMainPanel dlg = MainPanelMgr.Instance.GetPanel("BSMainPanel") as BSMainPanel;
                if (dlg != null && dlg.mCirleEffect != null)
                {
                    dlg.mCirleEffect.SetActive(v);
                }
            }
        }
        /// <summary>
        /// The flag is ignored: the base is always shown with true, and the listeners are
        /// registered in OnEnableShow.
        /// </summary>
        public override void Show(bool active)
        {
            base.Show(true);
            SetRendereActive(true);
            CommonTools.SetRenderActive(this.transform, true);
            OnEnableShow();
        }
        /// <summary>
        /// The flag is ignored here as well; OnDisableShow removes the listeners that OnEnableShow
        /// added, so each Show must be matched by a Hide to keep handlers from piling up.
        /// </summary>
        public override void Hide(bool disable)
        {
            base.Hide(false);
            SetRendereActive(false);
            CommonTools.SetRenderActive(this.transform, false);
            OnDisableShow();
        }
        void OnDisable()
        {
            Debug.Log("OnDisable");
        }
        void OnEnableShow()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_EQUIP_CHANGE, onEventEquipChange);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_UI_EQUIP_CHANGE, OnEventResfsh);


           // A zero item ID means the selected slot is empty or the card could not be found.
           ulong itemid =  BSDataMgr.GetItemIdBySelIndex();
            var dragPanel = this.mScrollview.GetComponent<UIPanel>();
            Vector3 newPos = dragPanel.transform.localPosition;
            Vector4 clip = dragPanel.baseClipRegion;
            Vector2 ClipOffset = dragPanel.clipOffset;
            // The clip centre and offset are reset to zero, so each opening starts the list at its
            // first row.
            clip.x = clip.y = 0;
            ClipOffset.x = ClipOffset.y = 0;


            // The list panel is drawn 10 depth units above this panel so its rows render on top.
            dragPanel.depth = this.gameObject.GetComponent<UIPanel>().depth + 10;
            //no equip item
            if (itemid == 0)
            {
                // Empty slot: the current-item header is hidden, so the list gets a 790 by 425
                // clip area and the title reads "add".
                clip.z = 790f;
                clip.w = 425f;
                newPos.y = 25;
                newPos.x = 15;
                this.mSelItemControl.gameObject.SetActive(false);
                this.mSpriteTile.spriteName = "BS_title_bstj";
                this.mLabelTile.text = string.Format("{0}添加", ItemConstNameMap.cBingshuNameMap[(sbyte)BSDataMgr.nSelIndex]);
            }
            else
            {
                // Occupied slot: the header shows the worn bingshu and the list height shrinks to
                // 290 to make room. clip.z keeps whatever width the prefab already had, and the
                // title reads "replace".
                this.mSelItemControl.gameObject.SetActive(true);
                this.mSpriteTile.spriteName = "BS_title_bsgh";
                this.mLabelTile.text = string.Format("{0}更换", ItemConstNameMap.cBingshuNameMap[(sbyte)BSDataMgr.nSelIndex]);
                clip.w = 290f;
                newPos.y = -43;
                newPos.x = 10;
            }
            dragPanel.baseClipRegion = clip;
            dragPanel.transform.localPosition = newPos;
            dragPanel.clipOffset = ClipOffset;

            // olditem stays null when the slot is empty or the bag has no item with that ID; the
            // header and its background then stay hidden.
            ItemDataInfo olditem = null;
            if (itemid != 0)
            {
                BagMgr.Instance.GetItemByIndex(itemid, out olditem);
            }
            if (olditem != null)
            {
                this.mSelItemControl.SetItem(olditem);
                this.mSelItemControl.mLevel.text = "等级 "+ olditem.ItemEquipAttr.mLevel;
            }
                
            this.mSpriteAddBackground.gameObject.SetActive(olditem != null);
            // InitData may find nothing to list; it then hides this panel's renderers and opens
            // the source window or a tip instead.
            InitData();
            // The bingshu suit-effect event is fired on a short delay, after this frame's layout,
            // with a null parameter.
            Invoke("anchorPos", 0.001f);
            // The backdrop stays disabled while the opening tween runs and is re-enabled in
            // ShowFinish, so a click cannot start a close halfway through opening.
            this.transform.FindChild("blackMast").gameObject.SetActive(false);
            
            StartTweenScaleShow(this.gameObject, ShowFinish);
            SetCirelEffect(false);
        }
        void OnDisableShow()
        {
            // Fired with an empty EventParameter, whereas anchorPos passes null.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_SUITEFFECT, new EventParameter());
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_UI_EQUIP_CHANGE, OnEventResfsh);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_EQUIP_CHANGE, onEventEquipChange);
            SetCirelEffect(true);
        }
        void ShowFinish(GameObject obj)
        {
            this.transform.FindChild("blackMast").gameObject.SetActive(true);
            // Tells the guide system that this panel has finished opening.
            GuidDataMgr.SendMsgToGuideMgr("BSChangePanel");
        }
        public void OnReturnBtn(GameObject obj)
        {
            StartTweenScaleHide(this.gameObject, OnHideFinish);
        }
        void OnHideFinish(GameObject obj)
        {
            MainPanelMgr.Instance.HideDialog("BSChangePanel");
        }
        void anchorPos()
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_BINGSHU_SUITEFFECT, null);
        }
        /// <summary>
        /// Opens the source window for the configured item of the selected bingshu type when
        /// nSelIndex is inside BSChooseItemID; otherwise it shows the "no extra bingshu available"
        /// tip.
        /// </summary>
        public void GetItemSource()
        {
            Configs.GlobalConfigure gConfig = CsvMgr.GetGlobalConfig();
            if (BSDataMgr.nSelIndex > -1 && BSDataMgr.nSelIndex < gConfig.BSChooseItemID.Length)
            {
                sourceWindow.ShowSourceItem(gConfig.BSChooseItemID[BSDataMgr.nSelIndex]);
            }
            else
            {
                Tips.SetTipsText("无额外兵书可用", "InitData");
            }
        }
        public void OnEventResfsh(GameEvent ge, EventParameter paramter)
        {
            // Only hides renderers; the panel stays logically open until it is hidden.
            CommonTools.SetRenderActive(gameObject.transform, false);
        }
        private GameObject InstantiateResource(string strPrefab)
        {
            object prefab = CoreEntry.gResLoader.Load(strPrefab, 0.0f, string.Empty, true);
            if (null == prefab)
            {
                return null;
            }
            GameObject ret = Instantiate(prefab as GameObject) as GameObject;
            return ret;
        }
        private GameObject LoadItem(GameObject grid)
        {
            string itemName = "item";

            GameObject item = InstantiateResource("UI/Prefabs/Bingshu/BingshuItem");
            if (null != item)
            {
                item.transform.parent = grid.transform;
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.name = itemName;
            }
            return item;
        }
        public void InitChangePanelData()
        {
             InitData();
        }
        
        /// <summary>
        /// Builds the candidate list from the bag. It drops experience bingshu, bingshu already
        /// worn by the current card, and bingshu whose subtype differs from getBSWearType. Bingshu
        /// worn by other cards stay in the list. mRoleIDUID stays -1 when there is no current card,
        /// so in that case the worn-by-this-card rule removes nothing.
        /// </summary>
        public static List<ItemDataInfo> GeChanageBingshu()
        {
            int mRoleIDUID = -1;
            BaseAttr attr = CardMgr.Instance.getCard(BSDataMgr.Instance.CurCardItemID);
            if (attr != null)
            {
                mRoleIDUID = attr.ServerID;
            }
          
            List<ItemDataInfo> cItemData = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);
            List<ItemDataInfo> cResultItmeData = new List<ItemDataInfo>();
            for (int i = 0; i < cItemData.Count; i++)
            {
                ItemDataInfo itemInfo = cItemData[i];
              
                if (itemInfo.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
                {
                    continue;
                }

                if (itemInfo.ItemEquipAttr.mRoleID == mRoleIDUID)
                {
                    continue;
                }
                if (itemInfo.SmallCategory != BSDataMgr.getBSWearType())
                {
                    continue;
                }
                cResultItmeData.Add(itemInfo);
            }
            // Ordered with the same comparison the bag panel uses.
            cResultItmeData.Sort(BSBagPanel.SortByBag);

            return cResultItmeData;
        }
        public void InitData()
        {
            ulong itemid = BSDataMgr.GetItemIdBySelIndex();
            List<ItemDataInfo> cResultItmeData = GeChanageBingshu();

            // With no candidates, the panel hides its renderers and returns before
            // BingShuDataGroup is rebuilt.
            if(cResultItmeData.Count==0)
            {
                Configs.GlobalConfigure gConfig = CsvMgr.GetGlobalConfig();
                if (BSDataMgr.nSelIndex > -1 && BSDataMgr.nSelIndex < gConfig.BSChooseItemID.Length)
                {
                    sourceWindow.ShowSourceItem(gConfig.BSChooseItemID[BSDataMgr.nSelIndex]);
                }
                else
                {
                    Tips.SetTipsText("无额外兵书可用", "InitData");
                }
                CommonTools.SetRenderActive(transform, false);
                return;
            }

            BingShuDataGroup.Clear();

            for (int i = 0; i < cResultItmeData.Count; i++)
            {
                BingshuItem.BingshuItemData mbingshuData = new BingshuItem.BingshuItemData();
                // The row button reads "click to equip" for an empty slot and "click to replace"
                // otherwise.
                if (itemid == 0)
                {
                    mbingshuData.mSpirteChange = "点击装备";
                }
                else
                {
                    mbingshuData.mSpirteChange = "点击更换";
                }
                mbingshuData.itemData = cResultItmeData[i];
                mbingshuData.ItemClickCallBack = OnItemClick;
                mbingshuData.ItemIndex = cResultItmeData[i].Index;
                mbingshuData.IsBingShuSelectItem = true;
                BingShuDataGroup.Add(mbingshuData);
            }
            // DragParent builds the rows from ChildItemPrefab; 8 and 115 are the same values
            // BSCompoundSelectPanel keeps in defalutNum and defalutWith.
            this.mItemDragParent.Init(ChildItemPrefab, 8, BingShuDataGroup, 0, 115, 1);
        }

        /// <summary>
        /// Linear search by bag index; an index that is not found falls back to row 0.
        /// </summary>
        int GetArrayIndex(ulong index)
        {
            for (int i = 0; i < BingShuDataGroup.Count; i++)
            {
                if (BingShuDataGroup[i].ItemIndex == index)
                {
                    return i;
                }
            }
            return 0;
        }
     
        /// <summary>
        /// One click is enough: the row is recorded, its IsSelect flag is cleared, the list is
        /// refreshed, and OnOk sends the request at once.
        /// </summary>
        public void OnItemClick(ulong index)
        {
            mSelitem = GetArrayIndex(index);
            BingShuDataGroup[mSelitem].IsSelect = false;
            this.mItemDragParent.UpdateShowData(BingShuDataGroup);
            OnOk();
        }
        /// <summary>
        /// The server has confirmed the change, so the waiting state begun in OnOk is ended before
        /// the panel closes.
        /// </summary>
        public void onEventEquipChange(GameEvent ge, EventParameter paramter)
        {
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_SUCCESS, null);
            OnReturnBtn(null);

        }
        public void OnOk()
        {
            if (mSelitem == -1)
            {
                OnReturnBtn(null);

                return;
            }
            ItemDataInfo selBaginfo = BagMgr.Instance.GetItemByIndex(BingShuDataGroup[mSelitem].ItemIndex);
            BaseAttr pixattr = BSDataMgr.GetSelPlayInfo();
            // Bag index of the bingshu now in the slot, or 0 when the slot is empty.
            ulong olditem =pixattr.EquipArray[BSDataMgr.GetSelIndex()];

            MsgData_petEquipChangeUnit[] mp = new MsgData_petEquipChangeUnit[1];
            mp[0] = new MsgData_petEquipChangeUnit();
            mp[0].petuid = (byte)pixattr.ServerID;
            

            // The chosen item must be a bingshu whose subtype equals the selected slot number;
            // otherwise nothing is sent and the panel stays open.
            if (selBaginfo.Category != (int)ITEMTYPE.ITEMTYPE_BINGSHU || selBaginfo.SmallCategory != BSDataMgr.nSelIndex)
            {
                Debug.LogError(string.Format("装备孔错误 {0}", selBaginfo.ItemName));
                return;
            }
            mp[0].equipindex = (byte)BSDataMgr.GetSelIndex();
            mp[0].olditemguid = olditem;
            mp[0].newitemguid = selBaginfo.Index;

            // The bingshu is worn by another card. That card's bingshu slots (4 to 7) are searched
            // for it, and an unequip message (new item 0) is sent before the equip message below.
            if (selBaginfo.ItemEquipAttr.mRoleID != 0)
            {
                PlayerAttr attr = CardMgr.Instance.getCardByUID(selBaginfo.ItemEquipAttr.mRoleID);
                int mEquipIndex = 0;
                int i = 4;
                for (; i < 8; i++)
                {
                    if (selBaginfo.Index == attr.EquipArray[i])
                    {
                        mEquipIndex = i;
                        break;
                    }
                }
                // If the owner's slots do not contain the item, an error is logged and the unequip
                // is still sent with slot 0.
                if (mEquipIndex == 0)
                {
                    LogMgr.ErrorLog("兵书关联卡牌错误-----");
                }
                MsgData_petEquipChangeUnit[] mo = new MsgData_petEquipChangeUnit[1];
                mo[0] = new MsgData_petEquipChangeUnit();
                mo[0].petuid = (byte)selBaginfo.ItemEquipAttr.mRoleID;
                mo[0].equipindex = (byte)mEquipIndex;
                mo[0].olditemguid = selBaginfo.Index;
                mo[0].newitemguid = 0;
                NetLogicGame.Instance.sendPetEquipChange(mo);
            }
            NetLogicGame.Instance.sendPetEquipChange(mp);
            // Starts the waiting state that onEventEquipChange ends when the server answers.
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
        }
    }
}
