/*
 * Shows one socketed gem with its quality, icon, name, level, current attribute lines, the next
 * level's per-attribute gains and the soul cost of upgrading, and sends unequip or upgrade
 * requests. InitData must run first. It stores the item, owner and slot that both click handlers
 * read, and it writes the upgrade cost into the upgrade button's GameObject name, which
 * OnUpgradeClick parses back. While the panel is enabled it listens for the upgrade-success event
 * and re-runs InitData with the stored values. Opening and closing play scale tweens, and their
 * callbacks fire after fixed waits equal to the tween durations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class JewelUpgradeUI : PanelBase
{
    public GameObject m_SmallBG;
    public UISprite m_SpriteQuality;
    public UISprite m_SpriteIcon;
    public UILabel m_LabelName;
    public UILabel m_LabelLevel;
    public UILabel m_LabelNumber;
    public UILabel m_LabelAttr;
    public UILabel m_LabelDesc;
    public UIGrid m_GridNextAttr;
    public UIButton m_ButtonUnequip;
    public UIButton m_ButtonUpgrade;

    private BaseAttr m_BaseAttr;
    private ItemDataInfo m_ItemInfo;
    private int m_Index;

    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// 缩放打开界面,动画
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="finishCallback"></param>
    public void StartTweenScaleShow( GameObject obj, VoidDelegate finishCallback = null )
    {
        // Starts at one tenth size so the tween in TweenAnimationShow grows the panel to full
        // scale; z stays at 1.
        obj.transform.localScale = new Vector3( 0.1f, 0.1f, 1.0f );
        StartCoroutine( TweenAnimationShow( obj, finishCallback ) );
    }

    IEnumerator TweenAnimationShow( GameObject obj, VoidDelegate finishCallback = null )
    {
        TweenScale.Begin( obj, 0.2f, new Vector3( 1, 1, 1 ) );
        // Waits the same 0.2 seconds as the tween instead of polling it, then fires the callback.
        yield return new WaitForSeconds( 0.2f );
        if ( finishCallback != null )
            finishCallback( obj );
    }

    /// <summary>
    /// 缩放关闭界面,动画
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="finishCallback"></param>
    public void StartTweenScaleHide( GameObject obj, VoidDelegate finishCallback = null )
    {
        StartCoroutine( TweenAnimationHide( obj, finishCallback ) );
    }

    IEnumerator TweenAnimationHide( GameObject obj, VoidDelegate finishCallback = null )
    {
        // Shrinks back to the 0.1 starting scale over 0.1 seconds; the callback (OnHideFinish when
        // closing) runs after the same wait.
        TweenScale.Begin( obj, 0.1f, new Vector3( 0.1f, 0.1f, 1.0f ) );
        yield return new WaitForSeconds( 0.1f );
        if ( finishCallback != null )
            finishCallback( obj );
    }

    void Start()
    {
        UIEventListener.Get( m_ButtonUnequip.gameObject ).onClick = OnUnequipClick;
        UIEventListener.Get( m_ButtonUpgrade.gameObject ).onClick = OnUpgradeClick;
    }

    void OnUnequipClick( GameObject obj )
    {
        MsgData_petEquipChangeUnit[] unit = new MsgData_petEquipChangeUnit[1];
        unit[0] = new MsgData_petEquipChangeUnit();
        // Unequip sends the slot's current item as the old guid and 0 as the new one. The byte
        // casts keep only the low 8 bits, so a ServerID of 300 is sent as 44.
        unit[0].petuid = (byte)m_BaseAttr.ServerID;
        unit[0].equipindex = (byte)m_Index;
        unit[0].olditemguid = m_ItemInfo.Index;
        unit[0].newitemguid = 0;
        NetLogicGame.Instance.sendPetEquipChange( unit );

        // Closes right away without waiting for a server reply.
        OnReturnClick();
    }

    void OnUpgradeClick( GameObject obj )
    {
        // The cost comes from the button name that InitData wrote. It is the soul difference to
        // the next level, or "0" when there is no next level or no config.
        int number = int.Parse( obj.name);
        // Soul is checked before the max-level case: a cost of 50 with reserved3 at 30 shows the
        // shortage tip and stops.
        if ( MainRole.Instance.reserved3 < number )
        {
            RENNOTIA.Tips.SetTipsText( "石灵不足","OnUpgradeClick" );
            return;
        }

        // Zero marks a gem with no next-level config, so no request is sent.
        if ( number == 0 )
        {
            RENNOTIA.Tips.SetTipsText( "宝石等级已满","OnUpgradeClick" );
            return;
        }
        // The display is refreshed later, when GE_UI_JEWEL_UPGRADE_SUCCESS arrives and
        // UpgradeJewelSuccess runs.
        NetLogicGame.Instance.sendStoneUpgrade( m_ItemInfo.Index );
    }

    void UpdateSoul()
    {

    }

    void OnDisable()
    {
        CoreEntry.gEventMgr.RemoveListener( GameEvent.GE_UI_JEWEL_UPGRADE_SUCCESS, UpgradeJewelSuccess );
    }

    void OnEnable()
    {
        // Added here and removed in OnDisable, so the listener exists only while the panel is
        // active.
        CoreEntry.gEventMgr.AddListener( GameEvent.GE_UI_JEWEL_UPGRADE_SUCCESS, UpgradeJewelSuccess );
        StartTweenScaleShow( m_SmallBG, OnShowFinish );
    }

    void UpgradeJewelSuccess( GameEvent ge, RENNOTIA.EventParameter paramter )
    {
        // Rebuilds every label and next-level row from the stored item, owner and slot.
        InitData( m_ItemInfo, m_BaseAttr, m_Index );
    }

    void OnShowFinish( GameObject obj )
    {
    }

    public void OnReturnClick()
    {
        StartTweenScaleHide( m_SmallBG, OnHideFinish );
    }

    void OnHideFinish( GameObject obj )
    {
        MainPanelMgr.Instance.HideDialog( "JewelUpgradeUI",true );
    }

    public void InitData( ItemDataInfo info, BaseAttr attr, int index )
    {
        m_ItemInfo = info;
        m_BaseAttr = attr;
        m_Index = index;
        //Logo 
        ItemCommonFunc.setQuartyByItemDataInfo( ref m_SpriteQuality, info );
        if ( info.ItemIcon != null )
            ItemCommonFunc.SetIconBySplitName( ref m_SpriteIcon, info.ItemIcon );

        string color = ItemCommonFunc.GetItemColorString( info.Category, info.ItemQuality );
        m_LabelName.text = color + info.ItemName;
        m_LabelLevel.text = "等级: " + info.ItemEquipAttr.mLevel;

        // These defaults stay if the current level has no config; the "0" name makes
        // OnUpgradeClick refuse the upgrade.
        m_LabelNumber.text = "??";  //升级的石灵
        m_LabelAttr.text = "???????????????";
        m_ButtonUpgrade.gameObject.name = "0";

        Configs.gem desc = JewelMgr.Instance.TryGetGemDesc( info.ItemID, info.ItemEquipAttr.mLevel );
        // Cleared first so that repeated InitData calls after each upgrade don't stack old rows.
        m_GridNextAttr.DestroyAll();

        if ( desc != null )
        {
            // Shows the current level's soul value for now; it is replaced below by "0" or by the
            // cost.
            m_LabelNumber.text = desc.soul.ToString();

            List<string> attrs = JewelMgr.Instance.AnalyzeAttrStr( desc );
            string attrstr = string.Empty;
            for ( int i = 0; i < attrs.Count; i++ )
            {
                // Each attribute line ends with a newline, including the last one.
                attrstr = attrstr + attrs[i] + "\n";
            }
            m_LabelAttr.text = attrstr;

            Configs.gem descNext = JewelMgr.Instance.TryGetGemDesc( info.ItemID, info.ItemEquipAttr.mLevel + 1 );
            if ( descNext == null )
            {
                // With no next level, the cost label shows 0 and the button name stays "0", the
                // max-level marker.
                m_LabelNumber.text = "0";
            }
            else
            {
                List<float> values = JewelMgr.Instance.AnalyzeAttr_D_Value( desc, descNext );
                for ( int i = 0; i < values.Count; i++ )
                {
                    GameObject attrItem = NGUITools.AddChild( m_GridNextAttr.gameObject, CoreEntry.gResLoader.Load( "UI/Prefabs/Jewel/JewelNextAttrItem" ) as GameObject );
                    // Values below 1 are treated as fractions and shown as a percent, so 0.05
                    // becomes "+    5%"; a value of 12 is shown as "+    12".
                    if ( values[i] < 1 )
                    {
                        attrItem.GetComponent<UILabel>().text = "+    " + ( values[i] * 100 ) + "%";
                    }
                    else
                    {
                        attrItem.GetComponent<UILabel>().text = "+    " + values[i];
                    }
                }
                m_GridNextAttr.Reposition();
                // Cost is the soul difference: current 100 and next 250 give 150, which is shown
                // and stored as the button name "150".
                m_LabelNumber.text = ( descNext.soul - desc.soul ).ToString();
                m_ButtonUpgrade.gameObject.name = ( descNext.soul - desc.soul ).ToString();
            }
        }

        m_LabelDesc.text = info.Description;
    }

}
