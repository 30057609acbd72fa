namespace RENNOTIA
{
    /// <summary>
    /// One dependency of a bundle: its file name and its kind, as listed in depend_info.json.
    /// </summary>
    public class DependData
    {
        public string dependName;
        public string dependType;

        public DependData(string dependName, string dependType)
        {
            this.dependName = dependName;
            this.dependType = dependType;
        }
    }
}
