/*
 * Holds two ints, ID and skillID; CopyData returns a new instance with both values and nothing
 * shared.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillElement
    {
        public int ID;
        public int skillID;
        public SkillElement CopyData() {
            var result = new SkillElement();
            result.ID = ID;
            result.skillID = skillID;
            return result;
        }
    }
}
