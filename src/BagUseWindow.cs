/*
 * Shows one bag item's icon, quality, name, owned count and description, and lets the player pick
 * a quantity from 1 up to the owned count before sending a use request. InitWindowByDataInfo
 * stores the item's index and data and resets the shared quantity to 1. The add, reduce and max
 * handlers then change that quantity and redraw the "n/count" label; holding add or reduce repeats
 * the step through InvokeRepeating. Confirming sends the index and quantity to the network layer,
 * then plays a shrink tween on the detail window whose finish callback hides the window's
 * rendering.
 */
using System;
using System.Collections;
using UnityEngine;

public class BagUseWindow : MonoBehaviour
{

    public UISprite m_SpriteIcon;
    public UISprite m_SpriteQuality;

    public UILabel m_LabelName;
    public UILabel m_LabelNumber;
    public UILabel m_LabelSellNumber;
    public UILabel m_LabelDetail;

    public GameObject mAddBtn;
    public GameObject mSubBtn;

    /// <summary>
    /// Index of the item, passed unchanged to sendUseItem.
    /// </summary>
    private UInt64                m_SellIndex;        					//出售列表中index
    /// <summary>
    /// Quantity chosen; the add and reduce handlers keep it between 1 and m_ItemDataInfo.Count, and
    /// OnMaxClick sets it straight to Count.
    /// </summary>
    private IntSwith              m_CurrentSellNumber = new IntSwith();		//当前出售数量
    private RENNOTIA.ItemDataInfo        m_ItemDataInfo;
    //tween
    public GameObject             m_DetailWindow;

    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// Starts the window at 0.1 scale in x and y, with z kept at 1, so the coroutine can grow it
    /// back.
    /// </summary>
    public void StartTweenScaleShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        obj.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        StartCoroutine(TweenAnimationShow(obj, finishCallback));
    }

    /// <summary>
    /// Three 0.1 s tweens overshoot to 1.1, dip to 0.9 and settle at 1.0, about 0.3 s in all; the
    /// callback runs only after the last wait.
    /// </summary>
    private IEnumerator TweenAnimationShow(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(1.1f, 1.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(0.9f, 0.9f, 1.0f));
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(obj, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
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
    /// A single 0.1 s shrink to 0.1; the callback waits for it to finish, so hiding happens once
    /// the shrink is done.
    /// </summary>
    private IEnumerator TweenAnimationHide(GameObject obj, VoidDelegate finishCallback = null)
    {
        TweenScale.Begin(obj, 0.1f, new Vector3(0.1f, 0.1f, 1.0f));
        yield return new WaitForSeconds(0.1f);
       
         if (finishCallback != null)
        {
            finishCallback(obj);
        }
    }

    /// <summary>
    /// Both listeners sit on the same buttons: a tap steps once through onClick, and because the
    /// repeat has a 0.5 s delay, a release before then cancels it with no extra step.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(mAddBtn).onClick = OnAddClick;
        UIEventListener.Get(mSubBtn).onClick = OnReduceClick;

        UIEventListener.Get(mAddBtn).onPress = OnAddPress;
        UIEventListener.Get(mSubBtn).onPress = OnReducePress;
    }

    /// <summary>
    /// Must run before the quantity handlers, which read m_ItemDataInfo; each call resets the
    /// quantity to 1.
    /// </summary>
    public void InitWindowByDataInfo(UInt64 index,RENNOTIA.ItemDataInfo info)
    {
        m_SellIndex = index;

        m_ItemDataInfo = info;

        m_CurrentSellNumber.Set(1);

        RENNOTIA.ItemCommonFunc.setQuartyByItemDataInfo(ref m_SpriteQuality, m_ItemDataInfo);
        RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref m_SpriteIcon, m_ItemDataInfo.ItemIcon);
        // The brackets are NGUI colour tags that colour the count and the text after it.
        m_LabelNumber.text = string.Format("拥有 {0} [EEEEEE]件", "[36B23B]" + m_ItemDataInfo.Count);
        m_LabelName.text = RENNOTIA.ItemCommonFunc.GetItemColorString(m_ItemDataInfo.Category,m_ItemDataInfo.ItemQuality) + m_ItemDataInfo.ItemName;
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
        m_LabelDetail.text = info.Description;
    }


    public void StartTweenScale()
    {
        StartTweenScaleShow(m_DetailWindow, null);
    }

    /// <summary>
    /// Sends the chosen quantity for m_SellIndex and starts closing at once, without waiting for a
    /// reply.
    /// </summary>
    public void OnSellClick()
    {
        RENNOTIA.NetLogicGame.Instance.sendUseItem(m_SellIndex, m_CurrentSellNumber.Get());
        OnReturnClick();
    }

    /// <summary>
    /// Does the same request and close as OnSellClick, but after a 1.5 s delay.
    /// </summary>
    IEnumerator OpenBookBox(UInt64 index)
    {
        yield return new WaitForSeconds(1.5f);
        RENNOTIA.NetLogicGame.Instance.sendUseItem(m_SellIndex, m_CurrentSellNumber.Get());
        OnReturnClick();
    }


    public void OnAddClick(GameObject obj)
    {

        // Upper bound: with Count 5, a quantity of 5 stays put, while 4 becomes 5 and the label
        // reads "5/5".
        if (m_CurrentSellNumber.Get() >= m_ItemDataInfo.Count)
        {
            return;
        }
        m_CurrentSellNumber.Set(m_CurrentSellNumber.Get() + 1);
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
    }
    public void OnReduceClick(GameObject obj)
    {
        // Lower bound: a quantity of 1 stays at 1, so the quantity never drops below one.
        if (m_CurrentSellNumber.Get() < 2)
        {
            return;
        }
        m_CurrentSellNumber.Set(m_CurrentSellNumber.Get() - 1);
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
    }

    /// <summary>
    /// Once held for 0.5 s, OnAddTimer repeats every 0.15 s until release; the string must match
    /// that method's name exactly.
    /// </summary>
    public void OnAddPress(GameObject obj, Boolean isPressed)
    {
        if (isPressed)
        {
            InvokeRepeating("OnAddTimer", 0.5f, 0.15f);
        }
        else
        {
            CancelInvoke("OnAddTimer");
        }
    }
    public void OnReducePress(GameObject obj, Boolean isPressed)
    {
        if (isPressed)
        {
            // The string must match the OnRuduceTimer spelling, or the repeat and the cancel find
            // no method.
            InvokeRepeating("OnRuduceTimer", 0.5f, 0.15f);
        }
        else
        {
            CancelInvoke("OnRuduceTimer");
        }
    }

    /// <summary>
    /// Passes null because OnAddClick never reads its argument.
    /// </summary>
    public void OnAddTimer()
    {
        OnAddClick(null);
    }

    public void OnRuduceTimer()
    {
        OnReduceClick(null);
    }


    /// <summary>
    /// Jumps straight to the owned count, skipping the step-by-step bound checks.
    /// </summary>
    public void OnMaxClick()
    {
        m_CurrentSellNumber.Set(m_ItemDataInfo.Count);
        m_LabelSellNumber.text = string.Format("{0}/{1}", m_CurrentSellNumber.Get(), m_ItemDataInfo.Count);
    }

    public void OnReturnClick()
    {
        StartTweenScaleHide(m_DetailWindow, OnHideFinish);
    }

    /// <summary>
    /// Runs after the hide tween and hides the whole window's rendering; the detail window is left
    /// at 0.1 scale until StartTweenScaleShow grows it again.
    /// </summary>
    private void OnHideFinish(GameObject obj)
    {
        CommonTools.SetRenderActive(this.gameObject.transform, false);
    }
}
