/*
 * Holds three integer settings, and CopyData returns a new instance with the same three values;
 * because they are all ints, the copy shares nothing with its source.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PowerRecoverDesc
    {
        public int recoverID;
        public int MPrecovergaptime;
        public int Mprecoverpoint;
        public PowerRecoverDesc CopyData() {
            var result = new PowerRecoverDesc();
            result.recoverID = recoverID;
            result.MPrecovergaptime = MPrecovergaptime;
            result.Mprecoverpoint = Mprecoverpoint;
            return result;
        }
    }
}
