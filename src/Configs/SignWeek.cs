/*
 * Holds an id and three item id and count pairs as numbered scalar fields rather than arrays.
 * CopyData therefore copies each of the seven ints by name, and a fourth pair would need new
 * fields and new assignments.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SignWeek
    {
        public int id;
        public int itemid_0;
        public int itemcnt_0;
        public int itemid_1;
        public int itemcnt_1;
        public int itemid_2;
        public int itemcnt_2;
        public SignWeek CopyData() {
            var result = new SignWeek();
            result.id = id;
            result.itemid_0 = itemid_0;
            result.itemcnt_0 = itemcnt_0;
            result.itemid_1 = itemid_1;
            result.itemcnt_1 = itemcnt_1;
            result.itemid_2 = itemid_2;
            result.itemcnt_2 = itemcnt_2;
            return result;
        }
    }
}
