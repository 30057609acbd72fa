/*
 * Shows the battlefield entry screen with one selectable entry and the player's remaining
 * attempts. On enable it subscribes to the battlefield data event before requesting that data,
 * then builds the single entry with two scaled item slots. The reply sets the remaining count.
 * Clicking the entry opens BattlefieldReady only while at least one attempt is left.
 */
using Configs;
using RENNOTIA;
using UnityEngine;

public class BattlefieldUI : PanelBase
{
    public UILabel m_LabelName;
    public UILabel m_LabelTimes;
    public UIGrid m_Grid;
    public GameObject m_SmallBG;

    /// <summary>
    /// Computed as 5 minus the used count from the server, e.g. 3 used leaves 2. On the first
    /// opening it is 0 until the reply arrives, so an early click shows the no-attempts tip.
    /// </summary>
    private int m_LeftTimes;  
    CommonTopBar m_CommonTopBar;
    void Start() 
    {        
    }

    void OnEnable() 
    {
        Invoke("DelayShowTopBar",0.1f);
        // The listener is added before the request so the reply has a handler.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetBattlefieldData);
		NetLogicGame.Instance.sendReqZhanchangData();        
        m_Grid.DestroyAll();
        for (int i = 0; i < 1; ++i)
        {
            GameObject obj = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Battlefield/BattlefieldItem", 0, string.Empty,true) as GameObject);
            obj.name = "huodong id";
            UIEventListener.Get(obj).onClick = OnBattlefieldItemClick;

            BattlefieldItem item = obj.GetComponent<BattlefieldItem>();
            item.m_LabelName.text = "匹配对战";
            for (int j = 0; j < 2; ++j)
            {
                GameObject objItem = NGUITools.AddChild(item.m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/Item/CommonItem", 0, string.Empty,true) as GameObject);
                // Item slots are shrunk to 75% to fit inside the entry.
                objItem.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
                objItem.name = "item id";
                CommonItem commonItem = objItem.GetComponent<CommonItem>();                
            }            
        }
    }

    void OnDisable()
    {
        // Removes the listener added in OnEnable.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_ZHANCHANG_DATA, onGetBattlefieldData);
    }

    private void onGetBattlefieldData(GameEvent ge, EventParameter parameter)
    {
        MsgData_sZhanchangData data = parameter.msgParameter as MsgData_sZhanchangData;
        m_LeftTimes = 5 - data.times;
        m_LabelTimes.text = "剩余次数: " + m_LeftTimes;
    }

    private void OnBattlefieldItemClick(GameObject obj)
    {
        if (m_LeftTimes < 1)
        {
            Tips.SetTipsText("今日无挑战次数了");
            return;
        } 
        BattlefieldReady comp = PanelMgr.ShowDialog("BattlefieldReady") as BattlefieldReady;
    }

    public override string getPanelName()
    {
        return "战场";
    }

    private void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    public override void OnReturnPrePanel(bool hasEffect=true)
    {
        m_CommonTopBar.playLeaveAnimation();
        // Waits PanelMainUI.ANIM_TIME for the top bar's leave animation before showing PKPanel.
        Invoke("DelayReturn",PanelMainUI.ANIM_TIME);
    }

    private void DelayReturn()
    {
        PanelMgr.ShowPanel("PKPanel");
    }
}
