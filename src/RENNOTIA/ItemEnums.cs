namespace RENNOTIA
{
    /// <summary>
    /// Item category, the category column of the item table (ItemDesc.category). 1 to 15 are the
    /// categories DataEvent.ItemType names; 17 (wing) and 19 (wing skill stone) are read so in
    /// NetMsgClientWarpper and BagFrame. ITEMTYPE_ALL (0) is no category: it stands for every item.
    /// </summary>
    public enum ITEMTYPE
    {
        ITEMTYPE_ALL = 0,
        ITEMTYPE_OTHER = 1,         // 其他
        ITEMTYPE_LECTION = 2,       // 经文
        ITEMTYPE_METRAIAL = 3,      // 材料
        ITEMTYPE_EXPEND = 4,        // 消耗品
        ITEMTYPE_EQUIP = 5,         // 装备
        ITEMTYPE_COIN = 6,          // 货币
        ITEMTYPE_EXP = 7,           // 经验
        ITEMTYPE_CARDCHIP = 8,      // 将魂 (card fragments)
        ITEMTYPE_EQUIP_CHIP = 9,    // 装备碎片
        ITEMTYPE_BINGSHUCHIP = 10,  // 宝物碎片
        ITEMTYPE_BINGSHU = 11,      // 宝物
        ITEMTYPE_PROPS = 12,        // 道具
        ITEMTYPE_DRAGONBALL = 13,   // 龙珠
        ITEMTYPE_JEWEL = 14,        // 宝石
        ITEMTYPE_SOUL = 15,         // 武将
        ITEMTYPE_PEIFANG = 16,
        ITEMTYPE_WING = 17,
        ITEMTYPE_WING_CHIP = 18,
        ITEMTYPE_WING_STONE = 19,
        ITEMTYPE_WAKEUP_STONE = 20,
        ITEMTYPE_MAX,
    }

    /// <summary>
    /// Item categories (ITEMTYPE values) under the names the tips and award windows use.
    /// </summary>
    public enum ITEM_CATEGORY
    {
        ITEM_CATEGORY_EQUIP = (int)ITEMTYPE.ITEMTYPE_EQUIP,
        CHIP = (int)ITEMTYPE.ITEMTYPE_CARDCHIP,
        ITEM_CATEGORY_TREASURE = (int)ITEMTYPE.ITEMTYPE_BINGSHU,
        ITEM_CATEGORY_BAOWA = (int)ITEMTYPE.ITEMTYPE_JEWEL,
    }

    public enum ItemCategory
    {
        ItemCategory_EQUIP = (int)ITEMTYPE.ITEMTYPE_EQUIP,
        ITEM_CLASS_CRACK = (int)ITEMTYPE.ITEMTYPE_CARDCHIP,
    }

    public enum itemCategory
    {
        itemCategory_Exchange = (int)ITEMTYPE.ITEMTYPE_COIN,
        itemCategory_Exp = (int)ITEMTYPE.ITEMTYPE_EXP,
        itemCategory_Equipment = (int)ITEMTYPE.ITEMTYPE_BINGSHU,
        itemCategory_Jewel = (int)ITEMTYPE.ITEMTYPE_JEWEL,
    }

    public enum Item_type
    {
        IT_HEROCARD = (int)ITEMTYPE.ITEMTYPE_SOUL,
    }

    public enum CatagoryType
    {
        EF_CATAGORY_EQUIP_CHIP = (int)ITEMTYPE.ITEMTYPE_EQUIP_CHIP,
    }

    public enum EItemType
    {
        MATERIAL = (int)ITEMTYPE.ITEMTYPE_METRAIAL,
        DEBRIS = (int)ITEMTYPE.ITEMTYPE_CARDCHIP,
    }

    public enum ResourceItemType
    {
        EQUIP = (int)ITEMTYPE.ITEMTYPE_EQUIP,
        BAOSHI = (int)ITEMTYPE.ITEMTYPE_JEWEL,
    }

    /// <summary>
    /// Item ids of the two currencies: 1 is money (铜币), 2 is yuanbao (元宝), as the award
    /// windows compare them.
    /// </summary>
    public enum ITEM_TYPE
    {
        ITEMTYPE_MONEY = 1,
    }

    public enum BagItemType
    {
        BagItemType_Money = 1,
        BagItemType_YuanBao = 2,
    }

    public class BagEnumPlayer
    {
        public enum Item_Asset
        {
            money = 1,
            yuanbao = 2,
        }
    }

    public enum COIN_TYPE
    {
        GOLD = 1,
        YUANBAO = 2,
    }

    public enum WealthItemID
    {
        EWIT_YUANBAO = 2,
    }

    public enum PlayerAssetsType
    {
        ASSETS_TYPE_COIN = 1,
    }

    /// <summary>
    /// The currency icon ItemCommonFunc.SetMoneyType puts on a price.
    /// </summary>
    public enum MoneyType
    {
        MT_SILVER,
        MT_GOLD,
        MT_SHENGWANG,
        MT_XIYUBI,
    }

    /// <summary>
    /// Common item quality (ItemDesc.itemQuality outside equipment), with the colours of
    /// ItemConstNameMap.cQuartyCommonNameColorMap.
    /// </summary>
    public enum ITEM_COMMON_QUALITY
    {
        WHITE = 1,
        GREEN = 2,
        BLUE = 3,
        PURPLE = 4,
        ORANGE = 5,
        RED = 6,
    }

    public enum ResourceItemQuality
    {
        GREEN = (int)ITEM_COMMON_QUALITY.GREEN,
        BLUE = (int)ITEM_COMMON_QUALITY.BLUE,
        PURPLE = (int)ITEM_COMMON_QUALITY.PURPLE,
        ORANGE = (int)ITEM_COMMON_QUALITY.ORANGE,
        RED = (int)ITEM_COMMON_QUALITY.RED,
    }

    public enum QualityEnum
    {
        ORANGE = (int)ITEM_COMMON_QUALITY.ORANGE,
    }

    /// <summary>
    /// Equipment quality (1 to 15, ItemConstNameMap.cQuartyeEquipDescMap): 7 is the first purple
    /// (紫色), 11 the first orange (橙色).
    /// </summary>
    public enum ItemQuality
    {
        ItemQualityPurple = 7,
    }

    public enum EquipQuality
    {
        EQ_SUIT = 11,
    }

    /// <summary>
    /// Small category of equipment (ItemDesc.smallCategory for ITEMTYPE_EQUIP), which is also its
    /// slot in BaseAttr.EquipArray (0 to 3).
    /// </summary>
    public enum ITEMTYPE_SUB_EQUIP
    {
        ITEMTYPE_SUB_WEAPON = 0,
        ITEMTYPE_SUB_CAP = 1,
        ITEMTYPE_SUB_CLOTHES = 2,
        ITEMTYPE_SUB_BELT = 3,
    }

    /// <summary>
    /// Small category of treasures (ITEMTYPE_BINGSHU). The four kinds sit in EquipArray slots 4 to
    /// 7 in this order (BingShuCheck); experience books (4) are never worn.
    /// </summary>
    public enum ITEMTYPE_SUB_BINGSHU
    {
        ITEMTYPE_SUB_BINGSHU_WEAPON = 0,
        ITEMTYPE_SUB_BINGSHU_CLOTHES = 1,
        ITEMTYPE_SUB_BINGSHU_FIGURE = 2,
        ITEMTYPE_SUB_BINGSHU_COLUMNBOOK = 3,
        ITEMTYPE_SUB_BINGSHU_EXP = 4,
    }

    public enum BingShuSmallType
    {
        FUSHOU = (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_WEAPON,
        ZHEXUE = (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_CLOTHES,
        JINGANG = (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_FIGURE,
        BINGSHU = (int)ITEMTYPE_SUB_BINGSHU.ITEMTYPE_SUB_BINGSHU_COLUMNBOOK,
    }

    /// <summary>
    /// Slots of BaseAttr.EquipArray (15 long): 0-3 equipment, 4-7 treasures, 8-13 jewels, 14 wing.
    /// </summary>
    public enum EQUIP_PART
    {
        EP_WING = 14,
    }

    public enum EQUIP_CARD_POSITION
    {
        EQUIP_CARD_POSITION_4 = 4,
    }

    /// <summary>
    /// The jewel slots are EquipArray[EQUIP_10] up to, not including, EquipArray[EQUIP_16]; the
    /// same slots JewelMgr walks as 8 to 13.
    /// </summary>
    public enum EQUIP_INDEX_TYPE
    {
        EQUIP_10 = 8,
        EQUIP_16 = 14,
    }

    /// <summary>
    /// CNT is the number of equip fields (equip1 to equip15) of a hero's data.
    /// </summary>
    public enum EquipBweizhiEnum
    {
        CNT = 15,
    }

    /// <summary>
    /// The two material slots of a treasure break-through (BSSubTupo.mMetrailItems).
    /// </summary>
    public enum ITEM_TUPO_POSITION
    {
        ITEM1 = 0,
        ITEM2 = 1,
    }

    /// <summary>
    /// Card job (CardRecord.cardJob), with the job icons zy1 to zy3 in CUBHSItemIcon.
    /// </summary>
    public enum CARDJOB
    {
        SOLDIER_WUJIANG = 1,
        SOLDIER_MOUSHI = 2,
        SOLDIER_SHEJI = 3,
    }

    public enum JOB_TYPE
    {
        JOB_3 = (int)CARDJOB.SOLDIER_SHEJI,
    }

    /// <summary>
    /// Card camp (CardRecord.cardCamp), the same values as CardCamp.
    /// </summary>
    public enum CampType
    {
        CAMPTYPE_WEI = (int)CardCamp.CAMP_WEI,
        CAMPTYPE_SHU = (int)CardCamp.CAMP_SHU,
        CAMPTYPE_WU = (int)CardCamp.CAMP_WU,
        CAMPTYPE_QUN = (int)CardCamp.CAMP_QUN,
    }
    /// <summary>
    /// Currency items (货币) count as resource items.
    /// </summary>
    public enum EnumItemCategory
    {
        EIC_RESOURCE = (int)ITEMTYPE.ITEMTYPE_COIN,
    }

    public class BagDefine
    {
        /// <summary>
        /// Categories compared with the sbyte category column; hero-card items (vip) take their
        /// quality frame straight from the quality number, as MailItem does for IT_HEROCARD.
        /// </summary>
        public static class Item_Category
        {
            public const int vip = (int)ITEMTYPE.ITEMTYPE_SOUL;
        }
    }

    /// <summary>
    /// The treasure screen's operation tabs (BSDataMgr.nOperateType): 0 strengthen, 1 refine,
    /// 2 break through, as BSMainPanel.OnToggleStateChange checks their unlock levels.
    /// </summary>
    public enum EnumStrengthType
    {
        EST_BINGSHU_STRONG = 0,
        EST_BINGSHU_REFINE = 1,
        EST_BINGSHU_TUPO = 2,
    }
}
