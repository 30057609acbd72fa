/*
 * Drives a popup for choosing how many of one bag item to sell. InitWindowByDataInfo must run
 * first: it stores the slot index and item, resets the chosen quantity to 1 and fills the labels.
 * The add, reduce and max handlers then move that quantity and redraw the count and total price
 * labels. Opening and closing animate m_DetailWindow with coroutine scale tweens, and closing
 * hides the whole window only after the shrink finishes. Selling sends the slot index and quantity
 * to the server and then closes.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;

public class BagSellWindow : MonoBehaviour 
{
    public UISprite m_SpriteIcon;
    public UISprite m_SpriteQuality;
    public UILabel m_LabelName ;
    public UILabel m_LabelNumber ;
    public UILabel m_LabelSellPrice ;
    public UILabel m_LabelSellNumber ;
    public UILabel m_LabelGetMoney;

    public GameObject m_DetailWindow;

    ulong m_SellIndex;
    ItemDataInfo m_ItemDataInfo;
    /// <summary>
    /// Chosen sell quantity, reset to 1 by InitWindowByDataInfo and read by OnSellClick when the
    /// request is sent.
    /// </summary>
    IntSwith m_CurrentSellNumber = new IntSwith(); 
    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// Starts at a tenth of full size so the tween sequence grows the panel from small; the
    /// optional callback runs when the sequence ends.
    /// </summary>
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    /// <summary>
    /// Overshoots to 1.1, undershoots to 0.9, then settles at 1. Each step is a 0.1 s tween that is
    /// waited out before the next, so the callback fires about 0.3 s after the start.
    /// </summary>
    IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    public void StartTweenScaleHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        StartCoroutine(TweenAnimationHide(obj, finishCallback));
    }

    /// <summary>
    /// Shrinks to a tenth of full size over 0.1 s and then calls the callback. OnReturnClick uses
    /// this to hide the window once it is nearly invisible.
    /// </summary>
    IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1f));
        yield return new WaitForSeconds(0.1f);
        if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public void InitWindowByDataInfo(ulong index, ItemDataInfo info)
    {
        m_SellIndex = index;
        m_ItemDataInfo = info;
        // Each opening starts from a quantity of one, so the total shown equals the unit price.
        m_CurrentSellNumber.Set(1);

         
        
        if (m_ItemDataInfo.Category == (int)ITEMTYPE.ITEMTYPE_CARDCHIP)
        {
            ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, m_ItemDataInfo);
        }
        else
        {
            ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, m_ItemDataInfo );
        }

        ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, m_ItemDataInfo.ItemIcon);
        m_LabelNumber.text = string.Format("拥有 {0} [EEEEEE]件", "[36B23B]" + m_ItemDataInfo.Count);
        m_LabelSellPrice.text = m_ItemDataInfo.Price.ToString();
        m_LabelName.text = ItemCommonFunc.GetItemColorString(m_ItemDataInfo.Category, m_ItemDataInfo.ItemQuality) + m_ItemDataInfo.ItemName;
         m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
        // With a quantity of one, the total is the unit price text copied as it is.
        m_LabelGetMoney.text = this.m_LabelSellPrice.text;
    }

    public void StartTweenScale()
    {
        StartTweenScaleShow(this.m_DetailWindow);
    }

    public  void OnSellClick()
    {
        // A nonzero role id marks a worn item, so only unworn items are sent to the server. The
        // window closes in both cases.
        if (  m_ItemDataInfo.ItemEquipAttr.mRoleID == 0 )
        {
            NetLogicGame.Instance.sendSellItem(m_SellIndex, m_CurrentSellNumber.Get());
        }
        else
        {
            Tips.SetTipsText("该装备已被穿戴", "OnSellClick");
        }

        OnReturnClick();
    }
    public void OnAddClick()
    {
        // Caps the quantity at the owned count. For example, with a price of 50 and a quantity of
        // 2 out of 3, a click gives 3/3 and a total of 150; a further click does nothing.
        if (this.m_CurrentSellNumber.Get() >= this.m_ItemDataInfo.Count)
            return;

        m_CurrentSellNumber.Set(m_CurrentSellNumber.Get() + 1);
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
        m_LabelGetMoney.text = (m_CurrentSellNumber.Get() * m_ItemDataInfo.Price).ToString();
    }
    public  void OnReduceClick()
    {
        // Keeps at least one item selected, so a quantity of 1 stays 1.
        if (this.m_CurrentSellNumber.Get() < 2)
            return;

        m_CurrentSellNumber.Set(m_CurrentSellNumber.Get() - 1);
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
        m_LabelGetMoney.text = (m_CurrentSellNumber.Get() * m_ItemDataInfo.Price).ToString();
    }
    public  void OnMaxClick()
    {
        // Jumps straight to the owned count, so the total becomes Count times Price.
        m_CurrentSellNumber.Set(m_ItemDataInfo.Count);
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
        m_LabelGetMoney.text = (m_CurrentSellNumber.Get() * m_ItemDataInfo.Price).ToString();
    }
    public void OnReturnClick()
    {
        StartTweenScaleHide(this.m_DetailWindow, OnHideFinish);
    }

    void OnHideFinish(GameObject obj)
    {
        // Called from the hide tween callback, so the rendering is switched off only after the
        // shrink animation.
        CommonTools.SetRenderActive( this.gameObject.transform, false);
    }

}
