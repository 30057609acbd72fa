/*
 * Shows the active state of a world boss fight: the boss health bar and the normal and full attack
 * buttons, with the cost and damage multiplier of the full attack. Show receives the server boss
 * data and the parent panel, looks up the boss config, sets up the remaining attempts display and
 * fills the bar. When attempts are left, the buttons pass the attack on to the parent; otherwise
 * they open the buy-attempts flow.
 */
using UnityEngine;
using Configs;
using RENNOTIA;

public class WordBossActivepanel : MonoBehaviour
{
    public WordBossTimeLeftShow mWordBossTimeLeftShow;
    public GameObject ActiveRoot;
    public GameObject NormalAtkButton;
    public GameObject ForceAtkButton;
    public UILabel ForceAtkLabel;
    public UILabel ForceCostLabel;

    public UISlider BossBloodSliderBar;
    public UILabel BossBloodSliderBarLabel;

    private RENNOTIA.MsgData_sGetWorldBoss mNetData;
    private Configs.worldboss mWorldBossData;

    private WordBossPanel mParent;

    void Start()
    {
        UIEventListener.Get(NormalAtkButton).onClick = OnNormalAtkBtnClick;
        UIEventListener.Get(ForceAtkButton).onClick = OnForceAtkBtnClick;
    }

    public void Show(RENNOTIA.MsgData_sGetWorldBoss netData, WordBossPanel parent)
    {
        gameObject.SetActive(true);

        mNetData = netData;
        mParent = parent;
        mWorldBossData = CsvLoader.GetRecordworldboss(mNetData.id);

        // The attempt counts set here are what LeftAtkNum is later checked against in both attack
        // handlers.
        mWordBossTimeLeftShow.Init((int)netData.times, (int)netData.buytimes);

        ShowActivePanel();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }


    private void ShowActivePanel()
    {
        ActiveRoot.gameObject.SetActive(true);

        UpdateSliderBar();
    }

    private void UpdateSliderBar()
    {
        // The maximum health is computed on the client from the config formula and stored in
        // WorldBossDataMGr, along with the current health from the server.
        long maxHp = GetMaxHp();  // 客户端根据公式自己算一下
        WorldBossDataMGr.Instance.MaxBossHp = maxHp;
        WorldBossDataMGr.Instance.TempBossHp = mNetData.hp;

        BossBloodSliderBar.value = (float)mNetData.hp / maxHp;
        CommonTools.SetText(BossBloodSliderBarLabel, string.Format("{0}/{1}", mNetData.hp, maxHp));

        CommonTools.SetText(ForceAtkLabel, "伤害 x" + mWorldBossData.FullChallengeHurtDouble.ToString());
        CommonTools.SetText(ForceCostLabel, mWorldBossData.FullChallenge.ToString());
    }

    private long GetMaxHp()
    {
        // 当前挑战的副本的ID
        int WorldBossID = mNetData.id;
        // 根据ID找到BossCSV记录
        Configs.worldboss WorldBossCSV = CsvLoader.GetRecordworldboss(WorldBossID);
        // 当前挑战的Boss的等级
        uint WorldBossLv = mNetData.level;
        // The level is converted to decimal before the subtraction, so a level below hpgrowvalue1
        // gives a negative growth term rather than unsigned wraparound. Example: level 10,
        // hpgrowvalue1 1, hpgrowvalue2 0.1 and defaulthp 5 give (1 + 0.9) × 5 × 10000 = 95000. The
        // cast to long truncates any fraction.
        long maxHp = (long)((1 + (WorldBossLv - (decimal)WorldBossCSV.hpgrowvalue1) * (decimal)WorldBossCSV.hpgrowvalue2) * WorldBossCSV.defaulthp * 10000);

        return maxHp;
    }

    private void OnNormalAtkBtnClick(GameObject go)
    {
        if (mWordBossTimeLeftShow.LeftAtkNum > 0)
        {
            mParent.OnNormalAtkBtnClick();
        }
        else
        {
            mWordBossTimeLeftShow.OnBuyNumBtnClick(null);
        }
    }
    private void OnForceAtkBtnClick(GameObject go)
    {
        // 元宝数
        if (MainRole.Instance.yuanbao < mWorldBossData.FullChallenge)
        {
            TipsBuyMgr.Inistance.preGoChongzhiDialog();
            return;
        }

        if (mWordBossTimeLeftShow.LeftAtkNum > 0)
        {
            // Logs the spend, with the balance it will leave, before the parent sends the attack.
            DataAnalyser.instance.Coin_Use("世界Boss全力挑战", DataEvent.DE_YUANBAO, mWorldBossData.FullChallenge, (MainRole.Instance.yuanbao - mWorldBossData.FullChallenge));
            mParent.OnForceAtkBtnClick();
        }
        else
        {
            mWordBossTimeLeftShow.OnBuyNumBtnClick(null);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
