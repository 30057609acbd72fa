/*
 * Resolves skill and buff hits between actors and routes skill-scope requests to the actor that
 * owns the skill. EventFunction is registered on the shared event manager in Start and removed in
 * OnDestroy. It forwards cast, show-scope and hide-scope events to an actor only when that actor
 * has learned the skill. OnSkillDamage and OnBuffDamage each roll hit, crit and defense-ignore,
 * build a damage value from the attacker's and target's BaseAttr and the skill's config, apply it
 * to the target, then trigger life steal and bounce on the attacker. Both add the local player's
 * dealt damage to m_damageMap, which Log prints and empties; IsSkillDamageRange and getElementAdd
 * are geometry and element helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace RENNOTIA
{
    public class SkillMgr : MonoBehaviour
    {
        /// <summary>
        /// Shared event manager cached from CoreEntry in Start; the same instance is used to remove
        /// the listeners in OnDestroy.
        /// </summary>
        EventMgr m_EventMgr;
        /// <summary>
        /// Geometry helper cached from CoreEntry, used only by IsSkillDamageRange for the circle,
        /// fan and rectangle containment tests.
        /// </summary>
        BaseTool m_baseTool;

        /// <summary>
        /// Running damage total per attacker ResID, fed only when the attacker is the local player;
        /// Log prints and clears it. Example: two hits of 182 and 90 by ResID 1001 leave the entry
        /// 1001 → 272.
        /// </summary>
        Dictionary<int, int> m_damageMap = new Dictionary<int, int>();

        public bool m_bShowSkillScope = false;

        // Use this for initialization
        void Start()
        {
            // Both globals are read when Unity calls Start, so they must already be set by then;
            // RegisterEvent right after depends on m_EventMgr being non-null.
            m_EventMgr = CoreEntry.gEventMgr;
            m_baseTool = CoreEntry.gBaseTool;
            RegisterEvent();
        }

        // Update is called once per frame
        void Update()
        {
        }

        private void RegisterEvent()
        {
            // One handler serves all three events and switches on the event id; listening starts
            // only in Start, so events raised before this component starts are not handled.
            m_EventMgr.AddListener(GameEvent.GE_NOTIFY_CAST_SKILL, EventFunction);
            m_EventMgr.AddListener(GameEvent.GE_NOTIFY_SHOW_SKILL_SCOPE, EventFunction);
            m_EventMgr.AddListener(GameEvent.GE_NOTIFY_HIDE_SKILL_SCOPE, EventFunction);
        }
        /// <summary>
        /// Unregisters on destruction so the event manager stops calling EventFunction on a
        /// destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            RemoveEvent();
        }

        private void RemoveEvent()
        {
            // Removal passes the same method group as AddListener, so each removal matches one
            // registration.
            m_EventMgr.RemoveListener(GameEvent.GE_NOTIFY_CAST_SKILL, EventFunction);
            m_EventMgr.RemoveListener(GameEvent.GE_NOTIFY_SHOW_SKILL_SCOPE, EventFunction);
            m_EventMgr.RemoveListener(GameEvent.GE_NOTIFY_HIDE_SKILL_SCOPE, EventFunction);
        }

        /// <summary>
        /// Each case reads the skill id from intParameter and the actor's GameObject from
        /// goParameter, looks up its IActorObject, and acts only if that actor has learned the
        /// skill; a skill the actor lacks is ignored silently. Events other than these three pass
        /// through the switch with no effect.
        /// </summary>
        public void EventFunction(GameEvent ge, EventParameter parameter)
        {
            switch (ge)
            {
                case GameEvent.GE_NOTIFY_CAST_SKILL:
                    {
                        int skillID = parameter.intParameter;
                        // goParameter is cast directly, so it must hold a GameObject; any other
                        // type throws InvalidCastException, and a GameObject without an
                        // IActorObject component gives null below.
                        GameObject go = (GameObject)parameter.goParameter;
                        IActorObject actorObject = go.GetComponent<IActorObject>();

                        if (actorObject.actorBase.IsHadLearnSkill(skillID))
                        {
                            // Casting does not attack at once: the actor is told to run toward its
                            // target and attack with this skill.
                            actorObject.actorBase.OnRunToAttack(skillID);
                        }
                    }
                    break;

                case GameEvent.GE_NOTIFY_SHOW_SKILL_SCOPE:
                    {
                        int skillID = parameter.intParameter;
                        GameObject go = (GameObject)parameter.goParameter;
                        IActorObject actorObject = go.GetComponent<IActorObject>();

                        if (actorObject.actorBase.IsHadLearnSkill(skillID))
                        {
                            // Show and hide use the same learned-skill check as casting, so this
                            // handler only draws or removes a scope for skills the actor has
                            // learned.
                            actorObject.actorBase.OnShowSkillScope(skillID);
                        }
                    }
                    break;

                case GameEvent.GE_NOTIFY_HIDE_SKILL_SCOPE:
                    {
                        int skillID = parameter.intParameter;
                        GameObject go = (GameObject)parameter.goParameter;
                        IActorObject actorObject = go.GetComponent<IActorObject>();

                        if (actorObject.actorBase.IsHadLearnSkill(skillID))
                        {
                            actorObject.actorBase.OnHideSkillScope(skillID);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds one text block with a line per tracked hero (card name, ResID, accumulated
        /// damage), writes it through LogMgr, then empties the map so the next call reports only
        /// damage since this one.
        /// </summary>
        public void Log()
        {
            // Outside the Windows editor the method returns before clearing, so m_damageMap keeps
            // accumulating on other platforms.
            if (Application.platform != RuntimePlatform.WindowsEditor)
            {
                return;
            }

            string str = "--------------------- 伤害统计 -------------------------- \n";

            foreach (int resID in m_damageMap.Keys)
            {
                BaseAttr baseAttr = CardMgr.Instance.getCard(resID);
                // ResIDs that CardMgr cannot resolve are left out of the text but are still
                // cleared below with the rest.
                if (baseAttr != null)
                {
                    str += string.Format("英雄:{0}resID:{1}  累计伤害: {2}  \n",
                                        baseAttr.CardRecord.name,
                                        resID,
                                        m_damageMap[resID]);
                }
            }

            LogMgr.UnityLog(str);
            m_damageMap.Clear();
        }

        /// <summary>
        /// Steps in order: dead-target check, hate seeding, hit roll, crit and ignore rolls, the
        /// formula for the skill's attribute, element bonus, player-versus-player gender scaling,
        /// rounding, then damage, life steal, bounce, hate, damage tally, target buff and the local
        /// player's stat snapshot. Passing bAddBuff false suppresses only the skill's target buff.
        /// </summary>
        public void OnSkillDamage(DamageParam damageParam, bool bAddBuff = true)
        {
            // Both actors come from the mainActorObject of the bases in damageParam, so damage is
            // resolved against each side's main object.
            IActorObject atkActor = damageParam.attackActorBase.mainActorObject;
            IActorObject behitActor = damageParam.behitActorBase.mainActorObject;

            // A dead target is left untouched: no hate, no damage, no life steal, bounce or buff.
            if (behitActor.actorBase.IsDeath())
            {
                return; //---已经死亡的目标不接受任何伤害
            }

            IActorObject atkObj = behitActor.actorBase.GetAttackObj();
            // The target's hate is seeded with the attacker only if it has no attack target yet
            // and is not fleeing; a target already engaged keeps its current target.
            if (null == atkObj && !behitActor.actorBase.m_bFlee) //---若还没有攻击目标
            {
                behitActor.actorBase.SetHateActor(atkActor.actorBase.mainActorObject);
            }

            Configs.SkillDesc skillDesc = atkActor.actorBase.GetCurSkillDesc(damageParam.skillID);

            BehitParam behitParam = new BehitParam();

            BaseAttr atkAttr = atkActor.actorBase.CardAttr;
            BaseAttr behitAttr = behitActor.actorBase.CardAttr;

            // A skill level of zero or less skips the upgrade lookup. A positive level with no
            // upgrade row logs an error in the formula branch and adds nothing.
            int skillLv = atkAttr.GetSkillLevel(damageParam.skillID);
            Configs.SkillUpgrade upgrade = null;
            if (skillLv > 0)
            {
                upgrade = CardMgr.Instance.getSkillUpgrade(damageParam.skillID, skillLv);
            }

            behitParam.displayType = DamageDisplayType.DDT_NORMAL;
            // Hit rate starts at 1 and moves by attacker Hit minus target Evade, with negative
            // Evade counted as 0, then is clamped to [0.34, 1]. Example: Hit 0.1 and Evade 0.5
            // give 0.6; Evade 1.2 gives -0.1, raised to 0.34. If either BaseAttr is null the rate
            // stays 1.
            float hitRate = 1f;
            if (atkAttr != null && behitAttr != null)
            {
                float evade = System.Math.Max(0, behitAttr.Evade);
                hitRate += atkAttr.Hit - evade;
            }
            hitRate = System.Math.Min(1, hitRate);
            hitRate = System.Math.Max(0.34f, hitRate);

            // A miss is possible only when the skill has no target buff, so skills with
            // TargetBuffID above 0 always hit. On a miss the target gets DoSuck with hp = −(MaxHP
            // × EvadeRecover), e.g. 5000 × 0.02 gives −100. A dodge fly-text is shown and the
            // method returns with no damage, bounce, hate or tally.
            if (UnityEngine.Random.value >= hitRate && skillDesc.TargetBuffID <= 0)
            {
                BehitParam hitparam = new BehitParam();
                hitparam.hp = -(int)(behitAttr.MaxHP * behitAttr.EvadeRecover);
                hitparam.displayType = DamageDisplayType.DDT_SUCK;
                hitparam.damgageInfo = damageParam;
                behitActor.actorBase.DoSuck(hitparam);

                if (behitActor.actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
                {
                    // The local player always uses PlayerHeath; other actors get the fly-text only
                    // if they carry a MonsterHeath.
                    behitActor.GetComponent<PlayerHeath>().FlyText("EU_PLAYERFLYTEXT", "闪避");
                }else{
                    MonsterHeath monsterHeath = behitActor.GetComponent<MonsterHeath>();
                    if (monsterHeath != null){
                       monsterHeath.FlyText("EU_MONSTERFLYTEXT", "闪避"); 
                    }                    
                }


                string evadeOutput = string.Empty;
                evadeOutput += "\n   攻击者  :" + atkAttr.CreatureDesc.RoleName + "  被击:" + behitAttr.CreatureDesc.RoleName;
                LogMgr.UnityLog(" 闪避 !!1" + evadeOutput);

                return;
            }


            //-------------------------------------------
            // 暴击率
            float Yielding = System.Math.Max(0, behitAttr != null ? behitAttr.FreeCRIRate : 0);
            // Crit chance is 5% plus attacker CRIRate minus the target's FreeCRIRate floored at 0,
            // capped at 75% with no lower bound, so a negative value never crits. A crit
            // multiplies by 1.5 + CRIDmgRate (CRIDmgRate 0.3 gives ×1.8) and switches the display
            // to DDT_DOUBLE.
            float critiPer = System.Math.Min(0.75f, 0.05f + atkAttr.CRIRate - Yielding);
            float critiRet = 1;
            if (UnityEngine.Random.value < critiPer)
            {
                behitParam.displayType = DamageDisplayType.DDT_DOUBLE;
                critiRet = 1.5f + atkAttr.CRIDmgRate;
            }
            bool is忽视 = false;
            // Ignore is a separate roll against attacker Ignore; when it succeeds the physical or
            // magic formula skips the target's defense entirely.
            if (UnityEngine.Random.value < atkAttr.Ignore)
            {
                is忽视 = true;
            }

            //--------- 反伤吸血数值
            float phySuckDam = 0;
            float magicSuckDam = 0;
            float phyBouncedam = 0;
            float magicBouncedam = 0;
            float tidal = 0;
            float tidaldam = 0;
            float skillAtkMagic = 0;
            // output only collects formula steps for the debug log below; it never changes the
            // damage.
            string output = string.Empty;

            //------------------------------------------- 

            if (skillDesc.skillAttrib == (sbyte)Configs.DegreeType.DEGREE_PHY)
            {
                // 计算物理技能攻击值
                if (is忽视)
                {
                    // With ignore the base is the raw attack, floored at 0 so a negative PAtk
                    // cannot produce negative damage.
                    tidal = System.Math.Max(0, atkAttr.PAtk);
                    output += "\n 忽视Math.Max(0, (atkAttr.PAtk  ));   = " + tidal;
                }
                else
                {
                    // A null target attr counts as zero physical defense here.
                    float fVal = 0;
                    if (behitAttr != null)
                        fVal = behitAttr.PDef;

                    tidal = System.Math.Max(0, atkAttr.PAtk - fVal);
                    output += "\n 忽视Math.Max(0, (atkAttr.PAtk - behitAttr.PDef ) );   = " + tidal;
                }
                // Adds 1.5% of raw PAtk after defense, so with positive attack the base stays
                // above zero even when defense absorbs everything. Example: PAtk 1000 and PDef 400
                // give 600 + 15 = 615; PDef 1500 gives 0 + 15 = 15.
                tidal += atkAttr.PAtk * 0.015f;
                output += "\n    + atkAttr.PAtk*  0.015f   = " +
                          tidal;
                // Crit scales only the base here, before the skill percent, so the fixed phyDmg
                // and the upgrade bonus added later are not multiplied by it.
                tidal *= critiRet;
                output += "\n 暴击加成     = " + tidal;

                // Boss universal skills also multiply the percent by the scene's m_fBossSkillNum,
                // while the fixed phyDmg stays unscaled. Example: base 615, phyAttackPercent 1.2,
                // m_fBossSkillNum 1.5 and phyDmg 50 give 615 × 1.8 + 50 = 1157.
                if (atkActor.actorBase.actorType == ActorType.AT_BOSS && skillDesc.skilltype == (sbyte)Configs.SkillType.USIVERSAL_SKILL)
                {
                    tidal = tidal * (skillDesc.phyAttackPercent * CoreEntry.gSceneMgr.m_fBossSkillNum) + skillDesc.phyDmg;
                }
                else
                {
                    // Non-boss example: 615 × 1.2 + 50 = 788.
                    tidal = tidal * skillDesc.phyAttackPercent + skillDesc.phyDmg; //攻击力 * 技能百分比 + 技能固定攻击力
                }

                if (skillLv > 0)
                {
                    if (upgrade != null)
                    {
                        // The upgrade bonus is a flat amount added after the percent, untouched by
                        // crit.
                        tidal += upgrade.addDamage;
                    }
                    else
                    {
                        LogMgr.UnityError("没有配置技能升级数据！ skillid:" + damageParam.skillID);
                    }
                }
                output += "\n 技能加成    = " + tidal;

                float DmgResistRatePercent = 0;
                if (behitAttr != null)
                    DmgResistRatePercent = behitAttr.DmgResistRatePercent;

                // Attacker bonus and target resistance combine additively: DmgRatePercent 0.1 and
                // resist 0.05 give ×1.05, turning 788 into 827.4. Resistance larger than 1 plus
                // the bonus makes the factor negative, which later rounds to 0 damage.
                tidal *= (1 + atkAttr.DmgRatePercent - DmgResistRatePercent);
                output += "\n 伤害加成和减免    = " + tidal;

                // 计算反弹值
                tidaldam = tidal;
                // Only a fifth of the computed value is carried on. tidaldam is both the bounce
                // amount and the value the element bonus and final damage are built from; for
                // example 827.4 gives 165.48.
                tidaldam *= 0.2f;

                // 反伤判定
                float fpve = 0;
                if (behitAttr != null)
                    fpve = behitAttr.PBouncePercent;
                // The bounce roll uses the target's PBouncePercent, or 0 if its attr is null; on
                // success the same fifth is queued to reflect onto the attacker.
                if (UnityEngine.Random.value < fpve)
                {
                    phyBouncedam = tidaldam;
                }
            }
            else if (skillDesc.skillAttrib == (sbyte)Configs.DegreeType.DEGREE_MAGIC)
            { // 魔法技能
                if (is忽视)
                {
                    skillAtkMagic = System.Math.Max(0, atkAttr.MAtk);
                }
                else
                {
                    // Mirrors the physical formula using MAtk, MDef and the magic percent and
                    // fixed damage; this branch reads behitAttr without a null check, so it needs
                    // a target attr.
                    skillAtkMagic = System.Math.Max(0, atkAttr.MAtk - behitAttr.MDef);
                }
                skillAtkMagic += atkAttr.MAtk * 0.015f;
                skillAtkMagic *= critiRet;

                if (atkActor.actorBase.actorType == ActorType.AT_BOSS && skillDesc.skilltype == (sbyte)Configs.SkillType.USIVERSAL_SKILL)
                {
                	skillAtkMagic = skillAtkMagic * (skillDesc.magicAttackPercent * CoreEntry.gSceneMgr.m_fBossSkillNum) + skillDesc.magicDmg;
                }
                else
                {
                	skillAtkMagic = skillAtkMagic * skillDesc.magicAttackPercent + skillDesc.magicDmg; //攻击力 * 技能百分比 + 技能固定攻击力
                }

                if (skillLv > 0)
                {
                    if (upgrade != null)
                    {
                        skillAtkMagic += upgrade.addDamage;
                    }
                    else
                    {
                        LogMgr.UnityError("没有配置技能升级数据！skillid:" + damageParam.skillID);
                    }
                }
                skillAtkMagic *= (1 + atkAttr.DmgRatePercent - behitAttr.DmgResistRatePercent);

                // 计算反弹值
                tidaldam = skillAtkMagic;
                tidaldam *= 0.2f;

                //反伤判定
                if (UnityEngine.Random.value < behitAttr.MBouncePercent)
                {
                    // Magic bounce is rolled against the target's MBouncePercent and reflects the
                    // same fifth as the damage.
                    magicBouncedam = tidaldam;
                }
            }
            else if (skillDesc.skillAttrib == (sbyte)Configs.DegreeType.DEGREE_BUFF)
            {

                // Buff-typed skills mix both stats, and operator precedence halves only the
                // defense sum. Example: PAtk 300, MAtk 200, PDef 100 and MDef 100 give 500 − 100 =
                // 400, plus 1.5% of 500 = 7.5, so 407.5.
                float buffAtk = System.Math.Max(0, (atkAttr.PAtk + atkAttr.MAtk - (behitAttr.PDef + behitAttr.MDef) / 2));
                output += "\n Math.Max(0, (atkAttr.PAtk + atkAttr.MAtk - (behitAttr.PDef + behitAttr.MDef) / 2));   = " + buffAtk;
                buffAtk+= (atkAttr.PAtk + atkAttr.MAtk) * 0.015f;

                buffAtk *= critiRet;

                if (atkActor.actorBase.actorType == ActorType.AT_BOSS && skillDesc.skilltype == (sbyte)Configs.SkillType.USIVERSAL_SKILL)
                {
                	buffAtk = buffAtk * (skillDesc.phyAttackPercent + skillDesc.magicAttackPercent) * CoreEntry.gSceneMgr.m_fBossSkillNum / 2 + skillDesc.phyDmg + skillDesc.magicDmg;
                }
                else
                {
                	// The two percents are averaged and both fixed damages are added: 407.5 with
                	// percents 1.0 and 0.6 and fixed 20 and 30 gives 407.5 × 0.8 + 50 = 376.
                	buffAtk = buffAtk * (skillDesc.phyAttackPercent + skillDesc.magicAttackPercent) / 2 + skillDesc.phyDmg + skillDesc.magicDmg; //攻击力 * 技能百分比 + 技能固定攻击力
                }

                if (skillLv > 0)
                {
                    if (upgrade != null)
                    {
                        buffAtk += upgrade.addDamage;
                    }
                    else
                    {
                        LogMgr.UnityError("没有配置技能升级数据！skillid:" + damageParam.skillID);
                    }
                }

                buffAtk *= (1 + atkAttr.DmgRatePercent - behitAttr.DmgResistRatePercent);
                // 计算反弹值
                tidaldam = buffAtk;
                // This branch has no bounce roll, so buff-typed skills never reflect damage in
                // this method.
                tidaldam *= 0.2f;
            }

            //--------------- 元素相克计算
            float elementPer = 0;
            // If skillAttrib matches none of the three branches, tidaldam is still 0 here, so the
            // result is 0 and no hit is sent, though the target buff below can still apply.
            if (behitAttr != null)
            {
                // The element multiplier is 1.1 for the four favoured pairs and 1 otherwise, e.g.
                // 165.48 × 1.1 = 182.028. With a null target attr it is skipped, and elementPer
                // stays 0 for the log only.
                elementPer = getElementAdd(atkAttr, behitAttr);
                tidaldam *= elementPer;
            }
            output += "\n 元素相克    = " + tidaldam;

            //---------- 性别伤害缩放
            float totalDam = tidaldam;
            // All four scales default to 1, so hits that skip the gender block below are
            // unaffected.
            float fatkMaleVal = 1.0f;
            float fatkFeMaleVal = 1.0f;
            if (atkActor != null && atkActor.actorBase != null)
            {
            	fatkMaleVal = atkActor.actorBase.DamageScaleOfHitMaleScale;
            	fatkFeMaleVal = atkActor.actorBase.DamageScaleOfHitFemaleScale;
            }

            float fHitByMaleVal = 1.0f;
            float fHitByFeMaleVal = 1.0f;
            if (behitActor != null && behitActor.actorBase != null)
            {
            	fHitByMaleVal = behitActor.actorBase.DamageScaleOfBeHitByMale;
            	fHitByFeMaleVal = behitActor.actorBase.DamageScaleOfBeHitByFemale;
            }

            // Gender scaling runs only when both sides are players, are distinct and are on
            // different teams. The target's sex picks the attacker's outgoing scale and the
            // attacker's sex picks the target's incoming scale, and both multiply. Example: a male
            // attacker hits a female target with outgoing female scale 0.9 and incoming male scale
            // 1.0, so 182.028 becomes about 163.8.
            if (
                SkillTargetSelector.IsPlayer(atkActor.actorBase)
                && SkillTargetSelector.IsPlayer(behitActor.actorBase)
                && atkActor != behitActor
                && atkActor.actorBase.m_TeamType != behitActor.actorBase.m_TeamType)
            {
                Configs.Card atkCard = atkAttr.CardRecord;
                Configs.Card hitCard = behitAttr.CardRecord;
                bool bAtkCardIsMale = true;
                bool bHitCardIsMale = true;

                // cardSex 0 is treated as female; any other value, or a missing card record,
                // counts as male.
                if (atkCard != null)
                    bAtkCardIsMale = atkCard.cardSex != 0;
                if (hitCard != null)
                    bHitCardIsMale = hitCard.cardSex != 0;

                if (bHitCardIsMale)// 被击卡牌是男性
                    totalDam *= fatkMaleVal;
                else // 被击卡牌是女性
                    totalDam *= fatkFeMaleVal;

                if (bAtkCardIsMale)//攻击卡牌是男性
                    totalDam *= fHitByMaleVal;
                else // 攻击卡牌是女性
                    totalDam *= fHitByFeMaleVal;
            }

            // Rounding: values above 1 truncate (182.9 → 182), anything in (0, 1] becomes 1 so a
            // positive hit deals at least 1, and zero or negative gives 0.
            int totalResult = 0;
            if (totalDam > 1)
                totalResult = (int)totalDam;
            else if (totalDam > 0)
                totalResult = 1;

            // The detailed formula dump is built only in debug mode and never affects the outcome.
            if (skillDesc != null && LogMgr.isDebug)
            {

                string detail = string.Empty;
                detail += "   攻击者  :" + atkAttr.CreatureDesc.RoleName + "  被击:" + behitAttr.CreatureDesc.RoleName;
                detail += "\n   技能ID:" + skillDesc.ID;
                detail += "\n   atkAttr.PAtk 攻击值:" + atkAttr.PAtk;
                detail += "\n   attackSkillDesc.phyDmg 技能攻击值:" + skillDesc.phyDmg;
                detail += "\n   attackSkillDesc.phyAttackPercent 技能  物理攻击提取百分比:" + skillDesc.phyAttackPercent;
                detail += "\n   总物理技能攻击值:" + tidal;
                detail += "\n" + output + "\n\n:";

                detail += "\n   atkAttr.MAtk 攻击值:" + atkAttr.MAtk;
                detail += "\n   attackSkillDesc.phyDmg 技能攻击值:" + skillDesc.phyDmg;
                detail += "\n   attackSkillDesc.phyAttackPercent 技能  物理攻击提取百分比:" + skillDesc.phyAttackPercent;
                detail += "\n   总魔法技能攻击值:" + skillAtkMagic;
                detail += "\n" + "\n\n:";



                detail += "\n   命中率hitRate: " + hitRate + "     isIgnore忽视:" + is忽视;
                detail += string.Format("\n  atkAttr.Heal:{0},Evade {1}  Hit {2} Ignore {3}",
                    atkAttr.Heal, atkAttr.Evade, atkAttr.Hit, atkAttr.Ignore);
                detail += string.Format("\n  behitAttr.Heal:{0},Evade {1}  Hit {2} Ignore {3}",
                    behitAttr.Heal, behitAttr.Evade, behitAttr.Hit, behitAttr.Ignore);
                detail += "\n     behitAttr.PhydmgResistRatePercent :物理伤害减免率" + behitAttr.DmgResistRatePercent;

                detail += "\n   behitAttr.PDef 被击者 总物理防御值:" + behitAttr.PDef;
                detail += "\n" + "\n\n:";
                detail += "\n   behitAttr.MDef 被击者 总魔法防御值:" + behitAttr.MDef;
                detail += "\n" + "\n\n:";

                detail += "\n   技能伤害类型:" + skillDesc.skillAttrib;
                detail += "\n" + "\n\n:";
                detail += "\n   暴击率:" + critiRet;
                detail += "\n   元素相克 比例:" + elementPer;

                detail += "\n   性别伤害缩放前的总伤害:" + tidaldam;
                detail += "\n   攻击男性伤害缩放:" + fatkMaleVal;
                detail += "\n   攻击女性伤害缩放:" + fatkFeMaleVal;
                detail += "\n   受到男性伤害缩放:" + fHitByMaleVal;
                detail += "\n   受到女性伤害缩放:" + fHitByFeMaleVal;

                detail += "\n   总伤害值:" + totalDam;
                detail += "\n   最终伤害:" + totalResult;
                detail += "\n   物理吸血:" + phySuckDam;
                detail += "\n   魔法吸血:" + magicSuckDam;
                detail += "\n   物理反伤:" + phyBouncedam;
                detail += "\n   魔法反伤:" + magicBouncedam;


                LogMgr.UnityLog("\n   伤害计算公式:" + detail);
            }

            behitParam.hp = totalResult;
            behitParam.damgageInfo = damageParam;
            // A zero result skips OnSkillBeHit entirely, so fully absorbed or missing damage sends
            // no hit to the target.
            if (behitParam.hp != 0)
                behitActor.actorBase.OnSkillBeHit(behitParam);


            // Life steal is based on the rounded damage actually dealt: 182 × 0.1 = 18.2 is passed
            // to the attacker's DoSuck as hp −18. Values of 0.1 or less are dropped.
            phySuckDam = totalResult * atkAttr.SuckPercent;
            // At most one of the two bounce values is non-zero, since only one attribute branch
            // runs.
            float bouncedam = magicBouncedam + phyBouncedam;
            //----------------------------反伤吸血----------------
            if (phySuckDam > 0.1)
            {
                BehitParam hitparam = new BehitParam();
                hitparam.hp = -(int)phySuckDam;
                hitparam.displayType = DamageDisplayType.DDT_SUCK;
                hitparam.damgageInfo = damageParam;
                atkActor.actorBase.DoSuck(hitparam);
            }

            if (bouncedam > 0.1)
            {
                BehitParam hitparam = new BehitParam();
                hitparam.hp = (int)bouncedam;
                hitparam.displayType = DamageDisplayType.DDT_BONCE;


                // The reflected param swaps attacker and target, so the bounce is recorded as
                // coming from the original target; the amount is truncated to int and shown as
                // DDT_BONCE.
                DamageParam reflexeParam = new DamageParam();
                reflexeParam.attackActorBase = damageParam.behitActorBase;
                reflexeParam.behitActorBase = damageParam.attackActorBase;
                hitparam.damgageInfo = reflexeParam;
                atkActor.actorBase.DoBonce(hitparam);
            }
            // Hate from this hit is added in every map type except ETCDUNGEON_TYPE, keyed by the
            // attacker's EntityID and weighted by the rounded damage, including 0.
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem != FunctionSystemEnum.ETCDUNGEON_TYPE)
            {
                behitActor.actorBase.ChangeHateValue(atkActor.EntityID, totalResult);
            }

            // Only the local player's damage is tallied, keyed by the attacker card's ResID, for
            // Log.
            if (atkActor.actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                if (m_damageMap.ContainsKey(atkAttr.ResID))
                {
                    m_damageMap[atkAttr.ResID] = m_damageMap[atkAttr.ResID] + totalResult;
                }
                else
                {
                    m_damageMap[atkAttr.ResID] = totalResult;
                }
            }

            // The skill's target buff is added after damage even when the damage rounded to 0;
            // only bAddBuff false or a TargetBuffID of 0 or less prevents it.
            if (bAddBuff && skillDesc.TargetBuffID > 0)
            {
                behitActor.actorBase.Addbuff(skillDesc.TargetBuffID, atkActor.actorBase, damageParam.skillID);
            }

            if (atkActor != null
                && atkActor.actorBase != null
                && atkActor.actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                // For the local player, a snapshot of the attacker's current stats, its current
                // buff list and this hit's final damage is handed to AddCompasionInfoAndSort on
                // the attacker.
                ServerComparsion serverComparsion = new ServerComparsion();
                serverComparsion.maxHP = atkAttr.MaxHP;
                serverComparsion.maxHpPercent = atkAttr.m_MaxHpPercent;
                serverComparsion.pAtk = atkAttr.PAtk;
                serverComparsion.pAtkPercent = atkAttr.m_PAtkPercent;
                serverComparsion.pDef = atkAttr.PDef;
                serverComparsion.pDefPercent = atkAttr.m_PDefPercent;
                serverComparsion.mAtk = atkAttr.MAtk;
                serverComparsion.maTkPercent = atkAttr.m_MaTkPercent;
                serverComparsion.mDef = atkAttr.MDef;
                serverComparsion.mDefPercent = atkAttr.m_MDefPercent;
                serverComparsion.speed = atkAttr.Speed;
                serverComparsion.speedPercent = atkAttr.SpeedPercent;
                serverComparsion.cRIRate = atkAttr.CRIRate;
                serverComparsion.freeCRIRate = atkAttr.FreeCRIRate;
                serverComparsion.cRIDmgRate = atkAttr.CRIDmgRate;
                serverComparsion.dmgRatePercent = atkAttr.DmgRatePercent;
                serverComparsion.dmgResistRatePercent = atkAttr.DmgResistRatePercent;
                serverComparsion.atkSpeed = atkAttr.AtkSpeed;
                serverComparsion.atkSpeedPercent = atkAttr.AtkSpeedPercent;
                serverComparsion.suckPercent = atkAttr.SuckPercent;
                serverComparsion.pBouncePercent = atkAttr.PBouncePercent;
                serverComparsion.mBouncePercent = atkAttr.MBouncePercent;
                serverComparsion.heal = atkAttr.Heal;
                serverComparsion.hit = atkAttr.Hit;
                serverComparsion.evade = atkAttr.Evade;
                serverComparsion.evadeRecover = atkAttr.EvadeRecover;
                serverComparsion.ignore = atkAttr.Ignore;
                serverComparsion.FinalDmg = totalResult;

				List<MsgData_cCheckBuffItem> buffList=null;
				if(atkActor.actorBase.actorType == ActorType.AT_LOCAL_PLAYER){
					buffList = atkActor.actorBase.GetCurrentBuffList();
				}
                serverComparsion.BuffIdList = buffList;
                atkActor.actorBase.AddCompasionInfoAndSort(serverComparsion);
            }
        }

        /// <summary>
        /// Runs the same pipeline as OnSkillDamage for buff damage, with differences. Hate is
        /// seeded even when fleeing, and a miss just returns with no dodge recovery or text and no
        /// TargetBuffID exemption. There is no boss, buff-typed or gender scaling, and a missing
        /// upgrade row is skipped silently. The target is hit even for 0, the display is forced to
        /// DDT_BUFF, and both BaseAttr objects must be non-null.
        /// </summary>
        public void OnBuffDamage(DamageParam damageParam,
                                 float phyAttackPercent,
                                 float magicAttackPercent,
                                 float addedValue,
                                 sbyte skillAttrib)
        {

            IActorObject atkActor = damageParam.attackActorBase.mainActorObject;
            IActorObject behitActor = damageParam.behitActorBase.mainActorObject;

            if (behitActor.actorBase.IsDeath())
            {
                return; //---已经死亡的目标不接受任何伤害
            }

            IActorObject atkObj = behitActor.actorBase.GetAttackObj();
            // Unlike skill damage, the hate seed ignores m_bFlee, so a fleeing target with no
            // attack target still picks up the attacker.
            if (null == atkObj) //---若还没有攻击目标
            {
                behitActor.actorBase.SetHateActor(atkActor.actorBase.mainActorObject);
            }

            Configs.SkillDesc skillDesc = atkActor.actorBase.GetCurSkillDesc(damageParam.skillID);

            BehitParam behitParam = new BehitParam();

            BaseAttr atkAttr = atkActor.actorBase.CardAttr;
            BaseAttr behitAttr = behitActor.actorBase.CardAttr;

            int skillLv = atkAttr.GetSkillLevel(damageParam.skillID);
            Configs.SkillUpgrade upgrade = null;
            if (skillLv > 0)
            {
                upgrade = CardMgr.Instance.getSkillUpgrade(damageParam.skillID, skillLv);
            }
            behitParam.displayType = DamageDisplayType.DDT_NORMAL;

            // Evade is not floored at 0 here, so negative Evade raises the rate, which the clamp
            // still caps at 1. Example: Hit 0 and Evade 0.9 give 0.1, raised to 0.34.
            float HitRate = 1 + atkAttr.Hit - behitAttr.Evade;
            HitRate = System.Math.Min(1, HitRate);
            HitRate = System.Math.Max(.34f, HitRate);

            // A miss simply ends the call: no damage, text, recovery, hate or tally.
            if (UnityEngine.Random.value >= HitRate)
            {
                return;
            }
            //-------------------------------------------
            // 暴击率
            float critiPer = System.Math.Min(0.75f, 0.05f + atkAttr.CRIRate - behitAttr.FreeCRIRate);
            // Crit subtracts the target's FreeCRIRate directly, without the zero floor used in
            // OnSkillDamage, so a negative FreeCRIRate raises the chance.
            float critiRet = 1;
            if (UnityEngine.Random.value < critiPer)
            {
                behitParam.displayType = DamageDisplayType.DDT_DOUBLE;
                critiRet = 1.5f + atkAttr.CRIDmgRate;
            }
            bool isIgnore = false;
            if (UnityEngine.Random.value < atkAttr.Ignore)
            {
                isIgnore = true;
            }

            //--------- 反伤吸血数值
            float phySuckDam = 0;
            float magicSuckDam = 0;
            float phyBouncedam = 0;
            float magicBouncedam = 0;
            float tidal = 0;
            float tidaldam = 0;
            float skillAtkMagic = 0;
            string output = string.Empty;


            //------------------------------------------- 

            //---------物理技能和魔法技能的主要战斗公式  效果技能 没有公式
            if (skillDesc.skillAttrib == (sbyte)Configs.DegreeType.DEGREE_PHY)
            {
                // 计算物理技能攻击值
                if (isIgnore)
                {
                    tidal = System.Math.Max(0, atkAttr.PAtk);
                    output += "\n 忽视Math.Max(0, (atkAttr.PAtk  ) );   = " + tidal;
                }
                else
                {
                    tidal = System.Math.Max(0, atkAttr.PAtk - behitAttr.PDef);
                    output += "\n 忽视Math.Max(0, (atkAttr.PAtk - behitAttr.PDef));   = " + tidal;
                }
                tidal += atkAttr.PAtk * 0.015f;
                output += "\n    + atkAttr.PAtk*  0.015f   = " +
                          tidal;
                tidal *= critiRet;
                output += "\n 暴击加成     = " + tidal;


                tidal = tidal * skillDesc.phyAttackPercent + skillDesc.phyDmg; //攻击力 * 技能百分比 + 技能固定攻击力
                // The upgrade bonus is added only when the row exists; unlike OnSkillDamage, a
                // missing row is not logged.
                if (skillLv > 0 && upgrade != null)
                {
                    tidal += upgrade.addDamage;
                }

                output += "\n 技能加成    = " + tidal;


                tidal *= (1 + atkAttr.DmgRatePercent - behitAttr.DmgResistRatePercent);
                output += "\n 伤害加成和减免    = " + tidal;

                // 计算反弹值
                tidaldam = tidal;
                // As in skill damage, only 20% of the computed value becomes both the damage base
                // and the bounce amount.
                tidaldam *= 0.2f;

                // 反伤判定
                if (UnityEngine.Random.value < behitAttr.PBouncePercent)
                {
                    phyBouncedam = tidaldam;
                }
            }
            else if (skillDesc.skillAttrib == (sbyte)Configs.DegreeType.DEGREE_MAGIC)
            { // 魔法技能
                if (isIgnore)
                {
                    skillAtkMagic = System.Math.Max(0, atkAttr.MAtk);
                }
                else
                {
                    skillAtkMagic = System.Math.Max(0, atkAttr.MAtk - behitAttr.MDef);
                }
                skillAtkMagic += atkAttr.MAtk * 0.015f;
                skillAtkMagic *= critiRet;
                skillAtkMagic = skillAtkMagic * skillDesc.magicAttackPercent + skillDesc.magicDmg; //攻击力 * 技能百分比 + 技能固定攻击力
                if (skillLv > 0 && upgrade != null)
                {
                    skillAtkMagic += upgrade.addDamage;
                }
                skillAtkMagic *= (1 + atkAttr.DmgRatePercent - behitAttr.DmgResistRatePercent);

                // 计算反弹值
                tidaldam = skillAtkMagic;
                tidaldam *= 0.2f;

                //反伤判定
                if (UnityEngine.Random.value < behitAttr.MBouncePercent)
                {
                    magicBouncedam = tidaldam;
                }
            }

            //--------------- 元素相克计算
            float elementPer = getElementAdd(atkAttr, behitAttr);
            // When skillAttrib is neither physical nor magic, tidaldam is still 0 here, so the
            // result below is 0.
            tidaldam *= elementPer;
            output += "\n 元素相克    = " + tidaldam;
            // Same rounding as skill damage: above 1 truncates, (0, 1] becomes 1, and zero or less
            // stays 0.
            int totalResult = 0;
            if (tidaldam > 1)
                totalResult = (int)tidaldam;
            else if (tidaldam > 0)
                totalResult = 1;


            if (skillDesc != null && LogMgr.isDebug)
            {

                string detail = string.Empty;
                detail += "   攻击者  :" + atkAttr.CreatureDesc.RoleName + "  被击:" + behitAttr.CreatureDesc.RoleName;
                detail += "\n   技能ID:" + skillDesc.ID;
                detail += "\n   atkAttr.PAtk 攻击值:" + atkAttr.PAtk;
                detail += "\n   attackSkillDesc.phyDmg 技能攻击值:" + skillDesc.phyDmg;
                detail += "\n   attackSkillDesc.phyAttackPercent 技能  物理攻击提取百分比:" + skillDesc.phyAttackPercent;
                detail += "\n   总物理技能攻击值:" + tidal;
                detail += "\n" + output + "\n\n:";

                detail += "\n   atkAttr.MAtk 攻击值:" + atkAttr.MAtk;
                detail += "\n   attackSkillDesc.phyDmg 技能攻击值:" + skillDesc.phyDmg;
                detail += "\n   attackSkillDesc.phyAttackPercent 技能  物理攻击提取百分比:" + skillDesc.phyAttackPercent;
                detail += "\n   总魔法技能攻击值:" + skillAtkMagic;
                detail += "\n" + "\n\n:";



                detail += "\n   命中率hitRate: " + HitRate + "     isIgnore忽视:" + isIgnore;
                detail += string.Format("\n  atkAttr.Heal:{0},Evade {1}  Hit {2} Ignore {3}",
                    atkAttr.Heal, atkAttr.Evade, atkAttr.Hit, atkAttr.Ignore);
                detail += string.Format("\n  behitAttr.Heal:{0},Evade {1}  Hit {2} Ignore {3}",
                    behitAttr.Heal, behitAttr.Evade, behitAttr.Hit, behitAttr.Ignore);
                detail += "\n     behitAttr.PhydmgResistRatePercent :物理伤害减免率" + behitAttr.DmgResistRatePercent;

                detail += "\n   behitAttr.PDef 被击者 总物理防御值:" + behitAttr.PDef;
                detail += "\n" + "\n\n:";
                detail += "\n   behitAttr.MDef 被击者 总魔法防御值:" + behitAttr.MDef;
                detail += "\n" + "\n\n:";

                detail += "\n   技能伤害类型:" + skillDesc.skillAttrib;
                detail += "\n" + "\n\n:";
                detail += "\n   暴击率:" + critiRet;
                detail += "\n   元素相克 比例:" + elementPer;

                detail += "\n   总伤害值:" + tidaldam;
                detail += "\n   最终伤害:" + totalResult;
                detail += "\n   物理吸血:" + phySuckDam;
                detail += "\n   魔法吸血:" + magicSuckDam;
                detail += "\n   物理反伤:" + phyBouncedam;
                detail += "\n   魔法反伤:" + magicBouncedam;


                LogMgr.UnityLog("\n    buff  伤害计算公式:" + detail);
            }

            behitParam.hp = totalResult;
            // Hate is added outside ETCDUNGEON_TYPE maps, before the hit is applied.
            if (CoreEntry.gGameMgr.CurMapDesc.functionSystem != FunctionSystemEnum.ETCDUNGEON_TYPE)
            {
                behitActor.actorBase.ChangeHateValue(atkActor.EntityID, totalResult);
            }

            if (atkActor.actorBase.actorType == ActorType.AT_LOCAL_PLAYER)
            {
                if (m_damageMap.ContainsKey(atkAttr.ResID))
                {
                    m_damageMap[atkAttr.ResID] = m_damageMap[atkAttr.ResID] + totalResult;
                }
                else
                {
                    m_damageMap[atkAttr.ResID] = totalResult;
                }
            }

            behitParam.damgageInfo = damageParam;
            // The display type chosen by the crit roll is overwritten with DDT_BUFF, and
            // OnSkillBeHit is called even when totalResult is 0.
            behitParam.displayType = DamageDisplayType.DDT_BUFF;
            behitActor.actorBase.OnSkillBeHit(behitParam);



            // Life steal follows the same rule as skill damage: rounded damage times SuckPercent,
            // dropped at 0.1 or less.
            phySuckDam = totalResult * atkAttr.SuckPercent;
            float bouncedam = magicBouncedam + phyBouncedam;
            //----------------------------反伤吸血----------------
            if (phySuckDam > 0.1)
            {
                BehitParam hitparam = new BehitParam();
                hitparam.hp = -(int)phySuckDam;
                hitparam.displayType = DamageDisplayType.DDT_SUCK;
                hitparam.damgageInfo = damageParam;
                atkActor.actorBase.DoSuck(hitparam);
            }

            if (bouncedam > 0.1)
            {
                BehitParam hitparam = new BehitParam();
                hitparam.hp = (int)bouncedam;
                hitparam.displayType = DamageDisplayType.DDT_BONCE;
                // Unlike OnSkillDamage, the bounce keeps the original DamageParam, so its attacker
                // and target are not swapped.
                hitparam.damgageInfo = damageParam;
                atkActor.actorBase.DoBonce(hitparam);
            }
        }

        /// <summary>
        /// Returns true when dstTransform falls inside the damage shape anchored at srcTransform;
        /// damage types other than fan and rectangle always give false. The origin is first moved
        /// forward by offDistance, e.g. 2 from the origin facing +Z puts it at (0, 0, 2).
        /// </summary>
        public bool IsSkillDamageRange(OneDamageInfo damageInfo, Transform srcTransform, Transform dstTransform, float dstRadius)
        {
            bool ret = false;

            if (damageInfo.type == DamageTypeID.DTID_FUN)
            {
                Vector3 src = srcTransform.position;
                if (damageInfo.damageNode.funDamage.offDistance != 0)
                {
                    src += (srcTransform.forward.normalized * (damageInfo.damageNode.funDamage.offDistance));
                }
                // A fan of 360° or more is tested as a full circle, so the source's facing does
                // not matter; dstRadius is passed to both the circle and the fan test.
                if (damageInfo.damageNode.funDamage.angle >= 360.0f)
                {
                    if (m_baseTool.IsPointInCircleXZ(src,
                                                  dstTransform.position,
                                                  damageInfo.damageNode.funDamage.radius,
                                                  dstRadius))
                    {
                        ret = true;
                    }
                }
                else
                {
                    // The fan test gets the source rotation as Euler angles, so the fan faces
                    // wherever srcTransform faces.
                    if (m_baseTool.PointInFunXZ(src,
                                            srcTransform.rotation.eulerAngles,
                                            damageInfo.damageNode.funDamage.angle,
                                            damageInfo.damageNode.funDamage.radius,
                                            dstTransform.position,
                                            dstRadius))
                    {
                        ret = true;
                    }
                }
            }
            else if (damageInfo.type == DamageTypeID.DTID_RECT)
            {
                Vector3 src = srcTransform.position;
                if (damageInfo.damageNode.rectDamage.offDistance != 0)
                {
                    src += (srcTransform.forward.normalized * (damageInfo.damageNode.rectDamage.offDistance));
                }
                // The rectangle test receives only the target's position, so dstRadius plays no
                // part for rectangles.
                if (m_baseTool.IsPointInRectangleXZ(src,
                                                  srcTransform.rotation.eulerAngles,
                                                  damageInfo.damageNode.rectDamage.length,
                                                  damageInfo.damageNode.rectDamage.width,
                                                  dstTransform.position))
                {
                    ret = true;
                }
            }

            return ret;
        }

        //-------------- 元素克制计算方式
        public static float getElementAdd(BaseAttr atkAttr, BaseAttr behitAttr)
        {
            // Reads each side's CreatureDesc.element, so both attrs and their CreatureDesc must be
            // non-null.
            float result = getElementAdd(atkAttr.CreatureDesc.element, behitAttr.CreatureDesc.element);
            return result;
        }
        /// <summary>
        /// Only four element pairs get a 10% bonus: ice over fire, fire over thunder, wind over
        /// ice and thunder over wind. Every other pair, including the reverse pairs, returns 1,
        /// so there is never a penalty.
        /// </summary>
        public static float getElementAdd(int atk, int behit)
        {
            // The ints are cast to the enum without validation; a value outside the listed
            // elements matches no pair and yields 1.
            Configs.CreatureDesc.ElementEnum ae = (Configs.CreatureDesc.ElementEnum)atk;
            Configs.CreatureDesc.ElementEnum be = (Configs.CreatureDesc.ElementEnum)behit;
            if (ae == Configs.CreatureDesc.ElementEnum.ICE && be == Configs.CreatureDesc.ElementEnum.FIRE)
                return 1.1f;
            else if (ae == Configs.CreatureDesc.ElementEnum.FIRE && be == Configs.CreatureDesc.ElementEnum.THUNDER)
                return 1.1f;
            else if (ae == Configs.CreatureDesc.ElementEnum.WIND && be == Configs.CreatureDesc.ElementEnum.ICE)
                return 1.1f;
            else if (ae == Configs.CreatureDesc.ElementEnum.THUNDER && be == Configs.CreatureDesc.ElementEnum.WIND)
                return 1.1f;
            return 1;
        }
    }
}
