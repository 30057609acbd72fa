/*
 * Shows another player's Harem travel entry. InitData resets the labels and card grid, asks for
 * the robbing actor's view data, starts FillData and works out the seconds left. FillData waits
 * for that data to reach GameMgr.ActorViewDict, then fills the name, level, power and icons and
 * adds one card per listed pet. While the panel is enabled, a one-second repeating tick counts
 * m_LeftTime down into the time label. Rob opens team setup with the view data FillData stored on
 * GirlMgr, and the black background closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class GirlBeatBackUI : PanelBase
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

    private MsgData_StBeautyTravelData m_Data;
    /// <summary>
    /// Seconds remaining. It may be zero or negative, and then the tick leaves the label empty.
    /// </summary>
    private int m_LeftTime;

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

        m_BigBG = FindComponentDeepSearch<Transform>("大黑背景").gameObject;
    }

    void Start()
    {
        UIEventListener.Get(m_ButtonRob.gameObject).onClick = OnRobClick;
        UIEventListener.Get(m_BigBG).onClick = OnReturnClick;
    }

    void OnRobClick(GameObject obj)
    {
        // FillData sets GirlMgr.ViewActorData, so a click before the data arrives passes on
        // whatever value was there before.
        PvpPlayerDataSource.Instance.ViewActorData = GirlMgr.Instance.ViewActorData;
        PvpPlayerDataSource.Instance.IsRealPlayer = true;

        GirlMgr.Instance.JourneyGirlId = (int)m_Data.beautyid;
        JourneyTeamSetUI teamSetUI = MainPanelMgr.Instance.ShowDialog("JourneyTeamSetUI", true, 0) as JourneyTeamSetUI;
        teamSetUI.RobType = ROB_TYPE.BB;
    }

    public void InitData(MsgData_StBeautyTravelData data, ROB_TYPE type = ROB_TYPE.BB)
    {
        m_Data = data;

        m_LabelGuildName.text = string.Empty;
        m_LabelLevel.text = string.Empty;
        m_LabelName.text = string.Empty;
        m_LabelLeftTime.text = string.Empty;
        m_LabelResource.text = string.Empty;
        m_LabelPower.text = string.Empty;

        // Clears cards left from a previous entry.
        m_Grid.DestroyAll();

        // Records this entry's id and type 1 on GirlMgr before the actor data arrives.
        GirlMgr.Instance.LastFuckGirlId = (int)data.beautyid;
        GirlMgr.Instance.FuckType = 1;

        System.DateTime curTime = MainRole.Instance.GetServerCurTime();//服务器时间（现在时间）

        //投入时间 
        System.DateTime starttime = System.DateTime.Parse(System.DateTime.Now.ToString("2010-01-01 00:00:00")).AddSeconds(data.starttime);
        // The reply fills GameMgr.ActorViewDict, which FillData polls.
        NetLogicGame.Instance.sendReqActorViewData(data.robactorid, eActorViewActorDataReqType.OnClickLook);
        StartCoroutine(FillData(data));

        // The format string holds no date specifiers, so starttime counts seconds after 2010-01-01
        // 00:00:00 local time. For example, timetype 2 gives 7200 s, and 1800 s already passed
        // leaves m_LeftTime at 5400.
        System.TimeSpan sp = curTime.Subtract(starttime);
        int jnYiJingGuoShiJian = (int)(sp.TotalSeconds);//换算成秒数为单位 已过时间秒数
        int all = data.timetype * 3600;//换算成秒数

        m_LeftTime = all - jnYiJingGuoShiJian;
    }

    IEnumerator FillData(MsgData_StBeautyTravelData data)
    {
        // Polls every 0.1 s until the robbing actor's data arrives, and stops if the panel goes
        // inactive.
        while (!RENNOTIA.GameMgr.ActorViewDict.ContainsKey((int)data.robactorid))
        {
            if (!gameObject.activeInHierarchy)
            {
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }

        GirlMgr.Instance.ViewActorData = RENNOTIA.GameMgr.ActorViewDict[(int)data.robactorid];

        MsgData_sActorViewActorData actorData = RENNOTIA.GameMgr.ActorViewDict[(int)data.robactorid];

        m_LabelName.text = actorData.actorname;
        m_LabelLevel.text = "Lv." + actorData.level;
        m_LabelPower.text = data.power.ToString();
        
        Configs.Harem haremDesc = Configs.CsvLoader.GetRecordHarem((int)data.beautyid);
		Configs.ItemDesc haremItemDesc = haremDesc != null ? Configs.CsvLoader.GetRecordItemDesc (haremDesc.itemFemeID) : null;
        if (haremDesc != null)
        {
            m_SpriteIcon.spriteName = haremDesc.HeadIcon;
        }
		if (haremItemDesc != null)
		{
			m_SpriteQuality.spriteName = haremItemDesc.itemQuality.ToString ();
		}

        // Card ids come from the three slots, and a value of zero or less means an empty slot.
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

        // Cards appear in the order of actorData.pets, not slot order. A pet missing its Card or
        // display config is skipped.
        for (int i = 0; i < actorData.pets.Count; i++)
        {
            if (cardIds.Contains(actorData.pets[i].petid))
            {
                MsgData_stPetData petData = actorData.pets[i];

                Configs.Card cardDesc = Configs.CsvLoader.GetRecordCard(petData.petid);
                if (cardDesc == null)
                {
                    continue;
                }

                Configs.CreatureDisplayDesc displayDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(cardDesc.creatureID);
                if (displayDesc == null)
                {
                    continue;
                }

                GameObject item = NGUITools.AddChild(m_Grid.gameObject, RENNOTIA.CoreEntry.gResLoader.Load("UI/Prefabs/CardInfo/SwapEquipmentHero", 0f, string.Empty, true) as GameObject);
                item.transform.localScale = new Vector3(0.65f, 0.65f, 1);
                SwapEquipmentHero script = item.GetComponent<SwapEquipmentHero>();

                script.m_LabelName.text = cardDesc.name;
                ItemCommonFunc.SetIconBySplitName(ref script.m_SpriteIcon, displayDesc.headIcon);
                script.m_SpriteQuality.spriteName = "level_" + cardDesc.quality;
                script.m_LabelLevel.text = "Lv." + petData.level;
                // The awakening label is shown only from level 8 up.
                script.m_LabelAwakeLevel.gameObject.SetActive(petData.juexinglevel >= 8);
                script.m_LabelAwakeLevel.text = petData.juexinglevel.ToString();
                script.m_StarProgress.CurValue = petData.star;
            }
        }

        // Called once after all children are added so the grid lays them out.
        m_Grid.Reposition();
    }

    void OnEnable()
    {
        m_LabelLeftTime.text = string.Empty;
        // Cancelling first keeps repeated enables from stacking ticks. The first tick comes one
        // second after enable.
        CancelInvoke("CountDownTick");
        InvokeRepeating("CountDownTick", 1, 1);
    }

    void OnDisable()
    {
        CancelInvoke("CountDownTick");
    }

    void OnReturnClick(GameObject obj)
    {
        MainPanelMgr.Instance.HideDialog("GirlBeatBackUI", true);
    }

    void CountDownTick()
    {
        // Counts down before formatting, so 5400 shows as 1:29:59. Hours are unpadded and shown as
        // 00 below one hour, and minutes and seconds are padded; for example, 60 becomes 59 and
        // shows 00:00:59.
        if (m_LeftTime > 0)
        {
            --m_LeftTime;
            if (m_LeftTime < 0)
            {
                m_LeftTime = 0;
            }

            int n = m_LeftTime;

            m_LabelLeftTime.text = string.Empty;
            string hours = string.Empty;
            
            if (n >= 3600)
            {
                int h = n / 3600;
                hours = h.ToString();
                m_LabelLeftTime.text += hours + ":";
            }
            else
                m_LabelLeftTime.text += "00:";
            n = n % 3600;
            string mm = string.Empty;
            if (n >= 60)
            { 
                if ((n / 60) < 10)
                    mm = "0" + (n / 60).ToString();
                else
                {
                    int m = n / 60;
                    mm = m.ToString();
                }
                m_LabelLeftTime.text += mm + ":";
            }
            else
            {
                if (m_LabelLeftTime.text != string.Empty)
                    m_LabelLeftTime.text += "00:";
            }
            string ff = string.Empty;
            if ((n % 60) < 10)
                ff = "0" + (n % 60).ToString();
            else
                ff = (n % 60).ToString();
            m_LabelLeftTime.text += ff;
        }
    }
}
