/*
 * Drives one hold-slot button. Show resets the button and then either starts a countdown for a
 * held mine or marks the slot as idle or VIP-locked. While a mine is held, UpdateTimeLimit runs
 * once per second from the time Show was called until the mine's cd seconds have passed. A click
 * either opens the mining panel at that mine's type, page and seat or shows a tip.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class MyMinecrackSingleBtn : MonoBehaviour 
{
    public SpriteSwith mBgSprite;
    public UILabel mTimelimitLabel;

    float StartLimitTime;
    MsgData_sMineralInfo mNetData;
    int UnLockLevel;
    MyMinecrackBtnPreShow mParent;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickSelf;
    }

    public void Show(MsgData_sMineralInfo showData,int unLockLevel,MyMinecrackBtnPreShow parent)
    {
        mBgSprite.SetSpriteByIndex(0);
        // This stops any countdown left from an earlier Show, so a reused button never runs two at
        // once.
        CancelInvoke();
        mNetData = showData;
        mParent = parent;
        UnLockLevel = unLockLevel;

        if (showData != null)
        {
            kuangdong kuangDongData = CsvLoader.GetRecordkuangdong((int)showData.index);
            // Qualiy is 1-based and the sprite index is 0-based.
            mBgSprite.SetSpriteByIndex(kuangDongData.Qualiy - 1);

            StartLimitTime = Time.realtimeSinceStartup;
            InvokeRepeating("UpdateTimeLimit", 0.1f, 1);
        }
        else
        {
            if (MainRole.Instance.viplevel >= unLockLevel)
            {
                CommonTools.SetText(mTimelimitLabel, "空闲中");
            }
            else
            {
                CommonTools.SetText(mTimelimitLabel, string.Format("Vip{0}开启", unLockLevel));
            }
        }
    }

    /// <summary>
    /// Time left is cd minus the seconds since Show, floored at 0. Hours are rounded on (left+59),
    /// and minutes round up whenever seconds remain, wrapping 60 to 00. For example, 125s shows
    /// 00:03 and 3599s shows 01:00.
    /// </summary>
    void UpdateTimeLimit()
    {
        float delteTime = Time.realtimeSinceStartup - StartLimitTime;
        int leftTime = (int)((mNetData != null ? mNetData.cd : 0)  - delteTime);
        leftTime = (leftTime <= 0 ? 0 : leftTime);

        int hour = (leftTime + 59) / 60 / 60;
        int minite = ((leftTime / 60) % 60);
        int second = leftTime % 60;
        minite += (second <= 0 ? 0 : 1);
        minite = (minite == 60 ? 0 : minite);
        
        CommonTools.SetText(mTimelimitLabel,string.Format("占领中 {0}:{1}",
            hour.ToString("00"),
            minite.ToString("00")));

        // All three parts are zero only when leftTime is 0, so the repeating call stops at expiry.
        if (hour == 0 && minite == 0 && second == 0)
        {
            CancelInvoke();
        }
    }

    void OnClickSelf(GameObject go)
    {
        if (mNetData != null)
        {
            kuangdong kuangDongData = CsvLoader.GetRecordkuangdong((int)mNetData.index);
            // This builds the same "Type_Page_seatID" string that
            // MiningcrackData.IsKuangDongUnLockByLevel splits.
            string mineralValueStr = string.Format("{0}_{1}_{2}",
                kuangDongData.Type,
                kuangDongData.Page,
                kuangDongData.seatID);
            MinecrackPanel.SetDefualtOpen(mineralValueStr);
            // This needs Init to have run on the parent, because the request goes through the
            // MinecrackPanel that the parent holds.
            mParent.mParent.SendGetMinecrackData((MiningAreaLevel)kuangDongData.Type, kuangDongData.Page);
        }
        else
        {
            if (MainRole.Instance.viplevel >= UnLockLevel)
            {
                Tips.SetTipsText("请主公前往占领矿洞", string.Empty);
            }
            else
            {
                Tips.SetTipsText(string.Format("该队列vip{0}级开启", UnLockLevel),string.Empty);
            }
        }
    }
}
