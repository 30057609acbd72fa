/*
 * Shows the equipment in the selected slot of the current card: icon, quality, name, level,
 * strengthen level and an attribute grid.
 */
using UnityEngine;
using RENNOTIA;

public class EquipDetailPanel : MonoBehaviour
{   
    public EquipItem mEquiItem;

    public UILabel m_StrongLevel;
    // 属性框
    public UIGrid m_gridCur;

    void Awake()
    {
    }
   
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    void Start()
    { 
    }
    public void OnEquipChange()
    {
        // The card id and slot index both come from EquipDataMgr, so they must be set before this
        // is called.
        int curCardId = EquipDataMgr.Instance.CurCardItemID;
        BaseAttr info = CardMgr.Instance.getCard(curCardId);
        ulong def = info.EquipArray[EquipDataMgr.SelIndex];

        ulong _curIndex = def;
       
        ShowDetailInfo(_curIndex);
    }

    public void ShowDetailInfo(ulong index)
    {     
        ItemDataInfo info = null;
        BagMgr.Instance.GetItemByIndex(index,out info);

        // The grid is cleared first so that an empty slot leaves no stale attributes.
        m_gridCur.DestroyAll();
        mEquiItem.mIcon.gameObject.SetActive(info != null);
        // An empty slot hides the icon and blanks the three labels.
        if (info == null)
        {
            mEquiItem.mName.text = string.Empty;
            mEquiItem.mLevel.text = string.Empty;
            m_StrongLevel.text = string.Empty;
        }
        else
        {
            ItemCommonFunc.SetIconBySplitName(ref mEquiItem.mIcon, info.ItemIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref mEquiItem.mQuality, info);

            mEquiItem.mName.text = info.ItemName;
            // The name color is a per-quality color string parsed by NGUI.
            mEquiItem.mName.color = NGUIText.ParseColor(ItemConstNameMap.cQuartyeEquipNameColorMap[info.ItemQuality]);
            mEquiItem.mLevel.text = string.Format("等级:{0}", info.ItemEquipAttr.mLevel);

            m_StrongLevel.text = string.Format("强化等级:{0}", info.ItemEquipAttr.mStarLevel);

            UpgradePanel.SetGridAttrValue(m_gridCur, info);
        }
    }
}
