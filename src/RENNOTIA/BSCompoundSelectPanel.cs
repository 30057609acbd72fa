/*
 * Lists candidate bingshu for the bingshu compound panel and reports the one the player clicks. A
 * bag bingshu qualifies when it is not an experience bingshu, is not worn, is purple to orange in
 * quality, and is untouched: no refine experience, refine level 0, level 1 or lower and no stars.
 * If the compound panel already holds selections, the list is narrowed further. It keeps only
 * items of the same quality as the first selection and drops items that are already selected. A
 * click passes the item's bag index to mFunItemClick and then hides this dialog; a click on the
 * backdrop hides it as well.
 */
using Configs;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace RENNOTIA
{
    public class BSCompoundSelectPanel : PanelBase
    {
        public delegate void FunClick(ulong index);
        /// <summary>
        /// Set by the opener; it receives the clicked bag index before the dialog hides.
        /// </summary>
        public FunClick mFunItemClick = null;
        public UIScrollView mScrollview;
        public UITable mTable = null;
        public UIButton mOkBtn = null;
        public GameObject mBackground = null;
        public BingshuItem mSelItemControl = null;
        public DragParent mItemDragParent = null;
        public BingshuCompound mBingshuCompoundPanel = null;
        private GameObject ChildItemPrefab
        {
            get
            {
                object obj = CoreEntry.gResLoader.Load("UI/Prefabs/Bingshu/BingshuItem", 0.0f, string.Empty, true);
                return obj as GameObject;
            }
        }
        int mSelitem = -1;
        public int DefaultItemNum = 10;
        List<BingshuItem.BingshuItemData> BingShuDataGroup = new List<BingshuItem.BingshuItemData>();
        /// <summary>
        /// Passed to DragParent.Init along with defalutWith when the list is built.
        /// </summary>
        public int defalutNum = 8;
        public int defalutWith = 115;

        void Awake()
        {
            if (mBackground != null)
            {
                UIEventListener.Get(mBackground.gameObject).onClick += OnReturnBtn;
            }
        }

        // Use this for initialization
        void Start()
        {
        }
        /// <summary>
        /// The flag is ignored; each Show rebuilds the list through OnEnableShow.
        /// </summary>
        public override void Show(bool active)
        {
            base.Show(true);
            SetRendereActive(true);
            CommonTools.SetRenderActive(this.transform, true);
            OnEnableShow();
        }
        public override void Hide(bool disable)
        {
            base.Hide(false);
            SetRendereActive(false);
            CommonTools.SetRenderActive(this.transform, false);
            OnDisableShow();
        }
        void OnDisable()
        {
        }
        public void OnEnableShow()
        {
            InitData();
        }
        public void OnDisableShow()
        {
        }
        void ShowFinish(GameObject obj)
        {
          
        }
        /// <summary>
        /// A backdrop click runs OnOk, which only hides the dialog and reports no item.
        /// </summary>
        public void OnReturnBtn(GameObject obj)
        {
            OnOk();
        }
        void OnHideFinish(GameObject obj)
        {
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
        public static List<ItemDataInfo> GeChanageBingshu()
        {
            List<ItemDataInfo> cItemData = BagMgr.Instance.GetItemListByType(ITEMTYPE.ITEMTYPE_BINGSHU);
            List<ItemDataInfo> cResultItmeData = new List<ItemDataInfo>();
            for (int i = 0; i < cItemData.Count; i++)
            {
                ItemDataInfo itemInfo = cItemData[i];

                if (itemInfo.SmallCategory == (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_EXP)
                {
                    continue;
                }

                // A non-zero role ID means a card wears the item, so it is left out.
                if (itemInfo.ItemEquipAttr.mRoleID != 0)
                {
                    continue;
                }
                // Qualities below purple or above orange are left out, leaving the inclusive range
                // from purple to orange.
                if (itemInfo.ItemQuality < (int)ITEM_COMMON_QUALITY.PURPLE)
                {
                    continue;
                }
                if (itemInfo.ItemQuality > (int)ITEM_COMMON_QUALITY.ORANGE)
                {
                    continue;
                }
                // Any refine experience, refine level, level above 1 or star level rules the item
                // out.
                if (itemInfo.ItemEquipAttr.mRefineExp > 0)
                {
                    continue;
                }

                if (itemInfo.ItemEquipAttr.mRefineLevel > 0)
                {
                    continue;
                }

                if (itemInfo.ItemEquipAttr.mLevel > 1)
                {
                    continue;
                }

                if (itemInfo.ItemEquipAttr.mStarLevel > 0)
                {
                    continue;
                }

                cResultItmeData.Add(itemInfo);


            }
            return cResultItmeData;
        }
       
        public void InitData()
        {
            List<ItemDataInfo> cResultItmeData = GeChanageBingshu();


            //BingshuCompound
            if (mBingshuCompoundPanel != null)
            {
                // Bag indexes already chosen in the compound panel; the first one sets the quality
                // the remaining choices must match.
                List<ulong> Selindexs = mBingshuCompoundPanel.GetCurrSelectIcon();
                if (Selindexs.Count > 0)
                {
                    ulong selectindex = Selindexs[0];
                    ItemDataInfo curSelItem = BagMgr.Instance.GetItemByIndex(selectindex);
                    if (curSelItem != null)
                    {
                        List<ItemDataInfo> currenttSelect = new List<ItemDataInfo>(); 
                        for (int i = 0; i < cResultItmeData.Count;i++ )
                        {
                            // List.Find returns the default 0 when no selected index matches, so 0
                            // here means the item is not yet selected. For example, with
                            // selections {1001}, item 1001 yields 1001 and is dropped, while item
                            // 1002 yields 0 and is kept if its quality matches.
                            float mSpirit = Selindexs.Find(s=>s==cResultItmeData[i].Index);
                            if (cResultItmeData[i].ItemQuality == curSelItem.ItemQuality && mSpirit == 0f)
                            {
                                currenttSelect.Add(cResultItmeData[i]);
                            }
                        }
                        // If the first selection is no longer in the bag, this narrowing is
                        // skipped and the full list is shown.
                        cResultItmeData = currenttSelect;
                    }

                }


            }

            BingShuDataGroup.Clear();

            for (int i = 0; i < cResultItmeData.Count; i++)
            {
                BingshuItem.BingshuItemData mbingshuData = new BingshuItem.BingshuItemData();
            
                // Every row's button reads "add".
                mbingshuData.mSpirteChange = "添加";
                mbingshuData.itemData = cResultItmeData[i];
                mbingshuData.ItemClickCallBack = OnItemClick;
                mbingshuData.ItemIndex = cResultItmeData[i].Index;
                mbingshuData.IsBingShuSelectItem = true;
                BingShuDataGroup.Add(mbingshuData);
            }
            this.mItemDragParent.Init(ChildItemPrefab, defalutNum, BingShuDataGroup, 0, defalutWith, 1);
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
        public void OnItemClick(ulong index)
        {
            // The callback runs before the dialog hides, so the opener sees the choice while this
            // panel is still up.
            if (mFunItemClick != null) mFunItemClick(index);
            OnOk();
        }
        public void OnOk()
        {
            // Hides through MainPanelMgr straight away, without the tween that BSChangePanel uses.
            MainPanelMgr.Instance.HideDialog("BSCompoundSelectPanel");
        }
    }
}
