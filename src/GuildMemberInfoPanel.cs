/*
 * Lists guild members in a pooled grid of GuildInfoItem rows and pops up rank-dependent actions
 * for a tapped member. InitData reads GuildDataMgr.Instance.MemberInfo, sorts it with CompFun,
 * grows the row pool as needed and hides extra rows. Most guild events subscribed in OnEnable
 * simply rebuild through InitData. Tapping a row icon calls OnActioinBtn with that member's actor
 * id, which is stored in mCurActorid; it then builds buttons named by action code. OnOperateBtn
 * dispatches on that name to requests, dialogs or tips, and the confirm callbacks Kick and
 * leftGuild read mCurActorid afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;

public class GuildMemberInfoPanel : PanelBase
{

    //子控件
    public UIScrollView mScrollView;
    public UIGrid mGrid;
    public GameObject mBackground;

    public GameObject mSpriteOperateGuidlcontain;
    public GameObject mSpriteOperateGuid;
    public GameObject mOperateBtnClone;
    public UIPanel mParentPanel;
    public GameObject mSpriteOperateMask;


    /// <summary>
    /// Target of the open action popup. OnActioinBtn sets it, and OnOperateBtn, Kick and leftGuild
    /// read it; it stays 0 until a row is tapped.
    /// </summary>
    private int mCurActorid = 0;

    //缓存的Item
    List<GuildInfoItem> mCacheItem = new List<GuildInfoItem>();


    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(mSpriteOperateMask).onClick = OperateMaskBtn;
        UIEventListener.Get(mBackground).onClick = OnBtnReturn;

    }

    void OnEnable()
    {
        // The list is built before the listeners are added, so it shows the cached data at once,
        // and any popup left over from the last opening is hidden.
        InitData();
        mSpriteOperateGuidlcontain.gameObject.SetActive(false);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_INFO,
            On_GUILD_INFO);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_MODIFYNOTICE,
            On_GUILD_MODIFYNOTICE);


        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_CHANGEPOS,
            On_GUILD_CHANGEPOS);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_DELETEMEMBER,
            On_GUILD_DELTEMEMBER);

        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_GUILD_MEMBER,
            On_GUILD_MEMBER);

        CoreEntry.gEventMgr.AddListener(
                    GameEvent.GE_MSG_GUILD_DONATE, On_CAMP_GUILD_DONATE);

        CoreEntry.gEventMgr.AddListener
              (GameEvent.GE_MSG_GUILD_MEMBERGXUPDATE,
              On_GUILD_MEMBERGXUPDATE);


        CoreEntry.gEventMgr.AddListener(
            GameEvent.GE_MSG_GUILD_BOOMUPDATE,
             GE_MSG_GUILD_BOOMUPDATE);

        StartTweenScale();

    }

    /// <summary>
    /// Removes the same eight listeners that OnEnable adds, so a hidden panel no longer rebuilds on
    /// guild events.
    /// </summary>
    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_INFO,
            On_GUILD_INFO);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_CHANGEPOS,
         On_GUILD_CHANGEPOS);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_MODIFYNOTICE,
            On_GUILD_MODIFYNOTICE);

        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_DELETEMEMBER,
            On_GUILD_DELTEMEMBER);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_GUILD_MEMBER,
          On_GUILD_MEMBER);
        CoreEntry.gEventMgr.RemoveListener(
                   GameEvent.GE_MSG_GUILD_DONATE, On_CAMP_GUILD_DONATE);

        CoreEntry.gEventMgr.RemoveListener
            (GameEvent.GE_MSG_GUILD_MEMBERGXUPDATE,
             On_GUILD_MEMBERGXUPDATE);


        CoreEntry.gEventMgr.RemoveListener(
            GameEvent.GE_MSG_GUILD_BOOMUPDATE,
            GE_MSG_GUILD_BOOMUPDATE);
    }


    public void On_CAMP_GUILD_DONATE(GameEvent ge, EventParameter paramter)
    {
        InitData();

    }

    public void On_GUILD_MEMBERGXUPDATE(GameEvent ge, EventParameter paramter)
    {
        InitData();
    }

    public void GE_MSG_GUILD_BOOMUPDATE(GameEvent ge, EventParameter paramter)
    {
        InitData();
    }

    public void On_GUILD_MEMBER(GameEvent ge, EventParameter paramter)
    {

        InitData();
    }

    public void On_GUILD_INFO(GameEvent ge, EventParameter paramter)
    {

        InitData();
    }

    public void On_GUILD_CHANGEPOS(GameEvent ge, EventParameter paramter)
    {

        InitData();
    }


    public void On_GUILD_MODIFYNOTICE(GameEvent ge, EventParameter paramter)
    {

        MsgData_sModifyNotice item = paramter.msgParameter
                as MsgData_sModifyNotice;

        // Only updates the cached notice and shows a tip; the member list is not rebuilt.
        GuildDataMgr.Instance.GuildInfo.notice = item.notice;

        Tips.SetTipsText("修改成功", "On_GUILD_MODIFYNOTICE");

    }

    public void On_GUILD_DELTEMEMBER(GameEvent ge, EventParameter paramter)
    {

        MsgData_sGuildDeleteMember item = paramter.msgParameter
                as MsgData_sGuildDeleteMember;

        // If the removed member is the local player, the whole guild panel closes with no rebuild;
        // any other removal rebuilds the list.
        if ((long)RENNOTIA.MainRole.Instance.actorid == item.actorid)
        {
            //被踢了
            MainPanelMgr.Instance.HideDialog("GuildPanel");
            return;
        }

        //这人不是自己被人踢了
        InitData();

    }

    /// <summary>
    /// Sort order is: the local player first, then higher online value, then higher pos, then
    /// higher level. For two other online members of equal rank at levels 50 and 40, t1 at 50
    /// returns -1, so it comes first. Full ties return 0, and List.Sort is not stable, so such rows
    /// may swap between rebuilds.
    /// </summary>
    public int CompFun(MsgData_stGuildMemberInfo t1, MsgData_stGuildMemberInfo t2)
    {
        // 1：代表t1小，t2大，升序；0：代表t1等于t2；-1：代表t1大，t2小，降序 
        // 对应c#标准的int CompareTo( Object value )函数返回值：如果此实例小于value，则为负数；如果此实例等于value，则为零；如果此实例大于value，则为正数；  
        if (t1.actorid == t2.actorid)
        {
            return 0;
        }
        if (t1.actorid == MainRole.Instance.actorid)
        {
            return -1;
        }
        if (t2.actorid == MainRole.Instance.actorid)
        {
            return 1;
        }


        if (t1.online > t2.online)
        {
            return -1;
        }

        if (t1.online < t2.online)
        {
            return 1;
        }


        if (t1.pos > t2.pos)
        {
            return -1;
        }

        if (t1.pos < t2.pos)
        {
            return 1;
        }

        if (t1.level > t2.level)
        {
            return -1;
        }

        if (t1.level < t2.level)
        {
            return 1;
        }

        return 0;
    }




    public void InitData()
    {
        if (GuildDataMgr.Instance.MemberInfo == null)
        {
            return;
        }

        MsgData_sGuildMember msg = GuildDataMgr.Instance.MemberInfo;

        // Rows are only ever added, never destroyed. The pool grows from its current size up to
        // msg.count, and each new row is named by its index.
        for (int i = mCacheItem.Count; i < msg.count; i++)
        {
            GameObject kk = NGUITools.AddChild(mGrid.gameObject,
             (GameObject)RENNOTIA.CoreEntry.gResLoader.Load(
             "UI/Prefabs/Guild/GuildInfoItem"));
            kk.name = string.Format("GuildInfoItem{0}", i);
            GuildInfoItem ttt = kk.GetComponent<GuildInfoItem>();
            mCacheItem.Add(ttt);
        }

        // Rows past the member count are hidden rather than removed. For example, with a pool of
        // 10 and 7 members, rows 7 to 9 are hidden.
        for (int j = msg.count; j < mCacheItem.Count; j++)
        {
            GuildInfoItem oo = mCacheItem[j];
            oo.gameObject.SetActive(false);
        }

        // Sorts the shared member list in place, so any later index-based reads of memberinfo,
        // here and in GuildDataMgr, see this order.
        msg.memberinfo.Sort(CompFun);

        for (int ij = 0; ij < msg.count; ij++)
        {
            GuildInfoItem kk = mCacheItem[ij];
            kk.mDelegateOnActioinBtn = OnActioinBtn;

            // The name is followed by a coloured rank tag: one text for the master, one for a vice
            // master, and a member text for every other pos.
            kk.mName.text = msg.memberinfo[ij].actorname + "  [00deff]" +
            (msg.memberinfo[ij].pos == (int)GuildDataMgr.Guild_Pos.Guild_mast ? "团长" :
            (msg.memberinfo[ij].pos == (int)GuildDataMgr.Guild_Pos.Guild_vicemast ? "副团长" : "成员"));

            kk.mName.color = (msg.memberinfo[ij].online == 1 ?
                         Color.green : Color.gray);
            // mIndex stores the actor id, not the row position; it is the value OnActioinBtn
            // receives.
            kk.mIndex = msg.memberinfo[ij].actorid;

            // Sex 0 picks one portrait sprite and every other value picks the other.
            kk.mIcon.spriteName = msg.memberinfo[ij].sex == 0 ? "ZY_tx2" : "ZY_tx1";
            kk.mPos.gameObject.SetActive(false);

            kk.mLevel.text = msg.memberinfo[ij].level.ToString();
            kk.mDesc.text = string.Format("累计贡献:{0}    今日贡献:{1}",
                    msg.memberinfo[ij].contribute, msg.memberinfo[ij].todaygx);
            kk.gameObject.SetActive(true);
            kk.m_ButtonChallenge.gameObject.SetActive(false);
        }

        // Asks the grid to lay out its children again after rows were shown or hidden.
        mGrid.repositionNow = true;

    }

    void OnCompeteClick(GameObject obj)
    {
        NetLogicGame.Instance.sendReqActorViewData(uint.Parse(obj.name), eActorViewActorDataReqType.OnClickLook);
    }

    public void OperateMaskBtn(GameObject obj)
    {
        mSpriteOperateGuidlcontain.SetActive(false);
    }

    public void OnActioinBtn(int index)
    {
        mCurActorid = index;

        LogMgr.DebugLog("guild info btn");
        mSpriteOperateGuidlcontain.gameObject.SetActive(true);

        // The popup is shown and its old buttons cleared before the GuildInfo check, so with no
        // guild info it stays open with no buttons.
        CommonTools.CleanUpChild(mSpriteOperateGuid.transform);

        //显示操作按钮

        if (GuildDataMgr.Instance.GuildInfo == null)
        {
            return;
        }


        // Keys are action codes that become button names and are dispatched in OnOperateBtn.
        Dictionary<int, string> opDic = new Dictionary<int, string>();

        // Another member gets view, friend, spar and mail actions; the local player gets only
        // leave.
        if (mCurActorid != MainRole.Instance.actorid)
        {
            opDic.Add(0, "查看信息");
            opDic.Add(1, "添加好友");
            opDic.Add(7, "切磋");
            opDic.Add(8, "私人邮件");
        }
        else
        {
            opDic.Add(2, "退出军团");
        }


        int otherPos = GuildDataMgr.Instance.GetPosByGuildID(mCurActorid);

        // A master acting on a vice master gets transfer, demote and kick; acting on any other
        // member gets promote and kick. Acting on self adds nothing here.
        if (GuildDataMgr.Instance.GuildInfo.mypos == (int)GuildDataMgr.Guild_Pos.Guild_mast)
        {

            if (mCurActorid != MainRole.Instance.actorid)
            {
                if (otherPos == (int)GuildDataMgr.Guild_Pos.Guild_vicemast)
                {
                    opDic.Add(3, "移交军团长");
                    opDic.Add(4, "卸任副团长");
                    opDic.Add(6, "踢出成员");
                }
                else
                {
                    opDic.Add(5, "提升副团长");
                    opDic.Add(6, "踢出成员");
                }
            }

        }
        else if (GuildDataMgr.Instance.GuildInfo.mypos == (int)GuildDataMgr.Guild_Pos.Guild_vicemast)
        {
            // A vice master can resign their own rank, and can kick anyone who is not the master,
            // other vice masters included.
            if (mCurActorid == MainRole.Instance.actorid)
            {
                opDic.Add(4, "卸任副团长");
            }
            else if (otherPos != (int)GuildDataMgr.Guild_Pos.Guild_mast)
            {
                opDic.Add(6, "踢出成员");
            }

        }


        // Keys are taken in the dictionary's enumeration order and reversed before layout.
        List<int> keyList = new List<int>(opDic.Keys);

        keyList.Reverse();

        UISprite sprOo = mOperateBtnClone.GetComponent<UISprite>();
        UISprite sprClo = mSpriteOperateGuid.GetComponent<UISprite>();

        // The background is sized to fit the buttons. With a button height of 40 and four actions
        // it is 40*4+5 = 165.
        sprClo.height = sprOo.height * keyList.Count + 5;

        for (int i = 0; i < keyList.Count; i++)
        {
            GameObject tempGo = NGUITools.AddChild(mSpriteOperateGuid, mOperateBtnClone);
            // Buttons stack upward from one button height: with height 40, i=0 sits at 40 and i=1
            // at 82, leaving 2 units between buttons.
            tempGo.transform.localPosition = new Vector3(0,
                sprOo.height + (sprOo.height + 2) * i, 0);
            // The action code is stored as the name so OnOperateBtn can tell which action was
            // picked.
            tempGo.name = keyList[i].ToString();
            UILabel labTab = tempGo.transform.FindChild("label").
                GetComponent<UILabel>();
            labTab.text = opDic[keyList[i]];

            UIEventListener.Get(tempGo).onClick = OnOperateBtn;
        }

        // Moves the popup to the current touch, converted from screen to world coordinates through
        // the UI camera. It relies on being called from a click, while UICamera.currentTouch is
        // set.
        Vector3 pos = new Vector3(UICamera.currentTouch.pos.x,
                                 UICamera.currentTouch.pos.y, 0);
        Vector3 m_point = UICamera.currentCamera.ScreenToWorldPoint(pos);

        mSpriteOperateGuidlcontain.transform.position = m_point;
    }

    public void OnOperateBtn(GameObject obj)
    {
        // Hides the popup first, then dispatches on the button name that OnActioinBtn set.
        mSpriteOperateGuidlcontain.gameObject.SetActive(false);

        if (obj.name.Equals("0"))
        {
            //查看信息
            Tips.SetTipsText("暂未开放", "OnOperateBtn0");

        }
        else if (obj.name.Equals("1"))
        {
            //添加好友
            if (!FriendMgr.Instance.IsFriend((uint)mCurActorid))
            {
                // The success tip appears as soon as the request is sent, without waiting for a
                // reply.
                NetLogicGame.Instance.sendReqAddFriend((uint)mCurActorid, string.Empty);//ui上没有输入名字
                Tips.SetTipsText("添加成功", "OnOperateBtn0");
            }
            else
            {
                Tips.SetTipsText("已经是好友啦!!!", "OnOperateBtn0");
            }
        }
        else if (obj.name.Equals("2"))
        {
            //退出军团
            if (GuildDataMgr.Instance.GuildInfo.mypos != (int)GuildDataMgr.Guild_Pos.Guild_mast)
            {
                // A non-master must confirm and then leaves through leftGuild; a master only gets
                // a tip asking them to hand over leadership first.
                TipsDialog.SetTipsText("离开军团会有一个小时的惩罚\n时间,你确定要离开军团吗?",
                            leftGuild, null);
            }
            else
            {

                Tips.SetTipsText("你需要移交军团长，才可以退出军团。", "OnOperateBtn2");
            }
        }
        else if (obj.name.Equals("3"))
        {
            //移交军团
            NetLogicGame.Instance.sendGuildAbdicate(mCurActorid);
        }
        else if (obj.name.Equals("4"))
        {
            //卸任副团长
            NetLogicGame.Instance.sendGuildChangePos(mCurActorid, (byte)GuildDataMgr.Guild_Pos.guild_general);// 0-成员，1-副团长
        }
        else if (obj.name.Equals("5"))
        {
            //提升副团长
            int countNum = 0;

            // Counts vice masters in the cached list and blocks promotion when there are already
            // three or more.
            if (GuildDataMgr.Instance.MemberInfo != null)
            {//已经有3个副团长了

                for (int i = 0; i <
                           GuildDataMgr.Instance.MemberInfo.memberinfo.Count; i++)
                {
                    if (GuildDataMgr.Instance.MemberInfo.memberinfo[i].pos
                        == (int)GuildDataMgr.Guild_Pos.Guild_vicemast)
                    {
                        countNum++;
                    }
                }
            }

            if (countNum >= 3)
            {
                Tips.SetTipsText("最多只能认命三个军团副团长", "OnOperateBtn");
                return;
            }

            NetLogicGame.Instance.sendGuildChangePos(mCurActorid, (byte)GuildDataMgr.Guild_Pos.Guild_vicemast);// 0-成员，1-副团长
        }
        else if (obj.name.Equals("6"))
        {
            //踢出成员
            TipsDialog.SetTipsText("每个军团每天只有三次踢出成员机\n会，你确定要踢出该成员吗？\n[ff0000](凌晨5点刷新次数)[-]"//“踢出成员”
                    , Kick, null);
        }
        else if (obj.name.Equals("7"))
        {
            CompeteMgr.Instance.RequestCompete(mCurActorid);
        }
        else if (obj.name.Equals("8"))
        {
            //写邮件
            int j = 0;
            // Linear search by actor id; on a match, j stays at the matching member, whose name is
            // used for the mail.
            for (; j < GuildDataMgr.Instance.MemberInfo.memberinfo.Count; j++)
            {
                if (mCurActorid == GuildDataMgr.Instance.MemberInfo.memberinfo[j].actorid)
                {
                    break;
                }
            }

            MailPanel.SetWriteMail(mCurActorid,
            GuildDataMgr.Instance.MemberInfo.memberinfo[j].actorname);
            MainPanelMgr.Instance.ShowDialog("MailPanel");

        }
    }

    /// <summary>
    /// Confirm callback for the kick dialog; it sends the mCurActorid chosen when the popup opened.
    /// </summary>
    void Kick()
    {
        NetLogicGame.Instance.sendGuildDeleteMember(mCurActorid);
    }

    void leftGuild()
    {
        NetLogicGame.Instance.sendLeftGuild();
    }

    /// <summary>
    /// A background tap plays the hide animation on "ScaleContainer", and OnHideFinish then
    /// deactivates the panel, which runs OnDisable.
    /// </summary>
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

    void OnHideFinish(GameObject obj)
    {
        gameObject.SetActive(false);
    }
    #endregion
}
