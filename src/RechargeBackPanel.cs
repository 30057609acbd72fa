/*
 * Dialog for the seven-day recharge rebate. Show registers for the info and prize messages,
 * requests info and waits behind a wait dialog with a 10 second timeout. The info reply runs
 * InitData, which builds the grey and normal atlases, folds the activity day into 1 to 7, fills
 * the day slots and the total, and sets the claim button state. Claiming sends a prize request
 * between ConnectStart and ConnectSuccess, and the reply greys the button and redraws the slots.
 */
using UnityEngine;
using Configs;
using RENNOTIA;
using System;
using Extension;

public class RechargeBackPanel : PanelBase
{
    [SerializeField]
    public GameObject m_BG;

    public UILabel m_LeftDaysLabel;

    public RechargeBackItem[] m_Items;

    public UILabel m_CurDayLabel;

    public UILabel m_ReceiveDayLabel;

    public UILabel m_ReceiveYuanbaoLabel;

    public UISprite m_ReceiveBtnIcon;

    public Transform m_ReceiveBtnAble;

    public Transform m_ReceiveBntDisable;

    public Transform m_NoDeadlineTip;

    public Transform m_BtnEffect;

    private UIAtlas m_NormalAtlas;

    private UIAtlas m_GrayAtlas;

    /// <summary>
    /// Activity day after folding into 1 to 7; it is -1 until InitData runs.
    /// </summary>
    private int m_CurServerDay;
    private int m_LeftDay;

    public override void Show(bool active)
    {
        base.Show(active);
        // Hide removes the listeners added here, so each Show needs a matching Hide or replies
        // would be handled twice.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_RECHARGEBACK_INFO, OnGetRechargeBackInfo);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_RECHARGEBACK_PRIZE, OnRechargeBackPrize);

        // Stores today's date under a key built from the actor id.
        string date = DateTime.Now.ToString("yyyy-MM-dd");
        PlayerPrefs.SetString(string.Format("id:{0}", MainRole.Instance.actorid), date);
        NetLogicGame.Instance.sendReqGetRechargeBackInfo();
        TweenShowDialogAnim(m_BG, ShowTweenFinish);
        // If no reply arrives within 10 seconds, CheckTimeout changes the wait text and closes the
        // panel one second later.
        Invoke("CheckTimeout", 10f);

        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
    }

    private void CheckTimeout()
    {
        // If the wait dialog is still open, the reply has not yet hidden it.
        WaitDialog waitDialog = FindObjectOfType<WaitDialog>();
        if (waitDialog != null)
        {
            waitDialog.m_LabelText.text = "获取数据失败";
            Invoke("HideWaitDialogAndExit", 1f);
        }
    }

    private void HideWaitDialogAndExit()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        TweenHideDialogAnim(m_BG, HideTweenFinish);
    }

    public override void Hide(bool disable)
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_RECHARGEBACK_INFO, OnGetRechargeBackInfo);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_RECHARGEBACK_PRIZE, OnRechargeBackPrize);
        base.Hide(disable);
    }

    private void ShowTweenFinish()
    {
    }

    private void HideTweenFinish()
    {
        MainPanelMgr.Instance.HideDialog("RechargeBackPanel", true);
    }

    private void OnGetRechargeBackInfo(GameEvent ge, EventParameter parameter)
    {
        InitData();
        // Cancelling the timeout stops CheckTimeout from closing the panel after the data has
        // arrived.
        CancelInvoke("CheckTimeout");
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
    }

    private void OnRechargeBackPrize(GameEvent ge, EventParameter parameter)
    {
        MsgData_sYuanbaoReturnPrize data = parameter.msgParameter as MsgData_sYuanbaoReturnPrize;
        if (data.result == 0)
        {
            System.Collections.Generic.List<MsgData_sAwardItem> awards = new System.Collections.Generic.List<MsgData_sAwardItem>();
            MsgData_sAwardItem award = new MsgData_sAwardItem();
            // The reward is shown as item id 2 with the returned yuanbao count.
            award.itemid = 2;
            award.itemcnt = (int)data.yuanbao;
            awards.Add(award);

            DataAnalyser.instance.Coin_Get("充值返现", RENNOTIA.DataEvent.DE_YUANBAO, data.yuanbao, 0, MainRole.Instance.yuanbao);

            GetItemTips.SetTipsItem(awards, "获得物品", null);
            m_ReceiveBtnIcon.atlas = m_GrayAtlas;
            m_ReceiveBtnIcon.GetComponent<BoxCollider>().enabled = false;
            m_ReceiveBtnAble.GetComponent<UILabel>().text = "已领取";
            m_BtnEffect.SetActiveEx(false);
            for (int i = 0; i < m_Items.Length; i++)
            {
                // Redraws each slot so its effect reflects the claimed state.
                m_Items[i].Init(m_CurServerDay, m_GrayAtlas, m_NormalAtlas);
            }
        }
        // Runs for any result, which closes the connect state opened in OnReceiveBtn.
        ConnectSuccess();
    }

    private void InitData()
    {
        // The atlases are built once per panel. The grey one is a copy of the prefab's atlas whose
        // material uses a grey mask shader over the same texture, and the mask texture is copied
        // when the source material has one.
        if (m_NormalAtlas == null || m_GrayAtlas == null)
        {
            GameObject obj = CoreEntry.gResLoader.Load("UI/Prefabs/RechargeBack/RechargeBackItem", 0, "", true) as GameObject;
            UISprite sprite = obj.GetComponent<UISprite>();
            m_NormalAtlas = sprite.atlas;
            m_GrayAtlas = GameObject.Instantiate(sprite.atlas) as UIAtlas;
            Material material = new Material(Shader.Find("Unlit/Transparent Colored Mask Grey"));
            material.mainTexture = sprite.atlas.spriteMaterial.mainTexture;
            if (sprite.atlas.spriteMaterial.HasProperty("_MaskTex"))
            {
                material.SetTexture("_MaskTex", sprite.atlas.spriteMaterial.GetTexture("_MaskTex"));
            }
            m_GrayAtlas.spriteMaterial = material;
        }
        // -1 marks a value the activity manager did not fill. If either stays -1, the panel closes
        // and shows an activity-ended tip.
        m_CurServerDay = -1;
        m_LeftDay = -1;
        RechargeBackMgr.Instance.GetOpenServerDay(ref m_CurServerDay, ref m_LeftDay);
        if (m_CurServerDay == -1 ||m_LeftDay == -1)
        {
            CancelInvoke("CheckTimeout");
            MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
            MainPanelMgr.Instance.HideDialog("RechargeBackPanel", true);
            RENNOTIA.Tips.SetTipsText("活动已经结束");
            return;
        }
        // Folds the activity day into 1 to 7: day 7 gives 0, which is turned back into 7, and day
        // 9 gives 2.
        m_CurServerDay = m_CurServerDay % 7;
        if (m_CurServerDay == 0)
            m_CurServerDay = 7;
        int totolYuanbao = 0;
        for (int i = 0; i < m_Items.Length; i++)
        {
            m_Items[i].Init(m_CurServerDay, m_GrayAtlas, m_NormalAtlas);
            // The total covers the days reached so far; on day 3 it adds indexes 0, 1 and 2.
            if (i < m_CurServerDay)
            {
                totolYuanbao += RechargeBackMgr.Instance.GetYuanbaoByDay(i);
            }
        }
        m_LeftDaysLabel.text = string.Format("活动时间：剩余{0}天", m_LeftDay);
        m_CurDayLabel.text = string.Format("第{0}天", m_CurServerDay);
        m_ReceiveYuanbaoLabel.text = totolYuanbao.ToString();
        // The reward can be claimed only from day 7 on while it is unclaimed. In that case the
        // countdown label is hidden and the amount moves left to x 120.
        if (m_CurServerDay >= 7 && !RechargeBackMgr.Instance.IsReceivedReward())
        {
            m_ReceiveDayLabel.transform.SetActiveEx(false);
            Vector3 pot = m_ReceiveYuanbaoLabel.transform.localPosition;
            pot.x = 120f;
            m_ReceiveYuanbaoLabel.transform.localPosition = pot;
            m_ReceiveBtnIcon.atlas = m_NormalAtlas;
            m_ReceiveBtnIcon.GetComponent<BoxCollider>().enabled = true;
            m_ReceiveBtnAble.GetComponent<UILabel>().text = "领取红包";
            m_ReceiveBtnAble.SetActiveEx(true);
            m_ReceiveBntDisable.SetActiveEx(false);
            m_NoDeadlineTip.SetActiveEx(false);
            m_BtnEffect.SetActiveEx(true);
        }
        else
        {
            m_ReceiveDayLabel.transform.SetActiveEx(true);
            // Days left until claiming: day 4 shows 3.
            m_ReceiveDayLabel.text = string.Format("{0}天", 7 - m_CurServerDay);
            Vector3 pot = m_ReceiveYuanbaoLabel.transform.localPosition;
            pot.x = 310f;
            m_ReceiveYuanbaoLabel.transform.localPosition = pot;
            m_ReceiveBtnIcon.atlas = m_GrayAtlas;
            m_ReceiveBtnIcon.GetComponent<BoxCollider>().enabled = false;
            m_BtnEffect.SetActiveEx(false);
            // Before day 7 the button shows its disabled state. On day 7, reaching this branch
            // means the reward was already claimed.
            if (m_CurServerDay < 7)
            {
                m_ReceiveBtnAble.SetActiveEx(false);
                m_ReceiveBntDisable.SetActiveEx(true);
                m_NoDeadlineTip.SetActiveEx(true);
            }
            else
            {
                m_ReceiveBtnAble.GetComponent<UILabel>().text = "已领取";
                m_ReceiveBtnAble.SetActiveEx(true);
                m_ReceiveBntDisable.SetActiveEx(false);
                m_NoDeadlineTip.SetActiveEx(false);
            }
        }
    }

    public void OnBtnClose()
    {
        TweenHideDialogAnim(m_BG, HideTweenFinish);
    }

    public void OnReceiveBtn()
    {
        // Same condition as in InitData, so the request is sent only on day 7 before the reward is
        // claimed.
        if (m_CurServerDay != 7 || RechargeBackMgr.Instance.IsReceivedReward())
            return;

        ConnectStart();
        NetLogicGame.Instance.sendReqGetRechargeBackPrize();
    }

    void OnDestroy()
    {
        m_NormalAtlas = null;
        // Only the grey atlas is destroyed, since it was instantiated here. The normal atlas
        // belongs to the loaded prefab and is only released.
        if (m_GrayAtlas!= null && m_GrayAtlas.gameObject != null)
        {
            Destroy(m_GrayAtlas.gameObject);
        }
    }
}
