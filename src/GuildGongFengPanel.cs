/*
 * Runs the daily guild donation panel. It shows three donation tiers read from guild config record
 * 1, a 3D character preview and the guild event log. OnEnable subscribes to the donation event and
 * fills the tiers through showinfo. A click on a tier's button checks the daily limit and the
 * player's currency, records the spend, and sends the tier number (1 to 3) to the server. When the
 * donation event comes back it runs showinfo again, which greys every tier once donatecount
 * reaches 1. OnDisable removes the listener that OnEnable adds.
 */
using UnityEngine;
using System;
using Configs;
using RENNOTIA;
public class GuildGongFengPanel : PanelBase
{

    //装备需求
    public AresNeedItem[] m_NeedItems;
    public UITextList mRecord;
    /// <summary>
    /// Static, so it is shared by every panel instance: the stage is built only on the first load3D
    /// call, and later calls only swap the model inside it.
    /// </summary>
    public static GameObject mPanel3D = null;
    CommonTopBar m_CommonTopBar = null;

    /// <summary>
    /// Builds the stage under where, or under the 3D UI root when where is null. It then replaces
    /// the child named "player" under "roleParent1" with a fresh instance of prefab and starts its
    /// standby animation.
    /// </summary>
    public static void load3D(GameObject where = null,
        string prefab = "Animation/player/H0010_guanyu/H0010_guanyu_pre_JQ")
    {
        if (mPanel3D == null)
        {
            GameObject res = CoreEntry.gResLoader.Load("UI/Prefabs/Guild/UI3D") as GameObject;
            NGUITools.SetActive(res, true);
            if (where == null)
            {
                GameObject p = MainPanelMgr.Instance.UIRoot3d;
                mPanel3D = NGUITools.AddChild(p, res);
            }
            else
            {
                mPanel3D = NGUITools.AddChild(where, res);
            }

            // The stage is scaled to 300 times its prefab scale and moved 10000 units along local
            // x from its parent's origin.
            mPanel3D.transform.localScale = mPanel3D.transform.localScale * 300;
            mPanel3D.transform.localPosition = new Vector3(10000, 0, 0);
        }
        GameObject aaa = CoreEntry.gResLoader.Load(prefab) as GameObject;
        // If the prefab fails to load, the stage still exists but the model already there is left
        // untouched.
        if (aaa == null)
        {
            return;
        }
        // The old model is destroyed before the new one is added under the same name, so repeated
        // calls keep one model under roleParent1.
        Transform tt = mPanel3D.transform.FindChild("roleParent1/player");
        if (tt != null)
        {
            NGUITools.Destroy(tt.gameObject);
        }
        // The prefab root's rotation is applied as the local rotation after parenting, so the
        // model is oriented relative to roleParent1 and not to world space.
        Quaternion rot = aaa.transform.rotation;
        GameObject nnn = UnityEngine.GameObject.Instantiate(aaa) as GameObject;
        nnn.name = "player";
        nnn.transform.parent = mPanel3D.transform.FindChild("roleParent1").gameObject.transform;
        nnn.transform.localPosition = Vector3.zero;
        nnn.transform.localScale = new Vector3(1f, 1f, 1f);
        Quaternion rot2 = nnn.transform.rotation;
        nnn.transform.localRotation = rot;
        Animation xx = nnn.gameObject.GetComponent<Animation>();
        xx.Stop();
        // Stop runs first, so the queued standby clip has nothing to wait for and starts at once.
        xx.PlayQueued("standby");
    }

    void Awake()
    {
        load3D();

        for (int i = 0; i < m_NeedItems.Length; i++)
        {

            // The button's name holds its index so that GongFengBtn can parse the tier back:
            // button "0" becomes tier 1.
            m_NeedItems[i].mGongFengBtn.name = i.ToString();

            UIEventListener.Get(m_NeedItems[i].mGongFengBtn.gameObject).onClick = GongFengBtn;
        }

    }
    // Use this for initialization
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_DONATE, On_CAMP_GUILD_DONATE);
        showinfo();
        // Shows the shared top bar one short delay later rather than inside OnEnable.
        Invoke("DelayShowTopBar", 0.001f);
    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_DONATE, On_CAMP_GUILD_DONATE);
    }

    public void On_CAMP_GUILD_DONATE(GameEvent ge, EventParameter paramter)
    {
        showinfo();
    }

    void showinfo()
    {
        Configs.Guild configitem = CsvLoader.GetRecordGuild(1);

        // Fills three tiers, so m_NeedItems and the config arrays maxmember, icon and donatecount
        // need at least three entries. The first two arrays supply the reward labels and
        // donatecount supplies the price.
        for (int i = 1; i < 4; i++)
        {
            m_NeedItems[i - 1].m_LabelJunGong.text = "军团军贡+" + configitem.maxmember[i - 1].ToString();
            m_NeedItems[i - 1].m_LabelJunbi.text = "军团币+" + configitem.icon[i - 1].ToString();
            m_NeedItems[i - 1].m_LabeMoney.text = configitem.donatecount[i - 1].ToString();
            m_NeedItems[i - 1].m_Labejianxian.text = "供奉";
            m_NeedItems[i - 1].mGongFengBtn.color = Color.white;
            // One donation a day covers all tiers, so every button turns grey once any donation
            // has been made.
            if (GuildDataMgr.Instance.GuildInfo != null
                && GuildDataMgr.Instance.GuildInfo.donatecount >= 1)
            {
                m_NeedItems[i - 1].mGongFengBtn.color = Color.gray;
                m_NeedItems[i - 1].m_Labejianxian.text = "已供奉";
            }

        }

        //军团记录
        mRecord.Clear();
        mRecord.Add(GuildDataMgr.Instance.GetGuildEventList());
    }


    //供奉
    public void GongFengBtn(GameObject obj)
    {

        // Repeats the daily check from showinfo and stops before any currency check or request.
        if (GuildDataMgr.Instance.GuildInfo != null
            && GuildDataMgr.Instance.GuildInfo.donatecount >= 1)
        {
            Tips.SetTipsText("每日最多只能供奉一次!", "GongFengBtn");
            return;
        }
        int num;
        if (Int32.TryParse(obj.name, out num))
        {
            // Turns the name into a 1-based tier. Tier 1 is paid in money; tiers 2 and 3 are paid
            // in yuanbao. For example, a price of 100 against 80 yuanbao opens the recharge dialog
            // and sends nothing.
            num = num + 1;

            Configs.Guild configitem = CsvLoader.GetRecordGuild(1);
            //货币
            if (num == 1)
            {

                if (configitem.donatecount[num - 1] > MainRole.Instance.money)
                {
                    Tips.SetTipsText("金币不足", "gongfengbtn");
                    return;
                }

                // Records the spend, with the balance computed locally as money minus price,
                // before the request goes out.
                DataAnalyser.instance.Coin_Use
                    ("军团供奉", DataEvent.DE_GOLD,
                 configitem.donatecount[num - 1],
                   MainRole.Instance.money - configitem.donatecount[num - 1]);
            }
            else
            {
                if (configitem.donatecount[num - 1] > MainRole.Instance.yuanbao)
                {
                    TipsBuyMgr.Inistance.preGoChongzhiDialog();
                    return;
                }
                DataAnalyser.instance.Coin_Use
                    ("军团供奉", DataEvent.DE_YUANBAO,
                                configitem.donatecount[num - 1],
                                MainRole.Instance.yuanbao - configitem.donatecount[num - 1]);
            }
            // Sent only when the button name parses as a number; the cast to byte carries the 1 to
            // 3 tier.
            NetLogicGame.Instance.sendGuildDonate((byte)num);
        }
    }

    public override void OnReturnPrePanel(bool hasEffect)
    {
        OnBtnReturn();
    }

    /// <summary>
    /// Goes back to the previous panel, and opens "GuildPanel" if there is none to return to.
    /// </summary>
    public void OnBtnReturn()
    {
        if (!MainPanelMgr.Instance.ReturnPrePanel())
            MainPanelMgr.Instance.ShowPanel("GuildPanel");
    }

    void DelayShowTopBar()
    {
        m_CommonTopBar = (CommonTopBar)MainPanelMgr.Instance.ShowDialog("CommonTopBar");
    }

    override public string getPanelName()
    {
        return "拜关公";
    }
}
