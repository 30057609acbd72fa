/*
 * A singleton created on first use; its constructor seeds JinNangList with the JingNang configs 1,
 * 2 and 3. refreshDragonBallList reads the dragon-ball items from the bag and then recomputes
 * JinNangMap. The map gives each JingNangGroup the lowest quality among its dragon-ball types, or
 * 0 when one is missing. getJingNang turns a group and quality into a JingNang config row. After
 * RegisterNetMsg, server messages rebuild or patch TeamList and ask CardMgr to refresh card
 * attributes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Configs;
namespace RENNOTIA
{
#region JinNangMgr
/***
 *    锦囊管理，
 *      聚龙珠准备是否碎片形式加入背包
 */

    public class JinNangMgr
    {
        private static JinNangMgr mInstance;

        private List<ItemDataInfo> m_dragonBallList = new List<ItemDataInfo>();
        /// <summary>
        /// Static, so it is filled once by makeTestData and kept for later calls.
        /// </summary>
        private static List<ItemDesc> m_dragonBallItemTable = new List<ItemDesc>();
        private Dictionary<int, int> m_jinNangMap = new Dictionary<int, int>();

        /// <summary>
        /// Server slot positions are 1-based: position p is stored at index p - 1.
        /// </summary>
        public List<int> m_teamList = new List<int>();//锦囊队列，在服务器初始化JinNangInitList的时候初始化

        public static JinNangMgr Instance
        {
            get
            {
                if ( mInstance == null )
                    mInstance = new JinNangMgr();
                return mInstance;
            }
        }

        public JinNangMgr()
        {
            // This makes JinNangList hold three entries as soon as Instance is first read.
            initTestData();
        }

        /// <summary>
        /// The three handlers below run only after this has been called.
        /// </summary>
        public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener( GameEvent.GE_MSG_JINNANGLIST, onJinNangInitList );
            CoreEntry.gEventMgr.AddListener( GameEvent.GE_MSG_UPDATEJINNANG, onUpDateJinNang );
            CoreEntry.gEventMgr.AddListener( GameEvent.GE_MSG_DRAGONBALLJINJIE, onDragonBallJinJie );
        }

        /// <summary>
        ///     通过类型获得
        /// </summary>
        public ItemDesc GetDragonBallByType( int typeID )
        {
            // Scans the bag's dragon balls in order and returns the item config of the first one
            // whose smallCategory equals typeID, or null if none matches.
            for ( int i = 0; i < m_dragonBallList.Count; ++i )
            {
                ItemDataInfo temp = m_dragonBallList[i];
                ItemDesc itemDest = CsvLoader.GetRecordItemDesc( temp.ItemID );
                if ( itemDest.smallCategory == typeID )
                {
                    return itemDest;
                }
            }

            return null;
        }


        /// <summary>
        ///     龙珠列表
        /// </summary>
        public List<ItemDataInfo> DragonBallList
        {
            set { m_dragonBallList = value; }
            get
            {
                return m_dragonBallList;
            }
        }

        /// <summary>
        ///     当前锦囊对应品质(组数，品质)
        /// </summary>
        public Dictionary<int, int> JinNangMap
        {
            set { m_jinNangMap = value; }
            get
            {
                return m_jinNangMap;
            }
        }

        /// <summary>
        ///     刷新锦囊
        /// </summary>
        public void refreshJinNangList()
        {
            CsvTable table = CsvMgr.Instance.loadFile( "JingNangGroup" );
            for ( int i = 0; i < table.mList.Count; ++i )
            {
                JingNangGroup ele = table.mList[i] as JingNangGroup;
                bool isExist = true;
                // Starts at 5 and drops to the lowest quality found, so types at quality 3 and 4
                // give 3. A missing type sets 0, which later types cannot raise because only lower
                // values replace it. A group with no types keeps 5.
                int quality = 5;
                ///获得最小的品质
                for ( int j = 0; j < ele.dragonBallType.Length; ++j )
                {
                    ItemDesc itemDesc = GetDragonBallByType( ele.dragonBallType[j] );
                    if ( itemDesc == null )
                    {
                        isExist = false;
                        quality = 0;
                    }
                    else if ( itemDesc.itemQuality < quality )
                    {
                        quality = itemDesc.itemQuality;
                        ///最小品阶
                    }
                }

                // Existing groups are overwritten and new ones added, so the map holds one entry
                // per group id.
                if ( m_jinNangMap.ContainsKey( ele.groupid ) )
                {
                    m_jinNangMap[ele.groupid] = quality;
                }
                else
                {
                    m_jinNangMap.Add( ele.groupid, quality );
                }
            }
        }

        /// <summary>
        ///     获得锦囊
        /// </summary>
        /// <param name="groupid"></param>
        /// <param name="quality"></param>
        /// <returns></returns>
        public JingNang getJingNang( int groupid, int quality )
        {
            CsvTable table = CsvMgr.Instance.loadFile( "JingNang" );

            // An exact group and quality match returns at once. Otherwise the first row of that
            // quality in table order is kept as a fallback, and null is returned if no row has
            // that quality. For quality 3 and group 7 with no such row, the first quality-3 row of
            // any group comes back.
            JingNang returnJingNang = null;
            for ( int i = 0; i < table.mList.Count; ++i )
            {
                var ele = table.mList[i] as JingNang;
                if ( ele.quality == quality )
                {
                    if ( ele.groupid == groupid )
                    {
                        return ele;
                    }
                    else
                    {
                        if ( returnJingNang == null )
                        {
                            returnJingNang = ele;
                        }
                    }
                }
            }

            return returnJingNang;
        }

        /// <summary>
        ///     刷新聚龙珠列表
        /// </summary>
        public void refreshDragonBallList()
        {
            // Replaces the list with the bag's current dragon balls before recomputing the map
            // from it.
            m_dragonBallList = BagMgr.Instance.GetItemListByType( ITEMTYPE.ITEMTYPE_DRAGONBALL );
            refreshJinNangList();
        }

        public void makeTestData()
        {
            // The static table is built only while it is empty, from every ItemDesc row whose
            // category is the dragon-ball type.
            if ( m_dragonBallItemTable.Count == 0 )
            {
                //itemID, type, Icon, Desc, Text1, Text2
                CsvTable itemDescTable = CsvMgr.Instance.loadFile( "ItemDesc" );

                for ( int i = 0; i < itemDescTable.mList.Count; ++i )
                {
                    ItemDesc pItem = ( itemDescTable.mList[i] as ItemDesc );

                    if ( pItem.category == (int)ITEMTYPE.ITEMTYPE_DRAGONBALL )
                    {
                        m_dragonBallItemTable.Add( pItem );
                    }
                }
            }

            for ( int i = 0; i < m_dragonBallItemTable.Count; ++i )
            {
                // Random.Range with int arguments excludes the upper bound, so this picks 1 to 5
                // and adds each dragon ball with a 1 in 5 chance. The list is appended to, not
                // cleared.
                if ( UnityEngine.Random.Range( 1, 6 ) == 2 )
                {
                    ItemDesc desc = m_dragonBallItemTable[i];
                    ItemDataInfo info = BagMgr.GetItemFromItemDescConfig( desc.itemID );
                    JinNangMgr.Instance.DragonBallList.Add( info );
                }
            }
        }

        public List<int> TeamList
        {
            get
            {
                return m_teamList;
            }
            set
            {
                m_teamList = value;
            }
        }

        /// <summary>
        ///     接受服务器发送锦囊初始化状态
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="parameter"></param>
        public void onJinNangInitList( GameEvent ge, EventParameter parameter )
        {
            // The list is rebuilt in message order; msg.count is only logged.
            m_teamList.Clear();
            var msg = parameter.msgParameter as MsgData_sJinNangList;
            LogMgr.UnityLog( string.Format( "==========onJinNangList count:{0}", msg.count ) );
            for ( int i = 0; i < msg.items.Count; ++i )
            {
                LogMgr.UnityLog( string.Format( "id:{0}", msg.items[i] ) );
                int temp = msg.items[i];
                m_teamList.Add( temp ); ///temp 只是Index
            }
            CardMgr.Instance.OnRefreshAllAttr(); ///刷新卡的属性
        }

        /// <summary>
        ///     更新锦囊状态
        /// </summary>
        /// <param name="ge"></param>
        /// <param name="parameter"></param>
        public void onUpDateJinNang( GameEvent ge, EventParameter parameter )
        {
            var msg = parameter.msgParameter as MsgData_sUpdateJinNang;
            // The old slot is emptied only when both the old id and the old position are nonzero.
            // newpos must be between 1 and the list's count, so newpos 3 writes index 2.
            if ( msg.oldid != 0 && msg.oldpos != 0 )
            {
                m_teamList[msg.oldpos - 1] = 0;
            }

            m_teamList[msg.newpos - 1] = msg.newid;
            CardMgr.Instance.OnRefreshAllAttr(); ///刷新卡的属性
        }

        /// <summary>
        ///     龙珠进阶
        /// </summary>
        public void onDragonBallJinJie( GameEvent ge, EventParameter parameter )
        {
            var msg = parameter.msgParameter as MsgData_sDragonBallJinjie;
        }


        private List<JinNangData> mJinNangList = new List<JinNangData>();

        /// <summary>
        ///     锦囊数据列表
        /// </summary>
        /// <value> The card team list.</value>
        public List<JinNangData> JinNangList
        {
            set
            {
                mJinNangList = value;
            }
            get
            {
                return mJinNangList;
            }
        }

        /// <summary>
        /// Appends configs 1, 2 and 3; a second call would add them again.
        /// </summary>
        public void initTestData()
        {
            JinNangData data = new JinNangData();
            data.initTestData( 1 );
            mJinNangList.Add( data );

            data = new JinNangData();
            data.initTestData( 2 );
            mJinNangList.Add( data );

            data = new JinNangData();
            data.initTestData( 3 );
            mJinNangList.Add( data );
        }
    }

#endregion
}
