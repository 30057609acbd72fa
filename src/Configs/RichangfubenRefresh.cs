/*
 * Holds an id and two integers named money and yuanbao; CopyData returns a new instance with the
 * same three values.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class RichangfubenRefresh
    {
        public int id;
        public int money;
        public int yuanbao;
        public RichangfubenRefresh CopyData() {
            var result = new RichangfubenRefresh();
            result.id = id;
            result.money = money;
            result.yuanbao = yuanbao;
            return result;
        }
    }
}
