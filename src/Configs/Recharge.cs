/*
 * Holds one row of purchase settings: display strings, an integer price, item ids with counts, a
 * float USD price and three identifier strings. CopyData assigns every field into a new instance.
 * The strings are shared by reference, which is harmless because .NET strings cannot change, and
 * the rest are value types, so the copy is fully independent.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class Recharge
    {
        public int id;
        public int order;
        public string name;
        public string desc;
        public string desc2;
        public string icon;
        public int tp;
        public int price;
        public int rechargeitem;
        public int rechargeitemcnt;
        public int firstrecharge;
        public int firstrechargecnt;
        public int extrarecharge;
        public int extrarechargecnt;
        /// <summary>
        /// usdprice is the only float field while price is an int; the two are stored separately
        /// and nothing here converts between them.
        /// </summary>
        public float usdprice;
        public string sku;
        public string Apple_IAP_ID;
        public string google_IAP_ID;
        public Recharge CopyData() {
            var result = new Recharge();
            result.id = id;
            result.order = order;
            result.name = name;
            result.desc = desc;
            result.desc2 = desc2;
            result.icon = icon;
            result.tp = tp;
            result.price = price;
            result.rechargeitem = rechargeitem;
            result.rechargeitemcnt = rechargeitemcnt;
            result.firstrecharge = firstrecharge;
            result.firstrechargecnt = firstrechargecnt;
            result.extrarecharge = extrarecharge;
            result.extrarechargecnt = extrarechargecnt;
            result.usdprice = usdprice;
            result.sku = sku;
            result.Apple_IAP_ID = Apple_IAP_ID;
            result.google_IAP_ID = google_IAP_ID;
            return result;
        }
    }
}
