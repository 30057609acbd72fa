using System;
using Configs;

namespace RENNOTIA
{
    /// <summary>
    /// The gift skills of a card (BaseAttr.GiftsSkillIdArray) are passive: the gift-attribute
    /// effects (btype ATTR_GIFTS) of their own buffs raise the attribute that stringParam1 names
    /// (an AttrEnum name) by fParam[0], at the gift's level.
    /// </summary>
    public class SkillGifts
    {
        /// <summary>Adds the gifts' attributes; a monster's gifts are at level 1.</summary>
        public static void RefreshAttrs(BaseAttr attr, bool bIsMonster)
        {
            int[] gifts = attr.GiftsSkillIdArray;
            for (int i = 0; gifts != null && i < gifts.Length; i++)
            {
                if (gifts[i] <= 0)
                {
                    continue;
                }
                SkillDesc skill = CsvLoader.GetRecordSkillDesc(gifts[i]);
                skillBuff buff = skill != null ? CsvLoader.GetRecordskillBuff(skill.OwnerBuffID) : null;
                if (buff == null)
                {
                    continue;
                }
                int levelIndex = bIsMonster ? 0 : Math.Max(0, attr.GetSkillLevel(gifts[i]) - 1);
                for (int j = 0; j < buff.buffeffect.Length; j++)
                {
                    skillBuffEffect effect = buff.buffeffect[j] > 0 ? BuffEffect.CreateBuffEffectDesc(buff.buffeffect[j], levelIndex) : null;
                    AttrEnum key;
                    if (effect == null || effect.btype != (sbyte)skillBuffEffect.BtypeEnum.ATTR_GIFTS
                        || !Enum.TryParse(effect.stringParam1, true, out key))
                    {
                        continue;
                    }
                    attr.AddAttribteValue((int)key, effect.fParam[0]);
                }
            }
        }
    }
}
