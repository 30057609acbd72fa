/*
 * Shows the result screen after a mine battle. The static ShowResult stops unless the current
 * map's function system is the mine type. Otherwise it stores the win in a static flag, informs
 * MiningcrackData, loads and shows the result frame while hiding all other UI, and toggles the win
 * or fail object, building the drop icons on a win. OnEnable greys or whitens the strengthen
 * buttons by player level and, on a win, starts a coroutine that reveals the effect, then the
 * drops, then the next button. The strengthen buttons leave the battle and open another panel, and
 * the next buttons quit the game mode.
 */
using UnityEngine;
using System.Collections;
using Configs;
using RENNOTIA;

public class MinecrackResult : MonoBehaviour
{
    /// <summary>
    /// 胜利界面
    /// </summary>
    public GameObject m_WinObj;
    /// <summary>
    /// 失败界面
    /// </summary>
    public GameObject m_FailObj;
    /// <summary>
    /// 胜利特效
    /// </summary>
    public GameObject m_EffectObj;
    /// <summary>
    /// 星级效果
    /// </summary>
    public StarEffectCtrl m_StarControl;
    /// <summary>
    /// 战利品父对象节点
    /// </summary>
    public Transform m_DropItemParent;
    /// <summary>
    /// 变强按钮集
    /// </summary>
    public GameObject[] m_StrongBtns;
    /// <summary>
    /// 下一步按钮
    /// </summary>
    public UIWidget m_GoNextBtn;
    /// <summary>
    /// Second next button, wired in Start to the same OnReturnClick as m_GoNextBtn.
    /// </summary>
    public UIWidget m_GoNextBtn_Up;


    private string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";
    /// <summary>
    /// Static, so OnEnable on the frame instance sees the outcome that the static ShowResult sets
    /// before the frame is loaded.
    /// </summary>
    private static bool m_IsWin = false;
    private GameObject m_tipsDialog;

    /// <summary>
    /// Icons built by InitItems stay hidden until ShowItems reveals them one at a time.
    /// </summary>
    private System.Collections.Generic.List<DropItemIcon> mDropItemList = new System.Collections.Generic.List<DropItemIcon>();
    static int starCnt = 2;
    /// <summary>
    /// 显示矿洞结果界面
    /// </summary>
    /// <param name="resultData">战报数据</param>
    public static void ShowResult(MsgData_sRetMineralChallengeResult resultData)
    {
        //本关卡功能类型
        var mMap = Configs.CsvLoader.GetRecordMapDesc(MainRole.Instance.mapid);

        // Returns before changing any state when the map has no record or is not a mine map.
        if (mMap == null || mMap.functionSystem != (int)MapDesc.FunctionSystemEnum.KUANGDONG) return;

        // Result 0 counts as a win, and any other value is a loss.
        m_IsWin = resultData.result == 0;

        MiningcrackData.Instance.OnBattleResult(m_IsWin);
        FrameManager.FM.LoadUIWithName("KuangDongResult/MineCrackResult", FRAMESTRATA_T.FS_MAX_STRATA, true, false);
        FrameManager.FM.ShowUIByName("KuangDongResult/MineCrackResult");
        FrameManager.FM.HideAllUIExceptFrame("KuangDongResult/MineCrackResult");
        GameObject obj = null;
        // If the frame cannot be found after loading, the method stops with the win flag and
        // MiningcrackData already updated.
        bool bSuccess = FrameManager.FM.QueryFrameWithName("KuangDongResult/MineCrackResult", out obj);
        if (!bSuccess) return;
        MinecrackResult resultControl = obj.GetComponent<MinecrackResult>();
        // If showing the frame already ran OnEnable, the drops added here are still in time:
        // ShowItems reads the list only after 1.1 seconds of waits in ShowAnimation.
        if (resultData.result == 0)
        {
            starCnt = 0;
            resultControl.InitItems(resultData);
            resultControl.m_WinObj.SetActive(true);
            resultControl.m_FailObj.SetActive(false);
            DataAnalyser.instance.OnEvent("矿洞战结束", "胜利");
        }
        else
        {
            resultControl.m_FailObj.SetActive(true);
            resultControl.m_WinObj.SetActive(false);
            DataAnalyser.instance.OnEvent("矿洞战结束", "失败");
        }
    }

    private string disableStarPath = "uf_zhandoushengli_wuxingxing/Container comments/uf_zhandoushengli_final/uf_zhandoushengli_final(Clone)/uf_zhandoushengli_final/uf_star_shengli";

    void Start()
    {
        // Strengthen buttons all share OnBtnStronger, which tells them apart by the UIButton
        // m_tagID.
        for (int i = 0; i < m_StrongBtns.Length; i++)
        {
             UIEventListener.Get(m_StrongBtns[i]).onClick = OnBtnStronger;
        }

        UIEventListener.Get(m_GoNextBtn.gameObject).onClick = OnReturnClick;
        UIEventListener.Get(m_GoNextBtn_Up.gameObject).onClick = OnReturnClick;
    }

    void OnEnable()
    {
        CoreEntry.GameStart = false;

        #region Update Grow Btn show
        // Each strengthen button is grey when the player's level is below the unlock level for its
        // tag and white otherwise, e.g. tag 1 with a level below UIConfig.LVL_Equip_JinJie turns
        // both icon and text gray. Tags other than 0 to 2 are left unchanged.
        for (int i = 0; i < m_StrongBtns.Length; i++)
        {
            UIButton m_Btn = m_StrongBtns[i].GetComponent<UIButton>();

            // Each button needs children named icon and Sprite text that carry UISprite
            // components.
            UISprite m_Icon = m_StrongBtns[i].transform.FindChild("icon").GetComponent<UISprite>();
            UISprite m_Text = m_StrongBtns[i].transform.FindChild("Sprite text").GetComponent<UISprite>();
            switch (m_Btn.m_tagID)
            {
                case 0:
                    {
                        if (MainRole.Instance.level >= UIConfig.LVL_Equip_Uprade)
                        {
                            m_Icon.color = Color.white;
                            m_Text.color = Color.white;
                        }
                        else
                        {
                            m_Icon.color = Color.gray;
                            m_Text.color = Color.gray;
                        }
                    }
                    break;
                case 1:
                    {
                        if (MainRole.Instance.level >= UIConfig.LVL_Equip_JinJie)
                        {
                            m_Icon.color = Color.white;
                            m_Text.color = Color.white;
                        }
                        else
                        {
                            m_Icon.color = Color.gray;
                            m_Text.color = Color.gray;
                        }
                    }
                    break;
                case 2:
                    {
                        if (MainRole.Instance.level >= UIConfig.LVL_CARD_TuPo)
                        {
                            m_Icon.color = Color.white;
                            m_Text.color = Color.white;
                        }
                        else
                        {
                            m_Icon.color = Color.gray;
                            m_Text.color = Color.gray;
                        }
                    }
                    break;
            }
        }
        #endregion

        if(m_IsWin)
            StartCoroutine(ShowAnimation());
    }

    public void InitItems(MsgData_sRetMineralChallengeResult data)
    {
        if(data == null)
        {
            return;
        }
        mDropItemList.Clear();
        int depthIndex = 0;

        // Only money produces an icon, so a zero amount leaves the list empty and ShowItems
        // reveals nothing.
        if (data.money != 0)
        {
            //金币UI表现(服务器给的金币要加上胜场次数的累积)
            ItemDesc m_itemDesc = Configs.CsvLoader.GetRecordItemDesc(1);
            GameObject m_itemObj = NGUITools.AddChild(m_DropItemParent.gameObject, (GameObject)CoreEntry.gResLoader.Load(itemPrefabPath, 0,string.Empty, true));
            // Slots are offset by depthIndex: depth rises by 4 and x by 100 per slot, so the money
            // icon, the only entry, sits at x 0 with depth offset 0.
            NGUITools.AdjustDepth(m_itemObj, depthIndex * 4);
            DropItemIcon itemIcon = m_itemObj.GetComponent<DropItemIcon>();
            // Hidden here, and activated with a scale tween in ShowItems.
            m_itemObj.SetActive(false);
            UIEventListener.Get(m_itemObj).onPress = OnItemPress;
            itemIcon.ItemCount = (int)data.money;
            itemIcon.ItemResID = m_itemDesc.itemID;
            m_itemObj.transform.localPosition = new Vector3(depthIndex * 100, 0, 0);
            mDropItemList.Add(itemIcon);
            depthIndex++;
        }
    }

    /// <summary>
    /// A press opens the item tips for the pressed icon, and a release hides the tips dialog stored
    /// on the last press.
    /// </summary>
    private void OnItemPress(GameObject obj, bool state)
    {
        if (state == true)
        {
            GameObject m_tipsObj = FrameManager.FM.LoadUIWithName("Tips/ItemTips", FRAMESTRATA_T.FS_FULLSCREEN_DIALOG, true, false);

            if (m_tipsObj == null)
            {
                return;
            }
            m_tipsDialog = m_tipsObj;
            ItemTips tipsScript = m_tipsObj.GetComponent<ItemTips>();
            //tips位置要向有偏移，位置抬高
            Vector3 tempTipsPos = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
            //tips内容
            DropItemIcon iconScript = obj.GetComponent<DropItemIcon>();
            // The tips take the item resource ID from the icon and copy the text of its count
            // label.
            tipsScript.SetDetail(obj.transform.position, iconScript.ItemResID);
            tipsScript.m_LabelNumber.text = iconScript.itemCount.text;
            tipsScript.transform.localPosition = new Vector3(0, 0, -2111);
            m_tipsObj.SetActive(true);
        }
        else
        {
            m_tipsDialog.SetActive(false);
        }
    }

    /// <summary>
    /// Timeline from the start: drops and next button hidden at 0 s, the star child at
    /// disableStarPath disabled at 0.2 s, effect placed at (0,-39) and tweened to x -280 at 0.5 s,
    /// ShowItems started at 1.1 s, and the tips prefab added under the effect at 2.1 s.
    /// </summary>
    IEnumerator ShowAnimation()
    {
        m_DropItemParent.gameObject.SetActive(false);

        m_GoNextBtn.alpha = 0;
        m_GoNextBtn.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        // The path must match the hierarchy of the result prefab exactly.
        Transform childObj = transform.FindChild(disableStarPath);
        childObj.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.3f);
        Vector3 m_Pos = new Vector3(0, -39, 0);
        m_EffectObj.transform.localPosition = m_Pos;
        m_Pos.x = -280;
        TweenPosition.Begin(m_EffectObj, 0.3f, m_Pos);
        yield return new WaitForSeconds(0.3f);

        yield return new WaitForSeconds(0.3f);

        StartCoroutine(ShowItems());

        yield return new WaitForSeconds(1.0f);

        GameObject goTran = NGUITools.AddChild(m_EffectObj, CommonTools.LoadResouce<GameObject>("UI/Prefabs/KuangDongResult/Panel_Tips"));
        goTran.transform.localPosition = new Vector3(0, 0, -60);
    }

    /// <summary>
    /// Each icon starts at scale (6,6,7) and shrinks to 1 over 0.2 s with a sound, one every 0.2 s.
    /// With the single money icon, for example, it lands at 0.2 s, sizes are reset at 0.4 s and the
    /// next button then fades in.
    /// </summary>
    IEnumerator ShowItems()
    {
        m_DropItemParent.gameObject.SetActive(true);
        for (int index = 0; index < mDropItemList.Count; ++index)
        {
            DropItemIcon item = mDropItemList[index];
            item.gameObject.SetActive(true);
            item.gameObject.transform.localScale = new Vector3(6, 6, 7);
            TweenScale tweenScale = TweenScale.Begin(item.gameObject, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
            CoreEntry.gAudioMgr.PlayUISound(100062, null);
            yield return new WaitForSeconds(0.2f);
        }

        #region 恢复碎片tips
        yield return new WaitForSeconds(0.2f);
        for (int n = 0; n < mDropItemList.Count; n++)
        {
            // Runs after all scale tweens have had time to finish, so every icon ends at 100 by
            // 100.
            mDropItemList[n].GetComponent<UIWidget>().SetDimensions(100, 100);
        }
        #endregion

        m_GoNextBtn.gameObject.SetActive(true);

        // Alpha was set to 0 in ShowAnimation, so this fades the button in over 0.8 seconds.
        TweenAlpha.Begin(m_GoNextBtn.gameObject, 0.8f, 1.0f);

        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Each tag checks a level threshold first. Tag 0 opens PanelCardUpgrade, tag 1 EquipMainPanel
    /// and tag 2 BSBagPanel; below the threshold a tip shows the required level and nothing opens.
    /// </summary>
    void OnBtnStronger(GameObject obj)
    {
        UIButton m_BtnType = obj.GetComponent<UIButton>();
        int btnType = m_BtnType.m_tagID;
        switch (btnType)
        {
            case 0:
                {
                    if (MainRole.Instance.level >= UIConfig.LVL_CARD_LevelUp)
                    {
                        GotoPanel("PanelCardUpgrade");
                    }
                    else
                    {
                        Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_CARD_LevelUp), "onBtnUpgrades0");
                    }

                    break;
                }
            case 1:
                {
                    if (MainRole.Instance.level >= UIConfig.LVL_Equip_JinJie)
                    {
                        GotoPanel("EquipMainPanel");
                    }
                    else
                    {
                        Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_Equip_JinJie), "onBtnUpgrades1");
                    }

                    break;
                }
            case 2:
                {
                    if (MainRole.Instance.level >= UIConfig.LVL_BingShu)
                    {
                        GotoPanel("BSBagPanel");
                    }
                    else
                    {
                        Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_BingShu), "onBtnUpgrades2");
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Before switching, the battle is left: current card reset to its default, target panel
    /// opened, this frame hidden, time scale set back to 1, dungeon exit sent, fight left, game
    /// resumed and all frame UI hidden.
    /// </summary>
    void GotoPanel(string panelName)
    {
        //UI跳转默认是Cell
        CardMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
        MainPanelMgr.gotoPanel(panelName);
        gameObject.SetActive(false);
        CoreEntry.gTimeMgr.TimeScale = 1.0f;

        NetLogicGame netLogic = NetLogicGame.Instance;
        netLogic.sendExitFuben();

        CoreEntry.leaveFight();
        CoreEntry.gGameMgr.resumeGame();
        FrameManager.FM.HideAllUI();
    }

    /// <summary>
    /// Unlike GotoPanel, this sends no dungeon exit itself and leaves that to GameMgr.QuitGame,
    /// then hides the frames and unregisters the conquer task messages.
    /// </summary>
    public void OnReturnClick(GameObject obj)
    {
		GameMgr.QuitGame();
		
		gameObject.SetActive(false);

		FrameManager.FM.HideAllUI();
		ConquerTaskMgr.Instance.UnRegisterMsg();
    }
}
