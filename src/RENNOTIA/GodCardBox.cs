namespace RENNOTIA
{
    /// <summary>The god card boxes.</summary>
    public class GodCardBox
    {
        /// <summary>
        /// A box's activity id, the key of its GodCardBoxBrowseAward row. The value is inferred:
        /// the welfare card package is the first box.
        /// </summary>
        public enum eActBoxType
        {
            eWelfarecardpackage = 1,
        }
    }
}
