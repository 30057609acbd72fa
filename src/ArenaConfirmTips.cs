/*
 * Confirmation dialog shown before an arena challenge, listing the opponent's team. InitData binds
 * the OK and cancel callbacks and starts the Refresh coroutine. Refresh fills the grid either from
 * the robot config table or, for other ids, from actor data requested from the server and polled
 * until it arrives. Clicking the large background hides the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Configs;

/// <summary>
/// 竞技场确认提示
/// </summary>
public class ArenaConfirmTips : PanelBase
{
    private UILabel m_LabelText = null;
    public GameObject m_ButtonOK;   
    private GameObject m_ButtonCancel;

    private GameObject m_SmallBG;
    private GameObject m_BigBG;

    /// <summary>
    /// Holds one ArenaTeamItem per opponent card; Refresh empties it first so repeated calls do not
    /// stack items.
    /// </summary>
    private UIGrid m_Grid;        

    void Awake()
    {
        m_BigBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
        m_SmallBG = FindComponentDeepSearch<Transform>("小黄背景").gameObject;
        m_ButtonOK = FindComponentDeepSearch<Transform>("ButtonOK").gameObject;
        m_ButtonCancel = FindComponentDeepSearch<Transform>("ButtonCancel").gameObject;
        m_LabelText = FindComponentDeepSearch<UILabel>("LabelText");
        m_Grid = FindComponentDeepSearch<UIGrid>("Grid");
    }

    /// <summary>
    /// 初始化对手数据
    /// </summary>
    public void InitData(int actorId, UIEventListener.VoidDelegate confirmCallback = null, UIEventListener.VoidDelegate cancelCallback = null)
    {
        // Passing null for either callback leaves that button with no click handler.
        UIEventListener.Get(m_ButtonOK.gameObject).onClick = confirmCallback;
        UIEventListener.Get(m_ButtonCancel.gameObject).onClick = cancelCallback;

        StartCoroutine(Refresh(actorId));
    }

    IEnumerator Refresh(int actorId)
    {
        m_Grid.DestroyAll();

        CsvTable file = CsvMgr.Instance.loadFile("robot");

        // Ids up to the robot table's row count are treated as robots: with 50 rows, ids below 51
        // read the config and larger ids are fetched from the server.
        if (actorId < file.mList.Count + 1)
        {
            Configs.robot robot = Configs.CsvLoader.GetRecordrobot(actorId);

            m_LabelText.text = "挑战" + robot.name + "?";

            // cardId, carddisplaylev and starlevel are read at the same index, so the latter two
            // must be at least as long as cardId.
            for (int i = 0; i < robot.cardId.Length; ++i)
            {
                int cardId = robot.cardId[i];
                int viewLevel = robot.carddisplaylev[i];
                int startLevel = robot.starlevel[i];

                GameObject obj = NGUITools.AddChild(m_Grid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem"));
                ArenaTeamItem script = obj.GetComponent<ArenaTeamItem>();

                Configs.Card cardDesc = Configs.CsvLoader.GetRecordCard(cardId);
                CreatureDisplayDesc displayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);

                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, displayDesc.headIcon);
                // Quality sprites are named one above the config quality, e.g. quality 2 uses
                // sprite "3".
                script.m_SpriteQuality.spriteName = (cardDesc.quality + 1).ToString();
                script.m_JuexingLevel.gameObject.SetActive(false);
                script.m_LabelLevel.text = "Lv." + viewLevel;
                script.m_StarProgress.CurValue = startLevel;
            }
        }
        else
        {
            RENNOTIA.NetLogicGame.Instance.sendReqActorViewData((uint)actorId, RENNOTIA.eActorViewActorDataReqType.OnClickLook);

            // Polls every 0.1 s until the reply lands in ActorViewDict; if the dialog goes
            // inactive meanwhile, the coroutine ends without filling the grid.
            while (!RENNOTIA.GameMgr.ActorViewDict.ContainsKey(actorId))
            {
                if (this.gameObject.activeInHierarchy == false)
                {
                    yield break;
                }

                yield return new WaitForSeconds(0.1f);
            }

            RENNOTIA.MsgData_sActorViewActorData data = RENNOTIA.GameMgr.ActorViewDict[actorId];

            m_LabelText.text = "挑战" + data.actorname + "?";

            RENNOTIA.MsgData_TeamItem teamData = data.teams[14];
            // Only team slots with an id above zero are kept, in pos1 to pos3 order.
            List<int> idList = new List<int>();
            if (teamData.pos1 > 0)
                idList.Add(teamData.pos1);
            if (teamData.pos2 > 0)
                idList.Add(teamData.pos2);
            if (teamData.pos3 > 0)
                idList.Add(teamData.pos3);

            List<RENNOTIA.MsgData_stPetData> petList = new List<RENNOTIA.MsgData_stPetData>();
            // Pets are matched by petid slot by slot, so the grid follows slot order and a slot
            // with no matching pet adds nothing.
            for (int i = 0; i < idList.Count; ++i)
            {
                for (int j = 0; j < RENNOTIA.GameMgr.ActorViewDict[actorId].pets.Count; ++j)
                {
                    if (RENNOTIA.GameMgr.ActorViewDict[actorId].pets[j].petid == idList[i])
                    {
                        petList.Add(RENNOTIA.GameMgr.ActorViewDict[actorId].pets[j]);
                    }
                }
            }

            for (int i = 0; i < petList.Count; ++i)
            {
                RENNOTIA.MsgData_stPetData petData = petList[i];

                GameObject obj = NGUITools.AddChild(m_Grid.gameObject, (GameObject)RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/ArenaPanel/ArenaTeamItem"));
                ArenaTeamItem script = obj.GetComponent<ArenaTeamItem>();

                Configs.Card cardDesc = Configs.CsvLoader.GetRecordCard(petData.petid);
                CreatureDisplayDesc displayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);

                RENNOTIA.ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, displayDesc.headIcon);
                script.m_SpriteQuality.spriteName = (cardDesc.quality + 1).ToString();
                // The awakening level label shows only from star 8 upward.
                script.m_JuexingLevel.gameObject.SetActive(petData.star >= 8 ? true : false);
                script.m_JuexingLevel.text = petData.juexinglevel.ToString();
                script.m_LabelLevel.text = "Lv." + petData.level;
                script.m_StarProgress.CurValue = petData.star;
            }
        }

        m_Grid.Reposition();
    }

    void Start()
    {
        // Only the large background is wired here; OK and cancel get their handlers in InitData.
        UIEventListener.Get(m_BigBG).onClick = OnReturnButton;
    }

    public void OnReturnButton(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("ArenaConfirmTips", true);
    }
}
