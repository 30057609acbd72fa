/*
 * Lets the player submit a gift code typed into an input label and reports the server's answer. A
 * click sends the code, then shows a wait dialog with a 10-second timeout. The result event closes
 * the dialog and cancels the timeout, then shows either the awarded item or a message for the
 * failure code. That event is only listened for between Show and Hide, and Hide also closes the
 * dialog and cancels any pending timeout.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class ExchangeAwardPanel : BaseActivitySinglePanel
{
    public UIButton m_ButtonExchange;
    public UILabel m_LabelCDKEY;

    private void ConnectStart()
    {
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx", true);
        // Invoke by method name: if no result arrives within 10 seconds, ConnectTimeOut hides the
        // dialog and shows a timeout tip; ConnectSuccess cancels this pending call.
        Invoke("ConnectTimeOut", 10f);
    }
    private void ConnectTimeOut()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        Tips.SetTipsText("连接超时", "ConnectTimeOut");
    }
    private void ConnectSuccess()
    {
        MainPanelMgr.Instance.HideDialog("WaitDialogEx", true);
        CancelInvoke("ConnectTimeOut");
    }

    void Awake()
    {
        // Both lookups go by child path under this transform, so renaming ButtonExchange or
        // Input/Label in the hierarchy breaks them.
        m_ButtonExchange = transform.FindChild("ButtonExchange").GetComponent<UIButton>();
        m_LabelCDKEY = transform.FindChild("Input/Label").GetComponent<UILabel>();
    }
    public override void Show()
    {
        base.Show();
        // Registered here and removed in Hide, so results arriving while the panel is hidden are
        // not handled; the two calls must stay paired.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_CKDEY_GIFT, OnRequestResult);
    }
    public override void Hide()
    {
        base.Hide();
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_CKDEY_GIFT, OnRequestResult);
        // Closes any open wait dialog and cancels the pending timeout, so no timeout tip appears
        // after the panel closes.
        ConnectSuccess();
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonExchange.gameObject).onClick = OnExchangeClick;
    }
    void OnExchangeClick(GameObject obj)
    {
        // The label text is sent as it stands, and the wait dialog opens after the request.
        NetLogicGame.Instance.sendReqCDkeyGift(m_LabelCDKEY.text);
        ConnectStart();
    }
    void OnRequestResult(GameEvent ge, EventParameter parameter)
    {
        // Any reply, success or failure, ends the wait.
        ConnectSuccess();
        MsgData_sCDkeyGiftResult cDkeyGiftResult = (MsgData_sCDkeyGiftResult)parameter.msgParameter;
        // Result 0 is success; the reward is one unit of itemid, wrapped in a one-entry list
        // because the tip takes a list.
        if (cDkeyGiftResult.result == 0)
        {
            Configs.ItemDesc itemDesc = Configs.CsvLoader.GetRecordItemDesc((int)cDkeyGiftResult.itemid);
            List<MsgData_sAwardItem> getItem = new List<MsgData_sAwardItem>();
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = (int)cDkeyGiftResult.itemid;
            item.itemcnt = 1;
            getItem.Add(item);

            // Item ids 2 and 1 are also logged as yuanbao and gold gains, with count 1.
            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("兑换码领取", DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("兑换码领取", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
            }
            // The tip text joins a color string, chosen from the item's category and quality, with
            // the item name.
            GetItemTips.SetTipsItem(getItem, "你获得了" + ItemCommonFunc.GetItemColorString(itemDesc.category,itemDesc.itemQuality) + itemDesc.itemName);
        }
        else if (cDkeyGiftResult.result == 1)
        {
            Tips.SetTipsText("对不起，此兑换码无效", "OnRequestResult");
        }
        else if (cDkeyGiftResult.result == 2)
        {
            Tips.SetTipsText("你已领取过此礼包，不能重复领取", "OnRequestResult");
        }
        else if (cDkeyGiftResult.result == 3)
        {
            Tips.SetTipsText("你已领取过此礼包，不能重复领取", "OnRequestResult");
        }
        else if (cDkeyGiftResult.result == 4)
        {
            Tips.SetTipsText("此CDkey已被使用", "OnRequestResult");
        }
        else if (cDkeyGiftResult.result == 5)
        {
            Tips.SetTipsText("兑换码已过期", "OnRequestResult");
        }
        else if (cDkeyGiftResult.result == 6)
        {
            Tips.SetTipsText("未知错误", "OnRequestResult");
        }
    }

}
