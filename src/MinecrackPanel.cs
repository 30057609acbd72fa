/*
 * Drives the mine-area panel, made of three level buttons, a paged area grid held by
 * mMiningAreaGroupMgr, and pop-ups for a chosen mine and for a pending selection message box. Show
 * requests the player's own mining data and the page named by the static DefaultLevel and
 * DefaultPage, which SetDefualtOpen can fill beforehand and Hide resets. Each request opens a wait
 * dialog that OnReceiveData closes when the server reply arrives through the event manager. That
 * reply either rebuilds the area group, when its level or page differs from what is shown, or only
 * refreshes it. A hold result of 0 re-requests the page of the mine just taken, and codes 1 to 4
 * show a tip.
 */
using System;
using UnityEngine;
using LitJson;
using RENNOTIA;

public class MinecrackPanel : PanelBase 
{
	/// <summary>
	/// Awake indexes entries 0 to 2 directly, so the array needs at least three buttons, bound to
	/// Level1, Level2 and Level3 in that order.
	/// </summary>
	public MiningAreaBtn[] mBtnGroup;
	public MiningAreaGroupMgr mMiningAreaGroupMgr;
	public SelectMiningBtnDesPanel mSelectMiningBtnDesPanel;
	public MyMinecrackBtnPreShow mMyMinecrackBtnPreShow;

	/// <summary>
	/// All three level prefab properties load the same resource path, and each access calls the
	/// loader again rather than caching the result.
	/// </summary>
	private GameObject Level1AreaPrefab { get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/MiningAreaPanel"); } }
	private GameObject Level2AreaPrefab { get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/MiningAreaPanel"); } }
	private GameObject Level3AreaPrefab { get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/MiningAreaPanel"); } }
	private GameObject SelectMiningBtnDesPanelPreafab { get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/SelectMiningBtnDesPanel"); } }
	private GameObject SelectMinecrackMsgBoxPrefab { get { return CommonTools.LoadResouce<GameObject>("UI/Prefabs/Minecrack/SelectMinecrackMsgBox"); } }

	private SelectMinecrackMsgBox mSelectMinecrackMsgBox;

	/// <summary>
	/// Listeners are added here and removed only in OnDestroy, so they stay registered while the
	/// panel is hidden, and replies arriving then still update the group.
	/// </summary>
	private void Awake()
	{
		mBtnGroup[ 0 ].Init( MiningAreaLevel.Level1 , OnAreaBtnClick );
		mBtnGroup[ 1 ].Init( MiningAreaLevel.Level2 , OnAreaBtnClick );
		mBtnGroup[ 2 ].Init( MiningAreaLevel.Level3 , OnAreaBtnClick );

		mMyMinecrackBtnPreShow.Init( this );

		RENNOTIA.CoreEntry.gEventMgr.AddListener( RENNOTIA.GameEvent.GE_MSG_GET_MINERALWARCRAFT , OnReceiveData );
		RENNOTIA.CoreEntry.gEventMgr.AddListener( RENNOTIA.GameEvent.GE_MSG_GET_HOLDRESULT , OnMinecrackHoldResult );
	}

	private void OnDestroy()
	{
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener( RENNOTIA.GameEvent.GE_MSG_GET_MINERALWARCRAFT , OnReceiveData );
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener( RENNOTIA.GameEvent.GE_MSG_GET_HOLDRESULT , OnMinecrackHoldResult );
	}

	/// <summary>
	/// Both pop-ups are closed before the new request, so a detail panel or message box from an
	/// earlier visit does not stay over the new page.
	/// </summary>
	public override void Show( bool active )
	{
		base.Show( active );

		SetRendereActive( true );

		if ( mSelectMinecrackMsgBox != null )
		{
			mSelectMinecrackMsgBox.ClosePanel();
		}

		if ( mSelectMiningBtnDesPanel != null )
		{
			mSelectMiningBtnDesPanel.OnCloseBtnClick( null );
		}

        // The top bar opens 0.1 seconds later through Invoke, and OnReturnPrePanel uses the
        // m_CommonTopBar that this delayed call stores.
        Invoke("DelayShowTopBar", 0.1f);
		MiningcrackData.Instance.GetMineralWarcraftSeftData();
		// The request uses the static defaults, so a SetDefualtOpen call made before Show picks
		// the level and page; otherwise Default and page 0 are sent.
		SendGetMinecrackData( DefaultLevel , DefaultPage );
	}

	/// <summary>
	/// The defaults are reset on hide, so the next plain Show opens the default level and page
	/// unless SetDefualtOpen is called again first.
	/// </summary>
	public override void Hide( bool disable )
	{
		base.Hide( false );

		SetRendereActive( false );

		//注意这里的逻辑
		DefaultLevel = MiningAreaLevel.Default;
		DefaultPage = 0;
		DefaultBtnIndex = 0;
	}

	public static int DefaultBtnIndex = 0;
	public static int DefaultPage = 0;
	public static MiningAreaLevel DefaultLevel = MiningAreaLevel.Default;
	
	/// <summary>
	/// Expects one argument whose text has the form level_page_button, e.g. "2_3_1" sets
	/// DefaultLevel to MiningAreaLevel cast from 2, DefaultPage to 3 and DefaultBtnIndex to 1.
	/// Fewer than three parts throws IndexOutOfRangeException, and a non-numeric part makes
	/// int.Parse throw FormatException.
	/// </summary>
	public static void SetDefualtOpen( params object[] param )
	{
		string[] tempStr = param[ 0 ].ToString().Split( '_' );
		MiningAreaLevel tempID = ( MiningAreaLevel )int.Parse( tempStr[ 0 ] );

		DefaultPage = int.Parse( tempStr[ 1 ] );
		DefaultLevel = tempID;
		DefaultBtnIndex = int.Parse( tempStr[ 2 ] );
	}

	/// <summary>
	/// The level is narrowed to a byte for the network call, and the wait dialog opened here is
	/// closed in OnReceiveData.
	/// </summary>
	public void SendGetMinecrackData( MiningAreaLevel getLevel , int pageID )
	{
		RENNOTIA.NetLogicGame.Instance.SendGetMineralData( ( byte )getLevel , pageID );
		MainPanelMgr.Instance.ShowDialog( "WaitDialog" , true , 0 );
	}

    private void OnAreaBtnClick( MiningAreaBtn selectBtn )
    {
		// Each button receives the clicked level, so it can set its own selected or unselected
		// look.
		CommonTools.ApplyAllItem( mBtnGroup , C => { C.UpdateSelectStatus( selectBtn.mLevelType ); } );

		switch ( selectBtn.mLevelType )
		{
		    // A local click rebuilds the group at page 1 with no server data and button index 0,
		    // and no request is sent from this method.
		    case MiningAreaLevel.Level1: mMiningAreaGroupMgr.Init( Level1AreaPrefab , 1000 , MiningAreaLevel.Level1 , this , 1 , null , 0 ); break;
		    case MiningAreaLevel.Level2: mMiningAreaGroupMgr.Init( Level2AreaPrefab , 1000 , MiningAreaLevel.Level2 , this , 1 , null , 0 ); break;
		    case MiningAreaLevel.Level3: mMiningAreaGroupMgr.Init( Level3AreaPrefab , 1000 , MiningAreaLevel.Level3 , this , 1 , null , 0 ); break;
		}
	}

	public RENNOTIA.MsgData_sRetMineralWarcraft mNetData;

	private void OnReceiveData( GameEvent ge , EventParameter param )
	{
		if ( param == null ) return;
		if ( param.msgParameter == null ) return;

		mNetData = param.msgParameter as MsgData_sRetMineralWarcraft;

		// Compares the reply's level and page with what the group shows. A mismatch, such as a
		// reply for a level set through SetDefualtOpen, rebuilds the group and the button states;
		// a match only refreshes the existing areas.
		if ( ( byte )mMiningAreaGroupMgr.AreaLevel != mNetData.ntype || mMiningAreaGroupMgr.CurrentPage != mNetData.nPage )
		{
			MiningAreaLevel activeLevel = ( MiningAreaLevel )mNetData.ntype;

			CommonTools.ApplyAllItem( mBtnGroup , C => { C.UpdateSelectStatus( activeLevel ); } );

			mMiningAreaGroupMgr.Init( Level1AreaPrefab , 1000 , activeLevel , this , mNetData.nPage , mNetData , DefaultBtnIndex );
		}
		else
		{
			mMiningAreaGroupMgr.OnUpdateMiningAreaData( mNetData , DefaultBtnIndex );
		}

		// The button index applies to one reply only, so later refreshes pass index 0.
		DefaultBtnIndex = 0;

		CheckShowMsgBox( mNetData );
		MainPanelMgr.Instance.HideDialog( "WaitDialog" , true );
	}

	private void OnMinecrackHoldResult( GameEvent ge , EventParameter param )
	{
		if ( param == null ) return;
		if ( param.msgParameter == null ) return;

		MsgData_sRetMineralHoldResult mResult = param.msgParameter as MsgData_sRetMineralHoldResult;

		// Result 0 means the hold succeeded: the mine's config record gives its type and page,
		// which are requested again together with the player's own data so the page shows the new
		// holder. Codes 1 to 4 show a fixed tip, and any other value does nothing.
		switch ( mResult.result )
		{
			case 0:
				{
					var mMineCfg = Configs.CsvLoader.GetRecordkuangdong ( (int)mResult.index );
					SendGetMinecrackData( (MiningAreaLevel)mMineCfg.Type , mMineCfg.Page );
					MiningcrackData.Instance.GetMineralWarcraftSeftData();
				}
                
				break;
			case 1:
                Tips.SetTipsText("矿洞占领失败", string.Empty);
				break;
			case 2:
				Tips.SetTipsText( "矿洞已经被占领" , string.Empty );
				break;
			case 3:
				Tips.SetTipsText( "超出占领次数" , string.Empty );
				break;
			case 4:
				Tips.SetTipsText( "已经占领其他矿洞" , string.Empty );
				break;
		}
	}
    
	public void OnSingleMiningBtnClick( SingleMiningBtn btn )
	{
		if ( mSelectMiningBtnDesPanel == null )
		{
			// The detail panel is created as a child on the first click and reused after that.
			mSelectMiningBtnDesPanel = NGUITools.AddChild( gameObject , SelectMiningBtnDesPanelPreafab ).GetComponent<SelectMiningBtnDesPanel>();
		}

		mSelectMiningBtnDesPanel.Show( btn );
	}

	private void CheckShowMsgBox( MsgData_sRetMineralWarcraft data )
	{
		if ( MiningcrackData.Instance.WaitToShowMsgBox )
		{
			// The flag is cleared before showing, so one pending request gives one message box.
			MiningcrackData.Instance.WaitToShowMsgBox = false;

			ShowSelectMinecrackMsgBox( data );
		}
	}

	private void ShowSelectMinecrackMsgBox( MsgData_sRetMineralWarcraft data )
	{
		if ( mSelectMinecrackMsgBox == null )
		{
			mSelectMinecrackMsgBox = NGUITools.AddChild( gameObject , SelectMinecrackMsgBoxPrefab ).GetComponent<SelectMinecrackMsgBox>();
		}

		mSelectMinecrackMsgBox.Show( MiningcrackData.Instance.mMineralWarcraftSeftData.holdnum , MiningcrackData.Instance.mKuangDongData );
	}

    public override string getPanelName()
    {
        return "矿区争霸";
    }

    private CommonTopBar m_CommonTopBar;
    /// <summary>
    /// Runs 0.1 seconds after Show, and the stored top bar is used by OnReturnPrePanel for its
    /// leave animation.
    /// </summary>
    private void DelayShowTopBar()
    {
        m_CommonTopBar = MainPanelMgr.Instance.ShowDialog("CommonTopBar", true, 0) as CommonTopBar;
    }
    
    public override void OnReturnPrePanel(bool hasEffect)
    {
        m_CommonTopBar.playLeaveAnimation();
        // Waits PanelMainUI.ANIM_TIME so the top bar's leave animation can play before PKPanel is
        // shown.
        Invoke("DelayReturn", PanelMainUI.ANIM_TIME);
    }

    private void DelayReturn()
    {
        PanelMgr.ShowPanel("PKPanel", true, null);
    }
}
