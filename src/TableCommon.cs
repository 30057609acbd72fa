/// <summary>Shared values of the config tables.</summary>
public class TableCommon
{
    /// <summary>ItemDesc.category values.</summary>
    public static class eItemCategory
    {
        /// <summary>A hero card item (category 8); buying one opens the card collection.</summary>
        public const sbyte ITEM_APPEARANCE = 8;
    }
}
