/*
 * Counts down a world boss challenge cooldown once per second and runs a callback when it reaches
 * zero. It also offers a paid button that sends a request to clear the cooldown, with the yuanbao
 * cost taken from the boss config.
 */
using System;
using RENNOTIA;
using UnityEngine;

public class WordBossCd : MonoBehaviour
{
    public UILabel CdTimeLabel;
    public GameObject CleanUpCdTimeBtn;
    public UILabel CleanUpCostLabel;
    private int CdTime = 0;
    private System.Action FinishCallBack;
    private Configs.worldboss mWordBossData;

    void Start()
    {
        UIEventListener.Get(CleanUpCdTimeBtn).onClick = OnCleanUpCDBtnClick;
    }

    public void Show(Configs.worldboss wordBossData, int cdTime, System.Action callBack)
    {
        gameObject.SetActive(true);
        mWordBossData = wordBossData;
        CommonTools.SetText(CleanUpCostLabel, wordBossData.ResetChallengeInterval.ToString());
        CdTime = cdTime;
        FinishCallBack = callBack;
        // 先Cancel掉老的Invoke,在开启新的Invoke
        CancelInvoke();
        // The first tick runs after 0.1 seconds. Because UpdateCdTime decrements before it
        // displays, a cdTime of 3 shows 2, 1 and 0, and the callback runs at about 2.1 seconds.
        InvokeRepeating("UpdateCdTime", 0.1f, 1.0f);
    }

    private void OnCleanUpCDBtnClick(GameObject go)
    {
        if (MainRole.Instance.yuanbao < mWordBossData.ResetChallengeInterval)
        {
            Tips.SetTipsText("元宝不足,请储值", "ChouKaDanchou");
            return;
        }
        DataAnalyser.instance.Coin_Use("世界Boss清除CD", DataEvent.DE_YUANBAO, mWordBossData.ResetChallengeInterval, (MainRole.Instance.yuanbao - mWordBossData.ResetChallengeInterval));

        // Only sends the request. The countdown keeps running until the parent calls Show or Hide
        // again.
        NetLogicGame.Instance.SendWordBossFight(2);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void UpdateCdTime()
    {
        CdTime--;
        CommonTools.SetText(CdTimeLabel, "挑战冷却：" + CdTime);
        if (CdTime <= 0)
        {
            CancelInvoke();
            if (FinishCallBack != null)
            {
                FinishCallBack();
            }
        }
    }


}
