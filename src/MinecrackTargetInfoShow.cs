/*
 * Sub-panel showing who holds a mine. ShowPanel takes a MsgData_sMineralInfo as its first
 * argument, fills the guild and power labels, and requests the holder's actor view data. The reply
 * arrives as a GE_MSG_VIEWACTOR event, listened to only while the render is enabled. It is matched
 * against the stored holder id before the head sprite, name line and up to three pooled card icons
 * are filled. Any sure button hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using RENNOTIA;
using System.Linq;

public class MinecrackTargetInfoShow : BaseSubPanel<SelectMiningBtnDesPanel>
{
	public UISprite HeadIcon;
	public UILabel NameLabel;
	public UILabel ArmyLabel;
	public UILabel ForceLabel;

	public GameObject[] SureBtn;

	public GameObject IconRoot;

	private GameObject HeadIconPrefab { get { return CommonTools.LoadResouce<GameObject>( "UI/Prefabs/Minecrack/CommonHeadIconByRoleView" ); } }

	private void Start()
	{
		CommonTools.ApplyAllItem( SureBtn , C => { UIEventListener.Get( C ).onClick = OnSureBtnClick; } );
	}

	public override void OnRenderEnable()
	{
		RENNOTIA.CoreEntry.gEventMgr.AddListener( RENNOTIA.GameEvent.GE_MSG_VIEWACTOR , OnGetActorViewData );
	}

	public override void OnRenderDisable()
	{
		RENNOTIA.CoreEntry.gEventMgr.RemoveListener( RENNOTIA.GameEvent.GE_MSG_VIEWACTOR , OnGetActorViewData );
	}

	private RENNOTIA.MsgData_sMineralInfo mShowData;

	TempListItemPool<CommonHeadIconShowByActorView> TempIconGroup = new TempListItemPool<CommonHeadIconShowByActorView>();

	public override void ShowPanel( params object[] param )
	{
		SetRendereActive( true );

		// Pooled icons of the previous target are released first, so they do not stay on screen
		// while the new data loads.
		TempIconGroup.CleanUpActiveItem( true );

		mShowData = param[ 0 ] as MsgData_sMineralInfo;

		CommonTools.SetText( ArmyLabel , mShowData.guildname );
		CommonTools.SetText( ForceLabel , "战力：" + mShowData.power );

		int reqActorID = ( int )mShowData.actorid;
		// The id goes from the message to int and then to uint for the request, and 200 is passed
		// as given.
		RENNOTIA.NetLogicGame.Instance.sendReqActorViewData( ( uint )reqActorID , 200 );
	}

	private void OnGetActorViewData( RENNOTIA.GameEvent ge , EventParameter ep )
	{
		RENNOTIA.MsgData_sActorViewActorData data = ep.msgParameter as MsgData_sActorViewActorData;

		// Replies whose actorid differs from the shown holder are ignored.
		if ( data.actorid == ( long )mShowData.actorid )
		{
			OnGetActorData( data );
		}
	}

	private void OnGetActorData( RENNOTIA.MsgData_sActorViewActorData data )
	{
		HeadIcon.spriteName = ( data.sex != 0 ) ? "ZY_tx1" : "ZY_tx2";

		CommonTools.SetText( NameLabel , string.Format( "占领者：{0} Lv.{1}" , mShowData.actorname.Replace( " " , string.Empty ) , data.level ) );

		// A slot id of 0 means an empty slot and is skipped. A non-zero id with no matching pet
		// uid logs the pet list and is skipped too. Placed icons pack left 110 apart: with pos1 at
		// 0 and pos2 and pos3 set, the icons sit at x 0 and 110.
		List<int> pos = new List<int>();
		pos.Add( ( int )mShowData.pos1 );
		pos.Add( ( int )mShowData.pos2 );
		pos.Add( ( int )mShowData.pos3 );

		int IconsIndex = 0;

		for ( int i = 0 ; i < pos.Count ; i++ )
		{
			int id = pos[ i ];

			if ( id == 0 ) continue;

			//正在使用的卡牌数据
			RENNOTIA.MsgData_stPetData findplayerCardData = data.pets.FirstOrDefault( C => C.petuid == id );

			if ( findplayerCardData == null )
			{
				string petStr = string.Empty;
				CommonTools.ApplyAllItem( data.pets , C => { petStr += C.petuid.ToString() + ","; } );

				Debug.LogError( petStr );
				Debug.LogError( "GetIDIsNull:" + id.ToString() );

				continue;
			}

			CommonHeadIconShowByActorView icon = TempIconGroup.GetActiveItem( IconRoot , HeadIconPrefab , true );
			icon.Show( findplayerCardData );
			icon.transform.localPosition = new Vector3( IconsIndex * 110 , 0f );
			IconsIndex += 1;
		}

		SetRendereActive( true );
	}

	private void OnSureBtnClick( GameObject go )
	{
		SetRendereActive( false );
	}
}
