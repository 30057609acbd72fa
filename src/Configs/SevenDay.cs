/*
 * Holds one row with two picture strings, scalar counts and prices, six five-slot int arrays and a
 * two-slot achieveGroup. CopyData mixes scalar assignments with per-array loops in declaration
 * order. Each loop writes into the copy's own freshly allocated array, so the copy never shares an
 * array with the source. The order of the steps does not matter, since no step reads anything
 * another step writes.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SevenDay
    {
        public int day;
        public string achievePic_0;
        /// <summary>
        /// The lengths set by these initializers are the lengths every copy gets. CopyData copies
        /// by the source length, so a longer source array throws IndexOutOfRangeException and a
        /// shorter one leaves trailing zeros in the copy.
        /// </summary>
        public int[] payawardcnt = new int[5];
        public string achievePic_1;
        public int paycnt;
        public int buyviplimit;
        public int buycount;
        public int buyprice;
        public int[] buycnt = new int[5];
        public int buyprice_fate;
        public int[] dailyawardcnt = new int[5];
        public int[] dailyawarditem = new int[5];
        public int[] achieveGroup = new int[2];
        public int[] buyitem = new int[5];
        public int[] payawarditem = new int[5];
        public SevenDay CopyData() {
            var result = new SevenDay();
            result.day = day;
            result.achievePic_0 = achievePic_0;
            for (int ___i = 0;___i < payawardcnt.Length;___i++){
                result.payawardcnt[___i] = payawardcnt[___i];
            }
            result.achievePic_1 = achievePic_1;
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
            for (int ___i = 0;___i < achieveGroup.Length;___i++){
                result.achieveGroup[___i] = achieveGroup[___i];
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
