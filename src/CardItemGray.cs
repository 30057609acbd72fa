/*
 * Fills a greyed card tile used for cards not yet held. Assigning CardAttr sets the star frame,
 * head icon and fragment slider, and fills name, camp and job through the CardResID setter. It
 * then checks whether enough fragments are held. If so, the tile loses its mask and shows the
 * compose flag, otherwise it stays masked. The result is readable through IsFragmentFull, and a
 * handler registered with registerItemOnClick receives the tile's attribute on each click.
 */
using RENNOTIA;
using UnityEngine;
using Configs;

public class CardItemGray : CardTeamItem
{
    public delegate void ItemOnClickDelegate(BaseAttr cardAttr);

    public UISliderEx m_progress;

    public GameObject m_BlackMask;
    public GameObject m_CanComposeFlag;
    
    private bool isFragmentFull = false;
    public bool IsFragmentFull
    {
        get
        {
            return isFragmentFull;
        }
        set
        {
            isFragmentFull = value;
        }
    }
    
    public override RENNOTIA.BaseAttr CardAttr
    {
        get
        {
            return mCardAttr;
        }
        set
        {
            // Reset first so a reused tile does not keep the ready flag from a previous card; only
            // the full-fragment branch below sets it back to true.
            this.isFragmentFull = false;
            mCardAttr = value;

            // Goes through the CardResID setter, which also fills the name label and the camp and
            // job sprites.
            CardResID = value.ResID;

            headFrame.spriteName = "level_" + (value.StarLevelView);
            level.text = "Lv." + value.Level;

            Configs.CreatureDisplayDesc displayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
            headIcon.spriteName = displayDesc.headIcon;

            ItemCommonFunc.SetIconBySplitName(ref headIcon, displayDesc.headIcon);
            // The current value is the number of this card's fragment item held in the bag.
            m_progress.CurValue = BagMgr.Instance.GetItemCountByItemID(value.CardRecord.fragmentId);
            Configs.GlobalConfigure global = CsvLoader.GetRecordGlobalConfigure(1);
            // The maximum is rebuilt only when ServerID is 0, as the sum of per-star fragment
            // costs up to StarLevel, e.g. StarLevel 2 gives cardUpStar[0] + cardUpStar[1]. With
            // any other ServerID the slider keeps its previous maximum.
            if (mCardAttr.ServerID==0)
            {
                m_progress.MaxValue = 0;
                for (int i = 0; i < value.StarLevel; ++i)
                {
                    m_progress.MaxValue += global.cardUpStar[i];
                }
            }
            
            // The test is inclusive, so holding exactly the required count already counts as
            // composable, and a maximum of 0 always passes.
            if (m_progress.CurValue >= m_progress.MaxValue)
            {
                // The bracketed hex prefix is an NGUI colour tag; the level label is reused as a
                // status line here.
                level.text = "[00CD12]可合成";
                m_CanComposeFlag.gameObject.SetActive(true);
                this.isFragmentFull = true;
                m_BlackMask.SetActive(false);
            }
            else
            {
                level.text = "[AECCFF]未获得";
                m_CanComposeFlag.gameObject.SetActive(false);
                m_BlackMask.SetActive(true);
            }
        }
    }

    public override int CardResID
    {
        get
        {
            return cardResID;
        }
        set
        {
            cardResID = value;

            Configs.Card cardRecord = Configs.CsvLoader.GetRecordCard(cardResID);
            // Name, camp and job are written only when the name label is bound and the card record
            // exists; the camp and job values are used as keys into the AttrViewUtil maps.
            if (cardName != null && cardRecord!=null)
            {   
                cardName.text = cardRecord.name;
                country.spriteName = AttrViewUtil.campNameMap[cardRecord.cardCamp];
                job.spriteName = AttrViewUtil.jobMap[cardRecord.cardJob];  
            }        
        }
    }
    void Awake()
    {
        highLight.SetActive(false);
    }
    void Start()
    {

    }

    private ItemOnClickDelegate mItemOnClick;

    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }
  
    /// <summary>
    /// NGUI sends OnClick to the object with the collider; nothing happens until a handler has been
    /// registered.
    /// </summary>
    protected virtual void OnClick()
    {
        if (mItemOnClick != null)
        {
            mItemOnClick(mCardAttr);
        }
    }
}
