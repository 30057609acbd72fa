/*
 * Defines the node classes that bt_player.build_behavior_tree assembles: the root loop and life
 * check, an always-success wrapper, leaf actions forwarding to RENNOTIA.ActorAgent, a skill
 * assignment, fixed waits and a loop on a cast-over condition. Each class overrides at most one
 * hook and keeps no state beyond values set in its constructor. The attack steps communicate only
 * through par_SkillID: Assignment_bt_player_node8 stores ChooseSkillWithEvent's result, and
 * node12, node14, node9 and node26 read it back with the same numeric key. Each action, condition
 * and assignment casts the agent to ActorAgent, so any other Agent type makes the cast throw
 * InvalidCastException.
 */
namespace behaviac
{
    /// <summary>
    /// Root loop. With m_until false it stops only when node1 fails, which in bt_player happens
    /// when the node2 life check fails.
    /// </summary>
    internal class DecoratorLoopUntil_bt_player_node0 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_player_node0()
        {
            m_bDecorateWhenChildEnds = true;
            m_until = false;
        }
        
        protected override int GetCount(Agent pAgent)
        {
            // -1 places no limit on the number of repeats.
            return -1;
        }
    }
    
    /// <summary>
    /// Returns BT_SUCCESS while IsDeath returns false. For a dead agent, true == false is false, so
    /// the node returns BT_FAILURE and the root loop ends.
    /// </summary>
    internal class Condition_bt_player_node2 : Condition
    {
        public Condition_bt_player_node2()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool resultOfCondition_Reference_violation_0 = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
            bool some_constant_values_consistency_0 = false;
            bool opstatus_Reference_violation_1 = (resultOfCondition_Reference_violation_0 == some_constant_values_consistency_0);
            return !opstatus_Reference_violation_1 ? EBTStatus.BT_FAILURE : EBTStatus.BT_SUCCESS;
        }
    }
    
    /// <summary>
    /// Turns the selector's result into success so that no failing behavior branch can fail node1.
    /// </summary>
    internal class DecoratorAlwaysSuccess_bt_player_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_player_node3()
        {
            m_bDecorateWhenChildEnds = false;
        }
    }
    
    /// <summary>
    /// Head of the highest-priority branch. Its status decides whether Stand runs next or the
    /// selector moves on to the EscapeTower branches.
    /// </summary>
    internal class Action_bt_player_node31 : Action
    {
        public Action_bt_player_node31()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_2 = ((RENNOTIA.ActorAgent)pAgent).EscapeBoss();
            return resultOfMethod_Reference_violation_2;
        }
    }
    
    /// <summary>
    /// Second step after EscapeBoss. It makes the same Stand call as the final fallback node10.
    /// </summary>
    internal class Action_bt_player_node32 : Action
    {
        public Action_bt_player_node32()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_3 = ((RENNOTIA.ActorAgent)pAgent).Stand();
            return resultOfMethod_Reference_violation_3;
        }
    }
    
    /// <summary>
    /// Starts the branch where HomeReset follows EscapeTower.
    /// </summary>
    internal class Action_bt_player_node28 : Action
    {
        public Action_bt_player_node28()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_4 = ((RENNOTIA.ActorAgent)pAgent).EscapeTower();
            return resultOfMethod_Reference_violation_4;
        }
    }
    
    /// <summary>
    /// Runs only after node28's EscapeTower succeeds. Its failure fails node27 and sends the
    /// selector to node17, which calls EscapeTower again.
    /// </summary>
    internal class Action_bt_player_node29 : Action
    {
        public Action_bt_player_node29()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_5 = ((RENNOTIA.ActorAgent)pAgent).HomeReset();
            return resultOfMethod_Reference_violation_5;
        }
    }
    
    /// <summary>
    /// Sole child of node17, so EscapeTower's status alone decides that branch.
    /// </summary>
    internal class Action_bt_player_node23 : Action
    {
        public Action_bt_player_node23()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_6 = ((RENNOTIA.ActorAgent)pAgent).EscapeTower();
            return resultOfMethod_Reference_violation_6;
        }
    }
    
    /// <summary>
    /// Attack gate; a failure from CanAttack skips the rest of the attack branch.
    /// </summary>
    internal class Action_bt_player_node7 : Action
    {
        /// <summary>
        /// Constant argument for CanAttack, AT_MONSTER here, set only in the constructor.
        /// </summary>
        private RENNOTIA.ActorType method_p0;
        public Action_bt_player_node7()
        {
            method_p0 = RENNOTIA.ActorType.AT_MONSTER;
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_7 = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
            return resultOfMethod_Reference_violation_7;
        }
    }
    
    /// <summary>
    /// Runs before the skill is chosen; while it returns BT_RUNNING, the assignment is not reached.
    /// </summary>
    internal class Action_bt_player_node16 : Action
    {
        public Action_bt_player_node16()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_8 = ((RENNOTIA.ActorAgent)pAgent).PlayerGoToPos();
            return resultOfMethod_Reference_violation_8;
        }
    }
    
    /// <summary>
    /// Stores ChooseSkillWithEvent's result in par_SkillID and always returns BT_SUCCESS, whatever
    /// id was chosen. The nodes after it read this value.
    /// </summary>
    internal class Assignment_bt_player_node8 : Assignment
    {
        public Assignment_bt_player_node8()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus status = EBTStatus.BT_SUCCESS;
            int resultOfMethod_Reference_violation_9 = ((RENNOTIA.ActorAgent)pAgent).ChooseSkillWithEvent();
            // The numeric key here must match the one node12, node14, node9 and node26 pass to
            // GetVariable.
            pAgent.SetVariable<int>("par_SkillID", resultOfMethod_Reference_violation_9, 1110486791u);
            return status;
        }
    }
    
    /// <summary>
    /// Targets with AT_MONSTER and the stored skill id. A failure ends the attack branch before the
    /// approach.
    /// </summary>
    internal class Action_bt_player_node12 : Action
    {
        private RENNOTIA.ActorType method_p0;
        public Action_bt_player_node12()
        {
            method_p0 = RENNOTIA.ActorType.AT_MONSTER;
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_10 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_11 = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, var_SkillID_Reference_violation_10);
            return resultOfMethod_Reference_violation_11;
        }
    }
    
    /// <summary>
    /// Approach step for the stored skill; the wait and cast after it start only once it succeeds.
    /// </summary>
    internal class Action_bt_player_node14 : Action
    {
        public Action_bt_player_node14()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_12 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_13 = ((RENNOTIA.ActorAgent)pAgent).PlayerRunToAttackPos(var_SkillID_Reference_violation_12);
            return resultOfMethod_Reference_violation_13;
        }
    }
    
    /// <summary>
    /// Delay between reaching the attack position and casting.
    /// </summary>
    internal class Wait_bt_player_node13 : Wait
    {
        public Wait_bt_player_node13()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            return 10f;
        }
    }
    
    /// <summary>
    /// Casts the stored skill id and passes CastSkill's status on unchanged.
    /// </summary>
    internal class Action_bt_player_node9 : Action
    {
        public Action_bt_player_node9()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_14 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_15 = ((RENNOTIA.ActorAgent)pAgent).CastSkill(var_SkillID_Reference_violation_14);
            return resultOfMethod_Reference_violation_15;
        }
    }
    
    /// <summary>
    /// With m_until true, this repeats node26 until it succeeds, and GetCount's -1 leaves the
    /// number of repeats unlimited, so the attack branch stays running through the cast.
    /// </summary>
    internal class DecoratorLoopUntil_bt_player_node25 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_player_node25()
        {
            m_bDecorateWhenChildEnds = true;
            m_until = true;
        }
        
        protected override int GetCount(Agent pAgent)
        {
            return -1;
        }
    }
    
    /// <summary>
    /// Returns BT_SUCCESS once IsCastSkillOver is true for the stored skill id and BT_FAILURE
    /// otherwise, which makes node25 check again.
    /// </summary>
    internal class Condition_bt_player_node26 : Condition
    {
        public Condition_bt_player_node26()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_16 = (int)pAgent.GetVariable(1110486791u);
            bool resultOfCondition_Reference_violation_17 = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(var_SkillID_Reference_violation_16);
            bool some_constant_values_consistency_0 = true;
            bool opstatus_Reference_violation_18 = (resultOfCondition_Reference_violation_17 == some_constant_values_consistency_0);
            return !opstatus_Reference_violation_18 ? EBTStatus.BT_FAILURE : EBTStatus.BT_SUCCESS;
        }
    }
    
    /// <summary>
    /// FollowPlayer heads node15, which is tried only after the escape and attack branches fail.
    /// </summary>
    internal class Action_bt_player_node18 : Action
    {
        public Action_bt_player_node18()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_19 = ((RENNOTIA.ActorAgent)pAgent).FollowPlayer();
            return resultOfMethod_Reference_violation_19;
        }
    }
    
    /// <summary>
    /// Wait that runs after FollowPlayer succeeds, keeping node15 running for a fixed 10.
    /// </summary>
    internal class Wait_bt_player_node19 : Wait
    {
        public Wait_bt_player_node19()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            return 10f;
        }
    }
    
    /// <summary>
    /// PlayerAutoMove branch, tried after the follow branch fails.
    /// </summary>
    internal class Action_bt_player_node21 : Action
    {
        public Action_bt_player_node21()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_20 = ((RENNOTIA.ActorAgent)pAgent).PlayerAutoMove();
            return resultOfMethod_Reference_violation_20;
        }
    }
    
    /// <summary>
    /// Wait following PlayerAutoMove.
    /// </summary>
    internal class Wait_bt_player_node22 : Wait
    {
        public Wait_bt_player_node22()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            return 10f;
        }
    }
    
    /// <summary>
    /// Stand in the last fallback node6, reached only when every earlier branch fails.
    /// </summary>
    internal class Action_bt_player_node10 : Action
    {
        public Action_bt_player_node10()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_21 = ((RENNOTIA.ActorAgent)pAgent).Stand();
            return resultOfMethod_Reference_violation_21;
        }
    }
}
