/*
 * Shows one world-boss daily honor reward row. Show stores the config row and parent panel, writes
 * the description and progress, and chooses between the claim button and the claimed tip;
 * ShowItemIcon rebuilds the reward icon, and a click sends a claim request with the row id.
 */
using UnityEngine;
using RENNOTIA;
using Bundle;
using Configs;

public class WorldBossDailyRewardItem : MonoBehaviour
{
    public GameObject GetButton;
    public GameObject HasGetTips;
    public UILabel DesLabel;
    public UILabel ProgressLabel;
    public GameObject GridRoot;

    public GameObject ItemPrefab
    {
        get
        {
            return AssetBundleLoadManager.Instance.Load<GameObject> ( "UI/Prefabs/WordBoss/WorldBossAwardItemIcon" );
        }
    }

    private WorldBossDailyReawardPanel mParent;
    private Configs.WbDailyReward mData;
    public MsgData_sGetWorldBoss mNetData
    {
        get
        {
            // Read through the parent panel's own parent, so it works only after Show has set
            // mParent.
            return mParent.mParent.mNetData;
        }
    }

    void Start ()
    {
        UIEventListener.Get ( GetButton ).onClick = OnGetBtnClick;

    }

    public void Show ( WbDailyReward data, WorldBossDailyReawardPanel parent )
    {
        mParent = parent;
        mData = data;
        CommonTools.SetText ( DesLabel, data.desc );

        CommonTools.SetText ( ProgressLabel, string.Format ( "进度：{0}/{1}", mNetData.honor, data.accruedhonor ) );

        bool isGeted = WorldBossDataMGr.Instance.IsDailyTaskGeted ( data.id );

        // Claimable only when unclaimed and honor has reached the threshold, e.g. honor 120
        // against 100 shows the button, 90 hides it.
        GetButton.SetActive ( !isGeted && mNetData.honor >= data.accruedhonor );

        HasGetTips.SetActive ( isGeted );
        
        ShowItemIcon ();
    }

    void ShowItemIcon ()
    {
        // Old children are removed first, so repeated Show calls leave exactly one icon.
        CommonTools.CleanUpChild(GridRoot.transform);

        VipGoodsItem item =NGUITools.AddChild  ( GridRoot, ItemPrefab ).GetComponent<VipGoodsItem>();

        ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(mData.itemid);

        item.Init(itemDesc, mData.itemcnt);
    }

    void OnGetBtnClick ( GameObject go )
    {

        NetLogicGame.Instance.SendGetWordBossAward ( mData.id );
    }
}
