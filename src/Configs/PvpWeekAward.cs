/*
 * Holds an index, two activity ids and two three-slot arrays, itemID and itemCount; CopyData gives
 * the copy its own arrays filled from the source.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PvpWeekAward
    {
        public int index;
        public int activityidS;
        public int activityidE;
        public int[] itemID = new int[3];
        public int[] itemCount = new int[3];
        public PvpWeekAward CopyData() {
            var result = new PvpWeekAward();
            result.index = index;
            result.activityidS = activityidS;
            result.activityidE = activityidE;
            // Each loop is bounded by its source array's length, so replacing either array with
            // one longer than three makes CopyData throw IndexOutOfRangeException.
            for (int ___i = 0;___i < itemID.Length;___i++){
                result.itemID[___i] = itemID[___i];
            }
            for (int ___i = 0;___i < itemCount.Length;___i++){
                result.itemCount[___i] = itemCount[___i];
            }
            return result;
        }
    }
}
