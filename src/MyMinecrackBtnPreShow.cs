/*
 * Fills the row of hold-slot buttons from the server's self-hold reply, listening for
 * GE_MSG_GET_SELF_HOLDRESULT between Awake and OnDestroy. Mines are de-duplicated by index, and
 * then button i receives the i-th mine, or null, together with the VIP unlock level for slot i+1.
 * Init stores the MinecrackPanel that a button uses on click to request mine page data.
 */
using UnityEngine;
using RENNOTIA;
using System.Collections.Generic;

public class MyMinecrackBtnPreShow : MonoBehaviour 
{
    public MinecrackPanel mParent;
    public MyMinecrackSingleBtn[] m_MineCrackBtnGroup;

    void Awake()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GET_SELF_HOLDRESULT, OnMineralWarcarftSelfMsg);
    }

    void OnDestroy()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GET_SELF_HOLDRESULT, OnMineralWarcarftSelfMsg);
    }

    void OnMineralWarcarftSelfMsg(GameEvent ge,EventParameter ep)
    {
        MsgData_sRetMineralWarcraftSeft data = ep.msgParameter as MsgData_sRetMineralWarcraftSeft;
        Show(data);
    }

    public void Init(MinecrackPanel parent)
    {
        mParent = parent;
    }

    /// <summary>
    /// Keeps the first mine seen for each index, so duplicate entries cannot fill two buttons.
    /// </summary>
    void Show(MsgData_sRetMineralWarcraftSeft mineralData)
    {
        Dictionary<uint, MsgData_sMineralInfo> mineCrackDataDic = new Dictionary<uint, MsgData_sMineralInfo>();
        mineralData.items.ApplyAllItem(C => 
        {
            if (!mineCrackDataDic.ContainsKey(C.index))
            {
                mineCrackDataDic[C.index] = C;
            }
        });

        List<MsgData_sMineralInfo> mineralDataGroup = new List<MsgData_sMineralInfo>();
        mineCrackDataDic.ApplyAllItem(C => 
        {
            mineralDataGroup.Add(C.Value);
        });

        ShowBtnByDataGroup(mineralDataGroup);
    }
    
    void ShowBtnByDataGroup(List<MsgData_sMineralInfo> mineralDataGroup)
    {
        for (int i = 0; i < m_MineCrackBtnGroup.Length; i++)
        {
            // Buttons beyond the number of distinct mines get null, which makes them show the idle
            // or VIP-locked text.
            MsgData_sMineralInfo showData = mineralDataGroup.Count <= i ? null : mineralDataGroup[i];
            int unlockLevel = MiningcrackData.Instance.GetKuangDongVipUnLockLevel(i + 1);
            m_MineCrackBtnGroup[i].Show(showData, unlockLevel, this);
        }
    }
}
