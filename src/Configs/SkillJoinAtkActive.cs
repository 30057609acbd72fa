/*
 * Holds an id with two ints, Qua and Points; CopyData returns a new instance with the same three
 * values and shares nothing.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillJoinAtkActive
    {
        public int id;
        public int Qua;
        public int Points;
        public SkillJoinAtkActive CopyData() {
            var result = new SkillJoinAtkActive();
            result.id = id;
            result.Qua = Qua;
            result.Points = Points;
            return result;
        }
    }
}
