/*
 * Shows a card's details on a list item. Assigning CardAttr stores the attributes and sets the
 * star slider, the frame sprite, the level label and the head icon. It also passes ResID to
 * CardResID, whose setter reads the card record and fills the name label and the camp and job
 * sprites through campNameMap and jobMap. CardID is only stored and returned here and plays no
 * part in the display. A handler given to registerItemOnClick receives the current attributes when
 * the item is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

using RENNOTIA;
using Configs;

/// <summary>
/// 卡牌信息背景层，从预配件直接拷贝过来
/// description: 主要在背包处显示卡牌信息使用
/// </summary>
public class CardCommonItem : MonoBehaviour
{
    /// <summary>
    /// Read and written only through CardID; the display is driven by cardResID instead.
    /// </summary>
    private int cardID;
    /// <summary>
    /// Set by the CardResID setter, which also refreshes the name, camp and job widgets from the
    /// card record.
    /// </summary>
    private int cardResID;


    public UILabel cardLevel; //等级
    public UILabel lblExp;

    public UILabel cardName; //名称

    public UISprite country;
    public UISprite job; //职业

    public UISprite elements; // 五行
    public UISprite headIcon; //头像
    public UISprite headFrame;//头像框
    /**
     * 星级
     * */
    public UISliderEx slider;
    //卡牌等级修改动画
    public GameObject m_levelUpEffect;
    //当前级经验数值所占比例
    public UISlider sliderExp;


    //相克属性
    public UISprite[] XiangKe;
    //阵营
    public Dictionary<int, string> campNameMap = new Dictionary<int, string> { { 1, "wj_wei_word" }, { 2, "wj_shu_word" }, { 3, "wj_wu_word" }, { 4, "wj_qun_word" } };

    //职业名称
    public Dictionary<int, string> jobMap = new Dictionary<int, string> { { 1, "zy1_icon" }, { 2, "zy2_icon" }, { 3, "zy3_icon" } };

    private BaseAttr mCardAttr;
    private ItemOnClickDelegate mItemOnClick;
    /// <summary>
    /// The values 1 to 4 are the same numbers used as keys in campNameMap.
    /// </summary>
    public enum CardCamp
    {
        CAMP_WEI = 1,

        CAMP_SHU = 2,

        CAMP_WU =3,
        CAMP_QUN = 4,
    }

    /// <summary>
    /// The values 1 to 3 are the same numbers used as keys in jobMap.
    /// </summary>
    public enum CardJob
    {
        JOB_WuJiang = 1,

        JOB_RouDun = 2,

        JOB_MouShi = 3
    }

    public delegate void ItemOnClickDelegate(BaseAttr cardAttr);

    public int CardID
    {
        get{
            return cardID;
        }

        set{
            cardID = value; 
        }
    }

    public BaseAttr CardAttr
    {
        get{
            return mCardAttr;
        }
        // Order matters: mCardAttr is stored first because the head icon on the last line is read
        // back through mCardAttr rather than through value.
        set
        {
            mCardAttr = value;
            CardResID = value.ResID;
            slider.CurValue =  value.StarLevel;
            // The frame sprite name is the star-level view number as text, so a StarLevelView of 3
            // selects sprite "3".
            headFrame.spriteName = "" + value.StarLevelView;
            setLevel(value.Level);
            CreatureDisplayDesc cDesc = Configs.CsvLoader.GetRecordCreatureDisplayDesc(value.CardRecord.creatureID);
            ItemCommonFunc.SetIconBySplitName(ref  headIcon, mCardAttr.CreatureDisplayDesc.headIcon);
        }
    }

    public void setLevel(int level)
    {
        cardLevel.text = level.ToString();
    }

    public int CardResID
    {
        get{
            return cardResID; 
        }
        // When the record or the cardName label is missing, only the ID is stored and the widgets
        // keep their previous contents.
        set{
            cardResID = value;
            Configs.Card cardRecord = CsvLoader.GetRecordCard(cardResID);
            if (cardName != null && cardRecord != null)
            {
                cardName.text = cardRecord.name;
                // The record's cardCamp must be 1 to 4 and its cardJob 1 to 3, because the
                // dictionary indexer throws KeyNotFoundException for any other key.
                country.spriteName = campNameMap[cardRecord.cardCamp];
                job.spriteName = jobMap[cardRecord.cardJob];
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only one handler is kept, so a later registration replaces the earlier one.
    /// </summary>
    public void registerItemOnClick(ItemOnClickDelegate itemOnClick)
    {
        mItemOnClick = itemOnClick;
    }

    /// <summary>
    /// Passes the attributes last assigned through CardAttr to the registered handler.
    /// </summary>
    protected virtual void OnClick()
    {
        mItemOnClick(mCardAttr);
    }
}
