/*
 * Shows the player's DuoBao battle records. On enable it clears the grid and starts listening for
 * GE_MSG_DUOBAO_BATTLELIST, then requests the list once the show tween ends. Each reply adds one
 * row per record, with wording chosen by record type and a coarse elapsed-time label. Clicking the
 * background tweens the panel out and hides it through PanelMgr.
 */
using System;
using UnityEngine;
using RENNOTIA;

public class DuoBaoRecordUI : PanelBase 
{
    public GameObject m_SmallBG;
    public UIGrid m_Grid;

    private GameObject m_BlackBG;

    private void Awake()
    {
        m_BlackBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }
    // Use this for initialization
    void Start () {
        // A click on the background closes the panel.
        UIEventListener.Get(m_BlackBG).onClick = OnReturnClick;
	}
	
	void OnDisable()
	{
        CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_DUOBAO_BATTLELIST, onGetRecord);
	}

    void OnEnable()
    {
        // Rows are appended on each reply, so the grid is cleared on every enable.
        m_Grid.DestroyAll();
        CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_DUOBAO_BATTLELIST, onGetRecord); //掠夺结果

        StartTweenScaleShow(m_SmallBG, OnShowFinish);


    }

    void OnShowFinish(GameObject obj)
    {
        NetLogicGame.Instance.sendReqDuoBaoBattleList();
    }

    void onGetRecord(RENNOTIA.GameEvent ge,RENNOTIA.EventParameter paramter)
    {
        DateTime now = RENNOTIA.MainRole.Instance.GetServerCurTime();

        RENNOTIA.MsgData_sDuoBaoBattleList data = paramter.msgParameter as RENNOTIA.MsgData_sDuoBaoBattleList;

        for (int i = 0; i < data.items.Count; i++ )
        {
            RENNOTIA.MsgData_stDuoBaoBattle oneData = data.items[i];            
            GameObject objRecord = NGUITools.AddChild(m_Grid.gameObject, (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/IndianaPanel/DuoBaoRecordItem"));
            DuoBaoRecordItem recordItem = objRecord.GetComponent<DuoBaoRecordItem>();
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc(oneData.itemid);

            // Type 0 uses the wording where the player is the one acting; any other type uses the
            // reversed wording.
            if (oneData.type == 0)
            {//抢夺                
                recordItem.m_Label0.text = "[53331D]您把 [B15300]" + oneData.targetname + " [53331D]的 " + RENNOTIA.ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName;
            }
            else
            {//被抢夺
                recordItem.m_Label0.text = "[53331D]您的 " + RENNOTIA.ItemCommonFunc.GetItemColorString(itemDesc.category, itemDesc.itemQuality) + itemDesc.itemName + " [53331D]被玩家 [B15300]" + oneData.targetname;
            }

            // Elapsed seconds are MainRole.curtime minus the record time; for example, 5400 s is
            // 1.5 h, which is above 1 and not above 3, so it gets the one-hour label. Boundaries
            // are strict, so exactly 3 h also falls in that bucket.
            int detla = (int)RENNOTIA.MainRole.Instance.curtime - oneData.time;
            float hour = detla / 3600f;
            if (hour > 72)
            {
                recordItem.m_LabelTime.text = "三天前";
            }
            else if (hour > 24)
            {
                recordItem.m_LabelTime.text = "一天前";
            }
            else if (hour > 12)
            {
                recordItem.m_LabelTime.text = "12小时前";
            }
            else if (hour > 3)
            {
                recordItem.m_LabelTime.text = "3小时前";
            }
            else if (hour > 1)
            {
                recordItem.m_LabelTime.text = "1小时前";
            }
            else
            {
                recordItem.m_LabelTime.text = "1小时内";
            }
        }

        // Lays the rows out once, after the whole reply has been added.
        m_Grid.Reposition();

    }

    void OnHideFinish(GameObject obj)
    {        
		PanelMgr.HideDialog("DuoBaoRecordUI");
    }
    public void OnReturnClick(GameObject obj)
    {
        StartTweenScaleHide(m_SmallBG, OnHideFinish);

	}

}
