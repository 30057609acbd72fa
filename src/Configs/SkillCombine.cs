/*
 * Holds a skill id, four strings and a three-slot cardID array; CopyData shares the strings and
 * copies the card ids into the copy's own array.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillCombine
    {
        public int skillID;
        public string name;
        public string desc;
        public string skillNameEffect;
        public string footEffect;
        public int[] cardID = new int[3];
        public SkillCombine CopyData() {
            var result = new SkillCombine();
            result.skillID = skillID;
            result.name = name;
            result.desc = desc;
            result.skillNameEffect = skillNameEffect;
            result.footEffect = footEffect;
            // A source cardID longer than three entries would throw IndexOutOfRangeException on
            // the copy's array here.
            for (int ___i = 0;___i < cardID.Length;___i++){
                result.cardID[___i] = cardID[___i];
            }
            return result;
        }
    }
}
