/*
 * Popup shown after an occupant is driven off a mine, asking whether to occupy it. Show and
 * ClosePanel fire GE_MSG_GET_SET_UIEFFECTACTIVE with 0 and 1 respectively, so every close path
 * restores what the open changed. A countdown from 10 updates once per second and cancels on its
 * own at zero. Confirm sends the hold request using MiningcrackData's roleID and the Id of its
 * chosen row.
 */
using UnityEngine;
using System.Collections;
using RENNOTIA;
using Configs;

public class SelectMinecrackMsgBox : MonoBehaviour 
{
    public GameObject SureBtnObj;
    public GameObject CancelBtnObj;

    public UILabel MsgLabel;
    public UILabel LeftNumLabel;
    public UILabel LeftTimeLabel;

    int LeftTime;

    EventParameter mShowEventParame = new EventParameter();
    void Start()
    {
        UIEventListener.Get(SureBtnObj).onClick = OnSureBtnClick;
        UIEventListener.Get(CancelBtnObj).onClick = OnCancelBtnClick;
    }

    [ContextMenu("ShowTest")]
    void ShowTest()
    {
        Show(10, null);
    }

    public void Show(int leftNum,kuangdong data)
    {
        mShowEventParame.intParameter = 0;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, mShowEventParame);

        // Stops a countdown that is still running if Show is called while the popup is already
        // open.
        CancelInvoke();
        gameObject.SetActive(true);
        LeftTime = 10;
        // The first tick comes at 0.1s and sets 9, so the popup closes itself at about 9.1s.
        InvokeRepeating("UpdateTimeLimit", 0.1f, 1);

        string desc = string.Format("[aeccff]已经把[-][25ea00]{0}[-][aeccff]赶走了，是否进驻矿点？[-]",
            MiningcrackData.Instance.TempKuangDongRoleName.ToString().Replace(" ",string.Empty));

        CommonTools.SetText(MsgLabel, desc);

        // The count is shown against param2_11 of the VIPEffect row for the player's current VIP
        // level, for example 3/5.
        int maxTime = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel).param2_11;
        CommonTools.SetText(LeftNumLabel, string.Format("[aeccff]当日剩余次数[-]：{0}",GetLeftTimeStr(leftNum,maxTime)));
    }

    string GetLeftTimeStr(int time,int maxTime)
    {
        // A count of zero or less gets a different color tag than a positive count, for example
        // "[ea0000]0/5[-]".
        string leftNumStr = (time <= 0 ? "[ea0000]" : "[25ea00]");
        leftNumStr = string.Format("{0}{1}/{2}[-]", leftNumStr, time, maxTime);

        return leftNumStr;
    }

    void UpdateTimeLimit()
    {
        LeftTime--;
        LeftTime = (LeftTime >= 0 ? LeftTime : 0);
        if (LeftTime == 0)
        {
            // Closing here deactivates the object before the label is updated. The activeSelf
            // check below then skips the coroutine, which Unity cannot start on an inactive
            // object.
            OnCancelBtnClick(null);
        }
        CommonTools.SetText(LeftTimeLabel, string.Format("{0}", LeftTime));
        if(gameObject.activeSelf)
            StartCoroutine(TweenShowLabel());
    }

    IEnumerator TweenShowLabel()
    {
        // Pulses the countdown label to 1.5× scale over 0.4s and then back to normal size over
        // another 0.4s.
        TweenScale enlarge = TweenScale.Begin(LeftTimeLabel.gameObject, 0.4f, Vector3.one * 1.5f);
        enlarge.method = UITweener.Method.Linear;
        yield return new WaitForSeconds(0.4f);
        TweenScale shorten = TweenScale.Begin(LeftTimeLabel.gameObject, 0.4f, Vector3.one);
    }

    void OnCancelBtnClick(GameObject go)
    {
        ClosePanel();
    }

    void OnSureBtnClick(GameObject go)
    {
        NetLogicGame.Instance.SendGetMineralIsHold(true, (uint)MiningcrackData.Instance.roleID, (uint)MiningcrackData.Instance.mKuangDongData.Id);
        ClosePanel();
    }

    public void ClosePanel()
    {
        mShowEventParame.intParameter = 1;
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_GET_SET_UIEFFECTACTIVE, mShowEventParame);

        CancelInvoke();
        gameObject.SetActive(false);
    }
}
