/*
 * Runs the league "worship" tab. It shows the prize pool split from LeagueAward record 1 and loads
 * the champion and runner-up. When the player worships, it shows the reward tip. Show registers
 * three event listeners and requests worship info. The info handler either builds the view at once
 * from cached rank data or requests the missing actors and counts them in cnt. GE_RANK_ACTORDATA
 * counts each reply down and finishes the connection and the champion effect when the count
 * reaches zero. Hide removes the listeners and destroys the spawned models.
 */
using System.Collections.Generic;
using UnityEngine;
using Extension;
using LitJson;
using Configs;
using RENNOTIA;


public class WorshipSubPanel : OptionItem
{
    public UILabel m_PoolGold;

    public UILabel m_ChampionGold;
    public UILabel m_ChampionPercent;

    public UILabel m_OthersGold;
    public UILabel m_OthersPercent;
    public GameObject m_ChampionEffect;
    public GameObject m_ChampionModelParent;
    public UILabel m_ChampionName;
    public UILabel m_AdmireTimeTotal;
    public Transform m_AdmireTime;

    public GameObject m_SecondModeParent;
    public UILabel m_SecondName;

    MsgData_sLiansaiMobaiInfo m_AdmireInfo;

    /// <summary>
    /// The number of actor-data replies still awaited before the view counts as loaded.
    /// </summary>
    int cnt = 0;
    /// <summary>
    /// Set by OnClickAdmireBtn so that the next info reply also shows the worship reward.
    /// </summary>
    bool IsAdmire = false;
    public override void Show()
    {
        transform.SetActiveEx(true);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_ADMIRE_INFO, GE_MSG_LEAGUE_ADMIRE_INFO);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_LEAGUE_ADMIRE, GE_MSG_LEAGUE_ADMIRE);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_RANK_ACTORDATA, GE_RANK_ACTORDATA);

        ShowInfo();
        IsAdmire = false;

        ConnectStart();
        NetLogicGame.Instance.sendReqLeagueAdmireInfo();
    }

    public override void ConnectTimeOut()
    {
        base.ConnectTimeOut();
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_FAIL, null);
    }


    void ShowInfo()
    {
        Configs.LeagueAward conf = Configs.CsvLoader.GetRecordLeagueAward(1);

        float percent = 0;
        m_PoolGold.text = conf.TopOneBonusBase.ToString();
        // TopOneBonus is a whole percent; with base 1000 and bonus 60, the champion gets
        // (int)(1000 * 0.6) = 600, the others get 1000 - 600 = 400, and the labels read 60% and
        // 40%.
        percent = conf.TopOneBonus * 0.01f;
        int gold = (int)(conf.TopOneBonusBase * percent);
        m_ChampionGold.text = gold.ToString();
        m_ChampionPercent.text = string.Format("（{0}%奖池奖金)", conf.TopOneBonus);

        gold = conf.TopOneBonusBase - gold;
        m_OthersGold.text = gold.ToString();
        m_OthersPercent.text = string.Format("（{0}%奖池奖金)", 100 - conf.TopOneBonus);
    }
    public override void Hide()
    {
        transform.SetActiveEx(false);
        m_ChampionEffect.SetActive(false);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_ADMIRE_INFO, GE_MSG_LEAGUE_ADMIRE_INFO);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_LEAGUE_ADMIRE, GE_MSG_LEAGUE_ADMIRE);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_RANK_ACTORDATA, GE_RANK_ACTORDATA);

        ClearMode();
    }

    void GE_MSG_LEAGUE_ADMIRE_INFO(GameEvent ge, EventParameter parameter)
    {
        // The reward item and count come from the config, not from the reply; item id 2 is logged
        // as DE_YUANBAO and id 1 as DE_GOLD.
        if (IsAdmire)
        {
            List<MsgData_sAwardItem> award = new List<MsgData_sAwardItem>();
            Configs.LeagueAward conf = Configs.CsvLoader.GetRecordLeagueAward(1);
            if (conf != null)
            {
                MsgData_sAwardItem item = new MsgData_sAwardItem();
                item.itemid = conf.mobaiitem;
                item.itemcnt = conf.mobaicount;
                award.Add(item);
                if (item.itemid == 2)
                {
                    DataAnalyser.instance.Coin_Get("联赛膜拜", RENNOTIA.DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if (item.itemid == 1)
                {
                    DataAnalyser.instance.Coin_Get("联赛膜拜", RENNOTIA.DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
                }
                GetItemTips.SetTipsItem(award, "获得物品", null);
                CoreEntry.gAudioMgr.PlayUISound(100061);
            }
        }
        IsAdmire = false;
        m_AdmireInfo = parameter.msgParameter as MsgData_sLiansaiMobaiInfo;

        // An actorid1 of 0 means no champion: the effect stays off and GE_MSG_LEAGUE_NOADMIRE is
        // raised.
        if (m_AdmireInfo.actorid1 == 0)
        {
            m_ChampionEffect.SetActive(false);
            ConnectSuccess();
            CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_MSG_LEAGUE_NOADMIRE, null);
            return;
        }

        m_AdmireTimeTotal.text = m_AdmireInfo.bemobaicount.ToString();
        // The m_AdmireTime renderers are shown only while selfmobaicount is 0.
        CommonTools.SetRenderActive(m_AdmireTime, m_AdmireInfo.selfmobaicount == 0);

        cnt = 0;
        // Actors already in RankData are drawn at once; each missing one adds 1 to cnt and is
        // requested. For example, with both missing, cnt is 2 and the view finishes on the second
        // reply.
        if (RankData.Instance.mActorDataDic.ContainsKey((int)m_AdmireInfo.actorid1))
        {
            ShowPlayerInfo(0);
            ShowModel(0);
        }
        else
        {
            cnt++;
            RankData.Instance.GetActorData(m_AdmireInfo.actorid1, 1);
        }
        if (m_AdmireInfo.actorid2 == 0)
            m_SecondName.text = string.Empty;
        else if (RankData.Instance.mActorDataDic.ContainsKey((int)m_AdmireInfo.actorid2))
        {
            ShowPlayerInfo(1);
            ShowModel(1);
        }
        else
        {
            cnt++;
            RankData.Instance.GetActorData(m_AdmireInfo.actorid2, 1);
        }
        // Both actors were cached, so no reply will come, and the view finishes here.
        if (cnt == 0)
        {
            ConnectSuccess();
            m_ChampionEffect.SetActive(true);
            CoreEntry.gAudioMgr.PlayUISound(4001903);
        }
    }

    void GE_MSG_LEAGUE_ADMIRE(GameEvent ge, EventParameter parameter)
    {
        // Replaces the stored info with the worship reply so the totals shown match the server.
        m_AdmireInfo = parameter.msgParameter as MsgData_sLiansaiMobaiInfo;
        m_AdmireTimeTotal.text = m_AdmireInfo.bemobaicount.ToString();
        CommonTools.SetRenderActive(m_AdmireTime, m_AdmireInfo.selfmobaicount == 0);
        List<MsgData_sAwardItem> award = new List<MsgData_sAwardItem>();
        Configs.LeagueAward conf = Configs.CsvLoader.GetRecordLeagueAward(1);
        if (conf != null)
        {
            MsgData_sAwardItem item = new MsgData_sAwardItem();
            item.itemid = conf.mobaiitem;
            item.itemcnt = conf.mobaicount;
            award.Add(item);
            if (item.itemid == 2)
            {
                DataAnalyser.instance.Coin_Get("联赛膜拜", RENNOTIA.DataEvent.DE_YUANBAO, item.itemcnt, 0, MainRole.Instance.yuanbao);
            }
            else if (item.itemid == 1)
            {
                DataAnalyser.instance.Coin_Get("联赛膜拜", RENNOTIA.DataEvent.DE_GOLD, item.itemcnt, 0, MainRole.Instance.money);
            }
            GetItemTips.SetTipsItem(award, "获得物品", null);
            CoreEntry.gAudioMgr.PlayUISound(100061);
        }
        ConnectSuccess();
    }
    void GE_RANK_ACTORDATA(GameEvent ge, EventParameter parameter)
    {
        // Actor replies that arrive before any worship info are ignored.
        if (m_AdmireInfo == null)
            return;
        if (parameter.intParameter == (int)m_AdmireInfo.actorid1)
        {
            cnt--;
            ShowPlayerInfo(0);
            ShowModel(0);
        }
        else if (parameter.intParameter == (int)m_AdmireInfo.actorid2)
        {
            cnt--;
            ShowPlayerInfo(1);
            ShowModel(1);
        }
        // This check runs on every actor-data event, including replies for other actors.
        if (cnt <= 0)
        {
            ConnectSuccess();
            m_ChampionEffect.SetActive(true);
            CoreEntry.gAudioMgr.PlayUISound(4001903);
        }
    }
    void ClearMode()
    {
        int num = m_ChampionModelParent.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // valid during the loop.
            GameObject.Destroy(m_ChampionModelParent.transform.GetChild(i).gameObject);
        }
        num = m_SecondModeParent.transform.childCount;
        for (int i = 0; i < num; i++)
        {
            GameObject.Destroy(m_SecondModeParent.transform.GetChild(i).gameObject);
        }
    }
    void ShowPlayerInfo(int pos)
    {
        if (pos == 0)
        {
            // The indexer needs the actor to be in mActorDataDic; callers reach here only after
            // ContainsKey or after that actor's data event.
            MsgData_sActorViewActorDataSimple player = RankData.Instance.mActorDataDic[(int)m_AdmireInfo.actorid1];
            m_ChampionName.text = player.name;
        }
        else
        {
            MsgData_sActorViewActorDataSimple player = RankData.Instance.mActorDataDic[(int)m_AdmireInfo.actorid2];
            m_SecondName.text = player.name;
        }
    }
    void ShowModel(int pos)
    {
        MsgData_sActorViewActorDataSimple data = null;
        GameObject parent = null;
        if (pos == 0)
        {
            data = RankData.Instance.mActorDataDic[(int)m_AdmireInfo.actorid1];
            parent = m_ChampionModelParent;
        }
        else
        {
            data = RankData.Instance.mActorDataDic[(int)m_AdmireInfo.actorid2];
            parent = m_SecondModeParent;
        }
        for (int i = 0; i < data.petcnt; i++)
        {
            byte[] formationpos = NetLogicGame.Instance.getTeamPos(data.pets[i].teamlist);
            // Only a pet whose first team-position byte is 1 is shown; the loop stops after the
            // first such pet, and a missing display record or prefab ends the method with no
            // model.
            if (formationpos[0] != 1)
                continue;
            Configs.Card conf = Configs.CsvLoader.GetRecordCard(data.pets[i].petid);
            Configs.CreatureDisplayDesc desc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(conf.creatureID);
            if (desc == null)
                return;
            // The model prefab is found by appending "_JQ" to the display record's modelPath.
            GameObject go = CoreEntry.gResLoader.Load(desc.modelPath + "_JQ", 0, string.Empty, true) as GameObject;
            if (go == null)
                return;

            NGUITools.AddChild(parent, go);

            break;
        }
    }
    public void OnClickAdmireBtn()
    {
        // The effect is turned off and stays off until the next info reply turns it back on.
        IsAdmire = true;
        m_ChampionEffect.SetActive(false);
        ConnectStart();
        NetLogicGame.Instance.sendReqLeagueAdmire();
    }
}
