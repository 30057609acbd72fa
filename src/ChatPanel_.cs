/*
 * Runs an in-game chat window. Init registers the window's widgets, Start loads the chat-row
 * prefabs, wires the buttons and fills the emotion grid, and Update maps Up, Down and Enter to
 * history recall and sending. Text the player sends and messages from the server both end in
 * AddChatMsg. That method picks a table by channel, instantiates a prefab row under it, destroys
 * the oldest row once MaxCount is reached and scrolls to the bottom. Each message is also stored
 * in a capped, de-duplicated history that the arrow keys walk through. A static instance, set in
 * Init, lets OnSeverChatMsg reach the live panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using RENNOTIA;
using Configs;


/// <summary>
/// ChatPanel
/// </summary>
public class ChatPanel : PanelBase {

    /// <summary>
    /// Cap on remembered history entries; AddHistorys drops the oldest entry when the list already
    /// holds this many.
    /// </summary>
    protected const int MAXHISTORY = 128;
	/// <summary>
	/// Widget paths relative to the panel, registered in Init and looked up later with
	/// FindSubObject.
	/// </summary>
	protected const string mScrollView = "MainPanel/TextPanel/ScrollView";
	protected const string mTable = "MainPanel/TextPanel/ScrollView/Table";
    protected const string mTable1 = "MainPanel/TextPanel/ScrollView/Table1";
    protected const string mChatInput = "MainPanel/ChatInput";
	protected const string mExpressionButton = "MainPanel/ExpressionButton";
	protected const string mSendButton = "MainPanel/SendButton";
    protected const string mCloseChatButton = "TitlePanel/CloseChatButton";
    protected const string mWorldButton = "TitlePanel/bangpaiToggle";
    protected const string mBangpaiButton = "TitlePanel/WorldToggle";

	//emotion grid
	protected const string mEmotionPanel = "EmotionPanel";
	protected const string mEmotionGrid = "EmotionPanel/EmotionGrid";


    private GameObject iChatItem = null; //自己发的聊天item prefab
    private GameObject otherChatItem = null;//别人发的聊天item prefab
    private GameObject iChatItemEx = null;//ui聊天item prefab
	GameObject chatItem = null;//某一个聊天item prefab

    private List<GameObject> mList;

    /// <summary>
    /// AddChatMsg adds rows for both tables to this list, so MaxCount counts world and
    /// other-channel rows together.
    /// </summary>
    ArrayList itemList = new ArrayList();//世界
    ArrayList itemList1 = new ArrayList();//帮派

    /// <summary>
    /// Once itemList holds this many items, the oldest item is destroyed and a new one is made
    /// from the message's prefab.
    /// </summary>
    public int MaxCount = 30;

    /// <summary>
    /// Follows the GameObject's enabled state; Update and OnSeverChatMsg do nothing while it is
    /// false.
    /// </summary>
    private bool mIsShow = true;
    /// <summary>
    /// Channel IDs used as the cid passed to AddChatMsg; only CHAT_TYPE_WORLD selects the main
    /// table, and any other value selects the second one.
    /// </summary>
    public enum CHANNEL_TYPE : int
    {
        CHANNEL_TYPE_INVALID = -1,

        CHAT_TYPE_GUILD = 0,
        CHAT_TYPE_WORLD = 10,
        CHAT_TYPE_NUM = 11,
    };

    /// <summary>
    /// Channel under which SendClick shows the player's own text, and which ChatSoundBtn reads when
    /// it sends voice.
    /// </summary>
    public CHANNEL_TYPE m_currentChannel = CHANNEL_TYPE.CHAT_TYPE_WORLD;

    /// <summary>
    /// Set by the callers before they show the panel: 1 the guild tab, 2 a private chat with
    /// g_PrivateChatTargetName.
    /// </summary>
    public static int g_MarkIndex;
    public static string g_PrivateChatTargetName = string.Empty;

    /// <summary>
    /// Set in Init so that the static OnSeverChatMsg can reach the live panel; it stays null until
    /// then.
    /// </summary>
    private static ChatPanel s_instance;

    //聊天记录
    private List<string> mTextHistorys;//暂不考虑服务器保存，记录暂存放与ui

    //当前指针
    private int mIndexHistory;
    

    /// <summary>
    /// Records this panel as s_instance and registers every widget path that the rest of the class
    /// looks up with FindSubObject.
    /// </summary>
    public override void Init()
    {
        base.Init();
        s_instance = this;
		
        AddSubObject<UIScrollView>(mScrollView);
        AddSubObject<UITable>(mTable);
        AddSubObject<UITable>(mTable1);
        AddSubObject<UIInput>(mChatInput);
        AddSubObject<UIButton>(mExpressionButton);
        AddSubObject<UIButton>(mSendButton);
        AddSubObject<UIButton>(mCloseChatButton);
        AddSubObject<UIButton>(mWorldButton);
        AddSubObject<UIButton>(mBangpaiButton);
        AddSubObject<UIPanel>(mEmotionPanel);
		AddSubObject<UIGrid>(mEmotionGrid);

    }

	public override void Show(bool enable)
	{
		base.Show(enable);
	}

	public override void Hide(bool disable)
	{
		base.Hide(disable);
	}

    void OnEnable()
    {
        mIsShow = true;
    }

    void OnDisable()
    {
        mIsShow = false;
    }

    public static bool s_first = true;
    /// <summary>
    /// Builds the history list before any message can be added, loads the two row prefabs used by
    /// AddChatMsg, and hooks each button it finds to its click handler; a missing button is
    /// skipped.
    /// </summary>
    void Start()
	{
        mTextHistorys = new List<string>();
        iChatItem = CoreEntry.gResLoader.Load("UI/Prefabs/Mail/IChatItem") as GameObject;
        otherChatItem = CoreEntry.gResLoader.Load("UI/Prefabs/Mail/OtherChatItem") as GameObject;
        iChatItemEx = CoreEntry.gResLoader.Load("UI/Atlas/Emotion/ChatItem") as GameObject;

		UIButton btn_Expression = FindSubObject<UIButton>(mExpressionButton);
		if (null != btn_Expression)
		{
			UIEventListener.Get(btn_Expression.gameObject).onClick += this.ExpressionClick;
		}
		UIButton btn_Send = FindSubObject<UIButton>(mSendButton);
		if (null != btn_Send)
		{
			UIEventListener.Get(btn_Send.gameObject).onClick += this.SendClick;
		}
		UIButton btn_Close = FindSubObject<UIButton>(mCloseChatButton);
		if (null != btn_Close)
		{
            UIEventListener.Get(btn_Close.gameObject).onClick += this.CloseChatClick;
		}

        UIButton btn_worldChatToggle = FindSubObject<UIButton>(mWorldButton);
        if (null != btn_worldChatToggle)
        {
            UIEventListener.Get(btn_worldChatToggle.gameObject).onClick += this.WorldClick;
        }

        UIButton btn_bpToggle = FindSubObject<UIButton>(mBangpaiButton);
        if (null != btn_bpToggle)
        {
            UIEventListener.Get(btn_bpToggle.gameObject).onClick += this.BangpaiChatClick;
        }

        // The second table starts hidden, so rows for non-world channels go into an inactive
        // table.
        UITable btn_table1 = FindSubObject<UITable>(mTable1);
        btn_table1.gameObject.SetActive(false);

		UIInput input = FindSubObject<UIInput>(mChatInput);
		if(null != input)
		{
			// Limiting the label to one line keeps the input to a single line of text.
			input.label.maxLineCount = 1;
		}

		//emotion grid
		UIGrid emotionGrid = FindSubObject<UIGrid>(mEmotionGrid);
		if(null != emotionGrid)
		{
			// Creates 60 emotion buttons with ids 1 to 60; each sprite name is the same [em=N]
			// token that OnEmotionBtn appends, so id 5 uses sprite [em=5].
			for(int i = 1; i < 61; i++)
			{
				GameObject gridItem = LoadEmotionBtnItem(emotionGrid.gameObject);
				UISprite gridItemSprite = gridItem.GetComponent<UISprite>();
				gridItemSprite.spriteName = string.Format("[em={0}]", i);
				EmotionButton emotionBtn = gridItem.GetComponent<EmotionButton>();
				emotionBtn.registerItemOnClick(this.OnEmotionBtn);
				emotionBtn.id = i;
			}
			emotionGrid.repositionNow = true;
		}
	}

    void Update()
    {
        if (mIsShow)
        {
            // Up calls GetHistoryDown and Down calls GetHistoryUp. With history [a, b, c] and
            // index 3, Up shows c (the index is clamped to 2), Down shows c (3 - 1 = 2), and a
            // second Down shows b.
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                 FindSubObject<UIInput>(mChatInput).value =  GetHistoryDown();
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                 FindSubObject<UIInput>(mChatInput).value =  GetHistoryUp();
            }
            else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                // Enter or keypad Enter sends exactly as the Send button does; the button argument
                // is unused, so null is passed.
                SendClick(null);
            }
        }
    }

	/// <summary>
	/// Loads a prefab and returns a new instance of it, or null when the load gives no GameObject.
	/// </summary>
	GameObject InstantiateResource(string strPrefab)
	{
		GameObject gameObj = CoreEntry.gResLoader.Load(strPrefab) as GameObject;
		if (null == gameObj)
		{
			return gameObj;
		}
		gameObj = GameObject.Instantiate(gameObj) as GameObject;
		return gameObj;
	}

	/// <summary>
	/// Instantiates an emotion button under the grid with zero local position and unit scale, so
	/// the grid can place it; returns null if the prefab does not load.
	/// </summary>
	GameObject LoadEmotionBtnItem(GameObject grid)
	{
		string strItem = "EmotionButton";
		GameObject gridItem = InstantiateResource("UI/Prefabs/Mail/EmotionButton");
		if (null != gridItem)
		{
			gridItem.transform.parent = grid.transform;
			gridItem.transform.localPosition = Vector3.zero;
			gridItem.transform.localScale    = Vector3.one;
			gridItem.name = strItem;

		}
		return gridItem;
	}

    /// <summary>
    /// A chat message from the server goes into the panel while it is shown; the player's own
    /// messages were already added when sent.
    /// </summary>
    public static void OnSeverChatMsg(MsgData_sSendChatEx msg)
    {
        if (s_instance != null && s_instance.mIsShow && msg.aname != RENNOTIA.MainRole.Instance.name)
        {
            s_instance.AddChatMsg(msg.cid, msg.vip, msg.aname, msg.msg);
        }
    }

    /// <summary>
    /// bSelf picks the own-message prefab, otherwise the other-player prefab; the name is shown
    /// unchanged in both cases.
    /// </summary>
    public void AddChatMsg(int cid, int vip ,string name, string strContent, bool bSelf = false)
    {
        UITable table = null;
        if (cid == (int)CHANNEL_TYPE.CHAT_TYPE_WORLD)
        {
            table = FindSubObject<UITable>(mTable);
        }
        else
        {
            table = FindSubObject<UITable>(mTable1);
        }
        if (null != table)
        {
            string strItem = string.Empty;
            string strName = string.Empty;
            if (bSelf)
            {
                chatItem = iChatItem;
                strItem = "IChatItem";
                strName = name;
            }
            else
            {
                chatItem = otherChatItem;
                strItem = "OtherChatItem";
                strName = name;
            }

            // Every displayed message, including ones from other players, is added to the
            // arrow-key history.
            AddHistorys(strContent);

             GameObject obj = null;
            // With MaxCount 30, the 31st message destroys item 0 and instantiates a new one from
            // the matching prefab.
            if (itemList.Count >= MaxCount)
            {
                obj = (GameObject)itemList[0];
                itemList.Remove(obj);
                GameObject.Destroy(obj);
                obj = GameObject.Instantiate(chatItem) as GameObject;
            }
            else
            {
				obj = GameObject.Instantiate(chatItem) as GameObject;
            }

           // The row name is the local time to hundredths of a second followed by the item kind,
           // for example a timestamp and then IChatItem.
           obj.name = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ff") + strItem;
            obj.transform.parent = table.transform;
           obj.transform.localPosition = new Vector3(0, 0, 0);
           obj.transform.localScale = new Vector3(1, 1, 1);

           // The prefab must carry a ChatItem component; SetItem fills in the name, the text and
           // the vip value.
           ChatItem script = obj.GetComponent<ChatItem>();
           script.SetItem(strName, strContent, vip);
           itemList.Add(obj);
            // Reposition lays out the rows again, and the BottomRight pivot with ResetPosition
            // aligns the content to its bottom-right so the newest row is in view.
            table.Reposition();

            UIScrollView scroll = FindSubObject<UIScrollView>(mScrollView);
            scroll.contentPivot = UIWidget.Pivot.BottomRight;
            scroll.ResetPosition();
        }
    }

    /// <summary>
    /// Destroys every row tracked in itemList and empties the list, which resets the count that
    /// MaxCount is checked against.
    /// </summary>
    void DestroyItems()
    {
        foreach (GameObject ee in itemList)
        {
            GameObject.Destroy(ee);
        }
        itemList.Clear();
    }

	/// <summary>
	/// Each click flips the emotion panel between shown and hidden.
	/// </summary>
	void ExpressionClick(GameObject button)
	{
		UIPanel panel = FindSubObject<UIPanel>(mEmotionPanel);
		if(null != panel)
		{
			panel.gameObject.SetActive(!panel.gameObject.activeSelf);
		}
	}

    /// <summary>
    /// Empty input does nothing. Otherwise the input is cleared and deselected, the text is shown
    /// locally as the player's own message in the current channel, and then it is sent to the
    /// server.
    /// </summary>
    void SendClick(GameObject button)
    {
        string strContent = FindSubObject<UIInput>(mChatInput).value;

        if (!string.IsNullOrEmpty(strContent))
        {
            FindSubObject<UIInput>(mChatInput).value = string.Empty;
            FindSubObject<UIInput>(mChatInput).isSelected = false;
            this.AddChatMsg((int)(m_currentChannel), 0, RENNOTIA.MainRole.Instance.name, strContent, true);

            //发送服务器聊天内容
            NetLogicGame.Instance.sendChat(strContent, (int)CHANNEL_TYPE.CHAT_TYPE_WORLD, 0, 0);
        }
    }

    /// <summary>
    /// Closes the panel through the panel manager under the name ChatPanel.
    /// </summary>
    void CloseChatClick(GameObject button)
    {
        MainPanelMgr.Instance.HideDialog("ChatPanel", true);
    }

    void WorldClick(GameObject button)
    {
    }

    void BangpaiChatClick(GameObject button)
    {
    }

    void HelpClick(GameObject button)
    {
    }

	/// <summary>
	/// Appends the token at the end of the current input, so input hi with id 7 becomes hi[em=7],
	/// then hides the emotion panel.
	/// </summary>
	public void OnEmotionBtn(int id)
	{
		string content = FindSubObject<UIInput>(mChatInput).value;
		content = content + "[em=" + id.ToString() +"]";
		FindSubObject<UIInput>(mChatInput).value = content;

		//hide emotionPanel
		UIPanel panel = FindSubObject<UIPanel>(mEmotionPanel);
		if(null != panel)
		{
			panel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 添加历史聊天数据
	/// </summary>
	/// <param name="text"></param>
	void AddHistorys(string text)
	{
		// Empty text is ignored. A repeated text is removed first so it moves to the newest slot,
		// and when 128 entries remain the oldest is dropped before the new one is added.
		if (!String.IsNullOrEmpty(text))
		{
			if (mTextHistorys.Contains(text))
			{
				mTextHistorys.Remove(text);
			}
			if (mTextHistorys.Count >= MAXHISTORY)
			{
				mTextHistorys.Remove(mTextHistorys[0]);
			}
			mTextHistorys.Add(text);
			// Setting the index to Count, one past the newest entry, makes the next recall start
			// from the newest entry.
			mIndexHistory = mTextHistorys.Count;
		}
	}

	/// <summary>
	/// Steps back one entry and stops at index 0; returns an empty string when there is no history.
	/// </summary>
	string GetHistoryUp()
	{
		if (mTextHistorys.Count > 0)
		{
			mIndexHistory--;
		    if (mIndexHistory < 0)
		    {
		        mIndexHistory = 0;
		    }
			return mTextHistorys[mIndexHistory];
		}
	    return string.Empty;
	}

	/// <summary>
	/// Steps forward one entry and stops at the newest; from the position Count set after an add,
	/// it returns the newest entry.
	/// </summary>
	string GetHistoryDown()
	{
		if (mTextHistorys.Count > 0)
		{
			mIndexHistory++;
		    if (mIndexHistory > mTextHistorys.Count - 1)
		    {
                mIndexHistory = mTextHistorys.Count - 1;
		    }
            return mTextHistorys[mIndexHistory];
		}
		return string.Empty;
	}
}
