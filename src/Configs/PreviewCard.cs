/*
 * Pairs two description strings with a nine-slot CardID array. CopyData copies the array into the
 * new instance's own array, so the copy can be edited freely.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PreviewCard
    {
        public int id;
        public string DescOne;
        public string DescSecond;
        public int[] CardID = new int[9];
        public PreviewCard CopyData() {
            var result = new PreviewCard();
            result.id = id;
            result.DescOne = DescOne;
            result.DescSecond = DescSecond;
            // A source CardID longer than nine entries would throw IndexOutOfRangeException here.
            for (int ___i = 0;___i < CardID.Length;___i++){
                result.CardID[___i] = CardID[___i];
            }
            return result;
        }
    }
}
