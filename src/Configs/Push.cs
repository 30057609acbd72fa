/*
 * Holds one row with an id, a title, an hour, a minute and a text, which CopyData copies field by
 * field into a new instance; nothing here checks that hour or minute fall in a clock range.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class Push
    {
        public int pushID;
        public string pushTitle;
        public int openHour;
        public int openMinute;
        public string pushText;
        public Push CopyData() {
            var result = new Push();
            result.pushID = pushID;
            result.pushTitle = pushTitle;
            result.openHour = openHour;
            result.openMinute = openMinute;
            result.pushText = pushText;
            return result;
        }
    }
}
