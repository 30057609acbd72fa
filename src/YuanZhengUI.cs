/*
 * Runs a staged challenge panel. OnEnable asks the server for progress data, shows a wait dialog
 * and arms a five-second fallback. The data event cancels that fallback and runs UpdatePage, which
 * marks the stage list from the fubenprogress and awardprogress counters and picks the current
 * stage's target actor. A coroutine chain then destroys the old 3D models, waits, and loads either
 * a real player's lineup through a view request or a robot lineup from the robot table, filling up
 * to three top-info widgets and models. Awake must load the 3D panel before Start looks up its
 * roleParent children, and a successful award claim triggers a fresh data request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;

public class YuanZhengUI : PanelBase
{
    /// <summary>
    /// Indexed by display slot 0 to 2, parallel to roleParentArray and mModelObj; both role
    /// coroutines write into it by slot.
    /// </summary>
    public YuanZhengTopInfo[] m_RoleTopInfo;
    /// <summary>
    /// Holds the model shown in each slot, so that Update3dRole can destroy it before the next
    /// lineup loads.
    /// </summary>
    GameObject[] mModelObj = new GameObject[3];
    GameObject mPanel3D;
    public UILabel m_LabelResetTimes;
    public UIButton m_ButtonReset;

    public UILabel m_LabelProgress;
    public UIButton m_ButtonChallenge;
    public UIButton m_ButtonShop;
    public UILabel m_LabelPower;

    public UILabel m_LabelGateName;
    public UILabel m_LabelLevel;

    public UILabel m_LabelEnemyName;
    public UILabel m_LabelClubName;

    [HideInInspector]
    public GameObject[] roleParentArray = new GameObject[3];
    public UILabel m_LabelXiYuBi;
    public GameObject m_CurrencyObj;

    public GameObject m_SpriteChallenge;
    public GameObject m_SpriteGetAward;
    public GameObject m_SpriteFinish;
    public UILabel m_LabelNameCur;

    UIGrid m_GridStage;
    UIScrollView m_ScrollView;
    UILabel m_LabelNeedYuanBao;
    string ENEMY_NEW = "YZ_011";
    string ENEMY_PASS = "YZ_01";
    string BOX_OPEN = "GK_bx2_icon";
    /// <summary>
    /// UpdatePage uses BOX_CLOSE for the one reward waiting to be claimed and BOX_GETED for stages
    /// whose reward is already claimed.
    /// </summary>
    string BOX_CLOSE = "box_close";
    string BOX_GETED = "box_open";
    /// <summary>
    /// After Start reverses it, element i is the list item for stage i+1, so progress counters can
    /// index it directly.
    /// </summary>
    private List<YuanZhengStageItem> m_ItemList = new List<YuanZhengStageItem>();
    /// <summary>
    /// Clipoffset and ScrollPos are taken once in Awake as a baseline; FocusStage restores them
    /// before scrolling, so repeated focusing does not add up offsets.
    /// </summary>
    Vector2 Clipoffset;
    Vector3 ScrollPos;

    CommonTopBar m_CommonTopBar;

    void Awake()
    {
        m_GridStage = FindComponentDeepSearch<UIGrid>("Grid");
        m_ScrollView = FindComponentDeepSearch<UIScrollView>("Scroll View");
        m_LabelNeedYuanBao = FindComponentDeepSearch<UILabel>("LabelNeedYuanBao");

        // Read before any scrolling happens, so the stored values are the scroll view's starting
        // state.
        UIPanel uipanel1 = m_ScrollView.GetComponent<UIPanel>();
        Clipoffset = uipanel1.clipOffset;
        ScrollPos = m_ScrollView.transform.localPosition;
        load3D();
    }

    /// <summary>
    /// Clones the UI3D prefab under the given parent, or under the manager's UIRoot3d when none is
    /// given, and keeps it in mPanel3D for OnEnable, OnDisable and Start.
    /// </summary>
    public void load3D(GameObject where = null)
    {
        GameObject prefab3D = CoreEntry.gResLoader.Load("UI/Prefabs/YuanZheng/UI3D", 0f, string.Empty, true) as GameObject;
        // Activates the loaded prefab asset itself, so the clone made from it starts active.
        NGUITools.SetActive(prefab3D, true);

        if (where == null)
        {
            GameObject uiRoot3dObj = mPanelMgr.UIRoot3d;

            mPanel3D = NGUITools.AddChild(uiRoot3dObj, prefab3D);
        }
        else
        {
            mPanel3D = NGUITools.AddChild(where, prefab3D);
        }
        // Multiplies the prefab's own scale; a prefab authored at (1,1,1) ends up at
        // (300,300,300).
        mPanel3D.transform.localScale *= 300;

    }

    /// <summary>
    /// Spawns the card's model from its display model path with "_UI" appended, under the slot
    /// parent. It returns early with no model on a missing card or prefab. It then plays death or
    /// standby depending on progress and on the health already put into the slot's slider, so
    /// callers must set the slider before calling.
    /// </summary>
    void loadRoleModel(GameObject parentObj, RENNOTIA.BaseAttr cardData, int index)
    {
        Card mCard = cardData.CardRecord;
        if (mCard == null)
        {
            LogMgr.UnityError("mCard == null");
            return;
        }
        CreatureDisplayDesc mDesc = CsvLoader.GetRecordCreatureDisplayDesc(mCard.creatureID);
        string realPath = mDesc.modelPath + "_UI";
        GameObject prefabRole = CoreEntry.gResLoader.Load(realPath, 0f, string.Empty, true) as GameObject;
        if (prefabRole == null)
        {
            return;
        }
        // The prefab's rotation is reapplied as a local rotation, so the model keeps its authored
        // facing relative to the slot parent.
        Quaternion oldRotation = prefabRole.transform.rotation;
        GameObject roleModel = Instantiate(prefabRole) as GameObject;
        roleModel.transform.parent = parentObj.transform;
        roleModel.transform.localPosition = Vector3.zero;
        roleModel.transform.localScale = new Vector3(1, 1, 1);
        Quaternion posRotation = roleModel.transform.rotation;
        roleModel.transform.localRotation = oldRotation;
        // Replaces the temporary unit scale with the display description's scale.
        roleModel.transform.localScale = Vector3.one * cardData.CreatureDisplayDesc.sacle;
        parentObj.SetActive(true);

        Animation mAnimation = roleModel.gameObject.GetComponent<Animation>();

        // Stops any clip that started on instantiation, so the queued clip below plays right away.
        mAnimation.Stop();

        // Recorded so the next Update3dRole pass destroys this model.
        mModelObj[index] = roleModel;

        int challengeIndex = YuanZhengMgr.Instance.YuanZhengData.fubenprogress;
        int awardIndex = YuanZhengMgr.Instance.YuanZhengData.awardprogress;
        int targetlen = YuanZhengMgr.Instance.YuanZhengData.targetlist.Count;
        // Defenders show as dead when the current stage is beaten but its reward is unclaimed, or
        // when every target is done. For example, fubenprogress 3 with awardprogress 2, or
        // progress 5 of 5 targets, both play die001.
        if (awardIndex < challengeIndex || challengeIndex >= targetlen)
        {
            mAnimation.PlayQueued("die001");
            m_RoleTopInfo[index].m_AliveContainer.SetActive(false);
            m_RoleTopInfo[index].m_DeadContainer.SetActive(true);
        }
        else
        {
            if (m_RoleTopInfo[index].m_SliderHealth.CurValue > 0)
            {
                mAnimation.PlayQueued("standby");
                m_RoleTopInfo[index].m_AliveContainer.SetActive(true);
                m_RoleTopInfo[index].m_DeadContainer.SetActive(false);
            }
            else
            {
                mAnimation.PlayQueued("die001");
                m_RoleTopInfo[index].m_AliveContainer.SetActive(false);
                m_RoleTopInfo[index].m_DeadContainer.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        // The top bar appears after a 0.1 second delay; OnReturnPrePanel uses the bar stored by
        // DelayShowTopBar.
        Invoke("DelayShowTopBar", 0.1f);
        for (int i = 0; i < m_RoleTopInfo.Length; i++)
        {
            // Slots stay hidden until a role coroutine fills them, so a lineup with fewer than
            // three heroes leaves the extra slots empty.
            m_RoleTopInfo[i].gameObject.SetActive(false);
        }
        mPanel3D.SetActive(true);
        m_SpriteFinish.SetActive(false);
        // Each listener added here is removed in OnDisable, so repeated enabling does not stack
        // handlers.
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_YUANZHENG_GETAWARD, onGetAward);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRoleProperty);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_YUANZHENG_DATA, onGetYuanZhengData);
        NetLogicGame.Instance.sendReqYuanZhengData();
        MainPanelMgr.Instance.ShowDialog("WaitDialogEx");
        // Unless onGetYuanZhengData cancels it within five seconds, GetDataFailed leaves this
        // panel.
        Invoke("GetDataFailed", 5);
        m_LabelXiYuBi.text = MainRole.Instance.xiyubi.ToString();

        // Placeholder text; both role coroutines overwrite it with the actual enemy name.
        m_LabelEnemyName.text = "军团: 星河";
    }

    /// <summary>
    /// Fallback for a missing data reply: it switches to the HuoDong panel and shows a failure tip.
    /// </summary>
    void GetDataFailed()
    {
        PanelMgr.ShowPanel("HuoDong", true, null);
        Tips.SetTipsText("获取防守阵容数据失败", "GetDataFailed");
    }

    void OnDisable()
    {
        // Cancelling here keeps a closed panel from switching panels later.
        CancelInvoke("GetDataFailed");
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_YUANZHENG_GETAWARD, onGetAward);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAINROLE_PROPERTY, onMainRoleProperty);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_YUANZHENG_DATA, onGetYuanZhengData);
        // A null check guards the teardown in case the 3D panel was never created.
        if (mPanel3D != null)
        {
            mPanel3D.SetActive(false);
        }
    }

    private void onGetYuanZhengData(GameEvent ge, EventParameter parameter)
    {
        // Stops the failure fallback; the wait dialog is hidden at the end of the role coroutines,
        // not here.
        CancelInvoke("GetDataFailed");
        UpdatePage();
    }

    /// <summary>
    /// Shows a real player's defenders from ViewActorData. Pets with unknown cards, or whose first
    /// team position byte is below 1, are skipped, and filling stops at three slots. Health comes
    /// from TargetHPDict when present, otherwise the maximum. The power label shows the server's
    /// power value.
    /// </summary>
    IEnumerator UpdatePlayer3dRole()
    {
        m_LabelEnemyName.text = YuanZhengMgr.Instance.ViewActorData.actorname;

        List<PlayerAttr> qingYuanAttrs = ChallengeTeamManager.InitRemoteRealPlayerAttrList(YuanZhengMgr.Instance.ViewActorData);

        int j = 0;
        int power = 0;
        for (int i = 0; i < YuanZhengMgr.Instance.ViewActorData.pets.Count; i++)
        {
            MsgData_stPetData petData = YuanZhengMgr.Instance.ViewActorData.pets[i];
            Card cardDesc = CsvLoader.GetRecordCard(petData.petid);
            if (cardDesc == null)
            {
				continue;
			}
			// A first team position below 1 means the pet is not placed in the lineup, so it is
			// not shown.
			byte[] teampos = NetLogicGame.Instance.getTeamPos(petData.teamlist);
			if (teampos[0] < 1)
				continue;
            // j counts filled slots; once slots 0, 1 and 2 are used, the loop stops.
            if (j > 2)
            {
                break;
            }
            PlayerAttr attr = null;

            // The loop does not break on a match, so when ResIDs repeat, the last matching entry
            // is used.
            for (int k = 0; k < qingYuanAttrs.Count; k++)
            {
                if (qingYuanAttrs[k].ResID == petData.petid)
                {
                    attr = qingYuanAttrs[k];
                }
            }
            if (attr == null)
            {
                continue;
            }
            // Called before MaxHP and power are read for this hero.
            attr.SetQingYuanHeroes(qingYuanAttrs);
            m_RoleTopInfo[j].gameObject.SetActive(true);
            m_RoleTopInfo[j].m_Stars.CurValue = petData.star;
            m_RoleTopInfo[j].m_LabelLevel.text = petData.level.ToString();
            m_RoleTopInfo[j].m_SliderHealth.MaxValue = attr.MaxHP;
            string colorStr = AttrViewUtil.strColorStarLevel[attr.QualityTextIndex];
            m_RoleTopInfo[j].m_LabelName.text = colorStr + cardDesc.name;
            // The dictionary is keyed by byte, so in the default unchecked context a pet id of 300
            // looks up key 44.
            if (YuanZhengMgr.Instance.TargetHPDict.ContainsKey((byte)petData.petid))
            {
                m_RoleTopInfo[j].m_SliderHealth.CurValue = YuanZhengMgr.Instance.TargetHPDict[(byte)petData.petid];
            }
            else
            {
                m_RoleTopInfo[j].m_SliderHealth.CurValue = attr.MaxHP;
            }
            loadRoleModel(roleParentArray[j], attr, j);
            power += attr.GetPower();
            j++;
            // Spaces model loads 0.2 seconds apart.
            yield return new WaitForSeconds(0.2f);
        }
        m_LabelPower.text = YuanZhengMgr.Instance.ViewActorData.power.ToString();
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        yield break;
    }

    /// <summary>
    /// Shows a robot lineup from its table row. Each non-zero card id becomes a PlayerAttr with the
    /// card's starting equipment at the robot's equip level and zero stars. Heroes are grouped with
    /// SetQingYuanHeroes only after all are built. The power label shows the row's score.
    /// </summary>
    IEnumerator UpdateRobot3dRole(int actorId)
    {
		robot mRobot = CsvLoader.GetRecordrobot(actorId);
        m_LabelEnemyName.text = mRobot.name;
        List<PlayerAttr> qingYuanAttrs = new List<PlayerAttr>();
        int power = 0;
        for (int i = 0; i < mRobot.cardId.Length; i++)
        {
            // A zero id is an empty lineup position; its slot stays hidden.
            if (mRobot.cardId[i] == 0)
            {
                continue;
            }
            Card itemData = CsvLoader.GetRecordCard(mRobot.cardId[i]);
            PlayerAttr attr = new PlayerAttr(mRobot.cardId[i]);
            List<ItemDataInfo> itemInfoList = new List<ItemDataInfo>();
            for (int k = 0; k < itemData.initequip.Length; k++)
            {
                int equipId = itemData.initequip[k];
                int equipLv = mRobot.equiplevel;
                int equipStars = 0;

                ItemDataInfo itemDataInfo = new ItemDataInfo();
                itemDataInfo.CardJob = itemData.cardJob;
                itemDataInfo.ItemID = equipId;
                itemDataInfo.ItemConfig = CsvLoader.GetRecordItemDesc(equipId);
                // Equipment and bingshu items both take the robot's equip level and zero stars;
                // other categories keep their default attributes.
                if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_EQUIP)
                {
                    itemDataInfo.ItemEquipAttr.mLevel = equipLv;
                    itemDataInfo.ItemEquipAttr.mStarLevel = equipStars;
                }
                else if (itemDataInfo.ItemConfig.category == (int)ITEMTYPE.ITEMTYPE_BINGSHU)
                {
                    itemDataInfo.ItemEquipAttr.mLevel = equipLv;
                    itemDataInfo.ItemEquipAttr.mStarLevel = equipStars;
                }
                itemInfoList.Add(itemDataInfo);
            }
            attr.setAllEquipInfo(itemInfoList);
            qingYuanAttrs.Add(attr);
            attr.SetLevel(mRobot.cardlev[i]);
            attr.SetStarLevel(mRobot.starlevel[i]);
            attr.setExp(1);
            attr.setServerID(mRobot.cardId[i]);

            // The slot is the card's position in cardId, not a running count, so cardId {5, 0, 7}
            // fills slots 0 and 2.
            m_RoleTopInfo[i].gameObject.SetActive(true);
            m_RoleTopInfo[i].m_Stars.CurValue = mRobot.starlevel[i];
            m_RoleTopInfo[i].m_LabelLevel.text = mRobot.cardlev[i].ToString();
            m_RoleTopInfo[i].m_SliderHealth.MaxValue = attr.MaxHP;

            string colorStr = AttrViewUtil.strColorStarLevel[attr.QualityTextIndex];
            m_RoleTopInfo[i].m_LabelName.text = colorStr + itemData.name;
            if (YuanZhengMgr.Instance.TargetHPDict.ContainsKey((byte)mRobot.cardId[i]))
            {
                m_RoleTopInfo[i].m_SliderHealth.CurValue = YuanZhengMgr.Instance.TargetHPDict[(byte)mRobot.cardId[i]];
            }
            else
            {
                m_RoleTopInfo[i].m_SliderHealth.CurValue = attr.MaxHP;
            }

            loadRoleModel(roleParentArray[i], attr, i);
            power += attr.GetPower();
            // Loads one model per frame.
            yield return null;
        }
        for (int i = 0; i < qingYuanAttrs.Count; i++ )
        {
            qingYuanAttrs[i].SetQingYuanHeroes(qingYuanAttrs);
        }
        power = mRobot.score;
        m_LabelPower.text = power.ToString();
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");
        yield break;
    }

    // 防守阵容最多3个英雄
    IEnumerator Update3dRole(int actorId)
    {
        for (int i = 0; i < mModelObj.Length; i++)
        {
            Destroy(mModelObj[i]);
            yield return null;
        }
        StartCoroutine(GetContextAndUpdate(actorId));
    }

    /// <summary>
    /// After a 0.4 second pause, ids larger than the robot table's row count are treated as real
    /// players and the rest as robots. With 50 rows, id 50 loads the robot row and id 51 requests
    /// player data. The player branch polls ViewDict every 0.1 seconds and ends only when the reply
    /// arrives or the panel goes inactive.
    /// </summary>
    IEnumerator GetContextAndUpdate(int actorId)
    {
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < m_RoleTopInfo.Length; i++)
        {
            m_RoleTopInfo[i].gameObject.SetActive(false);
        }

        // 小于robot.csv最后的id,用数据
        CsvTable mTable = CsvMgr.Instance.loadFile("robot");
        if (actorId > mTable.mList.Count)
        {//真实玩家数据
            NetLogicGame.Instance.sendReqActorViewData((uint)actorId, eActorViewActorDataReqType.OnClickLook);
            YuanZhengMgr.Instance.IsRealPlayer = true;
            // Waits for the view reply to be stored under the requested actor id.
            while (!YuanZhengMgr.Instance.ViewDict.ContainsKey((uint)actorId))
            {
                if (!gameObject.activeInHierarchy)
                {
                    yield break;
                }
                yield return new WaitForSeconds(0.1f);
            }
            YuanZhengMgr.Instance.ViewActorData = YuanZhengMgr.Instance.ViewDict[(uint)actorId];
            StartCoroutine(UpdatePlayer3dRole());
        }
        else
        {
            YuanZhengMgr.Instance.RobotPlayerDesc = CsvLoader.GetRecordrobot(actorId);
            YuanZhengMgr.Instance.IsRealPlayer = false;
            StartCoroutine(UpdateRobot3dRole(actorId));
        }
    }

    /// <summary>
    /// Refreshes the currency, the next reset's cost (the BuyTili row for resettime+1, hidden when
    /// missing or zero) and the remaining resets. It then repaints the stage list and starts
    /// loading the current stage's enemy.
    /// </summary>
    void UpdatePage()
    {
        m_LabelXiYuBi.text = MainRole.Instance.xiyubi.ToString();
        BuyTili mTili = CsvLoader.GetRecordBuyTili(YuanZhengMgr.Instance.YuanZhengData.resettime + 1);
        if (mTili != null)
        {
            if (mTili.resetZhengZhanZianXia_yuanbao > 0)
            {
                m_LabelNeedYuanBao.gameObject.SetActive(true);
                m_LabelNeedYuanBao.text = mTili.resetZhengZhanZianXia_yuanbao.ToString();
            }
            else
            {
                m_LabelNeedYuanBao.gameObject.SetActive(false);
            }
        }
        else
        {
            m_LabelNeedYuanBao.gameObject.SetActive(false);
        }
        int resettimes = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel).param1_7;
        // The VIP row's param1_7 is the allowance; for example, an allowance of 3 with 1 used
        // shows 2.
        m_LabelResetTimes.text = string.Format("剩余重置次数: {0}", resettimes - YuanZhengMgr.Instance.YuanZhengData.resettime);

        int challengeIndex = YuanZhengMgr.Instance.YuanZhengData.fubenprogress;
        int awardIndex = YuanZhengMgr.Instance.YuanZhengData.awardprogress;
        int battle3dId = 1;
        int targetlen = YuanZhengMgr.Instance.YuanZhengData.targetlist.Count;
        // Scrolls to the relevant stage after half a second.
        Invoke("FocusStage", 0.5f);
        // First clears every item: stages before awardIndex show a claimed box, and later ones
        // hide the box. Then exactly one item is marked as current below.
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            if (i < awardIndex)
            {
                m_ItemList[i].m_SpriteBox.gameObject.SetActive(true);
                m_ItemList[i].m_SpriteBox.spriteName = BOX_GETED;
                m_ItemList[i].m_SpriteHint.gameObject.SetActive(false);
            }
            else
            {
                m_ItemList[i].m_SpriteBox.gameObject.SetActive(false);
            }
            CommonTools.SetRenderActive(m_ItemList[i].m_LabelName.transform, true);
            CommonTools.SetRenderActive(m_ItemList[i].m_LabelNameCur.transform, false);
            CommonTools.SetRenderActive(m_ItemList[i].m_FightFlag, false);
        }
        List<object> mList = CsvMgr.Instance.getTable("Yuanzheng").mList;

        // Progress 0: stage 1 is current, against targetlist[0].
        if (challengeIndex < 1)
        {
            battle3dId = YuanZhengMgr.Instance.YuanZhengData.targetlist[0];
            YuanZhengMgr.Instance.ChallengeIndex = 1;
            StartCoroutine(Update3dRole(battle3dId));
            m_LabelProgress.text = string.Format("{0}", 1);
            m_LabelGateName.text = (mList[0] as Yuanzheng).name;
            m_SpriteFinish.SetActive(false);

            CommonTools.SetRenderActive(m_ItemList[0].m_LabelName.transform, false);
            CommonTools.SetRenderActive(m_ItemList[0].m_LabelNameCur.transform, true);
            CommonTools.SetRenderActive(m_ItemList[0].m_FightFlag, true);
            m_LabelNameCur.text = string.Format("第{0}/{1}关", 1, mList.Count);
            return;
        }
        // Progress of 100 or more leaves the stage area as reset above and loads no enemy.
        if (challengeIndex < 100)
        {
            YuanZhengMgr.Instance.ChallengeIndex = challengeIndex + 1;
            // Equal counters mean every cleared stage has been claimed. The next stage is current:
            // progress 2 shows stage 3 against targetlist[2], unless all targets are done.
            if (challengeIndex == awardIndex)
            {
                if (challengeIndex < targetlen)
                {
                    m_LabelProgress.text = string.Format("{0}", challengeIndex + 1);
                    battle3dId = YuanZhengMgr.Instance.YuanZhengData.targetlist[challengeIndex];
                    m_LabelGateName.text = (mList[challengeIndex] as Yuanzheng).name;
                    StartCoroutine(Update3dRole(battle3dId));
                    CommonTools.SetRenderActive(m_ItemList[challengeIndex].m_LabelName.transform, false);
                    CommonTools.SetRenderActive(m_ItemList[challengeIndex].m_LabelNameCur.transform, true);
                    CommonTools.SetRenderActive(m_ItemList[challengeIndex].m_FightFlag, true);

                    m_LabelNameCur.text = string.Format("第{0}/{1}关", challengeIndex + 1, mList.Count);
                }
                else
                {
                    // Everything is cleared: the finish sprite shows, and the last stage and its
                    // lineup stay on screen.
                    m_SpriteFinish.SetActive(true);
                    m_LabelProgress.text = string.Format("{0}", targetlen);
                    battle3dId = YuanZhengMgr.Instance.YuanZhengData.targetlist[targetlen - 1];
                    m_LabelGateName.text = (mList[targetlen - 1] as Yuanzheng).name;
                    CommonTools.SetRenderActive(m_ItemList[targetlen - 1].m_LabelName.transform, false);
                    CommonTools.SetRenderActive(m_ItemList[targetlen - 1].m_LabelNameCur.transform, true);
                    m_LabelNameCur.text = string.Format("第{0}/{1}关", targetlen, mList.Count);
                    StartCoroutine(Update3dRole(battle3dId));
                }
            }
            else
            {
                // The last cleared stage is unclaimed: it stays shown with its dead lineup. The
                // closed box and hint go on item awardIndex, which is that same stage when
                // awardprogress is one behind. For example, progress 3 and award 2 put the box on
                // stage 3.
                m_LabelProgress.text = string.Format("{0}", challengeIndex);
                battle3dId = YuanZhengMgr.Instance.YuanZhengData.targetlist[challengeIndex - 1];
                m_LabelGateName.text = (mList[challengeIndex - 1] as Yuanzheng).name;
                CommonTools.SetRenderActive(m_ItemList[challengeIndex - 1].m_LabelName.transform, false);
                CommonTools.SetRenderActive(m_ItemList[challengeIndex - 1].m_LabelNameCur.transform, true);

                m_LabelNameCur.text = string.Format("第{0}/{1}关", challengeIndex, mList.Count);
                StartCoroutine(Update3dRole(battle3dId));
                m_ItemList[awardIndex].m_SpriteBox.gameObject.SetActive(true);
                m_ItemList[awardIndex].m_SpriteBox.spriteName = BOX_CLOSE;
                m_ItemList[awardIndex].m_SpriteHint.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Restores the baseline scroll state, then moves by (targetlen - awardIndex - 1) cell heights.
    /// For example, 10 targets with awardIndex 2 move 7 cells. Start adds items from the last stage
    /// downward, so lower stages sit further down the grid.
    /// </summary>
    private void FocusStage()
    {
        int challengeIndex = YuanZhengMgr.Instance.YuanZhengData.fubenprogress;
        int awardIndex = YuanZhengMgr.Instance.YuanZhengData.awardprogress;
        int targetlen = YuanZhengMgr.Instance.YuanZhengData.targetlist.Count;
        UIPanel uipanel1 = m_ScrollView.GetComponent<UIPanel>();
        uipanel1.clipOffset = Clipoffset;
        m_ScrollView.transform.localPosition = ScrollPos;
        m_ScrollView.MoveRelative(new Vector3(0, (targetlen - awardIndex - 1) * m_GridStage.cellHeight));
        // Clamps the move, so large offsets at either end stay within the list's bounds.
        m_ScrollView.RestrictWithinBounds(true, m_ScrollView.canMoveHorizontally, m_ScrollView.canMoveVertically);
        m_GridStage.repositionNow = true;
    }

    // Use this for initialization
    void Start()
    {
        // Empties the grid before adding the top item and one item per Yuanzheng table row.
        m_GridStage.DestroyAll();
        m_ItemList.Clear();
        NGUITools.AddChild(m_GridStage.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/YuanZheng/YuanZhengStageTop", typeof(GameObject), 0f, string.Empty) as GameObject);
        // Items are added from the last row to the first, so the highest stage is at the top of
        // the grid; the Reverse call after the loop restores ascending stage order in m_ItemList.
        for (int i = CsvMgr.Instance.getTable("Yuanzheng").mList.Count - 1; i > -1; i--)
        {
            GameObject itemObj = NGUITools.AddChild(m_GridStage.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/YuanZheng/YuanZhengStageItem", typeof(GameObject), 0f, string.Empty) as GameObject);
            UIEventListener.Get(itemObj).onClick = OnAwardClick;
            // Each item is named by its zero-based stage index.
            itemObj.name = i.ToString();
            YuanZhengStageItem item = itemObj.GetComponent<YuanZhengStageItem>();
            Yuanzheng data = CsvMgr.Instance.getTable("Yuanzheng").mList[i] as Yuanzheng;
            item.m_SpriteBox.gameObject.SetActive(false);
            item.m_LabelName.text = string.Format("第{0}关 {1}", i + 1, (data as Yuanzheng).name);
            item.m_LabelNameCur.text = string.Format("第{0}关 {1}", i + 1, (data as Yuanzheng).name);
            // Odd indices (stages 2, 4, ...) turn the background 180 degrees around Y and shift
            // the box, name and flag right, so alternate rows are mirrored.
            if (i % 2 == 1)
            {
                item.m_StageBg.localPosition = new Vector3(125, 0, 0);
                item.m_StageBg.localEulerAngles = new Vector3(0, 180, 0);
                item.m_NameBg.localPosition = new Vector3(155, -56, 0);
                item.m_SpriteBox.transform.localPosition = new Vector3(130, 15, 0);
                item.m_FightFlag.localPosition = new Vector3(130, 0, 0);
            }

            m_ItemList.Add(item);
        }
        m_ItemList.Reverse();

        for (int i = 0; i < 3; i++)
        {
            // Needs children named roleParent1 to roleParent3 in the UI3D prefab; if one is
            // missing, the call to .gameObject throws.
            roleParentArray[i] = mPanel3D.transform.FindChild("roleParent" + (i + 1)).gameObject;
        }

        UIEventListener.Get(m_ButtonReset.gameObject).onClick = OnResetClick;
        // Going through an EventDelegate with a preset parameter lets OnChallengeClick receive the
        // challenge button object.
        EventDelegate ed = new EventDelegate(this, "OnChallengeClick");
        // 传入需要的参数 
        ed.parameters[0] = new EventDelegate.Parameter();
        ed.parameters[0].obj = m_ButtonChallenge.gameObject;
        EventDelegate.Add(m_ButtonChallenge.onClick, ed);
        UIEventListener.Get(m_ButtonShop.gameObject).onClick = OnShopClick;
        UIEventListener.Get(m_CurrencyObj).onPress = OnPressCurrency;
    }

    /// <summary>
    /// Subtracts used resets from the VIP allowance and sends a reset request unless the result is
    /// negative.
    /// </summary>
    private void OnResetClick(GameObject obj)
    {
        int resettimes = CsvLoader.GetRecordVIPEffect(MainRole.Instance.viplevel).param1_7;
        int leftTimes = resettimes - YuanZhengMgr.Instance.YuanZhengData.resettime;
        if (leftTimes < 0)
        {
            Tips.SetTipsText("次数达到上限，提升VIP等级可以增加重置次数", "OnBuyTimesClick");
            return;
        }
        NetLogicGame.Instance.sendReqYuanZhengReset();
    }

    /// <summary>
    /// Only the item whose hint is active can claim, which UpdatePage sets only on item awardIndex.
    /// The request asks for reward number awardprogress+1, which must fit in a byte.
    /// </summary>
    private void OnAwardClick(GameObject obj)
    {
        YuanZhengStageItem item = obj.GetComponent<YuanZhengStageItem>();
        if (item.m_SpriteHint.gameObject.activeInHierarchy)//是否可领取奖励
        {
			NetLogicGame.Instance.sendReqYuanZhengGetAward((byte)(YuanZhengMgr.Instance.YuanZhengData.awardprogress + 1));
        }
    }

    /// <summary>
    /// Refuses while a cleared stage's reward is unclaimed (below 100 progress, counters differ) or
    /// when progress equals the number of targets; otherwise opens the ChallengeReady dialog.
    /// </summary>
    private void OnChallengeClick(GameObject obj)
    {
        int challengeIndex = YuanZhengMgr.Instance.YuanZhengData.fubenprogress;
        int awardIndex = YuanZhengMgr.Instance.YuanZhengData.awardprogress;
		if( challengeIndex < 100 && challengeIndex != awardIndex)
        {
            Tips.SetTipsText("奖励还没领取哦", "OnChallengeClick");
            return;
        }
        int targetLen = YuanZhengMgr.Instance.YuanZhengData.targetlist.Count;
        if (challengeIndex == targetLen)
        {
            Tips.SetTipsText("你已通关西域", "OnPKClick");
            return;
        }
        ChallengeReady mPanel = MainPanelMgr.Instance.ShowDialog("ChallengeReady") as ChallengeReady;
    }

    private void OnEnemyClick(GameObject obj)
    {
    }

    /// <summary>
    /// Sends the same claim request as OnAwardClick, without checking the hint.
    /// </summary>
    void OnBoxClick(GameObject obj)
    {
        NetLogicGame.Instance.sendReqYuanZhengGetAward((byte)(YuanZhengMgr.Instance.YuanZhengData.awardprogress + 1));
    }

    /// <summary>
    /// A result of 0 counts as success. The gold goes in as id 1 (and is logged), the xiyubi amount
    /// as id 6384, and the message's own item follows; all three are shown. Data is then requested
    /// again with the same wait and fallback as OnEnable, so UpdatePage redraws. Other results do
    /// nothing.
    /// </summary>
    void onGetAward(GameEvent ge, EventParameter parameter)
    {
        MsgData_sYuanZhengGetAward msg = parameter.msgParameter as MsgData_sYuanZhengGetAward;
        if (msg.result == 0)//成功
        {
            GetItemTips mPanel = MainPanelMgr.Instance.GetPanel("GetItemTips") as GetItemTips;
            List<MsgData_sAwardItem> list = new List<MsgData_sAwardItem>();
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = 1;
            item.itemcnt = msg.gold;
            DataAnalyser.instance.Coin_Get("远征领奖", DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
            list.Add(item);
            item = new MsgData_sAwardItem();
            item.itemid = 6384;
            item.itemcnt = msg.xiyubi;
            list.Add(item);
            item = new MsgData_sAwardItem();
            item.itemid = msg.itemid;
            item.itemcnt = msg.itemcnt;
            list.Add(item);
            GetItemTips.SetTipsItem(list, "获得物品");

            NetLogicGame.Instance.sendReqYuanZhengData();
            MainPanelMgr.Instance.ShowDialog("WaitDialogEx");
            Invoke("GetDataFailed", 5);
        }
    }

    void onMainRoleProperty(GameEvent ge, EventParameter parameter)
    {
        // Keeps the currency label in step with main role property changes.
        m_LabelXiYuBi.text = MainRole.Instance.xiyubi.ToString();
    }

    void OnShopClick(GameObject obj)
    {
        // The store type is set before the mall panel is shown.
        CommonMallUI.m_StoreType = 2;
        MainPanelMgr.Instance.ShowPanel("CommonMallUI");
    }

    /// <summary>
    /// Pressing shows the tooltip for item 6384 at the currency widget, and releasing hides it.
    /// </summary>
    void OnPressCurrency(GameObject obj, bool state)
    {
        if (state)
        {
            ItemTips mItemTips = (ItemTips)MainPanelMgr.Instance.ShowDialog("ItemTips");
            Vector3 pos = new Vector3(obj.transform.position.x, obj.transform.position.y + 10, obj.transform.position.z);
            mItemTips.SetDetail(obj.transform.position, 6384);
        }
        else
        {
            MainPanelMgr.Instance.HideDialog("ItemTips");
        }
    }

    public override string getPanelName()
    {
        return "过关斩将";
    }

    /// <summary>
    /// Returning to a previous mall panel is redirected to HuoDong. HuoDong is also the fallback
    /// when ReturnPrePanel reports failure.
    /// </summary>
    public void OnReturnClick()
    {
        string name = MainPanelMgr.Instance.GetPrePanelName();
        if (name != null && name.Equals("CommonMallUI"))
        {
            PanelMgr.ShowPanel("HuoDong", true, null);
            return;
        }
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            PanelMgr.ShowPanel("HuoDong", true, null);
        }
    }

    /// <summary>
    /// Plays the top bar's leave animation, then waits ANIM_TIME before the actual return. This
    /// relies on DelayShowTopBar having stored the bar.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    /// <summary>
    /// Same target choice as OnReturnClick, run after the animation delay.
    /// </summary>
    void DelayReturn()
    {
        if ("CommonMallUI".Equals(MainPanelMgr.Instance.GetPrePanelName()))
        {
            PanelMgr.ShowPanel("HuoDong", true, null);
            return;
        }
        if (!MainPanelMgr.Instance.ReturnPrePanel())
        {
            PanelMgr.ShowPanel("HuoDong", true, null);
        }
    }

    void DelayShowTopBar()
    {
        // Stores the bar that OnReturnPrePanel animates on leaving.
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar") as CommonTopBar;
    }
}
