/*
 * Holds one row of a configuration table as public fields, and CopyData returns an independent
 * copy of it. The five int arrays are created at fixed lengths by their initializers. CopyData
 * fills the copy's own arrays element by element instead of sharing the source's, so editing a
 * copy's arrays never changes the original. Strings are copied by reference, which is harmless
 * because .NET strings are immutable.
 */
using System;
using LuaInterface;
using LitJson;
using UnityEngine;
using Configs;

namespace Configs
{
    [System.Serializable]
    public class PK : BaseCSVObject
    {
        public int id;
        public string name;
        public string desc;
        public string iconClose;
        public string icon;
        public string panelName;
        public int level;
        public int order;
        /// <summary>
        /// closeMin, startMin, startHour and closeHour each start with two slots and week with
        /// seven; every new PK, including each copy, gets exactly these lengths.
        /// </summary>
        public int[] closeMin = new int[2];
        public int[] startMin = new int[2];
        public int[] startHour = new int[2];
        public int[] closeHour = new int[2];
        public int[] week = new int[7];
        public int parentID;
        public string desc_1;
        public string effectPath;
        /// <summary>
        /// Only fields declared in this class are copied; anything PK inherits from BaseCSVObject
        /// is whatever a new PK() gives it.
        /// </summary>
        public PK CopyData() {
            var result = new PK();
            result.id = id;
            result.name = name;
            result.desc = desc;
            result.iconClose = iconClose;
            result.icon = icon;
            result.panelName = panelName;
            result.level = level;
            result.order = order;
            // Each loop is bounded by the source array's length. A source array longer than the
            // copy's throws IndexOutOfRangeException, a shorter one leaves the copy's remaining
            // slots at 0, and a null one throws NullReferenceException.
            for (int ___i = 0;___i < closeMin.Length;___i++){
                result.closeMin[___i] = closeMin[___i];
            }
            for (int ___i = 0;___i < startMin.Length;___i++){
                result.startMin[___i] = startMin[___i];
            }
            for (int ___i = 0;___i < startHour.Length;___i++){
                result.startHour[___i] = startHour[___i];
            }
            for (int ___i = 0;___i < closeHour.Length;___i++){
                result.closeHour[___i] = closeHour[___i];
            }
            for (int ___i = 0;___i < week.Length;___i++){
                result.week[___i] = week[___i];
            }
            result.parentID = parentID;
            result.desc_1 = desc_1;
            result.effectPath = effectPath;
            return result;
        }
    }
}
