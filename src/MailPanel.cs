/*
 * Runs the mail window: two tab lists of mail rows filled page by page from server events, a
 * detail area showing either a system mail or a private mail, and a reply editor. OnEnable
 * subscribes to the page, body, delete and claim events and clears all cached state. Selecting a
 * row fetches its body once into m_MailContextBuffer, and the body handler reruns the selection to
 * display it. Claiming attachments leads to deletion, and each deletion reselects the first row
 * and tops the list up when it runs short.
 */
using UnityEngine;
using System.Collections.Generic;
using Configs;
using System;
using LitJson;
using RENNOTIA;

public class MailPanel : PanelBase
{
    /// <summary>
    /// The first three values double as indices into m_MailToggles. NONE marks a click that hit no
    /// tab.
    /// </summary>
    public enum MAILTYPE
    {
        MAILBOX = 0,
        SYSTEM = 1,
        WRITE = 2,
        NONE = 3,
    }
    public UIScrollView m_ScrollView;
    public UIScrollView m_ScrollViewSystem;
    public UIGrid m_MailListGrid;
    public UIGrid m_SystemMailListGrid;
    public UIGrid m_MailGrid;
    public UIToggle[] m_MailToggles;
    public GameObject[] m_ToggleHint;
    public MailItem m_MailItem;
    public PrivateMailItem m_PrivateMailItem;
    public MailReplyItem m_RelyItem;
    public GameObject m_SmallBG;
    public UILabel m_LabelSender;
    public UILabel m_ExpireDate;
    public UIGrid m_TipGrid;
    public GameObject m_ScrollViewMailList;
    public GameObject m_ScrollViewSystemMailList;
    /// <summary>
    /// Last page number requested for the mailbox (type 0) and system (type 1) lists. Both restart
    /// at 1 in OnShowFinish and are incremented before each further request.
    /// </summary>
    private int CurrentRequestPage;
    private int CurrentSystemPage;
    /// <summary>
    /// Set once per pull-to-load gesture in Update, so a single drag requests only one page;
    /// cleared when the spring stops.
    /// </summary>
    private bool m_bGetNextPageToggle = false;
    /// <summary>
    /// True from a page request until its response reaches onRequestMail; further page requests are
    /// dropped meanwhile.
    /// </summary>
    private bool m_bWaitForMoreMails = false;
    private int m_LastRequestType = 0;
    /// <summary>
    /// Static, so a SetWriteMail call made before the panel is shown decides which tab OnEnable
    /// opens; OnHideFinish resets it to MAILBOX.
    /// </summary>
    private static MAILTYPE m_CurType;
    private static int m_ReciverID;
    private static string m_RecieverName;

    /// <summary>
    /// Mail bodies keyed by mail id, filled by onGetMailContext and emptied on every enable.
    /// SelMailItem requests a body only when it is missing here.
    /// </summary>
    private Dictionary<int, RENNOTIA.MsgData_sMailBody> m_MailContextBuffer;

    public static void SetWriteMail(int reciverID, string recieverName)
    {
        m_CurType = MAILTYPE.WRITE;
        m_ReciverID = reciverID;
        m_RecieverName = recieverName;
    }
    /// <summary>
    /// Every list row created, from both grids, in arrival order. Used for badge checks, deletion
    /// lookup and selecting the first row after sending.
    /// </summary>
    private List<MailListItem> m_MailListItems = new List<MailListItem>();
    void Awake()
    {
        m_MailContextBuffer = new Dictionary<int, RENNOTIA.MsgData_sMailBody>();
    }
    public override void Init()
    {
        base.Init();
    }
    public override void Show(bool enable)
    {
        base.Show(enable);
    }
   
 
    void OnDisable()
    {
        // Removes the four handlers added in OnEnable. It also cancels a pending ConnectTimeOut
        // invoke and closes the wait dialog as the panel goes away.
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAIL_PAGE, onRequestMail);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAIL_GETBODY, onGetMailContext);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAIL_DELETE, onDeleteMail);
        CoreEntry.gEventMgr.RemoveListener(GameEvent.GE_MSG_MAIL_GETITEM, onGetItems);
        MainPanelHintMgr.Instance.SendRequestMail();
        MainPanelMgr.Instance.HideDialog("WaitDialogEx");//关闭正在加载提示
        CancelInvoke("ConnectTimeOut");
    }
    void OnEnable()
    {
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAIL_PAGE, onRequestMail);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAIL_GETBODY, onGetMailContext);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAIL_DELETE, onDeleteMail);
        CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_MAIL_GETITEM, onGetItems);
        m_MailContextBuffer.Clear();
        m_MailItem.ClearUp();
        m_MailListGrid.DestroyAll();
        m_SystemMailListGrid.DestroyAll();
        m_MailListItems.Clear();
        SetItemShowEnable(m_MailItem.transform, false);
        SetItemShowEnable(m_PrivateMailItem.transform, false);
        SetItemShowEnable(m_RelyItem.transform, false);
        StartTweenScaleShow(m_SmallBG, OnShowFinish);
        // In write mode the editor opens addressed to the receiver from SetWriteMail, and the two
        // list tabs are unchecked. Otherwise the system and write tabs are unchecked. In both
        // cases the tab indexed by m_CurType is then checked.
        if (m_CurType == MAILTYPE.WRITE)
        {
            SetItemShowEnable(m_RelyItem.transform, true);
            m_RelyItem.WriteMailType = MailReplyItem.WRITETYPE.REPLY;
            m_RelyItem.InitData(m_ReciverID, m_RecieverName, OnClickSendBtn);
            m_MailToggles[0].value = false;
            m_MailToggles[0].startsActive = false;
            m_MailToggles[1].value = false;
            m_MailToggles[1].startsActive = false;
        }
        else
        {
            m_MailToggles[1].value = false;
            m_MailToggles[1].startsActive = false;
            m_MailToggles[2].value = false;
            m_MailToggles[2].startsActive = false;
        }
        m_MailToggles[(int)m_CurType].value = true;
        m_MailToggles[(int)m_CurType].startsActive = true;
    }
    void OnShowFinish(GameObject obj)
    {
        // Runs when the show tween ends: paging restarts at page 1 of the mailbox list and the
        // hint manager is asked to request mail. No page request is sent from here directly.
        CurrentRequestPage = 1;
        CurrentSystemPage = 1;
        m_LastRequestType = 0;
        MainPanelHintMgr.Instance.SendRequestMail();
        ConnectStart();
    }
    public override void Hide(bool disable)
    {
        base.Hide(disable);
        m_RelyItem.ClearData(); 
    }
    /// <summary>
    /// Callback of the hide tween: destroys every list row, returns the static tab to MAILBOX for
    /// the next opening, then hides the panel.
    /// </summary>
    void OnHideFinish(GameObject obj)
    {
        if (m_MailListItems != null)
        {
            for (int i = 0; i < m_MailListItems.Count; i++)
            {
                GameObject.Destroy(m_MailListItems[i].gameObject);
            }
        }
        m_MailListItems.Clear();
        m_CurType = MAILTYPE.MAILBOX;
        Hide(true);
    }
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < m_MailToggles.Length; i++)
        {
            UIEventListener.Get(m_MailToggles[i].gameObject).onClick = OnClickSubItem;
        }
    }

    // Update is called once per frame
    void Update()
    {
		// Pull-to-load picks the scroll view of whichever list tab is checked. In write mode
		// neither tab is checked, so nothing happens.
		UIScrollView		sView = null;
		GameObject			goView = null;
		int					nType = 0;
		if(m_MailToggles[0].value)
		{
			sView = m_ScrollView;
			goView = m_ScrollViewMailList;
		}
		else if(m_MailToggles[1].value)
		{
			sView = m_ScrollViewSystem;
			goView = m_ScrollViewSystemMailList;
			nType = 1;
		}
		if(null == sView)
			return;
		SpringPanel sp = sView.GetComponent<SpringPanel>();
		if (sp != null)
		{
			if (sp.enabled)
			{
                // While the spring moves and the content sits more than 50 units above its target,
                // the target is raised by 62 and one next page is requested. Example: content y
                // 180 and target y 120 differ by 60, so the target becomes 182.
                if (goView.transform.localPosition.y - sp.target.y > 50)
				{
					//滚动
					sp.target = new Vector3(sp.target.x, sp.target.y + 62, sp.target.z);
					if (!m_bGetNextPageToggle)
					{
						m_bGetNextPageToggle = true;
						onNextPageClick(null,nType);
					}
				}
			}
			else
			{
				m_bGetNextPageToggle = false;
			}
		}
    }

    void OnClickSubItem(GameObject obj)
    {
        MAILTYPE selType = MAILTYPE.NONE;
        for (int i = 0; i < m_MailToggles.Length; i++)
        {

            // Maps the clicked object to its toggle index. Clicks outside the tabs leave NONE and
            // are ignored, as is a click on the tab already open.
            if (m_MailToggles[i].gameObject == obj)
                selType = (MAILTYPE)i;
        }

        if (selType == MAILTYPE.NONE || selType == m_CurType)
            return;
        if (selType == MAILTYPE.MAILBOX)
        {
            // Leaving the editor with unsent edits asks for confirmation. Confirming hides the
            // editor, switches tab and redisplays the selected mail; cancelling rechecks the tab
            // that was open.
            if (m_RelyItem.IsEdited())
            {
                TipsDialog.SetTipsText("是否放弃正在编辑的邮件？", () =>
                    {
                        SetItemShowEnable(m_RelyItem.transform, false);
                        m_CurType = selType;
                        m_MailToggles[(int)m_CurType].value = true;
                        SelMailItem();
                    }, () =>
                    {
                        m_MailToggles[(int)m_CurType].value = true;
                    });
            }
            else
            {
                SetItemShowEnable(m_RelyItem.transform, false);
                m_CurType = selType;
                m_MailToggles[(int)m_CurType].value = true;
                SelMailItem();
            }
        }
        else if (selType == MAILTYPE.SYSTEM)
        {
            if (m_RelyItem.IsEdited())
            {
                TipsDialog.SetTipsText("是否放弃正在编辑的邮件？", () =>
                    {
                        SetItemShowEnable(m_RelyItem.transform, false);
                        m_CurType = selType;
                        m_MailToggles[(int)m_CurType].value = true;
                        SelMailItem();
                    }, () =>
                    {
                        m_MailToggles[(int)m_CurType].value = true;
                    });
            }
            else
            {
                SetItemShowEnable(m_RelyItem.transform, false);
                m_CurType = selType;
                m_MailToggles[(int)m_CurType].value = true;
                SelMailItem();
            }
        }
        else if (selType == MAILTYPE.WRITE)
        {
            // This only switches state and shows a tip. The editor is opened from OnEnable after
            // SetWriteMail, or from OnClickReplyBtn.
            m_CurType = MAILTYPE.WRITE;
            m_MailToggles[(int)m_CurType].value = true;
            Tips.SetTipsText("只能给好友和军团成员发邮件", "OnWriteMail");
        }
    }

    public void onNextPageClick(GameObject obj,int type)
    {
        // Only one page request may be outstanding, and onRequestMail clears the guard. Type 0
        // advances the mailbox counter and any other type the system counter; m_LastRequestType
        // records which was asked for.
        if ( m_bWaitForMoreMails )
            return ;
        m_bWaitForMoreMails = true;
        m_LastRequestType = type;
        //拉邮件协议
        if (type == 0)
        {
            CurrentRequestPage++;
            NetLogicGame.Instance.sendReqMailPage(CurrentRequestPage, type);
        }
        else
        {
            CurrentSystemPage++;
            NetLogicGame.Instance.sendReqMailPage(CurrentSystemPage, type);
        }
            
    }
    public void onRequestMail( GameEvent ge, EventParameter parameter)
    { 
        // The scroll view is reset only for the first mailbox page, so later pages append without
        // jumping the list.
        if (CurrentRequestPage == 1 && m_LastRequestType == 0)
        {
            m_ScrollView.ResetPosition();
        }
        m_bWaitForMoreMails = false;
        RENNOTIA.MsgData_sMailPage mailPage = (parameter.msgParameter as RENNOTIA.MsgData_sMailPage);
		UIGrid				grid = null;
        for (int i = 0; i < mailPage.items.Count; i++)
        {
			// Rows are placed by content, not by the requested type: mails with attachment items
			// go to the mailbox grid, those without to the system grid.
			if(mailPage.items[i].items.Count>0)
			  grid=m_MailListGrid;
			else
			  grid=m_SystemMailListGrid;
            GameObject mailListItemGo = NGUITools.AddChild(grid.gameObject , (GameObject)CoreEntry.gResLoader.Load("UI/Prefabs/Mail/MailListItem"));
            mailListItemGo.name = "MailItem";
            MailListItem curItem = mailListItemGo.GetComponent<MailListItem>();
            curItem.m_MailPanel = this;
            curItem.InitByMailMsg(mailPage.items[i]);
            UIEventListener.Get(mailListItemGo).onClick = OnMailListItemClick;
            m_MailListItems.Add(curItem);
        }

        // On the first mailbox page, unless the editor is open, the first mailbox row is selected
        // automatically so its body is fetched and shown.
        if(CurrentRequestPage==1 && m_LastRequestType == 0 && m_CurType!=MAILTYPE.WRITE && m_MailListGrid.transform.childCount>0)
        {
            GameObject go = m_MailListGrid.transform.GetChild(0).gameObject;
            go.GetComponent<UIToggle>().startsActive = true;
            OnMailListItemClick(go);
        }
        CheckHint();
        m_MailListGrid.repositionNow = true;
        // Setting onReposition on both grids makes OnReposition, and so ConnectSuccess, run once a
        // grid has laid out the new rows.
        m_MailListGrid.onReposition = OnReposition;
        m_SystemMailListGrid.repositionNow = true;
        m_SystemMailListGrid.onReposition = OnReposition;
    }
    private void CheckHint()
    {
        // Recomputes the badges from scratch. Tab 0 lights if any row with a visible new marker
        // has attachment items; tab 1 lights if such a row has none. activeInHierarchy reads false
        // under an inactive parent.
        for (int i = 0; i < m_ToggleHint.Length; i++)
        {
            m_ToggleHint[i].SetActive(false);
        }
        for (int i = 0; i < m_MailListItems.Count; i++)
        {
            if (m_MailListItems[i].m_SpriteNew.gameObject.activeInHierarchy && m_MailListItems[i].m_MailMsg.items.Count>0)
                m_ToggleHint[0].SetActive(true);
            if (m_MailListItems[i].m_SpriteNew.gameObject.activeInHierarchy && m_MailListItems[i].m_MailMsg.items.Count < 1)
                m_ToggleHint[1].SetActive(true);
        }
    }
    void OnReposition()
    {
        ConnectSuccess();
    }
    public void OnReturnClick()
    {
        // Closing with unsent edits asks first, and cancel keeps the panel open. Otherwise
        // coroutines stop, the mail view is cleared and the hide tween ends in OnHideFinish.
        if (m_CurType == MAILTYPE.WRITE && m_RelyItem.IsEdited())
        {
            TipsDialog.SetTipsText("是否放弃正在编辑的邮件？", () =>
                {
                    StopAllCoroutines();
                    m_MailItem.ClearUp();
                    StartTweenScaleHide(m_SmallBG, OnHideFinish);
                }, null);
        }
        else
        {
            StopAllCoroutines();
            m_MailItem.ClearUp();
            StartTweenScaleHide(m_SmallBG, OnHideFinish);
        }
    }

    private MailListItem m_CurMailSel;
    public void OnAttachmentPress(GameObject item,bool isPress)
    {
        if (!isPress)
            return;
    }
    void OnMailListItemClick(GameObject item)
    {
        // The selection is stored before any confirmation, so the deferred SelMailItem in the
        // dialog callback still shows the clicked row.
        m_CurMailSel = item.GetComponent<MailListItem>();

        if (m_CurType == MAILTYPE.WRITE && m_RelyItem.IsEdited())
        {
            TipsDialog.SetTipsText("是否放弃正在编辑的邮件？", () =>
                {
                    SetItemShowEnable(m_RelyItem.transform, false);
                    m_CurType = MAILTYPE.MAILBOX;
                    m_MailToggles[(int)m_CurType].value = true;
                    item.GetComponent<UIToggle>().value = true;
                    SelMailItem();
                }, null);
        }
        else if (m_CurType == MAILTYPE.WRITE)
        {
            SetItemShowEnable(m_RelyItem.transform, false);
            m_CurType = MAILTYPE.MAILBOX;
            m_MailToggles[(int)m_CurType].value = true;
            item.GetComponent<UIToggle>().value = true;
            SelMailItem();
        }
        else
        {
            SetItemShowEnable(m_MailItem.transform, false);
            SetItemShowEnable(m_PrivateMailItem.transform, false);
            SelMailItem();
        }
        CheckHint();
   }
    void SelMailItem()
    {
        if (m_CurMailSel == null)
            return;

        // Without a cached body, the body is requested and the method ends; onGetMailContext
        // caches the reply and calls back here. Sender id 0 uses the system view, which needs
        // m_MailMsgBuffer set before UpdateContext because it reads the title. Other senders use
        // the private view with a reply callback.
        if (!m_MailContextBuffer.ContainsKey(m_CurMailSel.m_Id))
        {
            NetLogicGame.Instance.sendReqMailBody(m_CurMailSel.m_Id);
            ConnectStart();
        }
        else
        {
            m_CurMailSel.ReadMail();
            if (m_CurMailSel.m_MailMsg.senderid == 0)
            {
                SetItemShowEnable(m_MailItem.transform, true);
                m_MailItem.m_MailMsgBuffer = m_CurMailSel.m_MailMsg;
                m_MailItem.UpdateContext(m_MailContextBuffer[m_CurMailSel.m_Id]);
            }
            else
            {
                SetItemShowEnable(m_PrivateMailItem.transform, true);
                m_PrivateMailItem.m_MailItem = m_CurMailSel.m_MailMsg;
                m_PrivateMailItem.InitData(m_MailContextBuffer[m_CurMailSel.m_Id], OnClickReplyBtn);
            }
        }
    }
    public void onGetMailContext(GameEvent ge, EventParameter parameter)
    {
        ConnectSuccess();
        RENNOTIA.MsgData_sMailBody mailBody = (parameter.msgParameter as RENNOTIA.MsgData_sMailBody);
        // A body for an id already cached is discarded. SelMailItem then works on the current
        // selection, which may differ from the mail whose body arrived; if so, it requests that
        // mail's body in turn.
        if (!m_MailContextBuffer.ContainsKey(mailBody.id))
        {
            m_MailContextBuffer.Add(mailBody.id,mailBody);
        }
        SelMailItem();
        CheckHint();
    }
    void UpdateMailList()
    {
    }
    public void onButtonOptClick(GameObject obj)
    {
        // The action follows the MailType set by MailItem.UpdateContext. Award mails claim
        // attachments unless the bag is full; normal mails are deleted by id. The server replies
        // reach onGetItems and onDeleteMail.
        if (m_MailItem.MailType == MailType.MT_AWARD)
        {
            if (ItemCommonFunc.IsFullBag())
            {
                ItemCommonFunc.FullBagTips();
                return;
            }
            //领取附件
            NetLogicGame.Instance.sendReqMailGetItem(m_MailItem.m_MailMsgBuffer.id);
            ConnectStart();
        }
        else if (m_MailItem.MailType == MailType.MT_HUODONG)
        {
        
        }
        else if (m_MailItem.MailType == MailType.MT_NORMAL)
        {
            int[] ids = new int[1];
            ids.SetValue(m_MailItem.m_MailMsgBuffer.id, 0);
            NetLogicGame.Instance.sendReqMailDelete(ids);
            ConnectStart();
        }
    }

    public void onDeleteMail(GameEvent ge, EventParameter parameter)
    {
        ConnectSuccess();
        RENNOTIA.MsgData_sDeleteMail deleteMailMsg = (parameter.msgParameter as RENNOTIA.MsgData_sDeleteMail);
        // On result 0, the first row whose id is listed is destroyed and removed, and the loop
        // stops there, so one row goes per response. AfterDeleteMail waits 0.2 s because Destroy
        // takes effect at frame end, and until then childCount still includes the row.
        if (deleteMailMsg.result == 0)
        {
            if(m_MailListItems!=null)
            {
                for (int i = 0; i < m_MailListItems.Count; i++)
                {
                    if (deleteMailMsg.szId.Contains(m_MailListItems[i].m_Id))
                    {
                        GameObject.Destroy(m_MailListItems[i].gameObject);
                        m_MailListItems.RemoveAt(i);
                        break;
                    }
                }
            }
            Invoke("AfterDeleteMail", 0.2f);
        }
    }
    public void onGetItems(GameEvent ge, EventParameter parameter)
    {
        RENNOTIA.MsgData_sGetItem getItem = (parameter.msgParameter as RENNOTIA.MsgData_sGetItem);
        // Claimed yuanbao (item id 2) and gold (item id 1) are reported under the mail title. The
        // reward tip lists the displayed mail's items. The claimed mail is then deleted, which
        // returns through onDeleteMail.
        if (getItem.flag == 2)//flag为2的时候表示领取成功
        {
            for (int i = 0; i<getItem.items.Count; i++)
            {
                if(getItem.items[i].itemid == 2)
                {
                    DataAnalyser.instance.Coin_Get(m_MailItem.m_LabelTitle.text, DataEvent.DE_YUANBAO, getItem.items[i].itemcnt, 0, MainRole.Instance.yuanbao);
                }
                else if(getItem.items[i].itemid == 1)
                {
                    DataAnalyser.instance.Coin_Get(m_MailItem.m_LabelTitle.text, DataEvent.DE_GOLD, getItem.items[i].itemcnt, 0, MainRole.Instance.money);
                }
            }
            SetItemShowEnable(m_MailItem.transform, false);
            GetItemTips.SetTipsItem(m_MailItem.m_MailMsgBuffer.items, "获得物品", null);
            int[] ids = new int[1];
            ids.SetValue(getItem.id, 0);
            NetLogicGame.Instance.sendReqMailDelete(ids);
        }
    }
    void AfterDeleteMail()
    {
        // Selects the first row of the checked list tab and, when fewer than 4 rows remain,
        // requests that tab's next page; with 3 rows left, a request is sent.
        m_ScrollView.ResetPosition();
        if (m_MailToggles[0].value)
        {
            if (m_MailListGrid.transform.childCount > 0)
            {
                GameObject go = m_MailListGrid.transform.GetChild(0).gameObject;
                go.GetComponent<UIToggle>().value = true;
                OnMailListItemClick(go);
            }

            if (m_MailListGrid.transform.childCount<4)
                onNextPageClick(null, 0);
        }
        else if (m_MailToggles[1].value)
        {
            if (m_SystemMailListGrid.transform.childCount > 0)
            {
                GameObject go = m_SystemMailListGrid.transform.GetChild(0).gameObject;
                go.GetComponent<UIToggle>().value = true;
                OnMailListItemClick(go);
            }

            if (m_SystemMailListGrid.transform.childCount < 4)
                onNextPageClick(null,1);
        }
        m_MailListGrid.repositionNow = true;
        m_SystemMailListGrid.repositionNow = true;
        CheckHint();
    }

    void OnClickReplyBtn(RENNOTIA.MsgData_stMailItem mailItem, RENNOTIA.MsgData_sMailBody mailBody)
    {
        SetItemShowEnable(m_PrivateMailItem.transform, false);
        m_CurType = MAILTYPE.WRITE;
        m_MailToggles[(int)m_CurType].value = true;
        SetItemShowEnable(m_RelyItem.transform, true);
        m_RelyItem.WriteMailType = MailReplyItem.WRITETYPE.REPLY;
        m_RelyItem.InitData(mailItem.senderid, mailItem.sender, OnClickSendBtn);
    }

    void OnClickSendBtn()
    {
        // After sending, returns to the mailbox tab and selects the first entry of
        // m_MailListItems, which may belong to either grid.
        SetItemShowEnable(m_RelyItem.transform, false);
        m_CurType = MAILTYPE.MAILBOX;
        m_MailToggles[(int)m_CurType].value = true;
        m_ScrollView.ResetPosition();
        if (m_MailListItems != null && m_MailListItems.Count > 0)
        {
            OnMailListItemClick(m_MailListItems[0].gameObject);
            m_MailListItems[0].gameObject.GetComponent<UIToggle>().value = true;
        }
    }

    void UpdataToggleHint()
    {

    }
}
