/*
 * Holds one row with ids, a type, startyuanbao and endyuanbao values, text, and two four-slot
 * arrays, itemcnt and itemid. CopyData copies the scalars by assignment and each array into the
 * copy's own array.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SingleRecharge
    {
        public int id;
        public int index;
        public string name;
        public int acitiveid;
        public int tp;
        public int startyuanbao;
        public int endyuanbao;
        public string desc;
        public int[] itemcnt = new int[4];
        public int[] itemid = new int[4];
        public SingleRecharge CopyData() {
            var result = new SingleRecharge();
            result.id = id;
            result.index = index;
            result.name = name;
            result.acitiveid = acitiveid;
            result.tp = tp;
            result.startyuanbao = startyuanbao;
            result.endyuanbao = endyuanbao;
            result.desc = desc;
            // Bounded by the source array's length: an itemcnt or itemid longer than four makes
            // CopyData throw IndexOutOfRangeException, and a shorter one leaves the copy's extra
            // slots at 0.
            for (int ___i = 0;___i < itemcnt.Length;___i++){
                result.itemcnt[___i] = itemcnt[___i];
            }
            for (int ___i = 0;___i < itemid.Length;___i++){
                result.itemid[___i] = itemid[___i];
            }
            return result;
        }
    }
}
