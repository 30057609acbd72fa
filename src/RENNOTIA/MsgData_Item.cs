namespace RENNOTIA
{
    /// <summary>
    /// Item values as the item messages and the item table give them.
    /// </summary>
    public class MsgData_Item
    {
        /// <summary>
        /// Item qualities (ItemDesc.itemQuality), white 1 up to 6, the keys of
        /// ItemConstNameMap.cQuartyCommonNameColorMap.
        /// </summary>
        public enum Item_Quality
        {
            QUALITY_WHITE = 1,
            QUALITY_MAX = 6,
        }

        /// <summary>
        /// Item categories (ItemDesc.category) beyond ITEMTYPE: medals, which no row of the
        /// item table has yet.
        /// </summary>
        public enum Item_Category
        {
            CATEGORY_XUNZHANG = ITEMTYPE.ITEMTYPE_MAX,
        }
    }
}
