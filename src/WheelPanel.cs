/*
 * Drives a 16-slot prize wheel: a highlight sprite idles around the slots, the start buttons ask
 * the server for a single or multi draw, and the award reply spins the highlight to the winning
 * slot before the prizes are shown. Slot contents and prices come from the GE_MSG_WHEEL_INFO
 * reply, which is requested each time the panel is enabled. m_NormalState gates both the idle loop
 * and the buttons. A click sets it false, which blocks further clicks, and Go sets it true again
 * once the spin ends and the reward display starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class WheelPanel : BaseActivitySinglePanel
{
    private GameObject m_SpriteSelected;
    private GameObject m_ButtonStart;
    private GameObject m_ButtonStart10;
    private UILabel m_LabelPrice;
    private UILabel m_LabelPrice10;

    private List<SimpleItem> m_ItemList = new List<SimpleItem>();
    private int m_CurrentIndex = 0;
    private Coroutine m_NormalCoroutine = null;
    private bool m_NormalState = true;
    private MsgData_sGetTurnTable m_AwardData = null;
    /// <summary>
    /// The slot index from the award reply where the spin must stop.
    /// </summary>
    public int m_TargetIndex = 1;

    /// <summary>
    /// Returns the first component of type T, on this object or its children, whose GameObject name
    /// matches exactly, or null. GetComponentsInChildren without arguments skips inactive children.
    /// </summary>
    public T FindComponentDeepSearch<T>(string name) where T : Component
    {
        T[] AllUILabels = transform.GetComponentsInChildren<T>();
        for (int i = 0; i < AllUILabels.Length; ++i)
        {
            if (AllUILabels[i].name.CompareTo(name) == 0)
            {
                return AllUILabels[i];
            }
        }

        return null;
    }

    void Awake()
    {
        m_ItemList.Clear();
        // Slots are found by the names SimpleItem0 to SimpleItem15, so list position equals the
        // server's slot index.
        for (int i = 0; i < 16; i++)
        {
            m_ItemList.Add(FindComponentDeepSearch<SimpleItem>("SimpleItem" + i));
        }

        m_SpriteSelected = FindComponentDeepSearch<UISprite>("SpriteSelected").gameObject;
        m_ButtonStart = FindComponentDeepSearch<UISprite>("ButtonStart").gameObject;
        m_ButtonStart10 = FindComponentDeepSearch<UISprite>("ButtonStart10").gameObject;

        m_LabelPrice = FindComponentDeepSearch<UILabel>("LabelPrice");
        m_LabelPrice10 = FindComponentDeepSearch<UILabel>("LabelPrice10");
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("WheelPanel");
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonStart).onClick = OnStartClick;
        UIEventListener.Get(m_ButtonStart10).onClick = OnStartClick10;
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WHEEL_INFO, OnGetInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_WHEEL_AWARD, OnGetAward);
    }
    void OnEnable()
    {
        // Listeners are added on enable and removed on disable, and fresh slot data is requested
        // each time the panel opens.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WHEEL_INFO, OnGetInfo);        
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_WHEEL_AWARD, OnGetAward);
        m_NormalState = true;
        m_NormalCoroutine = StartCoroutine(Normal());

        NetLogicGame.Instance.sendWheelInfo();
    }

    void OnGetInfo(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGetTurnTableInfo data = paramter.msgParameter as MsgData_sGetTurnTableInfo;
        // Reads one entry per slot, so the reply must carry at least 16 item infos.
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            ItemInfo itemInfo = data.Iteminfos[i];
            m_ItemList[i].Init((int)itemInfo.itemid, (int)itemInfo.num);
            m_ItemList[i].mNumber = (int)itemInfo.num;
        }

        // The click handlers parse these labels back into integers for the price check.
        m_LabelPrice.text = data.onecost.ToString();
        m_LabelPrice10.text = data.morecost.ToString();
    }
    
    void OnGetAward(GameEvent ge, EventParameter paramter)
    {
        m_AwardData = paramter.msgParameter as MsgData_sGetTurnTable;

        // Both branches stop the idle loop and spin to the first awarded index; the reward display
        // in Go tells one award from several.
        if (m_AwardData.indexs.Count == 1)
        {
            m_TargetIndex = m_AwardData.indexs[0];
            StopCoroutine(m_NormalCoroutine);
            StartCoroutine(Go());
        }
        else
        {
            m_TargetIndex = m_AwardData.indexs[0];
            StopCoroutine(m_NormalCoroutine);
            StartCoroutine(Go());
        }
    }

    IEnumerator Show10Award()
    {
        ContinuousGetItemTips tips = MainPanelMgr.Instance.ShowDialog("ContinuousGetItemTips") as ContinuousGetItemTips;

        tips.LocateItems(m_AwardData.indexs.Count);
        for (int i = 0; i < m_AwardData.indexs.Count; ++i)
        {
            MsgData_stLotteryItem msg = new MsgData_stLotteryItem();
            msg.itemid = (ushort)m_ItemList[m_AwardData.indexs[i]].mItemId;
            msg.itemcount = (short)m_ItemList[m_AwardData.indexs[i]].mNumber;
            tips.AddItem(msg);

            yield return new WaitForSeconds(0.1f);
        }
    }
		
    void OnStartClick(GameObject obj)
    {
        // The cost check comes before the state check, so a click during a spin with too little
        // yuanbao still shows the tip.
        if (int.Parse(m_LabelPrice.text) > MainRole.Instance.yuanbao)
        {
            Tips.SetTipsText("元宝不足", "OnStartClick");
            return;
        }

        if (m_NormalState == false)
        {
            return;
        }

        // Argument 1 asks for one draw; OnStartClick10 sends 2 for the multi draw.
        NetLogicGame.Instance.sendStartWheel(1);
        m_NormalState = false;
    }

    void OnStartClick10(GameObject obj)
    {
        if (int.Parse(m_LabelPrice10.text) > MainRole.Instance.yuanbao)
        {
            Tips.SetTipsText("元宝不足", "OnStartClick");
            return;
        }

        if (m_NormalState == false)
        {
            return;
        }

        NetLogicGame.Instance.sendStartWheel(2);
        m_NormalState = false;
    }

    IEnumerator Go()
    {
        int round = 0;
        float rollingDelay = 0.04f;
        // Runs four laps from the current slot to the end, at 0.04 seconds per step. In the last
        // lap, once the advanced index is within 6 of the target, steps slow to 0.1 seconds and
        // stay slow. For example, target 10 slows after slot 3.
        while (round < 4)
        {
            for (int i = m_CurrentIndex; i < m_ItemList.Count; i++)
            {
                m_SpriteSelected.transform.position = m_ItemList[i].transform.position;
                m_CurrentIndex++;

                if (round == 3 && Mathf.Abs(m_TargetIndex - m_CurrentIndex) < 7)
                {
                    rollingDelay = 0.1f;
                }

                yield return new WaitForSeconds(rollingDelay);
            }
            m_CurrentIndex = 0;
            round++;
        }

        // Then walks from slot 0, wrapping at the end, until it lands on the target, which must be
        // in 0..15 to be reached.
        while (true)
        {
            m_SpriteSelected.transform.position = m_ItemList[m_CurrentIndex].transform.position;
            
            if (m_CurrentIndex == m_TargetIndex)
            {
                break;
            }

            m_CurrentIndex++;
            if (m_CurrentIndex >= m_ItemList.Count)
            {
                m_CurrentIndex = 0;
            }

            yield return new WaitForSeconds(0.1f);
        }

        // Blinks the highlight for one second, then restores it to full opacity.
        m_SpriteSelected.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(1);

        m_SpriteSelected.GetComponent<TweenAlpha>().enabled = false;
        m_SpriteSelected.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);

        if (m_AwardData.indexs.Count == 1)
        {
            List<MsgData_sAwardItem> items = new List<MsgData_sAwardItem>();

            MsgData_sAwardItem item = new MsgData_sAwardItem();
            // The item id and count shown come from the slot at the awarded index, not from the
            // award message.
            item.itemid = m_ItemList[m_AwardData.indexs[0]].mItemId;
            item.itemcnt = m_ItemList[m_AwardData.indexs[0]].mNumber;
            items.Add(item);

            GetItemTips tips = MainPanelMgr.Instance.ShowDialog("GetItemTips") as GetItemTips;
            tips.ShowGetItems(items, "获得物品");
        }
        else
        {
            StartCoroutine(Show10Award());
        }

        m_NormalState = true;
        StartCoroutine(Normal());
    }

    IEnumerator Normal()
    {
        // Moves the highlight every 0.5 seconds and exits at its next check once m_NormalState is
        // false.
        while (m_NormalState)
        {
            m_SpriteSelected.transform.position = m_ItemList[m_CurrentIndex].transform.position;
            
            m_CurrentIndex++;
            if (m_CurrentIndex >= m_ItemList.Count)
            {
                m_CurrentIndex = 0;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
