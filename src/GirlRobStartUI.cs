/*
 * Shows the target of a rob or BB attempt: name, level, power, girl icon, prize items, team cards
 * and a live countdown. Clicking rob opens the team setup dialog. InitData must be called first,
 * and it uses the actor id to choose between two kinds of target. A robot is filled at once from
 * the robot table. A real player's view data is requested from the server and filled later by the
 * FillData coroutine. Both paths store the target in GirlMgr, and OnRobClick hands that to
 * PvpPlayerDataSource. While the panel is enabled, CountDownTick lowers the remaining time from
 * InitData once a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Configs;
using System;
using RENNOTIA;

public class GirlRobStartUI : PanelBase
{
    public UISprite m_SpriteIcon;
    public UISprite m_SpriteQuality;

    public UIButton m_ButtonRob;

    public UIGrid m_Grid;

    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelGuildName;
    public UILabel m_LabelLeftTime;
    public UILabel m_LabelResource;
    public UILabel m_LabelPower;

    public GameObject m_BigBG;

    ROB_TYPE m_RobType;

    /// <summary>
    /// Last data passed to InitData; OnRobClick reads its actor id and girl id, so InitData must
    /// run before the rob button is clicked.
    /// </summary>
    MsgData_StBeautyRobData m_Data;

    /// <summary>
    /// Seconds until the journey ends, set by InitData and lowered by CountDownTick; the display
    /// stops changing once it reaches zero.
    /// </summary>
    int m_LeftTime;

    void Awake()
    {
        m_SpriteIcon = FindComponentDeepSearch<UISprite>("SpriteIcon");
        m_SpriteQuality = FindComponentDeepSearch<UISprite>("SpriteQuality");
        m_ButtonRob = FindComponentDeepSearch<UIButton>("ButtonRob");
        m_Grid = FindComponentDeepSearch<UIGrid>("Grid");

        m_LabelName = FindComponentDeepSearch<UILabel>("LabelName");
        m_LabelLevel = FindComponentDeepSearch<UILabel>("LabelLevel");
        m_LabelGuildName = FindComponentDeepSearch<UILabel>("LabelGuildName");
        m_LabelLeftTime = FindComponentDeepSearch<UILabel>("LabelLeftTime");
        m_LabelResource = FindComponentDeepSearch<UILabel>("LabelResource");
        m_LabelPower = FindComponentDeepSearch<UILabel>("LabelPower");

        // The large background also acts as the return button, wired in Start.
        m_BigBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;

    }

    // Use this for initialization
    void Start()
    {
        //抢劫
        UIEventListener.Get(m_ButtonRob.gameObject).onClick = OnRobClick;

        //返回
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;

    }

    void OnRobClick(GameObject obj)
    {
        CsvTable csvTable = CsvMgr.Instance.loadFile("robot");
        // Uses the same robot test as InitData. For a real player, GirlMgr's ViewActorData is only
        // set once FillData finds the reply, so a click before that passes whatever GirlMgr held
        // before.
        if (m_Data.actorid <= csvTable.Count)
        {
            PvpPlayerDataSource.Instance.RobotPlayerDesc = GirlMgr.Instance.RobotPlayerDesc;
            PvpPlayerDataSource.Instance.IsRealPlayer = false;
        }
        else
        {
            PvpPlayerDataSource.Instance.ViewActorData = GirlMgr.Instance.ViewActorData;
            PvpPlayerDataSource.Instance.IsRealPlayer = true;
        }

        GirlMgr.Instance.JourneyGirlId = (int)m_Data.beautyid;

        JourneyTeamSetUI journeyTeamSetUI = MainPanelMgr.Instance.ShowDialog("JourneyTeamSetUI", true) as JourneyTeamSetUI;

        journeyTeamSetUI.RobType = m_RobType;
    }

    /// <summary>
    /// Clears every label and the card grid, then fills the panel for one target. ROB sets
    /// GirlMgr's type field to 0 and BB sets it to 1; any other value leaves that field unchanged.
    /// </summary>
    public void InitData(MsgData_StBeautyRobData data, ROB_TYPE type = ROB_TYPE.ROB)
    {
        m_Data = data;

        m_LabelGuildName.text = string.Empty;
        m_LabelLevel.text = string.Empty;
        m_LabelName.text = string.Empty;
        m_LabelLeftTime.text = string.Empty;
        m_LabelResource.text = string.Empty;
        m_LabelPower.text = string.Empty;

        //清掉英雄 重新加载
        m_Grid.DestroyAll();

        //战斗需要的
        GirlMgr.Instance.LastFuckGirlId = (int)data.beautyid;
        m_RobType = type;
        if (type == ROB_TYPE.ROB)
        {
            GirlMgr.Instance.FuckType = 0;
        }
        else if (type == ROB_TYPE.BB)
        {
            GirlMgr.Instance.FuckType = 1;
        }
        //掉落
        BeautyTravelPrize prizeRecord = GirlMgr.gTravelPrizeMap[GirlMgr.Instance.LastFuckGirlId][data.timetype / 4 - 1];
        // The prize row index is timetype / 4 - 1, so timetype 4 uses row 0 and timetype 8 uses
        // row 1. Each count is divided by timetype with integer division: 40 items at timetype 8
        // shows X5. Items missing from the item table are skipped, and each shown item is followed
        // by a separator.
        for (int i = 0; i < prizeRecord.itemid.Length; ++i)
        {
            ItemDesc itemDesc = CsvLoader.GetRecordItemDesc(prizeRecord.itemid[i]);
            if (itemDesc == null)
            {
                continue;
            }

            m_LabelResource.text += itemDesc.itemName + "X" + prizeRecord.itemcnt[i] / data.timetype + "、";
        }

        //时间
        DateTime currentTime = MainRole.Instance.GetServerCurTime();
        DateTime fixedLocalTime = System.DateTime.Now;
        // starttime is a count of seconds added to a fixed base moment, which is parsed from the
        // literal text of the format string.
        DateTime startTime = DateTime.Parse(fixedLocalTime.ToString("2010-01-01 00:00:00")).AddSeconds(data.starttime);
        CsvTable csvTable = CsvMgr.Instance.loadFile("robot");
        // Actor ids no greater than the robot table's row count are robots. For example, with 50
        // rows, id 30 is read from the table here, while id 1000 goes to the server request below.
        if (data.actorid <= csvTable.Count)
        {
            GirlMgr.Instance.RobotPlayerDesc = CsvLoader.GetRecordrobot((int)data.actorid);

            robot robotDesc = CsvLoader.GetRecordrobot((int)data.actorid);


            //名字等级
            m_LabelName.text = robotDesc.name;
            m_LabelLevel.text = "Lv." + robotDesc.robotLevel;

            //战力
            m_LabelPower.text = robotDesc.score.ToString();

            //头像
            Harem haremDesc = CsvLoader.GetRecordHarem((int)data.beautyid);
            ItemDesc haremItemDesc = haremDesc != null ? CsvLoader.GetRecordItemDesc(haremDesc.itemFemeID) : null;
            if (haremDesc != null)
            {
                m_SpriteIcon.spriteName = haremDesc.HeadIcon;
            }
            if (haremItemDesc != null)
            {
                m_SpriteQuality.spriteName = haremItemDesc.itemQuality.ToString();
            }

            //刷英雄
            for (int i = 0; i < robotDesc.cardId.Length; ++i)
            {
                Card cardDesc = CsvLoader.GetRecordCard(robotDesc.cardId[i]);
                if (cardDesc == null)
                {
                    continue;
                }
                CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);
                if (displayDesc == null)
                {
                    continue;
                }

                GameObject obj = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/CardInfo/SwapEquipmentHero") as GameObject);
                obj.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                SwapEquipmentHero script = obj.GetComponent<SwapEquipmentHero>();

                script.m_LabelName.text = cardDesc.name;

                ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, displayDesc.headIcon);

                script.m_SpriteQuality.spriteName = "level_" + cardDesc.quality;

                script.m_LabelLevel.text = "Lv." + robotDesc.carddisplaylev[i];

                // Robot cards never show an awakening level.
                script.m_LabelAwakeLevel.gameObject.SetActive(false);

                script.m_StarProgress.CurValue = robotDesc.starlevel[i];
            }

            m_Grid.Reposition();
        }
        else
        {
            // After this request, FillData polls GameMgr.ActorViewDict for this actor id.
            NetLogicGame.Instance.sendReqActorViewData(data.actorid, eActorViewActorDataReqType.OnClickLook);
            StartCoroutine(FillData(data));
        }

        // Left time is the journey length (timetype hours) minus the server time elapsed since
        // start. For example, timetype 8 with 3600 s elapsed gives 28800 - 3600 = 25200 s. Once
        // the journey is over the value is zero or negative, and the countdown never updates the
        // label.
        TimeSpan timePtring = currentTime.Subtract(startTime);
        int currentTimeSeconds = (int)timePtring.TotalSeconds;

        int shouldTimeSeconds = data.timetype * 3600;
        m_LeftTime = shouldTimeSeconds - currentTimeSeconds;
    }

    /// <summary>
    /// Checks every 0.1 s until the actor's view data appears. It quits without filling anything if
    /// the panel leaves the hierarchy first. Power is taken from the rob data, not the view data.
    /// </summary>
    IEnumerator FillData(MsgData_StBeautyRobData data)
    {
        while (!GameMgr.ActorViewDict.ContainsKey((int)data.actorid))
        {
            if (!gameObject.activeInHierarchy)
            {
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        GirlMgr.Instance.ViewActorData = GameMgr.ActorViewDict[(int)data.actorid];

        MsgData_sActorViewActorData actorData = GameMgr.ActorViewDict[(int)data.actorid];

        //名字等级
        m_LabelName.text = actorData.actorname;
        m_LabelLevel.text = "Lv." + actorData.level;

        //战力
        m_LabelPower.text = data.power.ToString();

        //头像
        Harem haremDesc = CsvLoader.GetRecordHarem((int)data.beautyid);

        ItemDesc haremItemDesc = haremDesc != null ? CsvLoader.GetRecordItemDesc(haremDesc.itemFemeID) : null;
        if (haremDesc != null)
        {
            m_SpriteIcon.spriteName = haremDesc.HeadIcon;
        }
        if (haremItemDesc != null)
        {
            m_SpriteQuality.spriteName = haremItemDesc.itemQuality.ToString();
        }

        // Only slots with a positive card id count. Pets are matched against those ids, so the
        // shown order follows actorData.pets rather than slot order.
        List<int> cardIds = new List<int>();

        if (data.pos1 > 0)
        {
            cardIds.Add(data.pos1);
        }

        if (data.pos2 > 0)
        {
            cardIds.Add(data.pos2);
        }

        if (data.pos3 > 0)
        {
            cardIds.Add(data.pos3);
        }

        //刷英雄
        for (int i = 0; i < actorData.pets.Count; ++i)
        {
            if (cardIds.Contains(actorData.pets[i].petid))
            {
                MsgData_stPetData petData = actorData.pets[i];
                Card cardDesc = CsvLoader.GetRecordCard(petData.petid);
                if (cardDesc == null)
                {
                    continue;
                }

                CreatureDisplayDesc displayDesc = CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);
                if (displayDesc == null)
                {
                    continue;
                }

                GameObject obj = NGUITools.AddChild(m_Grid.gameObject, CoreEntry.gResLoader.Load("UI/Prefabs/CardInfo/SwapEquipmentHero") as GameObject);
                obj.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
                SwapEquipmentHero script = obj.GetComponent<SwapEquipmentHero>();

                script.m_LabelName.text = cardDesc.name;

                ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, displayDesc.headIcon);

                script.m_SpriteQuality.spriteName = "level_" + cardDesc.quality;

                script.m_LabelLevel.text = "Lv." + petData.level;

                // The awakening label is only visible from level 8 upward, though its text is
                // always set.
                script.m_LabelAwakeLevel.gameObject.SetActive(petData.juexinglevel >= 8);
                script.m_LabelAwakeLevel.text = petData.juexinglevel.ToString();

                script.m_StarProgress.CurValue = petData.star;
            }
        }

        m_Grid.Reposition();
    }

    /// <summary>
    /// Cancelling first keeps a re-enable from stacking a second repeat. The label stays empty
    /// until the first tick, one second later.
    /// </summary>
    void OnEnable()
    {
        m_LabelLeftTime.text = string.Empty;
        CancelInvoke("CountDownTick");
        InvokeRepeating("CountDownTick", 1, 1);
    }

    void OnDisable()
    {
        CancelInvoke("CountDownTick");
    }

    //返回按钮点击
    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlRobStartUI", true);
    }

    //定时器
    void CountDownTick()
    {
        // Formats the time as H:MM:SS with unpadded hours, or as 00:MM:SS under an hour: 3725 s
        // becomes 1:02:05 and 59 s becomes 00:00:59. The hour part always writes text, so the
        // else-if branch always adds 00: when there are no whole minutes. The tick that reaches
        // zero shows 00:00:00, and later ticks change nothing.
        if (m_LeftTime > 0)
        {
            --m_LeftTime;

            if (m_LeftTime < 0)
            {
                m_LeftTime = 0;
            }

            int leftTimeSeconds = m_LeftTime;
            m_LabelLeftTime.text = string.Empty;
            string strHour = string.Empty;
            if (leftTimeSeconds >= 3600)
            {
                int hours = leftTimeSeconds / 3600;
                strHour = hours.ToString();
                m_LabelLeftTime.text += strHour + ":";
            }
            else
            {
                m_LabelLeftTime.text += "00" + ":";
            }
            leftTimeSeconds = leftTimeSeconds % 3600;
            //分钟
            string strMin = string.Empty;
            if (leftTimeSeconds >= 60)
            {
                if (leftTimeSeconds / 60 < 10)
                {
                    strMin = "0" + (leftTimeSeconds / 60).ToString();
                }
                else
                {
                    int mins = leftTimeSeconds / 60;
                    strMin = mins.ToString();
                }

                m_LabelLeftTime.text += strMin + ":";
            }
            else if (m_LabelLeftTime.text != string.Empty)
            {
                m_LabelLeftTime.text += "00" + ":";
            }

            //秒
            string strSec = string.Empty;
            if (leftTimeSeconds % 60 < 10)
            {
                strSec = "0" + (leftTimeSeconds % 60).ToString();
            }
            else
            {
                strSec = (leftTimeSeconds % 60).ToString();
            }

            m_LabelLeftTime.text += strSec;
        }
    }
}
