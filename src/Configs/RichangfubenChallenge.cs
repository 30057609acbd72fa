/*
 * Holds an id, a map id, levelbegin, levelend and a scale. CopyData copies all five ints, and
 * nothing checks that levelbegin is not above levelend.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class RichangfubenChallenge
    {
        public int id;
        public int mapid;
        public int levelbegin;
        public int levelend;
        public int scale;
        public RichangfubenChallenge CopyData() {
            var result = new RichangfubenChallenge();
            result.id = id;
            result.mapid = mapid;
            result.levelbegin = levelbegin;
            result.levelend = levelend;
            result.scale = scale;
            return result;
        }
    }
}
