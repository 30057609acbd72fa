/*
 * Holds one reward row for a rank: a row id and up to three item ids, each paired with a count.
 * CopyData returns a field-by-field copy that is fully independent of the source, since all fields
 * are ints.
 */
using System;

namespace Configs{

    [Serializable]
    public class BiwuDayAward{
        /// <summary>任务id</summary>
        public int id;
        /// <summary>排名</summary>
        public int rank;
        /// <summary>物品1</summary>
        public int dayitemid1;
        /// <summary>数量</summary>
        public int dayitemcount1;
        /// <summary>物品2</summary>
        public int dayitemid2;
        /// <summary>数量</summary>
        public int dayitemcount2;
        /// <summary>物品3</summary>
        public int dayitemid3;
        /// <summary>数量</summary>
        public int dayitemcount3;
        /// <summary>浅拷贝</summary>
        public BiwuDayAward CopyData()
        {
            // Item slots are copied as stored, including any slot left at zero; no slot is checked
            // or skipped.
            BiwuDayAward copy = new BiwuDayAward();
            copy.id = this.id;
            copy.rank = this.rank;
            copy.dayitemid1 = this.dayitemid1;
            copy.dayitemcount1 = this.dayitemcount1;
            copy.dayitemid2 = this.dayitemid2;
            copy.dayitemcount2 = this.dayitemcount2;
            copy.dayitemid3 = this.dayitemid3;
            copy.dayitemcount3 = this.dayitemcount3;
             return copy;
        }

    }
}
