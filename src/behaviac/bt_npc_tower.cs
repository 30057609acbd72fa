/*
 * Builds the npc_tower behavior tree: a root loop that repeats while the agent is alive and
 * chooses on each pass between attacking and standing. build_behavior_tree creates the node
 * classes defined here, numbers them and links them in evaluation order. The attack sequence
 * targets, waits and casts with no approach step. It passes the chosen skill id from the
 * Assignment node to the target, cast and cast-over nodes through the tree parameter par_SkillID.
 * The fallback stands and then waits. Each action, condition and assignment casts the agent to
 * RENNOTIA.ActorAgent and relays or tests its results.
 */
namespace behaviac
{
    /// <summary>
    /// Because m_until is false, the root loop ends only when its child sequence fails. node3 below
    /// absorbs every action outcome, so the death check in node2 is what ends it.
    /// </summary>
    internal class DecoratorLoopUntil_bt_npc_tower_node0 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_tower_node0()
        {
            m_bDecorateWhenChildEnds = true;
            m_until = false;
        }
        
        protected override int GetCount(Agent pAgent)
        {
            // -1 puts no repeat limit on the root loop.
            return -1;
        }
    }
    
    /// <summary>
    /// Succeeds while IsDeath is false. When IsDeath returns true, the comparison with false gives
    /// false and the node returns BT_FAILURE.
    /// </summary>
    internal class Condition_bt_npc_tower_node2 : Condition
    {
        public Condition_bt_npc_tower_node2()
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
    /// Always-success wrapper around the selector, so a failing attack and a failing stand both
    /// leave node1 succeeding and the loop going.
    /// </summary>
    internal class DecoratorAlwaysSuccess_bt_npc_tower_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_npc_tower_node3()
        {
            m_bDecorateWhenChildEnds = false;
        }
    }
    
    /// <summary>
    /// Gate of the attack sequence: a BT_FAILURE from CanAttack stops node5 and sends the selector
    /// to the stand branch.
    /// </summary>
    internal class Action_bt_npc_tower_node7 : Action
    {
        /// <summary>
        /// Constant AT_NONE argument for CanAttack, set once in the constructor.
        /// </summary>
        private RENNOTIA.ActorType method_p0;
        public Action_bt_npc_tower_node7()
        {
            method_p0 = RENNOTIA.ActorType.AT_NONE;
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_2 = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
            return resultOfMethod_Reference_violation_2;
        }
    }
    
    /// <summary>
    /// Picks a skill with ChooseSkill and stores it in par_SkillID. It always returns BT_SUCCESS,
    /// so the choice itself never stops the sequence. It has to precede node12, node9 and node17,
    /// which read the value.
    /// </summary>
    internal class Assignment_bt_npc_tower_node18 : Assignment
    {
        public Assignment_bt_npc_tower_node18()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus status = EBTStatus.BT_SUCCESS;
            int resultOfMethod_Reference_violation_3 = ((RENNOTIA.ActorAgent)pAgent).ChooseSkill();
            // The reading nodes pass this same numeric key to GetVariable, so it must stay
            // identical in all of them.
            pAgent.SetVariable<int>("par_SkillID", resultOfMethod_Reference_violation_3, 1110486791u);
            return status;
        }
    }
    
    /// <summary>
    /// SetAttackTarget receives AT_NONE and the stored skill id. Its failure ends the attack branch
    /// before the wait and cast.
    /// </summary>
    internal class Action_bt_npc_tower_node12 : Action
    {
        private RENNOTIA.ActorType method_p0;
        public Action_bt_npc_tower_node12()
        {
            method_p0 = RENNOTIA.ActorType.AT_NONE;
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_4 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_5 = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, var_SkillID_Reference_violation_4);
            return resultOfMethod_Reference_violation_5;
        }
    }
    
    /// <summary>
    /// Placed directly between targeting and casting, since this tree has no move-to-position step;
    /// the cast waits for this node to finish.
    /// </summary>
    internal class Wait_bt_npc_tower_node13 : Wait
    {
        public Wait_bt_npc_tower_node13()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            // Fixed value, independent of the agent.
            return 10f;
        }
    }
    
    /// <summary>
    /// Casts with the id read back from par_SkillID and passes CastSkill's status on to the
    /// sequence.
    /// </summary>
    internal class Action_bt_npc_tower_node9 : Action
    {
        public Action_bt_npc_tower_node9()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_6 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_7 = ((RENNOTIA.ActorAgent)pAgent).CastSkill(var_SkillID_Reference_violation_6);
            return resultOfMethod_Reference_violation_7;
        }
    }
    
    /// <summary>
    /// Holds node5 running until the cast is reported over. m_until true ends the loop on its
    /// child's success, and a count of -1 leaves the number of checks unlimited.
    /// </summary>
    internal class DecoratorLoopUntil_bt_npc_tower_node16 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_tower_node16()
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
    /// Returns BT_SUCCESS when IsCastSkillOver is true for the stored skill id and BT_FAILURE
    /// otherwise, which makes node16 check again.
    /// </summary>
    internal class Condition_bt_npc_tower_node17 : Condition
    {
        public Condition_bt_npc_tower_node17()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_8 = (int)pAgent.GetVariable(1110486791u);
            bool resultOfCondition_Reference_violation_9 = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(var_SkillID_Reference_violation_8);
            bool some_constant_values_consistency_0 = true;
            bool opstatus_Reference_violation_10 = (resultOfCondition_Reference_violation_9 == some_constant_values_consistency_0);
            return !opstatus_Reference_violation_10 ? EBTStatus.BT_FAILURE : EBTStatus.BT_SUCCESS;
        }
    }
    
    /// <summary>
    /// First step of the fallback branch node8, tried whenever the attack sequence fails at any
    /// step.
    /// </summary>
    internal class Action_bt_npc_tower_node10 : Action
    {
        public Action_bt_npc_tower_node10()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_11 = ((RENNOTIA.ActorAgent)pAgent).Stand();
            return resultOfMethod_Reference_violation_11;
        }
    }
    
    /// <summary>
    /// Despite the id 6, this is the Wait in the stand branch. After Stand succeeds, it keeps node8
    /// running until the time elapses.
    /// </summary>
    internal class Wait_bt_npc_tower_node6 : Wait
    {
        public Wait_bt_npc_tower_node6()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            return 10f;
        }
    }
    
    public static class bt_npc_tower
    {
        /// <summary>
        /// Fills the given tree and always returns true; the AddChild order is the evaluation
        /// order.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("npc_tower");
            // par_SkillID is an int parameter with default "0", shared by the attack nodes.
            bt.AddPar("int", "par_SkillID", "0", "");
            DecoratorLoopUntil_bt_npc_tower_node0 node0 = new DecoratorLoopUntil_bt_npc_tower_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            bt.AddChild(node0);
            Sequence node1 = new Sequence();
            node1.SetClassNameString("Sequence");
            node1.SetId(1);
            node0.AddChild(node1);
            Condition_bt_npc_tower_node2 node2 = new Condition_bt_npc_tower_node2();
            node2.SetClassNameString("Condition");
            node2.SetId(2);
            node1.AddChild(node2);
            node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
            DecoratorAlwaysSuccess_bt_npc_tower_node3 node3 = new DecoratorAlwaysSuccess_bt_npc_tower_node3();
            node3.SetClassNameString("DecoratorAlwaysSuccess");
            node3.SetId(3);
            node1.AddChild(node3);
            // Selector with only two children: node5 (attack) first and node8 (stand) second.
            Selector node4 = new Selector();
            node4.SetClassNameString("Selector");
            node4.SetId(4);
            node3.AddChild(node4);
            Sequence node5 = new Sequence();
            node5.SetClassNameString("Sequence");
            node5.SetId(5);
            node4.AddChild(node5);
            Action_bt_npc_tower_node7 node7 = new Action_bt_npc_tower_node7();
            node7.SetClassNameString("Action");
            node7.SetId(7);
            node5.AddChild(node7);
            // Event flags are ORed upward, each parent after its child's subtree is complete,
            // ending at bt.
            node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
            Assignment_bt_npc_tower_node18 node18 = new Assignment_bt_npc_tower_node18();
            node18.SetClassNameString("Assignment");
            node18.SetId(18);
            node5.AddChild(node18);
            node5.SetHasEvents(node5.HasEvents() | node18.HasEvents());
            Action_bt_npc_tower_node12 node12 = new Action_bt_npc_tower_node12();
            node12.SetClassNameString("Action");
            node12.SetId(12);
            node5.AddChild(node12);
            node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
            Wait_bt_npc_tower_node13 node13 = new Wait_bt_npc_tower_node13();
            node13.SetClassNameString("Wait");
            node13.SetId(13);
            node5.AddChild(node13);
            node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
            Action_bt_npc_tower_node9 node9 = new Action_bt_npc_tower_node9();
            node9.SetClassNameString("Action");
            node9.SetId(9);
            node5.AddChild(node9);
            node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
            DecoratorLoopUntil_bt_npc_tower_node16 node16 = new DecoratorLoopUntil_bt_npc_tower_node16();
            node16.SetClassNameString("DecoratorLoopUntil");
            node16.SetId(16);
            node5.AddChild(node16);
            Condition_bt_npc_tower_node17 node17 = new Condition_bt_npc_tower_node17();
            node17.SetClassNameString("Condition");
            node17.SetId(17);
            node16.AddChild(node17);
            node16.SetHasEvents(node16.HasEvents() | node17.HasEvents());
            node5.SetHasEvents(node5.HasEvents() | node16.HasEvents());
            node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
            Sequence node8 = new Sequence();
            node8.SetClassNameString("Sequence");
            node8.SetId(8);
            // node8 is the selector's last child. If it fails too, node3 still reports success and
            // the root loop continues.
            node4.AddChild(node8);
            Action_bt_npc_tower_node10 node10 = new Action_bt_npc_tower_node10();
            node10.SetClassNameString("Action");
            node10.SetId(10);
            node8.AddChild(node10);
            node8.SetHasEvents(node8.HasEvents() | node10.HasEvents());
            Wait_bt_npc_tower_node6 node6 = new Wait_bt_npc_tower_node6();
            node6.SetClassNameString("Wait");
            node6.SetId(6);
            node8.AddChild(node6);
            node8.SetHasEvents(node8.HasEvents() | node6.HasEvents());
            node4.SetHasEvents(node4.HasEvents() | node8.HasEvents());
            node3.SetHasEvents(node3.HasEvents() | node4.HasEvents());
            node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());
            return true;
        }
    }
}
