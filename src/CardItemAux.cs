/*
 * Fills one card cell from a BaseAttr. Assigning CardAttr runs CardResID's setter, which looks up
 * the card name, then sets stars, frame, level, head icon, name color, the hint sprite and the
 * in-team marker. Clicks arrive through NGUI's OnClick and are passed to the one registered
 * delegate.
 */
using UnityEngine;
using RENNOTIA;

public class CardItemAux : MonoBehaviour
{

    public delegate void ItemOnClickDelegate(CardItemAux cardAttr);

    protected int cardID;                     //引用CardData.cs中的TetCard（int cardID, SimpleAttr cardAttr）

    protected int cardResID;                 //靠这个来获取总表CardCfg_2.cs中的Card

    public UILabel cardName;      //名字Label

    public UISprite headIcon;     //头像Icon

    public UISprite headFrame;    //头像背景框Icon

    public UILabel level;         //等级Label

    public GameObject highLight;  //高亮显示

    public UIStart slider;        //星级评定

    public UISprite mSpriteHint;//提示小图

    public bool HasHint = false;//是否具有提示功能改为true

    public UISprite mCardInTeam;//在队伍中的标记

    //UI上所绑定的对象脚本
    protected BaseAttr mCardAttr;
    


    /// <summary>
    /// Packed RGBA colors indexed by StarLevel - 1 in the CardAttr setter; only indices 1 through
    /// 10 are ever read.
    /// </summary>
    public static uint[] colorStarLevel = { 0xffffffff, 0x7acb32ff, 0x3695f3ff, 0xc560d6ff, 0xc2a344ff, 0xc2a344ff, 0xc2a344ff,
    0xc2a344ff, 0xc2a344ff, 0xc2a344ff, 0xc2a344ff};

    public static string[] m_strColorStarLevel = null;
    public static string[] strColorStarLevel
    {
        get
        {
            // Loaded from global UI config record 1 on the first read and shared by all cells;
            // setting null through the setter makes the next read load it again.
            if (null == m_strColorStarLevel)
            {
                Configs.GlobalUIConfigure config = Configs.CsvLoader.GetRecordGlobalUIConfigure(1);
                m_strColorStarLevel = config.starLevelColor;
            }
            return m_strColorStarLevel;
        }
        set
        {
            m_strColorStarLevel = value;
        }
    }

    ItemOnClickDelegate mItemOnClick = null;
    void Awake()
    {
        // highLight must be assigned in the prefab; every cell starts unhighlighted.
        highLight.SetActive(false);
    }

    public int CardID
    {
        get
        {
            return cardID;
        }
        set
        {
            cardID = value;
        }
    }

    public virtual BaseAttr CardAttr
    {
        get
        {
            return mCardAttr;
        }
        set
        {
            mCardAttr = value;

            // Runs CardResID's setter, so the name label is filled before its color is set further
            // down.
            CardResID = value.ResID;

            slider.CurValue = value.StarLevel;

            headFrame.spriteName = value.StarLevelView.ToString();

            level.text = value.Level.ToString();

            Configs.CreatureDisplayDesc config = Configs.CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);

            // When the hint sprite exists, exactly one of these two branches runs. Both show it
            // only for a card found in the team, and HasHint chooses whether EquipCheck or
            // BingShuCheck decides.
            if (HasHint&&mSpriteHint!=null)
            {
                mSpriteHint.gameObject.SetActive(CardMgr.Instance.getTeamCard(value.CardRecord.creatureID) != null
                                               && EquipCheck.Instance.ISCardTermHint(value.ResID));
            }

            if (!HasHint && mSpriteHint != null)
            {
                mSpriteHint.gameObject.SetActive(CardMgr.Instance.getTeamCard(value.CardRecord.creatureID) != null
                                               && BingShuCheck.Instance.ISCardTermHint(value.ResID));
            }

            ItemCommonFunc.SetIconBySplitName(ref headIcon, config.headIcon);
            
            // StarLevel 3 picks colorStarLevel[2]; StarLevel 1 or below, or above 11, leaves the
            // label color unchanged.
            if (value.StarLevel - 1 > 0 && value.StarLevel - 1 < colorStarLevel.Length)
            {
                cardName.color = NGUIMath.UIntToColor(colorStarLevel[value.StarLevel - 1]);
            }

            if (null != mCardInTeam)
            {
                // Reads mCardAttr, which was assigned at the top of this setter, and looks the
                // card up in the current team by ResID.
                if (PanelCardTeam.findInTeam(CardMgr.Instance.CurTeam, mCardAttr.ResID) != null)
                {
                    mCardInTeam.gameObject.SetActive(true);
                }
                else
                {
                    mCardInTeam.gameObject.SetActive(false);
                }
            }

        }
    }

    public virtual int CardResID
    {
        get
        {
            return cardResID;
        }
        set
        {
            cardResID = value;

            Configs.Card config = Configs.CsvLoader.GetRecordCard(cardResID);
            if (cardName != null && config != null)
            {
                cardName.text = config.name;
            }
        }
    }

    /// <summary>
    /// Keeps a single delegate; a later call replaces it, and null turns click forwarding off.
    /// </summary>
    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    protected virtual void OnClick()
    {
        //附加自定义函数
        if (mItemOnClick != null)
        {
            mItemOnClick(this);
        }

    }
}
