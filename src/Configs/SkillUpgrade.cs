/*
 * Holds one row linking a card id and a skill id with a type string, a skill level, addDamage,
 * requireLevel and an item cost. CopyData copies each field and shares only the type string by
 * reference.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillUpgrade
    {
        public int id;
        public int cardID;
        public int skillID;
        /// <summary>
        /// type is a string, not an int or enum, so any comparison against it is by text.
        /// </summary>
        public string type;
        public int skillLevel;
        public int addDamage;
        public int requireLevel;
        public int itemid;
        public int itemcnt;
        public SkillUpgrade CopyData() {
            var result = new SkillUpgrade();
            result.id = id;
            result.cardID = cardID;
            result.skillID = skillID;
            result.type = type;
            result.skillLevel = skillLevel;
            result.addDamage = addDamage;
            result.requireLevel = requireLevel;
            result.itemid = itemid;
            result.itemcnt = itemcnt;
            return result;
        }
    }
}
