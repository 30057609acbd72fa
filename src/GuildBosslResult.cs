/*
 * Shows the guild boss result panel: it fills the boss health bar and the progress and damage
 * labels from GuildDataMgr, then lays out one drop icon per award item in
 * JiesuanMgr.sResultAndLevel as a horizontal row. The continue button ignores clicks for half a
 * second after each enable. An accepted click clears JiesuanMgr's static results, closes the
 * result frame and quits the scene. Pressing an icon shows its item tips and releasing it hides
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class GuildBosslResult : MonoBehaviour
{
    public UILabel JinduLabel;
    public UILabel ShangHaiLabel;
    public UILabel RongyuLabel;
    public UISlider BloodSliderBar;
    public UILabel SliderLabel;
    public GameObject ContinueBtn;

    /// <summary>
    /// Gate for OnBtnOk; it stays false until the coroutine started in OnEnable sets it, so the
    /// panel cannot be dismissed in its first 0.5 seconds on screen.
    /// </summary>
    bool EnableClick;

    void Start()
    {
        UIEventListener.Get(ContinueBtn).onClick = OnBtnOk;
    }

    void OnEnable()
    {
        // Reset on every enable, not only the first, so each reopening restarts the delay.
        EnableClick = false;
        StartCoroutine(EnableClickForTime());
    }

    IEnumerator EnableClickForTime()
    {
        yield return new WaitForSeconds(0.5f);
        EnableClick = true;
    }

    public void UpdateGuildBossPanel(MsgData_sSynFuBenResultAndLevelChange data)
    {
        BloodSliderBar.value = GuildDataMgr.Instance.GetNewBossSliderValue();
        // The slider value is a 0 to 1 fraction, so 0.5 is shown as "50%".
        CommonTools.SetText(SliderLabel, string.Format("{0}%", BloodSliderBar.value * 100));
        CommonTools.SetText(JinduLabel, GuildDataMgr.Instance.GetBossSliderDistanceValue());

        CommonTools.SetText(ShangHaiLabel, GuildDataMgr.Instance.DamageInt.Get());

        loadDropItemList();
    }

    void OnBtnOk(GameObject go)
    {
        if (!this.EnableClick)
            return;

        // Drops this fight's static result data before the scene is left.
        JiesuanMgr.sResultData = null;
        JiesuanMgr.sLevelChange = null;
        gameObject.SetActive(false);

        FrameManager.FM.DestroyUIByName("StageResult/PanelResult1");

        //退出场景
        GameMgr.QuitGame();
    }

    public UIWidget itemParent;
    string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";
    List<DropItemIcon> mDropItemList = new List<DropItemIcon>();
    //加载掉落的道具
    void loadDropItemList()
    {
        mDropItemList.Clear();
        if (JiesuanMgr.sResultAndLevel == null)
        {
            return;
        }
        if (JiesuanMgr.sResultAndLevel.award == null)
        {
            return;
        }

        GameObject prefab = (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, typeof(GameObject), 0);
        Vector2 widthHigh = prefab.GetComponent<BoxCollider>().size;

        float x = widthHigh.x * 0.5f;
        float y = 0;

        // Adds a 20 unit gap to the stride; with a collider 100 wide, icons land at x = 50, 170,
        // 290.
        widthHigh.x += 20;

        int depthIndex = 0;

        for (int i = 0; i < JiesuanMgr.sResultAndLevel.award.item.Count; i++)
        {
            MsgData_stFuBenAwardItem item = JiesuanMgr.sResultAndLevel.award.item[depthIndex];
            GameObject go = NGUITools.AddChild(itemParent.gameObject, (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, 0f, string.Empty, true));

            // Each icon's widget depths are raised 4 more than the previous icon's (0, 4, 8, ...).
            NGUITools.AdjustDepth(go, depthIndex * 4);

            DropItemIcon icon = go.GetComponent<DropItemIcon>();
            go.SetActive(true);

            mDropItemList.Add(icon);

            UIEventListener.Get(go).onPress = OnItemPress;

            icon.ItemCount = item.count;
            icon.ItemResID = item.itemid;

            go.transform.localPosition = new Vector3(depthIndex * widthHigh.x + x, y, 0);
            depthIndex++;
        }

        float totalWid = widthHigh.x * JiesuanMgr.sResultAndLevel.award.item.Count;
        Vector3 vec = itemParent.gameObject.transform.localPosition;
        // Three icons at stride 120 give a total of 360, so the parent's x is set to -180 and the
        // row sits roughly centred on zero.
        vec.x = -totalWid / 2;
        itemParent.gameObject.transform.localPosition = vec;
    }

    /// <summary>
    /// 按住物品 Tips
    /// </summary>
    public void OnItemPress(GameObject obj, bool state)
    {
        DropItemIcon item_tips = obj.GetComponent<DropItemIcon>();
        int item_id = item_tips.ItemResID;
        // state is true on press and false on release, so tips stay visible only while the icon is
        // held.
        if (state)
        {
            // Fight scenes load, query and show the tooltip frame through FrameManager; other
            // scenes open the same tips as a MainPanelMgr dialog.
            if (CoreEntry.InFightScene)
            {
                GameObject framego = null;
                FrameManager.FM.LoadUIWithName("Tips/ItemTips", FRAMESTRATA_T.FS_TOOLTIP, true);
                if (FrameManager.FM.QueryFrameWithName("Tips/ItemTips", out framego))
                {
                    ItemTips tips = framego.GetComponent<ItemTips>();
                    FrameManager.FM.ShowUIByName("Tips/ItemTips");
                    tips.SetDetail(obj.gameObject.transform.position, item_id);
                }
            }
            else
            {
                ItemTips tips = MainPanelMgr.Instance.ShowDialog("ItemTips", true, 0) as ItemTips;
                tips.SetDetail(obj.gameObject.transform.position, item_id);
            }
        }
        else
        {
            if (CoreEntry.InFightScene)
            {
                FrameManager.FM.HideUIByName("Tips/ItemTips");
            }
            else
            {
                MainPanelMgr.Instance.HideDialog("ItemTips", true);
            }
        }
    }
}
