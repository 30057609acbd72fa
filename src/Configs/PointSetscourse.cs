/*
 * Holds one row of integer settings as public fields; CopyData builds a new instance and assigns
 * every field one by one. Every field is an int, so the copy shares nothing with the source and
 * changes to either never show in the other. A field added to the class must also be added to
 * CopyData, or the copy will hold 0 for it.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PointSetscourse
    {
        public int Id;
        public int acitiveid;
        public int Process;
        public int Base;
        public int Middle;
        public int Top;
        public int BasePoint;
        public int MiddlePonit;
        public int TopPoint;
        public int PointGift_ItemId;
        public int Count;
        public int Process_type;
        public PointSetscourse CopyData() {
            var result = new PointSetscourse();
            result.Id = Id;
            result.acitiveid = acitiveid;
            result.Process = Process;
            result.Base = Base;
            result.Middle = Middle;
            result.Top = Top;
            result.BasePoint = BasePoint;
            result.MiddlePonit = MiddlePonit;
            result.TopPoint = TopPoint;
            result.PointGift_ItemId = PointGift_ItemId;
            result.Count = Count;
            result.Process_type = Process_type;
            return result;
        }
    }
}
