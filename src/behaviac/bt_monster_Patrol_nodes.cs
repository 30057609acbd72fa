/*
 * Node classes for the monster_Patrol tree built in bt_monster_Patrol.cs. Each class overrides one
 * hook. The loops set their stop rule, the condition checks that the agent is alive, and the
 * actions and assignments call agent methods. Those methods use the skill id and the cooldown time
 * held in the tree variables par_SkillID and par_SkillCDCoolTime.
 */
using System;


namespace behaviac
{
    /// <summary>
    /// Root loop with no count limit (-1) that stops when sequence node1 fails (m_until false).
    /// That happens only when alive check node2 fails, because node3 always succeeds.
    /// </summary>
    internal class DecoratorLoopUntil_bt_monster_Patrol_node0 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_Patrol_node0() {
          m_bDecorateWhenChildEnds = true;
          m_until = false;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }

    internal class Condition_bt_monster_Patrol_node2 : Condition
    {
        public Condition_bt_monster_Patrol_node2() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            bool result = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
            bool opr = false;
            EBTStatus opl_exp = (result == opr) ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
            return opl_exp;
        }
    }

    internal class DecoratorAlwaysSuccess_bt_monster_Patrol_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_monster_Patrol_node3() {
            m_bDecorateWhenChildEnds = false;
        }
    }

    /// <summary>
    /// Uses the patrol-specific PatrolCanAttack, so the agent must be a MonsterPatrolAgent. A
    /// failure moves the selector to patrol branch node6.
    /// </summary>
    internal class Action_bt_monster_Patrol_node7 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_monster_Patrol_node7() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.MonsterPatrolAgent)pAgent).PatrolCanAttack(method_p0);
            return result;
        }
    }

    internal class Assignment_bt_monster_Patrol_node18 : Assignment
    {
        public Assignment_bt_monster_Patrol_node18() {
        }

        /// <summary>
        /// Stores ChooseSkill's result under the name par_SkillID and the id 1110486791 and always
        /// succeeds; node12, node8, node14, node9 and node17 read it back by that id.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = EBTStatus.BT_SUCCESS;
            int result_exp;
            result_exp = ((RENNOTIA.ActorAgent)pAgent).ChooseSkill();
            pAgent.SetVariable<int>("par_SkillID", (int)(result_exp), 1110486791);
            return result;
        }
    }

    internal class Action_bt_monster_Patrol_node12 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_monster_Patrol_node12() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p1;
            method_p1 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, method_p1);
            return result;
        }
    }

    internal class Action_bt_monster_Patrol_node8 : Action
    {
        public Action_bt_monster_Patrol_node8() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.MonsterPatrolAgent)pAgent).PatrolRunToAttackPos(method_p0);
            return result;
        }
    }

    internal class Assignment_bt_monster_Patrol_node14 : Assignment
    {
        public Assignment_bt_monster_Patrol_node14() {
        }

        /// <summary>
        /// Looks up the chosen skill's cooldown with QuerySkillCDOverTime, converts it to float and
        /// stores it as par_SkillCDCoolTime under id 1175406966, the id that wait node13 reads. It
        /// always returns BT_SUCCESS.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = EBTStatus.BT_SUCCESS;
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            float result_exp;
            result_exp = (float)(((RENNOTIA.ActorAgent)pAgent).QuerySkillCDOverTime(method_p0));
            pAgent.SetVariable<float>("par_SkillCDCoolTime", (float)(result_exp), 1175406966);
            return result;
        }
    }

    internal class Wait_bt_monster_Patrol_node13 : Wait
    {
        public Wait_bt_monster_Patrol_node13() {
          m_ignoreTimeScale = false;
        }

        /// <summary>
        /// The duration comes from par_SkillCDCoolTime rather than a constant, so each attack round
        /// waits as long as the cooldown node14 reported for the chosen skill.
        /// </summary>
        protected override float GetTime(Agent pAgent) {
            return (float)(pAgent.GetVariable(1175406966));
        }
    }

    internal class Action_bt_monster_Patrol_node9 : Action
    {
        public Action_bt_monster_Patrol_node9() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Polls condition node17 with no count limit (-1) until it succeeds (m_until true).
    /// </summary>
    internal class DecoratorLoopUntil_bt_monster_Patrol_node16 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_Patrol_node16() {
          m_bDecorateWhenChildEnds = true;
          m_until = true;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }
}
