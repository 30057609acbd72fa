/*
 * Shows one card as a head icon with a quality frame, and greys both out when CardMgr has no card
 * for the card record's id. A click is forwarded to a single registered handler together with the
 * card's attributes.
 */
using RENNOTIA;
using UnityEngine;
using Configs;
public class ChoukaExchangeItem : MonoBehaviour
{
  
    public delegate void ItemOnClickDelegate(BaseAttr cardAttr);
    protected int cardID;
    protected int cardResID;
    public UISprite headIcon;
    public UISprite headFrame;
   

    protected BaseAttr mCardAttr;
    public int CardID
    {
        get { return cardID; }
        set { cardID = value; }
    }

    public virtual BaseAttr CardAttr
    {
        get
        {
            return mCardAttr;
        }

        // Setting the attributes redraws the item. The head icon comes from the display record of
        // the card's creature, and the frame quality comes from the item config of the card's
        // fragment id. Both sprites turn gray when CardMgr.Instance.getCard returns null for the
        // record id, and white otherwise.
        set
        {
            mCardAttr = value;
            CardResID = value.ResID;
            var info = CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
            ItemCommonFunc.SetIconBySplitName(ref headIcon, info.headIcon);
            ItemCommonFunc.setQuartyByItemDataInfo(ref headFrame, BagMgr.GetItemFromItemDescConfig(value.CardRecord.fragmentId));

            if (CardMgr.Instance.getCard(mCardAttr.CardRecord.id) == null)
            {
                headIcon.color = Color.gray;
                headFrame.color = Color.gray;
            }
            else
            {

                headIcon.color = Color.white;
                headFrame.color = Color.white;
            }
        }
    }

    public virtual int CardResID
    {
        get
        {
            return cardResID;
        }

        set
        {
            cardResID = value;
        }
    }

    void Awake()
    {
       
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Only one handler is kept, so registering again replaces the earlier one.
    /// </summary>
    private ItemOnClickDelegate mItemOnClick = null;
    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    /// <summary>
    /// The handler receives the current attributes, which stay null until CardAttr has been set.
    /// Nothing happens when no handler is registered.
    /// </summary>
    protected virtual void OnClick()
    {
        if (mItemOnClick != null)
        {
            mItemOnClick(mCardAttr);
        }
    }
}
