/*
 * Edits the guild's join requirements (minimum power, minimum level and a review toggle) and
 * handles disbanding. ShowInfo fills the inputs from GuildDataMgr.Instance.GuildInfo when the
 * panel is enabled. saveAction validates the inputs and sends the settings. When the settings
 * reply reports result 0, the values now in the inputs are copied into the cached guild info. A
 * background tap hides the panel through the scale animation.
 */
using UnityEngine;
using RENNOTIA;

public class GuildMgrSetPanel : PanelBase
{

    public UILabel mName;

    public UIInput mZhanliInput;
    public UIInput mLevelInput;
    public UIToggle mCheck;

    //background
    public GameObject mBackground;

    // Use this for initialization
    void Awake()
    {

        UIEventListener.Get(mBackground).onClick = OnBtnReturn;

    }

    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_SETTING,
            GE_MSG_GUILD_SETTING);

        ShowInfo();

        StartTweenScale();
    }

    void OnDisable()
    {

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_SETTING,
           GE_MSG_GUILD_SETTING);
    }

    public void GE_MSG_GUILD_SETTING(GameEvent ge, EventParameter paramter)
    {
        MsgData_sGuildSetting item = paramter.msgParameter
            as MsgData_sGuildSetting;

        if (item.result == 0)
        {

            // The values are read again from the inputs when the reply arrives, not taken from the
            // reply, so the cache holds whatever the fields contain at that moment.
            uint level = System.Convert.ToUInt32(mLevelInput.value);
            uint zhanli = System.Convert.ToUInt32(mZhanliInput.value);
            // Maps the toggle to 2 minus its value: checked gives 1 and unchecked gives 2, the
            // same mapping saveAction sends.
            byte need = (byte)(2 - System.Convert.ToInt32(mCheck.value)); 

            //0-不需要审核，1-需要审核

            GuildDataMgr.Instance.GuildInfo.joinpower = zhanli;
            GuildDataMgr.Instance.GuildInfo.joinlevel = level;
            GuildDataMgr.Instance.GuildInfo.needcheck = need;
        }
    }

    public void ShowInfo()
    {

        if (GuildDataMgr.Instance.GuildInfo != null)
        {
            mName.text = GuildDataMgr.Instance.GuildInfo.guildname;

            mZhanliInput.value = GuildDataMgr.Instance.GuildInfo.joinpower.ToString();
            mLevelInput.value = GuildDataMgr.Instance.GuildInfo.joinlevel.ToString();

            // The toggle is set through SetCheck after a 0.01 second delay rather than directly
            // here.
            Invoke("SetCheck", 0.01f);

        }
    }

    public void SetCheck()
    {
        // The toggle is checked only when needcheck is exactly 1; every other value leaves it
        // unchecked.
        bool need = GuildDataMgr.Instance.GuildInfo.needcheck == 1 ? true : false;
        mCheck.curValue = need;
    }

    public void ZhanliChange()
    {
        // Any minus sign empties the field, so only non-negative text is left for saveAction to
        // parse.
        if (mZhanliInput.value.Contains("-"))
        {
            mZhanliInput.value = string.Empty;
        }
    }

    public void levelChange()
    {
        if (mLevelInput.value.Contains("-"))
        {
            mLevelInput.value = string.Empty;
        }
    }

    public void saveAction()
    {
        //保存
        int level;
        int zhanli;
        // Empty or non-numeric text is rejected by this check as well.
        if (!int.TryParse(mLevelInput.value, out level) || !int.TryParse(mZhanliInput.value, out zhanli)
            || level < 0 || zhanli < 0)
        {
            Tips.SetTipsText("战力或等级需设置大于0", "saveAction");
            return;
        }
        // Same toggle mapping as the settings reply: checked sends 1 and unchecked sends 2. Zero
        // values pass the check above.
        byte need = (byte)(2 - System.Convert.ToInt32(mCheck.value)); 

        //0-不需要审核，1-需要审核

        NetLogicGame.Instance.sendGuildSetting((uint)level, (uint)zhanli, need);
    }

    /// <summary>
    /// Disbanding is offered only when the cached list holds exactly one member. The confirm dialog
    /// then calls JieSuanGuild, which checks the same condition again before sending.
    /// </summary>
    public void JiSuanClick()
    {
        //解散
        if (GuildDataMgr.Instance.MemberInfo != null
            && GuildDataMgr.Instance.MemberInfo.memberinfo.Count == 1)
        {

            TipsDialog.SetTipsText("没有其它成员, 才可以解散军团\n解散军团会获得1小时惩罚时间",
                    JieSuanGuild, null);
        }
        else
        {
            Tips.SetTipsText("军团中没有其他成员，才可以进行解散操作", "JieSuanGuild");
        }
    }

    public void JieSuanGuild()
    {
        // Rechecked because the member list can change while the confirm dialog is open.
        if (GuildDataMgr.Instance.MemberInfo != null
            && GuildDataMgr.Instance.MemberInfo.memberinfo.Count == 1)
        {
            NetLogicGame.Instance.sendGuildDisband();
        }
        else
        {
            Tips.SetTipsText("军团中没有其他成员，才可以进行解散操作", "JieSuanGuild");
        }
    }

    public void OnBtnReturn(GameObject obj)
    {
        StartTweenScaleHide(gameObject.transform.FindChild("ScaleContainer").gameObject, OnHideFinish);
    }



    #region 缩放动画
    public void StartTweenScale()
    {//打开动画
        StartTweenScaleShow(gameObject.transform.FindChild("ScaleContainer").gameObject, OnWindowShowFinish);
    }

    void OnWindowShowFinish(GameObject obj)
    {

    }

    /// <summary>
    /// Deactivating the panel at the end of the hide animation runs OnDisable, which removes the
    /// settings listener.
    /// </summary>
    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    #endregion
}
