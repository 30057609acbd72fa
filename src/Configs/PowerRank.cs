/*
 * Holds one row with an id, two strings and three ints. CopyData assigns each field to a new
 * instance and shares the immutable strings, so a new field must also be added there.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PowerRank
    {
        public int id;
        public string name;
        public int start;
        public int end;
        public int number;
        public string dece;
        public PowerRank CopyData() {
            var result = new PowerRank();
            result.id = id;
            result.name = name;
            result.start = start;
            result.end = end;
            result.number = number;
            result.dece = dece;
            return result;
        }
    }
}
