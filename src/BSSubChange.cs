/*
 * Sub-panel for the item in the selected card slot. Each time it is enabled, it switches between
 * filled and empty views based on whether BSDataMgr.mOperatorIndex is 0. Its buttons send an
 * unequip request for that slot or open the change dialog.
 */
using RENNOTIA;
using UnityEngine;

public class BSSubChange : BaseBsSubPanel
{
    public BSItemInfo mItemInfo;
    public GameObject mContainHasItem;
    public GameObject mContainHasNoItem;
    void OnEnable()
    {
        ShowInfo();
    }

    void OnDisable()
    {
    }

    public void ShowInfo()
    {
        mContainHasItem.SetActive(BSDataMgr.mOperatorIndex != 0);
        mContainHasNoItem.SetActive(BSDataMgr.mOperatorIndex == 0);
        mItemInfo.SetItemByIndex(BSDataMgr.mOperatorIndex);
    }

    public void OnEventResfsh(GameEvent ge, EventParameter paramter)
    {

    }

    public void OnDemountBtn()
    {
        int curId = BSDataMgr.Instance.CurCardItemID;
        BaseAttr card = CardMgr.Instance.getCard(curId);
        // The selected slot index is used twice: to read the current item guid here and as
        // equipindex in the message.
        ulong index = card.EquipArray[BSDataMgr.GetSelIndex()];
        MsgData_petEquipChangeUnit[] petEquipChangeData = new MsgData_petEquipChangeUnit[1];
        petEquipChangeData[0] = new MsgData_petEquipChangeUnit();
        petEquipChangeData[0].petuid = (byte)card.ServerID;
        petEquipChangeData[0].equipindex = (byte)BSDataMgr.GetSelIndex();
        petEquipChangeData[0].olditemguid = index;
        // A new guid of 0, the value the code treats as an empty slot, makes this request remove
        // the old item.
        petEquipChangeData[0].newitemguid = 0;
        NetLogicGame.Instance.sendPetEquipChange(petEquipChangeData);
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_UI_PANEL_CONNECT_START, null);
    }

    public void OnChangeBtn()
    {
        MainPanelMgr.Instance.ShowDialog("BSChangePanel", true, 0);
    }
}
