/*
 * Sums breakthrough rows into a CardBreakthroughSpecial by copying same-named fields through
 * reflection, then adds that sum to a PlayerAttr field by field. Fate bonuses from the card
 * manager are added to the PlayerAttr separately. AddStats drives both summing methods from the
 * StatFields list, so a new stat reaches the sum only once its name is listed. AddToPlaerAttr
 * names each field itself and must be kept in step with that list.
 */
using System.Collections.Generic;
using System.Reflection;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// Sums of the attribute rows (breakthroughs, fates) that raise a hero's card attributes.
    /// The rows share the stat fields of the card attributes by name (maxHP, pAtk ... ignore).
    /// </summary>
    public class AttrUtil
    {
        /// <summary>
        /// Names match public fields of both row types exactly, case included; a name that either
        /// type lacks is skipped without error.
        /// </summary>
        private static readonly string[] StatFields = {
            "maxHP", "maxHpPercent", "pAtk", "pAtkPercent", "pDef", "pDefPercent", "mAtk", "maTkPercent",
            "mDef", "mDefPercent", "speed", "speedPercent", "cRIRate", "freeCRIRate", "cRIDmgRate",
            "dmgRatePercent", "dmgResistRatePercent", "atkSpeed", "atkSpeedPercent", "suckPercent",
            "pBouncePercent", "mBouncePercent", "heal", "hit", "evade", "evadeRecover", "ignore",
        };

        /// <summary>Adds the stats of one breakthrough level's row to the sum; a missing row adds nothing.</summary>
        public static void AddCardBreakthroughSpecial(CardBreakthroughSpecial sum, CardBreakthroughSpecial desc)
        {
            AddStats(sum, desc);
        }

        /// <summary>
        /// Adds a plain CardBreakthrough row into the special-typed sum; only fields the two types
        /// share by name are summed.
        /// </summary>
        public static void AddCardBreakthrough(CardBreakthroughSpecial sum, CardBreakthrough desc)
        {
            AddStats(sum, desc);
        }

        /// <summary>Raises the hero's attributes by the summed breakthrough stats.</summary>
        public static void AddToPlaerAttr(PlayerAttr attr, CardBreakthroughSpecial special)
        {
            // Flat stats and their percent counterparts are added separately; how a percent is
            // applied is left to PlayerAttr.
            attr.MaxHP += special.maxHP;
            attr.m_MaxHpPercent += special.maxHpPercent;
            attr.PAtk += special.pAtk;
            attr.m_PAtkPercent += special.pAtkPercent;
            attr.PDef += special.pDef;
            attr.m_PDefPercent += special.pDefPercent;
            attr.MAtk += special.mAtk;
            attr.m_MaTkPercent += special.maTkPercent;
            attr.MDef += special.mDef;
            attr.m_MDefPercent += special.mDefPercent;
            attr.Speed += special.speed;
            attr.SpeedPercent += special.speedPercent;
            attr.CRIRate += special.cRIRate;
            attr.FreeCRIRate += special.freeCRIRate;
            attr.CRIDmgRate += special.cRIDmgRate;
            attr.DmgRatePercent += special.dmgRatePercent;
            attr.DmgResistRatePercent += special.dmgResistRatePercent;
            attr.AtkSpeed += special.atkSpeed;
            attr.AtkSpeedPercent += special.atkSpeedPercent;
            attr.SuckPercent += special.suckPercent;
            attr.PBouncePercent += special.pBouncePercent;
            attr.MBouncePercent += special.mBouncePercent;
            attr.Heal += special.heal;
            attr.Hit += special.hit;
            attr.Evade += special.evade;
            attr.EvadeRecover += special.evadeRecover;
            attr.Ignore += special.ignore;
        }

        /// <summary>
        /// The fates of the hero (CardRelationship rows of its card) whose cards are all among
        /// its fate cards (QinYanCardList) raise its attributes: attr[i] is the bonus of the
        /// attribute numbered i + 1 (AttrEnum).
        /// </summary>
        public static void AddQinYuan(PlayerAttr attr)
        {
            // With no fate rows or no fate card list, nothing is added.
            CardRelationship[] relations = CardMgr.Instance.getQingYuan(attr.ResID);
            if (relations == null || attr.QinYanCardList == null)
            {
                return;
            }
            // ResIDs of the fate cards present; null entries are skipped.
            List<int> owned = new List<int>();
            for (int i = 0; i < attr.QinYanCardList.Count; i++)
            {
                if (attr.QinYanCardList[i] != null)
                {
                    owned.Add(attr.QinYanCardList[i].ResID);
                }
            }
            for (int i = 0; i < relations.Length; i++)
            {
                CardRelationship relation = relations[i];
                if (relation == null || relation.attr == null)
                {
                    continue;
                }
                bool active = true;
                // A relation is active when every positive connectionID is owned; zero or negative
                // ids are ignored, and a null or empty list leaves it active. Example:
                // connectionID {101, 102, 0} is active with owned {101, 102}, but not with owned
                // {101}.
                for (int j = 0; relation.connectionID != null && j < relation.connectionID.Length; j++)
                {
                    if (relation.connectionID[j] > 0 && !owned.Contains(relation.connectionID[j]))
                    {
                        active = false;
                    }
                }
                if (!active)
                {
                    continue;
                }
                // Example: attr {0, 50, 0, 20} adds 50 to attribute 2 and 20 to attribute 4; zeros
                // are skipped.
                for (int k = 0; k < relation.attr.Length; k++)
                {
                    if (relation.attr[k] != 0)
                    {
                        attr.AddAttribteValue(k + 1, relation.attr[k]);
                    }
                }
            }
        }

        private static void AddStats(object sum, object row)
        {
            if (sum == null || row == null)
            {
                return;
            }
            for (int i = 0; i < StatFields.Length; i++)
            {
                // Type.GetField with a name alone finds public fields only.
                FieldInfo to = sum.GetType().GetField(StatFields[i]);
                FieldInfo from = row.GetType().GetField(StatFields[i]);
                if (to == null || from == null)
                {
                    continue;
                }
                // The sum's field type decides the cast: int adds as int, anything else is unboxed
                // as float. A row field of a different type than the sum's, or a double or long on
                // both sides, throws InvalidCastException.
                if (to.FieldType == typeof(int))
                {
                    to.SetValue(sum, (int)to.GetValue(sum) + (int)from.GetValue(row));
                }
                else
                {
                    to.SetValue(sum, (float)to.GetValue(sum) + (float)from.GetValue(row));
                }
            }
        }
    }
}
