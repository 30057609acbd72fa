/*
 * Holds one row with an id, month, day, item id, item count and vip value, all ints; CopyData
 * returns a new instance with the same six values and nothing shared.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SignMonth
    {
        public int id;
        public int month;
        public int day;
        public int itemid;
        public int itemcnt;
        public int vip;
        public SignMonth CopyData() {
            var result = new SignMonth();
            result.id = id;
            result.month = month;
            result.day = day;
            result.itemid = itemid;
            result.itemcnt = itemcnt;
            result.vip = vip;
            return result;
        }
    }
}
