/*
 * Holds an id with name and rule strings; CopyData returns a new instance that shares the same
 * string references.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class Rule
    {
        public int id;
        public string name;
        public string rule;
        public Rule CopyData() {
            var result = new Rule();
            result.id = id;
            result.name = name;
            result.rule = rule;
            return result;
        }
    }
}
