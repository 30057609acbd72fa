/*
 * Holds two rank integers and an ID; CopyData returns a new instance with the same three values
 * and nothing shared.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PvpCreatureDesc
    {
        public int highrank;
        public int lowrank;
        public int ID;
        public PvpCreatureDesc CopyData() {
            var result = new PvpCreatureDesc();
            result.highrank = highrank;
            result.lowrank = lowrank;
            result.ID = ID;
            return result;
        }
    }
}
