/*
 * Holds the same fields as SevenDay except the two picture strings and achieveGroup, and copies
 * them the same way: scalars by assignment, and each five-slot array element by element into the
 * copy's own array. With no strings left, the copy shares no references at all with its source.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SevenDayEx
    {
        public int day;
        public int[] payawardcnt = new int[5];
        public int paycnt;
        public int buyviplimit;
        public int buycount;
        public int buyprice;
        public int[] buycnt = new int[5];
        public int buyprice_fate;
        public int[] dailyawardcnt = new int[5];
        public int[] dailyawarditem = new int[5];
        public int[] buyitem = new int[5];
        public int[] payawarditem = new int[5];
        public SevenDayEx CopyData() {
            var result = new SevenDayEx();
            result.day = day;
            // Each of the five loops is bounded by its source array's length. Any source array
            // longer than five entries makes CopyData throw IndexOutOfRangeException partway
            // through, after the earlier fields of the copy have already been set.
            for (int ___i = 0;___i < payawardcnt.Length;___i++){
                result.payawardcnt[___i] = payawardcnt[___i];
            }
            result.paycnt = paycnt;
            result.buyviplimit = buyviplimit;
            result.buycount = buycount;
            result.buyprice = buyprice;
            for (int ___i = 0;___i < buycnt.Length;___i++){
                result.buycnt[___i] = buycnt[___i];
            }
            result.buyprice_fate = buyprice_fate;
            for (int ___i = 0;___i < dailyawardcnt.Length;___i++){
                result.dailyawardcnt[___i] = dailyawardcnt[___i];
            }
            for (int ___i = 0;___i < dailyawarditem.Length;___i++){
                result.dailyawarditem[___i] = dailyawarditem[___i];
            }
            for (int ___i = 0;___i < buyitem.Length;___i++){
                result.buyitem[___i] = buyitem[___i];
            }
            for (int ___i = 0;___i < payawarditem.Length;___i++){
                result.payawarditem[___i] = payawarditem[___i];
            }
            return result;
        }
    }
}
