/*
 * Stores one row of integer settings plus two seven-slot int arrays. CopyData returns a copy whose
 * arrays are new instances filled value by value, so the copy and the source can be changed
 * independently.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PointSets
    {
        public int id;
        public int acitiveid;
        public int number;
        public int wujiang_id;
        public int quality;
        public int cd;
        public int dianjiangjiangli;
        /// <summary>
        /// Both arrays start with seven slots; CopyData copies each one separately, index for
        /// index.
        /// </summary>
        public int[] libaojiage = new int[7];
        public int[] libaoid = new int[7];
        public PointSets CopyData() {
            var result = new PointSets();
            result.id = id;
            result.acitiveid = acitiveid;
            result.number = number;
            result.wujiang_id = wujiang_id;
            result.quality = quality;
            result.cd = cd;
            result.dianjiangjiangli = dianjiangjiangli;
            // Bounded by the source length, so a source array longer than seven would throw
            // IndexOutOfRangeException on the copy's array.
            for (int ___i = 0;___i < libaojiage.Length;___i++){
                result.libaojiage[___i] = libaojiage[___i];
            }
            for (int ___i = 0;___i < libaoid.Length;___i++){
                result.libaoid[___i] = libaoid[___i];
            }
            return result;
        }
    }
}
