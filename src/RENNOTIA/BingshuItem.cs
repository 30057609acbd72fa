/*
 * Renders one bingshu item as a draggable list child. SetItem fills in the icon, quality, stars,
 * name with refine suffix, slot type, hint marker, level, owning hero and attributes from an
 * ItemDataInfo. Init and UpdateData both pass a BingshuItemData to ApplyData, which chooses one of
 * two layouts. The select layout binds the change callback and its label. The plain layout binds
 * the click callback, star visibility and the selection mark. Clicks hand back the stored bag
 * index through whichever delegate was registered.
 */
using UnityEngine;

namespace RENNOTIA
{
public class BingshuItem : BaseDragChild
{
	public UISprite mIcon = null;
	public UILabel mName = null;  
	public UISprite mHeroIcon = null;
	public UISprite mHeroIconQuality = null;
	public UILabel mHeroName = null;
	public UISprite mQuality = null;
	public UILabel mEquipType = null;
	public UIStart mStart = null;
	public UISprite mSel = null;
	public UILabel mAttribute = null;
	public UILabel mLevel = null;
    public UILabel mSpirteChange = null;
    public UISprite mSpriteHint = null;


    /// <summary>
    /// Bag index of the shown item, set in ApplyData and passed to both callbacks.
    /// </summary>
    public ulong index;

	/// <summary>
	/// Input for Init and UpdateData. IsBingShuSelectItem chooses the layout, and ItemClickCallBack
	/// becomes either the change or the click delegate accordingly.
	/// </summary>
	public class BingshuItemData
	{
        public bool IsBingShuSelectItem = false;

        public ItemDataInfo itemData;

		public  bool StarActive = false;

        public ItemOnClickDelegate ItemClickCallBack = null;
       
        public ulong ItemIndex;

		public bool IsSelect;

        public string  mSpirteChange;
	}
	
	
	// Use this for initialization
    void Start()
    {

    }

    public delegate void ItemOnClickDelegate(ulong index);
    /// <summary>
    /// Each delegate holds one handler, and registering again replaces the previous one.
    /// </summary>
    ItemOnClickDelegate mItemOnClick = null;
   
     ItemOnClickDelegate mChangeItemOnClick = null;
    public void registerItemChangeOnClick(ItemOnClickDelegate itemOnClick)
    {
        mChangeItemOnClick = itemOnClick;
    }
    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    public void OnChangeBtn()
    {
        // Nothing happens if no change handler was registered.
        if (mChangeItemOnClick != null)
        {
            mChangeItemOnClick(index);
        }

    }
   

    virtual protected void OnClick()
    {
        if (mItemOnClick != null )
        {
            mItemOnClick(index);
        }
    }

	

	public void SetItem(ItemDataInfo item)
	{
        ItemCommonFunc.SetIconBySplitName(ref mIcon, item.ItemIcon);
		ItemCommonFunc.setQuartyByItemDataInfo(ref mQuality, item);
		mStart.SetCurValue(item.ItemEquipAttr.mStarLevel);
        // A refine level of 3 gives "Name +3". The next lines drop the suffix when the refine
        // level is 0.
        string itemName = ItemCommonFunc.GetItemColorString(item.Category , item.ItemQuality) + item.ItemName + " +" + item.ItemEquipAttr.mRefineLevel;
        if (item.ItemEquipAttr.mRefineLevel == 0)
        {
            itemName = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality) + item.ItemName;
        }

        if (mName != null)
        {
            mName.text = itemName;
        }

	    if(mEquipType != null)   
        { 
            // The type label is hidden here. The select layout in ApplyData rewrites its text but
            // does not show it again.
            mEquipType.gameObject.SetActive(false);
		    mEquipType.color = UnityEngine.Color.white ;
            mEquipType.text = ItemCommonFunc.GetItemColorString(item.Category, item.ItemQuality) +  ItemConstNameMap.cBingshuNameMap[item.SmallCategory];
        }

        if(mSpriteHint != null)
        {
            // The hint appears only for equipped items. It combines this item's strengthen and
            // breakthrough checks with the bag-wide refine check, which is requested by passing
            // resDI 0.
            if(item.ItemEquipAttr.mRoleID != 0)
            {
                mSpriteHint.gameObject.SetActive(BingShuCheck.Instance.IsCanStrong(item) || BingShuCheck.Instance.IsCanRefine(0, 0) || BingShuCheck.Instance.IsCanTupo(item));
            }
            else
            {
                mSpriteHint.gameObject.SetActive(false);
            }

        }
        if (mLevel != null)
        {
            mLevel.text = item.ItemEquipAttr.mLevel.ToString();
        }

        

		// mRoleID is looked up as a card UID. When no card matches, the hero label is cleared.
		BaseAttr roleData = CardMgr.Instance.getCardByUID(item.ItemEquipAttr.mRoleID);
		if(roleData != null)
        {
            if(mHeroName != null)
            {
                mHeroName.text = string.Format("{0}装备中", roleData.CardRecord.name);
            }
		}
        else
        {
            if (mHeroName != null)
            {
                mHeroName.text = string.Empty;
            }
		}

        if (mAttribute != null)
        {
            string textDes = ItemCommonFunc.MakeBingshuAttrString(item, "[aeccff]", "[aeccff]");
            mAttribute.text = textDes;
        }

	}

    public override void Init(object data)
    {
        ApplyData(data);
    }

    public override void UpdateData(object data)
    {
        ApplyData(data);
    }

    private void ApplyData(object data)
    {
        // Both layouts call SetItem and set index; only the select layout overrides the type and
        // level labels afterwards.
        BingshuItemData dataParam = data as BingshuItemData;

        if (dataParam.IsBingShuSelectItem)
        {
            // mIndex comes from the base class and gives each row a distinct object name.
            gameObject.name = string.Format("BingshuItem{0}", mIndex);

            mSpirteChange.text = dataParam.mSpirteChange;
            SetItem(dataParam.itemData);
            if (mEquipType != null)
            {
                mEquipType.color = UnityEngine.Color.white;
                // In the select layout the slot type is wrapped in brackets, replacing the text
                // SetItem wrote.
                mEquipType.text = ItemCommonFunc.GetItemColorString(dataParam.itemData.Category, dataParam.itemData.ItemQuality) + "【" + ItemConstNameMap.cBingshuNameMap[dataParam.itemData.SmallCategory] + "】";
            }

            if (mLevel != null)
            {
                mLevel.text = "等级 " + dataParam.itemData.ItemEquipAttr.mLevel.ToString();
            }

                        

            registerItemChangeOnClick(dataParam.ItemClickCallBack);
            index = dataParam.ItemIndex;
        }
        else
        {
            SetItem(dataParam.itemData);
            // The plain layout controls star visibility and the selection mark from the data each
            // time it is applied.
            mStart.gameObject.SetActive(dataParam.StarActive);
            registerItemOnClick(dataParam.ItemClickCallBack);
            index = dataParam.ItemIndex;
            mSel.gameObject.SetActive(dataParam.IsSelect);
        }
    }

}
}
