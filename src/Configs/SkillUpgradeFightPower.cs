/*
 * Holds an id and a fightPower int; CopyData returns a new instance with both values.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillUpgradeFightPower
    {
        public int id;
        public int fightPower;
        public SkillUpgradeFightPower CopyData() {
            var result = new SkillUpgradeFightPower();
            result.id = id;
            result.fightPower = fightPower;
            return result;
        }
    }
}
