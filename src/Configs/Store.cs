/*
 * Holds one row of shop settings: type codes, an item id, price and discount, two requirement
 * triples (reqtype, reqItemId, reqItemCnt and the same names with a 1 suffix), a daily limit, and
 * sort, level and paging values. Every field is an int, so CopyData's field-by-field assignment
 * gives a copy that shares nothing with its source.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class Store
    {
        public int id;
        public int storetype;
        public int mtype;
        public int itemid;
        public int price;
        public int discount;
        public int reqtype;
        public int reqItemId;
        public int reqItemCnt;
        public int maxtimeperday;
        public int sort;
        public int change;
        public int level;
        public int buylevel;
        /// <summary>
        /// The second requirement is stored as three separate suffixed fields rather than an array,
        /// so CopyData must copy each one by name.
        /// </summary>
        public int reqtype1;
        public int reqItemId1;
        public int reqItemCnt1;
        public int correctlyprice;
        public int paging;
        public Store CopyData() {
            var result = new Store();
            result.id = id;
            result.storetype = storetype;
            result.mtype = mtype;
            result.itemid = itemid;
            result.price = price;
            result.discount = discount;
            result.reqtype = reqtype;
            result.reqItemId = reqItemId;
            result.reqItemCnt = reqItemCnt;
            result.maxtimeperday = maxtimeperday;
            result.sort = sort;
            result.change = change;
            result.level = level;
            result.buylevel = buylevel;
            result.reqtype1 = reqtype1;
            result.reqItemId1 = reqItemId1;
            result.reqItemCnt1 = reqItemCnt1;
            result.correctlyprice = correctlyprice;
            result.paging = paging;
            return result;
        }
    }
}
