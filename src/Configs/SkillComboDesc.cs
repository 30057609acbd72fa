/*
 * Holds one row of ids, names and small sbyte values plus a five-slot sbyte key array; CopyData
 * copies the scalars, and copies the key values into the copy's own array.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class SkillComboDesc
    {
        public int skillID;
        public int profession;
        public string roleName;
        public sbyte roleType;
        public int roleID;
        public string skillIcon;
        /// <summary>
        /// keyNum is a separate sbyte, and nothing here checks it against key's length of five.
        /// </summary>
        public sbyte keyNum;
        public int bindSkillButtonID;
        public sbyte[] key = new sbyte[5];
        public SkillComboDesc CopyData() {
            var result = new SkillComboDesc();
            result.skillID = skillID;
            result.profession = profession;
            result.roleName = roleName;
            result.roleType = roleType;
            result.roleID = roleID;
            result.skillIcon = skillIcon;
            result.keyNum = keyNum;
            result.bindSkillButtonID = bindSkillButtonID;
            // The loop copies every slot whatever keyNum holds; a key array longer than five would
            // throw IndexOutOfRangeException.
            for (int ___i = 0;___i < key.Length;___i++){
                result.key[___i] = key[___i];
            }
            return result;
        }
    }
}
