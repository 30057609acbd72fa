/*
 * Builds the npc_fight_ex behavior tree: a root loop that repeats while the agent is alive and, on
 * each pass, tries to attack, else to move, else to stand. build_behavior_tree creates the node
 * classes defined here, sets their ids and links them, and the link order is the order Sequence
 * and Selector evaluate them in. The attack steps share only the tree parameter par_SkillID: the
 * Assignment node writes it and the target, approach, cast and cast-over nodes read it. Each
 * action, condition and assignment casts the agent to RENNOTIA.ActorAgent and returns or tests
 * that agent's results, so ActorAgent decides whether a step runs, succeeds or fails.
 */
namespace behaviac
{
    /// <summary>
    /// Root loop over the life-check sequence node1. With m_until false it ends only when its child
    /// fails. That happens once node2 finds the agent dead, because node3 turns every other outcome
    /// of the action branches into success.
    /// </summary>
    internal class DecoratorLoopUntil_bt_npc_fight_ex_node0 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_fight_ex_node0()
        {
            m_bDecorateWhenChildEnds = true;
            m_until = false;
        }

        protected override int GetCount(Agent pAgent)
        {
            // A count of -1 sets no repeat limit, so the child's status alone decides when the
            // loop ends.
            return -1;
        }
    }

    /// <summary>
    /// Life check at the head of node1, which succeeds while IsDeath returns false. For a dead
    /// agent IsDeath gives true, and true == false is false, so the ternary yields BT_FAILURE,
    /// node1 fails and the root loop ends.
    /// </summary>
    internal class Condition_bt_npc_fight_ex_node2 : Condition
    {
        public Condition_bt_npc_fight_ex_node2()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            bool resultOfCondition_Reference_violation_1 = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
            bool some_constant_values_consistency_0 = false;
            bool opstatus_Reference_violation_2 = (resultOfCondition_Reference_violation_1 == some_constant_values_consistency_0);
            return !opstatus_Reference_violation_2 ? EBTStatus.BT_FAILURE : EBTStatus.BT_SUCCESS;
        }
    }
    
    /// <summary>
    /// Wraps the action selector so that node1 cannot fail just because every branch failed, which
    /// leaves the death check as the only way for node1 to fail.
    /// </summary>
    internal class DecoratorAlwaysSuccess_bt_npc_fight_ex_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_npc_fight_ex_node3()
        {
            m_bDecorateWhenChildEnds = false;
        }
    }
    
    /// <summary>
    /// First step of the attack sequence node5. When CanAttack returns BT_FAILURE, the sequence
    /// stops before a skill is chosen and the selector tries the move branch.
    /// </summary>
    internal class Action_bt_npc_fight_ex_node7 : Action
    {
        /// <summary>
        /// Argument handed to CanAttack on every tick. The constructor fixes it at AT_NONE and
        /// nothing in this class changes it.
        /// </summary>
        private RENNOTIA.ActorType method_p0;
        public Action_bt_npc_fight_ex_node7()
        {
            method_p0 = RENNOTIA.ActorType.AT_NONE;
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_3 = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
            return resultOfMethod_Reference_violation_3;
        }
    }
    
    /// <summary>
    /// Stores ChooseSkill's result in par_SkillID and reports BT_SUCCESS whatever id comes back, so
    /// the sequence always moves on. It must stay ahead of node12, node15, node9 and node17, which
    /// read the same variable. Placed after them, they would see the previous pass's id or the
    /// declared default of 0.
    /// </summary>
    internal class Assignment_bt_npc_fight_ex_node18 : Assignment
    {
        public Assignment_bt_npc_fight_ex_node18()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus status = EBTStatus.BT_SUCCESS;
            int resultOfMethod_Reference_violation_4 = ((RENNOTIA.ActorAgent)pAgent).ChooseSkill();
            // The numeric key passed here is the same one the reading nodes give GetVariable, and
            // those reads depend on the keys staying identical.
            pAgent.SetVariable<int>("par_SkillID", resultOfMethod_Reference_violation_4, 1110486791u);
            return status;
        }
    }
    
    /// <summary>
    /// Targets using AT_NONE and the skill id node18 stored. A failure here ends the attack
    /// sequence before any movement or cast.
    /// </summary>
    internal class Action_bt_npc_fight_ex_node12 : Action
    {
        private RENNOTIA.ActorType method_p0;
        public Action_bt_npc_fight_ex_node12()
        {
            method_p0 = RENNOTIA.ActorType.AT_NONE;
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_5 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_6 = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, var_SkillID_Reference_violation_5);
            return resultOfMethod_Reference_violation_6;
        }
    }
    
    /// <summary>
    /// Moves toward an attack position for the stored skill. While RunToAttackPos returns
    /// BT_RUNNING the sequence stays on this step, so the wait and cast after it start only once it
    /// succeeds.
    /// </summary>
    internal class Action_bt_npc_fight_ex_node15 : Action
    {
        public Action_bt_npc_fight_ex_node15()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_7 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_8 = ((RENNOTIA.ActorAgent)pAgent).RunToAttackPos(var_SkillID_Reference_violation_7);
            return resultOfMethod_Reference_violation_8;
        }
    }
    
    /// <summary>
    /// Pause between reaching the attack position and casting; node9 runs only after this wait
    /// completes.
    /// </summary>
    internal class Wait_bt_npc_fight_ex_node13 : Wait
    {
        public Wait_bt_npc_fight_ex_node13()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            // A constant duration that does not read pAgent, so every agent on this tree waits the
            // same amount.
            return 10f;
        }
    }
    
    /// <summary>
    /// Casts the skill id read back from par_SkillID. CastSkill's status decides whether node5 goes
    /// on to the cast-over loop.
    /// </summary>
    internal class Action_bt_npc_fight_ex_node9 : Action
    {
        public Action_bt_npc_fight_ex_node9()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_9 = (int)pAgent.GetVariable(1110486791u);
            EBTStatus resultOfMethod_Reference_violation_10 = ((RENNOTIA.ActorAgent)pAgent).CastSkill(var_SkillID_Reference_violation_9);
            return resultOfMethod_Reference_violation_10;
        }
    }
    
    /// <summary>
    /// Keeps the attack sequence running until the cast is over. With m_until true, the loop ends
    /// on its child's success, that is once IsCastSkillOver returns true. A false result repeats
    /// the check instead of ending the loop.
    /// </summary>
    internal class DecoratorLoopUntil_bt_npc_fight_ex_node16 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_fight_ex_node16()
        {
            m_bDecorateWhenChildEnds = true;
            m_until = true;
        }
        
        protected override int GetCount(Agent pAgent)
        {
            // -1 leaves the repeats uncapped, so as long as the cast is not reported over, this
            // node and the whole attack branch stay running.
            return -1;
        }
    }
    
    /// <summary>
    /// Succeeds exactly when IsCastSkillOver reports true for the skill id in par_SkillID and fails
    /// otherwise, which node16 treats as a reason to check again.
    /// </summary>
    internal class Condition_bt_npc_fight_ex_node17 : Condition
    {
        public Condition_bt_npc_fight_ex_node17()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            int var_SkillID_Reference_violation_11 = (int)pAgent.GetVariable(1110486791u);
            bool resultOfCondition_Reference_violation_12 = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(var_SkillID_Reference_violation_11);
            bool some_constant_values_consistency_0 = true;
            bool opstatus_Reference_violation_13 = (resultOfCondition_Reference_violation_12 == some_constant_values_consistency_0);
            return !opstatus_Reference_violation_13 ? EBTStatus.BT_FAILURE : EBTStatus.BT_SUCCESS;
        }
    }
    
    /// <summary>
    /// Start of the move branch node6, reached only after the attack sequence fails. Its status
    /// decides whether node22's wait follows.
    /// </summary>
    internal class Action_bt_npc_fight_ex_node21 : Action
    {
        public Action_bt_npc_fight_ex_node21()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_14 = ((RENNOTIA.ActorAgent)pAgent).NPCMoveToPos();
            return resultOfMethod_Reference_violation_14;
        }
    }
    
    /// <summary>
    /// Runs after NPCMoveToPos succeeds and holds the move branch in the running state for a fixed
    /// 10 before succeeding.
    /// </summary>
    internal class Wait_bt_npc_fight_ex_node22 : Wait
    {
        public Wait_bt_npc_fight_ex_node22()
        {
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(Agent pAgent)
        {
            return 10f;
        }
    }
    
    /// <summary>
    /// Last branch of the selector, reached only when both attack and move fail. Stand's status
    /// decides whether the Noop after it is reached.
    /// </summary>
    internal class Action_bt_npc_fight_ex_node10 : Action
    {
        public Action_bt_npc_fight_ex_node10()
        {
        }
        
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus resultOfMethod_Reference_violation_15 = ((RENNOTIA.ActorAgent)pAgent).Stand();
            return resultOfMethod_Reference_violation_15;
        }
    }
    
    public static class bt_npc_fight_ex
    {
        /// <summary>
        /// Fills the given tree in place and always returns true. AddChild calls attach children in
        /// evaluation order, so reordering them changes which step or branch comes first.
        /// </summary>
        public static bool build_behavior_tree(BehaviorTree bt)
        {
            bt.SetClassNameString("BehaviorTree");
            // The tree itself gets id -1. Node ids are set explicitly and do not follow creation
            // order; for example, node18 is created between node7 and node12.
            bt.SetId(-1);
            bt.SetName("npc_fight_ex");
            // Declares par_SkillID as an int defaulting to "0". This is the variable node18 writes
            // and the later attack steps read.
            bt.AddPar("int", "par_SkillID", "0", "");
            DecoratorLoopUntil_bt_npc_fight_ex_node0 node0 = new DecoratorLoopUntil_bt_npc_fight_ex_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            bt.AddChild(node0);
            Sequence node1 = new Sequence();
            node1.SetClassNameString("Sequence");
            node1.SetId(1);
            node0.AddChild(node1);
            Condition_bt_npc_fight_ex_node2 node2 = new Condition_bt_npc_fight_ex_node2();
            node2.SetClassNameString("Condition");
            node2.SetId(2);
            node1.AddChild(node2);
            // Each parent ORs in a child's HasEvents only once that child's own subtree is
            // complete. For example, node16 takes node17's flag before node5 reads node16's, so
            // the flag climbs bottom-up and reaches bt at the end.
            node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
            DecoratorAlwaysSuccess_bt_npc_fight_ex_node3 node3 = new DecoratorAlwaysSuccess_bt_npc_fight_ex_node3();
            node3.SetClassNameString("DecoratorAlwaysSuccess");
            node3.SetId(3);
            node1.AddChild(node3);
            // Tries node5 (attack), node6 (move) and node8 (stand) in the order they are added,
            // and stops at the first child that does not fail.
            Selector node4 = new Selector();
            node4.SetClassNameString("Selector");
            node4.SetId(4);
            node3.AddChild(node4);
            Sequence node5 = new Sequence();
            node5.SetClassNameString("Sequence");
            node5.SetId(5);
            node4.AddChild(node5);
            Action_bt_npc_fight_ex_node7 node7 = new Action_bt_npc_fight_ex_node7();
            node7.SetClassNameString("Action");
            node7.SetId(7);
            node5.AddChild(node7);
            node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
            Assignment_bt_npc_fight_ex_node18 node18 = new Assignment_bt_npc_fight_ex_node18();
            node18.SetClassNameString("Assignment");
            node18.SetId(18);
            node5.AddChild(node18);
            node5.SetHasEvents(node5.HasEvents() | node18.HasEvents());
            Action_bt_npc_fight_ex_node12 node12 = new Action_bt_npc_fight_ex_node12();
            node12.SetClassNameString("Action");
            node12.SetId(12);
            node5.AddChild(node12);
            node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
            Action_bt_npc_fight_ex_node15 node15 = new Action_bt_npc_fight_ex_node15();
            node15.SetClassNameString("Action");
            node15.SetId(15);
            node5.AddChild(node15);
            node5.SetHasEvents(node5.HasEvents() | node15.HasEvents());
            Wait_bt_npc_fight_ex_node13 node13 = new Wait_bt_npc_fight_ex_node13();
            node13.SetClassNameString("Wait");
            node13.SetId(13);
            node5.AddChild(node13);
            node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
            Action_bt_npc_fight_ex_node9 node9 = new Action_bt_npc_fight_ex_node9();
            node9.SetClassNameString("Action");
            node9.SetId(9);
            node5.AddChild(node9);
            node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
            DecoratorLoopUntil_bt_npc_fight_ex_node16 node16 = new DecoratorLoopUntil_bt_npc_fight_ex_node16();
            node16.SetClassNameString("DecoratorLoopUntil");
            node16.SetId(16);
            // node16 is node5's last child, so the attack sequence succeeds only after the
            // cast-over check passes.
            node5.AddChild(node16);
            Condition_bt_npc_fight_ex_node17 node17 = new Condition_bt_npc_fight_ex_node17();
            node17.SetClassNameString("Condition");
            node17.SetId(17);
            node16.AddChild(node17);
            node16.SetHasEvents(node16.HasEvents() | node17.HasEvents());
            node5.SetHasEvents(node5.HasEvents() | node16.HasEvents());
            node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
            Sequence node6 = new Sequence();
            node6.SetClassNameString("Sequence");
            node6.SetId(6);
            node4.AddChild(node6);
            Action_bt_npc_fight_ex_node21 node21 = new Action_bt_npc_fight_ex_node21();
            node21.SetClassNameString("Action");
            node21.SetId(21);
            node6.AddChild(node21);
            node6.SetHasEvents(node6.HasEvents() | node21.HasEvents());
            Wait_bt_npc_fight_ex_node22 node22 = new Wait_bt_npc_fight_ex_node22();
            node22.SetClassNameString("Wait");
            node22.SetId(22);
            node6.AddChild(node22);
            node6.SetHasEvents(node6.HasEvents() | node22.HasEvents());
            node4.SetHasEvents(node4.HasEvents() | node6.HasEvents());
            Sequence node8 = new Sequence();
            node8.SetClassNameString("Sequence");
            node8.SetId(8);
            node4.AddChild(node8);
            Action_bt_npc_fight_ex_node10 node10 = new Action_bt_npc_fight_ex_node10();
            node10.SetClassNameString("Action");
            node10.SetId(10);
            node8.AddChild(node10);
            node8.SetHasEvents(node8.HasEvents() | node10.HasEvents());
            Noop node11 = new Noop();
            node11.SetClassNameString("Noop");
            node11.SetId(11);
            node8.AddChild(node11);
            node8.SetHasEvents(node8.HasEvents() | node11.HasEvents());
            node4.SetHasEvents(node4.HasEvents() | node8.HasEvents());
            node3.SetHasEvents(node3.HasEvents() | node4.HasEvents());
            node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
            node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
            // Last step of the bottom-up propagation: bt learns whether any node under the root
            // has events.
            bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());
            return true;
        }
    }
}
