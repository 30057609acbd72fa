/*
 * Shows the result panel for a conquest-mode stage when the server pushes a stage result. A static
 * listener, added through StaticEventRegister, ignores results from other map types and stores win
 * or loss in a static flag. It then loads and shows the frame and fills the panel instance:
 * dropped items and score on a win, the fail view otherwise. When the panel is enabled after a
 * win, a timed sequence reveals the effect, the score, the items one at a time and finally the
 * continue button. The buttons leave the stage, either to an upgrade panel or to the panel that
 * was open before the fight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using Configs;

public class ConquerResult : MonoBehaviour
{
    public GameObject m_WinObj;
    public GameObject m_FailObj;
    public GameObject m_EffectObj;
    public UILabel m_Score;

    public Transform m_DropItemParent;
    public GameObject[] m_StrongBtns;
    public UIWidget m_GoNextBtn;

    /// <summary>
    /// Static because the event handler that sets it runs without an instance. OnEnable of the
    /// shown panel reads it to decide whether to play the win animation.
    /// </summary>
    private static bool m_IsWin = false;
    private string itemPrefabPath = "UI/Prefabs/StageResult/resultItem";
    /// <summary>
    /// Icons built by the latest InitItems. They are destroyed and rebuilt on each call, and
    /// ShowItems reveals them in this order.
    /// </summary>
    private List<RENNOTIA.DropItemIcon> mDropItemList = new List<RENNOTIA.DropItemIcon>();

    /// <summary>
    /// Must be called before a result arrives or the panel never appears. StaticEventUnRegister
    /// removes the same static handler, so the two calls pair up.
    /// </summary>
    public static void StaticEventRegister()
    {
        RENNOTIA.CoreEntry.gEventMgr.AddListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
    }
    public static void StaticEventUnRegister()
    {
        RENNOTIA.CoreEntry.gEventMgr.RemoveListener(RENNOTIA.GameEvent.GE_MSG_FUBEN_SYNRESULT, OnServerPushItemData);
    }

    /// <summary>
    /// 服务器推送掉落数据
    /// </summary>
    /// <param name="ge"></param>
    /// <param name="paramter"></param>
    private static void OnServerPushItemData(RENNOTIA.GameEvent ge, RENNOTIA.EventParameter paramter)
    {
        // Results from other modes arrive through the same event, so the current map's function
        // system is checked first. Anything outside conquest mode is ignored.
        MapDesc mapDesc = CsvLoader.GetRecordMapDesc(RENNOTIA.MainRole.Instance.mapid);
        if (mapDesc == null || mapDesc.functionSystem != (int)MapDesc.FunctionSystemEnum.CONQUERTHEWORLD)
            return;
        RENNOTIA.MsgData_sSynFuBenResultAndLevelChange data = paramter.msgParameter as RENNOTIA.MsgData_sSynFuBenResultAndLevelChange;
        // Grade zero means failure and any nonzero grade counts as a win. The flag is set before
        // the frame is loaded and shown so that OnEnable sees this outcome.
        m_IsWin = data.award.grade != 0;
        RENNOTIA.FrameManager.FM.LoadUIWithName("ConquerTheWorld/ConquerResult", FRAMESTRATA_T.FS_MAX_STRATA, true, false);
        RENNOTIA.FrameManager.FM.ShowUIByName("ConquerTheWorld/ConquerResult");
        RENNOTIA.FrameManager.FM.HideAllUIExceptFrame("ConquerTheWorld/ConquerResult");
        GameObject objConquerResult;
        // If the frame can't be found, no panel is filled and the analytics record below is not
        // sent either.
        if (!RENNOTIA.FrameManager.FM.QueryFrameWithName("ConquerTheWorld/ConquerResult", out objConquerResult))
            return;
        ConquerResult result = objConquerResult.GetComponent<ConquerResult>();
        if (data.award.grade != 0)
        {
            // InitItems runs after the frame is shown, so ShowAnimation may already have started.
            // That coroutine waits 0.2, 0.3, 0.3 and 0.3 seconds, about 1.1 seconds in all, before
            // ShowItems reads the list, so the icons built here exist by then.
            result.InitItems(data.award);
            // The score shown comes from the conquest task manager, not from the pushed message.
            result.m_Score.text = ConquerTaskMgr.Instance.Score.ToString();
            result.m_WinObj.SetActive(true);
            result.m_FailObj.SetActive(false);
        }
        else
        {
            result.m_FailObj.SetActive(true);
            result.m_WinObj.SetActive(false);
        }

        // Sends one analytics record per result with the actor, the map and a success or failure
        // state. The stage detail popup sends the matching start record under the same event name.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["actorId"] = MainRole.Instance.actorid.ToString();
        parameters["actorName"] = MainRole.Instance.name;
        parameters["mapId"] = mapDesc.iD.ToString();
        parameters["mapName"] = mapDesc.name;
        parameters["state"] = (data.award.grade != 0 ? "成功" : "失败");
        DataAnalyser.instance.OnEvent("征战天下闯关", parameters);
    }

	void Start ()
    {
        for (int i = 0; i < m_StrongBtns.Length; ++i)
        {
            // Each button's m_tagID picks which upgrade panel OnBtnStronger opens.
            UIEventListener.Get(m_StrongBtns[i]).onClick = OnBtnStronger;
        }
        UIEventListener.Get(m_GoNextBtn.gameObject).onClick = OnReturnClick;
	}

    void OnEnable()
    {
        CoreEntry.GameStart = false;
        for (int i = 0; i < m_StrongBtns.Length; ++i)
        {
            UIButton btn = m_StrongBtns[i].GetComponent<UIButton>();
            UISprite icon = m_StrongBtns[i].transform.FindChild("icon").GetComponent<UISprite>();
            UISprite text = m_StrongBtns[i].transform.FindChild("Sprite text").GetComponent<UISprite>();

            // Tags 0, 1 and 2 are checked against the same level thresholds that OnBtnStronger
            // uses. A button is therefore grey exactly when clicking it would only show the level
            // tip. Other tags are left untouched.
            switch(btn.m_tagID)
            {
                case 0:
                    if (MainRole.Instance.level >= UIConfig.LVL_CARD_LevelUp)
                    {
                        icon.color = Color.white;
                        text.color = Color.white;
                    }
                    else
                    {
                        icon.color = Color.gray;
                        text.color = Color.gray;
                    }
                    break;
                case 1:
                    if (MainRole.Instance.level >= UIConfig.LVL_Equip_JinJie)
                    {
                        icon.color = Color.white;
                        text.color = Color.white;
                    }
                    else
                    {
	                    icon.color = Color.gray;
	                    text.color = Color.gray;
                    }
                    break;
                case 2:
                    if (MainRole.Instance.level >= UIConfig.LVL_BingShu)
                    {
                        icon.color = Color.white;
                        text.color = Color.white;
                    }
                    else
                    {
	                    icon.color = Color.gray;
	                    text.color = Color.gray;
                    }
                    break;
                default:
                    break;
            }
        }


        // Only a win starts the reveal sequence.
        if (m_IsWin)
            StartCoroutine(ShowAnimation());
    }

    /// <summary>
    /// 初始奖励物品
    /// </summary>
    /// <param name="data"></param>
    public void InitItems(MsgData_sSynFuBenResult data)
    {
        // Icons from a previous result are destroyed first, so repeated results don't stack items.
        for (int i = 0; i < mDropItemList.Count; ++i)
            Destroy(mDropItemList[i].gameObject);
        mDropItemList.Clear();
        int index = 0;
        // Gold, when nonzero, takes the first slot as item record 1 and the award items follow.
        // Each slot sits 100 units right of the last and 4 depth steps above it. With gold and two
        // items, x is 0, 100 and 200 and the depth offsets are 0, 4 and 8.
        if (data.gold != 0)
        {
            ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(1);
            GameObject obj = NGUITools.AddChild(m_DropItemParent.gameObject, CoreEntry.gResLoader.Load(itemPrefabPath) as GameObject);
            NGUITools.AdjustDepth(obj, index * 4);
            DropItemIcon item = obj.GetComponent<DropItemIcon>();
            // Icons start hidden so that ShowItems can activate them one at a time.
            obj.SetActive(false);
            UIEventListener.Get(obj).onPress = OnItemPress;
            item.ItemCount = data.gold;
            item.ItemResID = itemDesc.itemID;
            obj.transform.localPosition = new Vector3(index * 100, 0, 0);
            mDropItemList.Add(item);
            index++;
        }
        for(int i = 0; i < data.item.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(m_DropItemParent.gameObject, CoreEntry.gResLoader.Load(itemPrefabPath) as GameObject);
            NGUITools.AdjustDepth(obj, index * 4);
            DropItemIcon item = obj.GetComponent<DropItemIcon>();
            obj.SetActive(false);
            UIEventListener.Get(obj).onPress = OnItemPress;
            MsgData_stFuBenAwardItem itemData = data.item[i];
            item.ItemCount = itemData.count;
            item.ItemResID = itemData.itemid;
            obj.transform.localPosition = new Vector3(index * 100, 0, 0);
            mDropItemList.Add(item);
            index++;
        }
    }

    private GameObject m_tipsDialog;
    /// <summary>
    /// A press shows a tip for the pressed icon and keeps the dialog in m_tipsDialog so the
    /// matching release can hide it.
    /// </summary>
    void OnItemPress(GameObject obj,  bool state)
    {
        if (state)
        {
            GameObject go =FrameManager.FM.LoadUIWithName("Tips/ItemTips",FRAMESTRATA_T.FS_FULLSCREEN_DIALOG) as GameObject;
            m_tipsDialog = go;
            ItemTips it = go.GetComponent<ItemTips>();

            Vector3 vecscrenpos;
            DropItemIcon item; 
        
            Vector3 objpos =obj.transform.position;
            vecscrenpos = new Vector3(objpos.x,obj.transform.position.y+10f,obj.transform.position.z);
            item = obj.GetComponent<DropItemIcon>();
            it.SetDetail(obj.transform.position,item.ItemResID);
            it.m_LabelNumber.text = item.itemCount.text;
            // After SetDetail receives the icon's position, the tip's local position is set to a
            // fixed value.
            it.transform.localPosition = new Vector3(0,0,-2111);

            go.SetActive(true);
  
        }
        else
        {
            m_tipsDialog.SetActive(false);
        }
    }

    /// <summary>
    /// 动画开始
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowAnimation()
    {
        // Hides the items, score and continue button so they can be revealed in steps. The
        // button's alpha starts at 0 for the fade-in at the end of ShowItems.
        m_DropItemParent.gameObject.SetActive(false);
        m_Score.gameObject.SetActive(false);
        m_GoNextBtn.alpha = 0.0f;
        m_GoNextBtn.gameObject.SetActive(false);
        // Waits 0.5 seconds in total, then slides the effect from x 0 to x -280 over 0.3 seconds.
        // The score appears 0.3 seconds later and the item reveal starts after another 0.3.
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.3f);

        Vector3 pos = new Vector3(0, -39.0f, 0);
        m_EffectObj.transform.localPosition = pos;
        pos.x = -280.0f;
        TweenPosition.Begin(m_EffectObj, 0.3f, pos);
        yield return new WaitForSeconds(0.3f);
        m_Score.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(ShowItems());
    }

    IEnumerator ShowItems()
    {
        m_DropItemParent.gameObject.SetActive(true);
        for (int i = 0; i < mDropItemList.Count; ++i)
        {
            DropItemIcon item = mDropItemList[i];
            item.gameObject.SetActive(true);
            // Each icon starts at six times its size and shrinks to normal in 0.2 seconds with a
            // sound. The loop waits for each tween, so n items take 0.2 × n seconds.
            item.gameObject.transform.localScale = new Vector3(6, 6, 7);
            TweenScale tweenScale = TweenScale.Begin(item.gameObject, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
            RENNOTIA.CoreEntry.gAudioMgr.PlayUISound(100062, null);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < mDropItemList.Count; ++i)
        {
            // Once the tweens are done, every icon widget is sized to 100 by 100.
            mDropItemList[i].GetComponent<UIWidget>().SetDimensions(100, 100);
        }
        // The continue button appears only after every item is shown, then fades to full alpha
        // over 0.8 seconds.
        m_GoNextBtn.gameObject.SetActive(true);
        TweenAlpha.Begin(m_GoNextBtn.gameObject, 0.8f, 1.0f);
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Opens the upgrade panel for the button's tag when the player's level meets its threshold.
    /// Otherwise it shows a tip with the required level.
    /// </summary>
    void OnBtnStronger(GameObject obj)
    {
        UIButton btn = obj.GetComponent<UIButton>();
        int id = btn.m_tagID;
        switch (id)
        {
            case 0:
                if (MainRole.Instance.level >= UIConfig.LVL_CARD_LevelUp)
                    GotoPanel("PanelCardUpgrade");
                else
                    Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_CARD_LevelUp), "onBtnUpgrades0");
                break;
            case 1:
                if (MainRole.Instance.level >= UIConfig.LVL_Equip_JinJie)
                    GotoPanel("EquipMainPanel");
                else
                    Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_Equip_JinJie), "onBtnUpgrades1");
                break;
            case 2:
                if (MainRole.Instance.level >= UIConfig.LVL_BingShu)
                    GotoPanel("BSBagPanel");
                else
                    Tips.SetTipsText(string.Format("{0}级开放", UIConfig.LVL_BingShu), "onBtnUpgrades2");
                break;
            default:break;
        }        
    }

    /// <summary>
    /// Leaves the stage for the named panel after resetting the current card selection to the
    /// default. It restores normal time scale, asks the server to exit the instance, leaves the
    /// fight, resumes the game and hides all UI.
    /// </summary>
    void GotoPanel(string panelName)
    {
        CardMgr.Instance.CurCardItemID = CardMgr.Instance.GetDefaultResID();
        MainPanelMgr.gotoPanel(panelName);
        this.gameObject.SetActive(false);
        CoreEntry.gTimeMgr.TimeScale = 1;

        NetLogicGame.Instance.sendExitFuben();
        CoreEntry.leaveFight();

        CoreEntry.gGameMgr.resumeGame();
        FrameManager.FM.HideAllUI();
    }

    /// <summary>
    /// Uses the same exit steps as GotoPanel but returns to the panel recorded on entering the
    /// fight. It also unregisters the conquest task messages.
    /// </summary>
    private void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.gotoPanel(CoreEntry.PanelNameBeforeEnterGame);
        this.gameObject.SetActive(false);
        CoreEntry.gTimeMgr.TimeScale = 1;

        NetLogicGame.Instance.sendExitFuben();
        CoreEntry.leaveFight();

        CoreEntry.gGameMgr.resumeGame();
        FrameManager.FM.HideAllUI();
        ConquerTaskMgr.Instance.UnRegisterMsg();
    }
}
