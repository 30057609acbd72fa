using System;

namespace Configs
{
    /// <summary>One hero awakening talent slot row, keyed by id (slot index + 1), with its cost.</summary>
    [Serializable]
    public class Awakendata
    {
        public int id;
        public int itemid;
        public int itemidcnt;
        public int gongxuncnt;
    }
}
