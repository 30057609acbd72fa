/*
 * Drives the 1V1 matchmaking screen, from sign-up until the battle starts. Show sends a new
 * sign-up, resets the timer and cached messages, subscribes to three game events and fills in the
 * player's own card. Each event handler caches its message and looks up the opponent's view data
 * by KofMgr.targetactorid. Update waits until view data, enter-scene and target-info are all
 * cached, then fills the enemy card and starts a five-second countdown that ends in
 * KofMgr.OnEnterScene. Hide cancels the sign-up unless the match has begun, and unsubscribes the
 * handlers.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class KofMatching : PanelBase
{

    /// <summary>
    /// Set only by DelayShowTopBar, 0.1 s after Show; OnReturnPrePanel expects it to be assigned by
    /// then.
    /// </summary>
    CommonTopBar m_CommonTopBar;
    private int  mapid = 0;
    public UILabel m_CountdownLabel;
    public UILabel m_PiPeiZhongLabel;
    public UILabel m_PiPeiLabel;
    public GameObject Myself;
    public GameObject Enemy;
    public GameObject VSObj;
    /// <summary>
    /// Time.time when matching began; Update measures elapsed seconds from it.
    /// </summary>
    public float PiPeiTime ;
    /// <summary>
    /// Elapsed seconds at the last label refresh, which limits refreshes to about one per second.
    /// </summary>
    public float PiPeiTimeLast;
    /// <summary>
    /// Opponent view data; unlike the other two cached messages, Update does not clear it after
    /// use.
    /// </summary>
    MsgData_sActorViewActorData msgViewActorData = null;
    MsgData_sEnterScene msgEnterScene = null;
    MsgData_sRealTimePK1v1TargetInfo msgTargetInfo = null;
    /// <summary>
    /// Used for both the sign-up and the cancel request, so the two always refer to the same entry.
    /// </summary>
    int signUpId = 440;

    public override string getPanelName() { return "1V1竞技 匹配"; }
    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar", true);
    }

    /// <summary>
    /// Plays the top bar's leave animation first and shows the main UI only after
    /// PanelMainUI.ANIM_TIME.
    /// </summary>
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    void DelayReturn()
    {
        PanelMgr.ShowPanel("PanelMainUI", true);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Show(bool enable)
    {
        base.Show(enable);

        if (enable == true)
        {
            Invoke("DelayShowTopBar", 0.1f);

            KofMgr.Instance.KofMatchingShow = true;

            //竞技场
            KofMgr.Instance.m_mapid = 0;
            // The cancel is sent before the new sign-up, so the last request for this id is always
            // the sign-up.
            NetLogicGame.Instance.sendReqCancelHeroToSignUp(signUpId);
            NetLogicGame.Instance.sendReqHeroToSignUp(signUpId);

            m_PiPeiLabel.gameObject.SetActive(true);
            m_PiPeiZhongLabel.gameObject.SetActive(true);
            m_CountdownLabel.gameObject.SetActive(false);
            Enemy.gameObject.SetActive(false);
            // Resets the timer and clears all three cached messages so none left from an earlier
            // visit can trigger the countdown.
            PiPeiTime = Time.time;
            PiPeiTimeLast = 0;
            msgViewActorData = null;
            msgEnterScene = null;
            msgTargetInfo = null;
            m_PiPeiLabel.text = "匹配时间:0秒";
            // These three subscriptions must match the RemoveListener calls in Hide.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_1V1_TARGETACTORID, GE_MSG_1V1_TARGETACTORID);

            SetPlayerInfo(Myself);
        }



    }

    public override void Hide(bool disable)
    {
        base.Hide(disable);

        if (disable == true)
        {
            // The sign-up is withdrawn only while the match has not started, so closing the panel
            // does not pull the player out of a running fight.
            if (!KofMgr.Instance.IsKofStart())
            {
                NetLogicGame.Instance.sendReqCancelHeroToSignUp(signUpId);
            }

            KofMgr.Instance.KofMatchingShow = false;

            // Unsubscribes so the handlers stop filling the caches once the panel is hidden.
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_VIEWACTOR, GE_MSG_VIEWACTOR);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_FUBEN_ON_ENTER_SCENE, GE_MSG_FUBEN_ON_ENTER_SCENE);
            CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_1V1_TARGETACTORID, GE_MSG_1V1_TARGETACTORID);

        }
    }
    void Awake()
    {

    }

    public void OnLeaveBtn()
    {
        PanelMgr.ShowPanel("PKPanel", true);

    }

    /// <summary>
    /// The message in the parameter is not kept; the handler only refreshes the opponent's view
    /// data from KofMgr, once a target actor id has been set.
    /// </summary>
    void GE_MSG_VIEWACTOR(GameEvent ge, EventParameter paramter)
    {
        MsgData_sActorViewActorData o = paramter.msgParameter as MsgData_sActorViewActorData;
        if (KofMgr.Instance.targetactorid != 0)
        {
            msgViewActorData = KofMgr.Instance.FindViewActorData(KofMgr.Instance.targetactorid);
        }


    }

    void GE_MSG_FUBEN_ON_ENTER_SCENE(GameEvent ge, EventParameter paramter)
    {
        // Caches the enter-scene message; a cached value with the right type is one of the three
        // that Update needs.
        msgEnterScene = paramter.msgParameter as MsgData_sEnterScene;
        if (KofMgr.Instance.targetactorid != 0)
        {
            msgViewActorData = KofMgr.Instance.FindViewActorData(KofMgr.Instance.targetactorid);
        }


    }
    void GE_MSG_1V1_TARGETACTORID(GameEvent ge, EventParameter paramter)
    {
        // Caches the target info and, if the target id is already known, also looks up the
        // opponent's view data, because the messages can arrive in any order.
        msgTargetInfo = paramter.msgParameter as MsgData_sRealTimePK1v1TargetInfo;
        if (KofMgr.Instance.targetactorid != 0)
        {
            msgViewActorData = KofMgr.Instance.FindViewActorData(KofMgr.Instance.targetactorid);
        }

    }

    /// <summary>
    /// Swaps the waiting labels for the countdown and shows the enemy card, then counts 5, 4, 3, 2,
    /// 1 at one-second steps. After about five seconds it calls KofMgr.OnEnterScene.
    /// </summary>
    IEnumerator Countdownfunc()
    {
        m_PiPeiLabel.gameObject.SetActive(false);
        m_PiPeiZhongLabel.gameObject.SetActive(false);
        m_CountdownLabel.gameObject.SetActive(true);
        Enemy.gameObject.SetActive(true);
        for (int i = 5; i > 0; i--)
        {
            m_CountdownLabel.text = "匹配成功，" + i + "秒后进入战斗!";
            yield return new WaitForSeconds(1.0f);
        }
        KofMgr.Instance.OnEnterScene();
        yield return null;
    }
    // Update is called once per frame
    void Update()
    {
        // Runs once all three messages are present. Clearing two of them stops the coroutine from
        // starting again on the next frame, until both arrive again.
        if (msgViewActorData != null && msgEnterScene != null
            && msgTargetInfo != null)
        {
            SetEnemyInfo(Enemy, msgViewActorData);
            msgEnterScene = null;
            msgTargetInfo = null;
            StartCoroutine(Countdownfunc());
        }

        float time = Time.time - PiPeiTime;
        // Refreshes only when more than a second has passed since the last refresh. For example,
        // time 3.2 and last 2.1 gives 2.1 < 2.2, so the labels update.
        if (PiPeiTimeLast < (time - 1))
        {
            if (m_PiPeiZhongLabel.gameObject.activeInHierarchy)
            {
                m_PiPeiZhongLabel.text = "匹配中";
                // Convert.ToInt32 rounds to the nearest integer, so time 7.4 gives 7 % 6 = 1 dot.
                // The dot count cycles from 0 to 5.
                for (int i = (Convert.ToInt32(time) % 6); i > 0 ; i--)
                {
                    m_PiPeiZhongLabel.text += ".";
                }
            }

            if (m_PiPeiLabel.gameObject.activeInHierarchy)
            {
                m_PiPeiLabel.text = "匹配时间:" + Convert.ToInt32(time) + "秒";
            }

            PiPeiTimeLast = time;
        }

    }

    /// <summary>
    /// Fills a card with the main role's name and level and with the current team. Each non-null
    /// slot i sets hero card i and adds its power to the total, so CurTeam must be no longer than
    /// m_HeroCard.
    /// </summary>
    private void SetPlayerInfo(GameObject obj)
    {
        IndianaEnemyItem item = obj.GetComponent<IndianaEnemyItem>();
        UILabel label = obj.transform.FindChild("PlayerNameLabel").GetComponent<UILabel>();
        UILabel powerLabel = obj.transform.FindChild("PowerLabel").GetComponent<UILabel>();

        UISprite iconSprite = obj.transform.FindChild("HeadIcon Big").GetComponent<UISprite>();
        UILabel iconLevel = iconSprite.transform.FindChild("level").GetComponent<UILabel>();
        label.text = MainRole.Instance.name;
        iconLevel.text =  MainRole.Instance.level.ToString();

        int nPower = 0;
        for (int i = 0; i < CardMgr.Instance.CurTeam.Length; ++i)
        {
            PlayerAttr data = CardMgr.Instance.CurTeam[i] as PlayerAttr;
            if(data == null)
                continue;

            UISprite creatureIcon = item.m_HeroCard[i].transform.FindChild("headIcon").GetComponent<UISprite>();
            UISprite creatureFrame = item.m_HeroCard[i].transform.FindChild("headFrame").GetComponent<UISprite>();

            ItemCommonFunc.SetIconBySplitName(ref creatureIcon, data.CreatureDisplayDesc.headIcon);
            creatureFrame.spriteName = data.StarLevelView.ToString();
            item.m_HeroCard[i].SetActive(true);

            nPower += data.GetPower();
        }
        powerLabel.text = nPower.ToString();


    }

    /// <summary>
    /// Name, level and power come straight from the view message. Hero slots 0 to 2 are filled only
    /// when KofMgr has both the view data and the appear data for the actor.
    /// </summary>
    void SetEnemyInfo(GameObject obj, MsgData_sActorViewActorData view)
    {
        IndianaEnemyItem item = obj.GetComponent<IndianaEnemyItem>();
        UILabel label = obj.transform.FindChild("PlayerNameLabel").GetComponent<UILabel>();
        UILabel powerLabel = obj.transform.FindChild("PowerLabel").GetComponent<UILabel>();

        UISprite iconSprite = obj.transform.FindChild("HeadIcon Big").GetComponent<UISprite>();
        UILabel iconLevel = iconSprite.transform.FindChild("level").GetComponent<UILabel>();
        label.text = view.actorname;
        powerLabel.text = view.power.ToString();
        iconLevel.text = view.level.ToString();

        int nPower = 0;

        for (byte i = 0; i < 3; ++i)
        {
            MsgData_sActorViewActorData data = KofMgr.Instance.FindViewActorData(view.actorid);

            if (data == null)
            {
                continue;
            }

            List<PlayerAttr> PlayerAttrList = ChallengeTeamManager.InitRemoteRealPlayerAttrList(data);

            //取得客户端的 otheractorappear 数据
            MsgData_sOtherActorAppear actorAppear = KofMgr.Instance.FindActorAppear(view.actorid);
            if (actorAppear == null)
            {
                continue;
            }

            // GetPlayerAttr chooses the attribute for slot i from the list built from the remote
            // data; if it returns null, that card is left unchanged.
            BaseAttr data1 = KofMgr.Instance.GetPlayerAttr(PlayerAttrList, data, i);

            if (data1 != null)
            {
                {
                    UISprite creatureIcon = item.m_HeroCard[i].transform.FindChild("headIcon").GetComponent<UISprite>();
                    UISprite creatureFrame = item.m_HeroCard[i].transform.FindChild("headFrame").GetComponent<UISprite>();

                    ItemCommonFunc.SetIconBySplitName(ref creatureIcon, data1.CreatureDisplayDesc.headIcon);
                    creatureFrame.spriteName = data1.StarLevelView.ToString();
                    item.m_HeroCard[i].SetActive(true);
                }
            }

        }

    }
}
