/*
 * Shows how many world boss attacks remain today and handles buying more. Init stores the used and
 * bought counts, and the buy button checks the VIP cap and the yuanbao balance before asking for
 * confirmation and sending the purchase.
 */
using UnityEngine;
using RENNOTIA;
using Configs;

public class WordBossTimeLeftShow : MonoBehaviour
{
    public UILabel LeftAtkNumLabel;
    public GameObject BuyAtkNumBtn;

    int AtkNumCost;
    int BuyNumCost;
    public int LeftAtkNum;

    void Awake()
    {
        UIEventListener.Get(BuyAtkNumBtn).onClick = OnBuyNumBtnClick;        
    }

    public void Init(int atkNumCost, int buyNumCost)
    {
        AtkNumCost = atkNumCost;
        BuyNumCost = buyNumCost;

        // Remaining attacks are the free attempts from global config plus bought minus used,
        // floored at 0: with 3 free, 1 bought and 5 used, 3+1−5 = −1 shows as 0.
        LeftAtkNum = CsvMgr.GetGlobalConfig().WdBfreetimes + buyNumCost - atkNumCost;
        LeftAtkNum = LeftAtkNum >= 0 ? LeftAtkNum : 0;
        CommonTools.SetText(LeftAtkNumLabel, string.Format("今日剩余挑战次数：{0}", LeftAtkNum));
    }

    public void OnBuyNumBtnClick(GameObject go)
    {
        if (BuyNumCost >= getMaxVipBuyNum())
        {
            Tips.SetTipsText("已达到当前vip等级购买次数上限，请提升VIP等级", string.Empty); return;
        }

        // The price comes from the BuyTili row numbered bought count + 1, so the first purchase
        // reads row 1.
        int yuanbaoCost = CsvLoader.GetRecordBuyTili(BuyNumCost + 1).worldbossbuy_yuanbao;
        if (yuanbaoCost > MainRole.Instance.yuanbao)
        {
            Tips.SetTipsText("元宝不足", string.Empty); return;
        }

        string desp = string.Format(string.Format("花费{0}元宝增加一次挑战次数", yuanbaoCost));
        TipsDialog.SetTipsText(desp, OnSureBtnClick);
    }

    void OnSureBtnClick()
    {
        DataAnalyser.instance.Coin_Use("购买世界Boss挑战次数", DataEvent.DE_YUANBAO, CsvLoader.GetRecordBuyTili(BuyNumCost + 1).worldbossbuy_yuanbao, MainRole.Instance.yuanbao - CsvLoader.GetRecordBuyTili(BuyNumCost + 1).worldbossbuy_yuanbao);
        // The stored counts are not changed here; the label changes only when Init is called
        // again.
        NetLogicGame.Instance.SendWordBossFight(2);//2代表购买次数
    }

    int getMaxVipBuyNum()
    {
        return CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel).param1_15;
    }
}
