/*
 * Lets the player pick a gem from the bag for one empty socket. InitData must set the owner and
 * slot before the show tween finishes, because OnShowFinish reads them to build the list. The list
 * holds bag gems sorted by quality then level, leaving out gems already on a role and gems whose
 * small category is already socketed. Clicking a gem sends an equip change with old guid 0 and
 * closes the panel. The source label is shown only when no gem is listed.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class SelectJewelUI : PanelBase
{
    public GameObject m_SmallBG;
    public UIGrid m_GridJewels;
    public UILabel m_LabelSource;

    private BaseAttr m_BaseAttr;
    private int m_BlankIndex;

    void Start()
    {
        UIEventListener.Get( m_LabelSource.gameObject ).onClick = OnSourceClick;
    }

    void OnSourceClick( GameObject obj )
    {
        RENNOTIA.sourceWindow.ShowSourceItem( CsvMgr.GetGlobalConfig().GemSourceId );
    }

    void OnEnable()
    {
        // Old rows are cleared on every enable; the list is rebuilt when the show tween finishes.
        m_GridJewels.DestroyAll();
        StartTweenScaleShow( m_SmallBG, OnShowFinish );
    }

    public void InitData( BaseAttr attr,int index )
    {
        m_BaseAttr = attr;
        m_BlankIndex = index;
    }

    private void OnShowFinish( GameObject go )
    {
        //排序：品阶 > 等级
        List<ItemDataInfo> list = BagMgr.Instance.GetItemListByType( ITEMTYPE.ITEMTYPE_JEWEL );
        // Bubble sort descending by level, then a second pass by quality. Bubble sort is stable,
        // so the quality pass keeps level order only among gems of equal quality; quality decides the
        // final order first.
        for ( int n = list.Count; n > 0; n-- )
            for ( int i = 0; i < n - 1; i++ )
                if ( list[i].ItemEquipAttr.mLevel < list[i+1].ItemEquipAttr.mLevel )
                {
                    ItemDataInfo info = list[i];
                    list[i] = list[i+1];
                    list[i+1] = info;
                }
        for ( int n = list.Count; n > 0; n-- )
            for ( int i = 0; i < n - 1; i++ )
                if ( list[i].ItemConfig.itemQuality < list[i  + 1].ItemConfig.itemQuality )
                {
                    ItemDataInfo info = list[i];
                    list[i] = list[i + 1];
                    list[i + 1] = info;
                }
        //添加已镶嵌的宝石TYPE
        List<int> smalltypes = new List<int>();
        // Equip slots 8 to 13, six in all, are read as gem sockets; empty or unknown indexes give
        // null and are skipped.
        for (int i=8; i< 14 ;i ++)
        {
            ulong ulIndex = m_BaseAttr.EquipArray[i];
            ItemDataInfo jewel = BagMgr.Instance.GetItemByIndex( ulIndex );
            if ( jewel == null )
                continue;
            smalltypes.Add( (int)jewel.SmallCategory );
        }

        bool isSource = false;//灰色路径状态
        int j = 0;
        for ( int i = 0; i < list.Count; i++ )
        {
            ItemDataInfo info = list[i];
            // Gems with a nonzero mRoleID are already on a role and are left out.
            if ( info.ItemEquipAttr.mRoleID != 0 )
                continue;
            // Gems that share a small category with an already socketed gem are left out.
            if ( smalltypes.Contains( (int)info.SmallCategory ) )
                continue;
            //Add To Bag
            GameObject parent = AddObjToGrid( "UI/Prefabs/Jewel/JewelParentItem", m_GridJewels );
            GameObject obj = NGUITools.AddChild( parent, CoreEntry.gResLoader.Load( "UI/Prefabs/Jewel/JewelItem" ) as GameObject );
            // Item objects are named j0, j1 and so on in display order.
            obj.name="j"+j;
            //按钮响应
            UIEventListener.Get( obj ).onClick = OnJewelClick;
            //数据显示
            JewelItem jewelitem = obj.GetComponent<JewelItem>();
            jewelitem.InitData( info );
            jewelitem.m_LabelLevel0.gameObject.SetActive( true );
            jewelitem.m_LabelLevel1.gameObject.SetActive( false );
            // Any listed gem hides the source label below.
            isSource = true;
            j++;
        }
        m_GridJewels.Reposition();

        if( isSource == false )
        {
            m_LabelSource.gameObject.SetActive( true );
        }
        else
        {
            m_LabelSource.gameObject.SetActive( false );
        }

		// The guide manager is told once the list is built.
		GuidDataMgr.SendMsgToGuideMgr( "SelectJewelUI" );
    }

    void OnJewelClick( GameObject obj )
    {
        ItemDataInfo info = obj.GetComponent<JewelItem>().Info;

        MsgData_petEquipChangeUnit[] unit = new MsgData_petEquipChangeUnit[1];
        unit[0] = new MsgData_petEquipChangeUnit();
        // The byte casts keep only the low 8 bits of the owner id and the slot index.
        unit[0].petuid = (byte)m_BaseAttr.ServerID;
        unit[0].equipindex = (byte)m_BlankIndex;
        unit[0].olditemguid = 0;
        unit[0].newitemguid = info.Index;
        NetLogicGame.Instance.sendPetEquipChange( unit );

        OnRenturnClick();
    }

    GameObject AddObjToGrid( string path, UIGrid grid )
    {
        return NGUITools.AddChild( grid.gameObject, CoreEntry.gResLoader.Load( path ) as GameObject );
    }

    public void OnRenturnClick()
    {
        // Rows are cleared before the hide tween, so the panel shrinks empty.
        m_GridJewels.DestroyAll();
        StartTweenScaleHide( m_SmallBG, OnHideFinish );
    }

    void OnHideFinish( GameObject obj )
    {
        MainPanelMgr.Instance.HideDialog( "SelectJewelUI", true );
    }
}
