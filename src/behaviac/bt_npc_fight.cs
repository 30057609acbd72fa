/*
 * Builds the behaviac tree named npc_fight and its node subclasses. A root loop repeats a sequence
 * that goes on only while the agent is not dead, then runs a three-way selector. First comes an
 * attack branch that checks CanAttack, stores ChooseSkill's result in par_SkillID, sets a target,
 * runs to the attack position, waits, casts the stored skill and polls until it is over. Next
 * comes an auto-move branch with a wait, and last comes Stand with a Noop. par_SkillID is shared
 * by the attack nodes, so the assignment must precede every node that reads it.
 */
using System;
using behaviac;

namespace behaviac
{
    public static class bt_npc_fight
    {
        /// <summary>
        /// Builds depth-first and returns true unconditionally. Ids are fixed values that do not
        /// follow creation order.
        /// </summary>
        public static bool build_behavior_tree(behaviac.BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("npc_fight");
            // par_SkillID defaults to 0. node18 writes it; node12, node15, node9 and node17 read
            // it by the same numeric id.
            bt.AddPar("int", "par_SkillID", "0", string.Empty);
            DecoratorLoopUntil_bt_npc_fight_node0 node0 = new DecoratorLoopUntil_bt_npc_fight_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            // The root loop re-runs its body after each pass until the body fails.
            bt.AddChild(((behaviac.BehaviorNode)(node0)));
            Sequence node1 = new Sequence();
            node1.SetClassNameString("Sequence");
            node1.SetId(1);
            node0.AddChild(((behaviac.BehaviorNode)(node1)));
            Condition_bt_npc_fight_node2 node2 = new Condition_bt_npc_fight_node2();
            node2.SetClassNameString("Condition");
            node2.SetId(2);
            node1.AddChild(((behaviac.BehaviorNode)(node2)));
            // ORs each child's event flag into its parent so the flag reaches bt.
            node1.SetHasEvents((node1.HasEvents() | node2.HasEvents()));
            DecoratorAlwaysSuccess_bt_npc_fight_node3 node3 = new DecoratorAlwaysSuccess_bt_npc_fight_node3();
            node3.SetClassNameString("DecoratorAlwaysSuccess");
            node3.SetId(3);
            node1.AddChild(((behaviac.BehaviorNode)(node3)));
            // The selector tries node5, then node6, then node8, each only if the one before
            // failed.
            Selector node4 = new Selector();
            node4.SetClassNameString("Selector");
            node4.SetId(4);
            node3.AddChild(((behaviac.BehaviorNode)(node4)));
            // A failure at any step abandons the attack. CanAttack runs before a skill is chosen,
            // and the choice precedes every read of par_SkillID.
            Sequence node5 = new Sequence();
            node5.SetClassNameString("Sequence");
            node5.SetId(5);
            node4.AddChild(((behaviac.BehaviorNode)(node5)));
            Action_bt_npc_fight_node7 node7 = new Action_bt_npc_fight_node7();
            node7.SetClassNameString("Action");
            node7.SetId(7);
            node5.AddChild(((behaviac.BehaviorNode)(node7)));
            node5.SetHasEvents((node5.HasEvents() | node7.HasEvents()));
            Assignment_bt_npc_fight_node18 node18 = new Assignment_bt_npc_fight_node18();
            node18.SetClassNameString("Assignment");
            node18.SetId(18);
            node5.AddChild(((behaviac.BehaviorNode)(node18)));
            node5.SetHasEvents((node5.HasEvents() | node18.HasEvents()));
            Action_bt_npc_fight_node12 node12 = new Action_bt_npc_fight_node12();
            node12.SetClassNameString("Action");
            node12.SetId(12);
            node5.AddChild(((behaviac.BehaviorNode)(node12)));
            node5.SetHasEvents((node5.HasEvents() | node12.HasEvents()));
            Action_bt_npc_fight_node15 node15 = new Action_bt_npc_fight_node15();
            node15.SetClassNameString("Action");
            node15.SetId(15);
            node5.AddChild(((behaviac.BehaviorNode)(node15)));
            node5.SetHasEvents((node5.HasEvents() | node15.HasEvents()));
            Wait_bt_npc_fight_node13 node13 = new Wait_bt_npc_fight_node13();
            node13.SetClassNameString("Wait");
            node13.SetId(13);
            node5.AddChild(((behaviac.BehaviorNode)(node13)));
            node5.SetHasEvents((node5.HasEvents() | node13.HasEvents()));
            Action_bt_npc_fight_node9 node9 = new Action_bt_npc_fight_node9();
            node9.SetClassNameString("Action");
            node9.SetId(9);
            node5.AddChild(((behaviac.BehaviorNode)(node9)));
            node5.SetHasEvents((node5.HasEvents() | node9.HasEvents()));
            // The inner loop keeps node5 running until the cast of the stored skill is over.
            DecoratorLoopUntil_bt_npc_fight_node16 node16 = new DecoratorLoopUntil_bt_npc_fight_node16();
            node16.SetClassNameString("DecoratorLoopUntil");
            node16.SetId(16);
            node5.AddChild(((behaviac.BehaviorNode)(node16)));
            Condition_bt_npc_fight_node17 node17 = new Condition_bt_npc_fight_node17();
            node17.SetClassNameString("Condition");
            node17.SetId(17);
            node16.AddChild(((behaviac.BehaviorNode)(node17)));
            node16.SetHasEvents((node16.HasEvents() | node17.HasEvents()));
            node5.SetHasEvents((node5.HasEvents() | node16.HasEvents()));
            // Added after node5's last child and node16's subtree are in place.
            node4.SetHasEvents((node4.HasEvents() | node5.HasEvents()));
            // The second branch runs only when the attack branch fails.
            Sequence node6 = new Sequence();
            node6.SetClassNameString("Sequence");
            node6.SetId(6);
            node4.AddChild(((behaviac.BehaviorNode)(node6)));
            Action_bt_npc_fight_node21 node21 = new Action_bt_npc_fight_node21();
            node21.SetClassNameString("Action");
            node21.SetId(21);
            node6.AddChild(((behaviac.BehaviorNode)(node21)));
            node6.SetHasEvents((node6.HasEvents() | node21.HasEvents()));
            Wait_bt_npc_fight_node22 node22 = new Wait_bt_npc_fight_node22();
            node22.SetClassNameString("Wait");
            node22.SetId(22);
            node6.AddChild(((behaviac.BehaviorNode)(node22)));
            node6.SetHasEvents((node6.HasEvents() | node22.HasEvents()));
            node4.SetHasEvents((node4.HasEvents() | node6.HasEvents()));
            // The last fallback: Stand plus a Noop.
            Sequence node8 = new Sequence();
            node8.SetClassNameString("Sequence");
            node8.SetId(8);
            node4.AddChild(((behaviac.BehaviorNode)(node8)));
            Action_bt_npc_fight_node10 node10 = new Action_bt_npc_fight_node10();
            node10.SetClassNameString("Action");
            node10.SetId(10);
            node8.AddChild(((behaviac.BehaviorNode)(node10)));
            node8.SetHasEvents((node8.HasEvents() | node10.HasEvents()));
            Noop node11 = new Noop();
            node11.SetClassNameString("Noop");
            node11.SetId(11);
            node8.AddChild(((behaviac.BehaviorNode)(node11)));
            node8.SetHasEvents((node8.HasEvents() | node11.HasEvents()));
            node4.SetHasEvents((node4.HasEvents() | node8.HasEvents()));
            node3.SetHasEvents((node3.HasEvents() | node4.HasEvents()));
            node1.SetHasEvents((node1.HasEvents() | node3.HasEvents()));
            node0.SetHasEvents((node0.HasEvents() | node1.HasEvents()));
            // Set last, once node0 holds the aggregate flag.
            bt.SetHasEvents((bt.HasEvents() | node0.HasEvents()));
            return true;
        }
    }
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_npc_fight_node0 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_fight_node0()
        {
            // Decorates at child end; with m_until false, only a failing body (a dead agent) stops
            // the loop.
            this.m_bDecorateWhenChildEnds = true;
            this.m_until = false;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            // -1: no iteration cap.
            return -1;
        }
    }
    
    // Condition
    class Condition_bt_npc_fight_node2 : behaviac.Condition
    {
        public Condition_bt_npc_fight_node2()
        {
        }
        
        /// <summary>
        /// IsDeath() false gives BT_SUCCESS. True gives BT_FAILURE, ending node1 and the root loop.
        /// </summary>
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            bool opl_p0;
            
            {
                {
                    // The cast throws InvalidCastException if the agent is not a
                    // RENNOTIA.ActorAgent.
                    opl_p0 = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
                }
            }
            
            {
                bool opr_p0 = false;
                bool literalEqual = (opl_p0 == opr_p0);
                return (literalEqual)?(behaviac.EBTStatus.BT_SUCCESS):(behaviac.EBTStatus.BT_FAILURE);
            }
        }
    }
    
    // DecoratorAlwaysSuccess
    class DecoratorAlwaysSuccess_bt_npc_fight_node3 : behaviac.DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_npc_fight_node3()
        {
            // Does not wait for the child to end. It turns the selector's result into success, so
            // the loop goes on even when all three branches fail.
            this.m_bDecorateWhenChildEnds = false;
        }
    }
    
    // Action
    class Action_bt_npc_fight_node7 : behaviac.Action
    {
        /// <summary>
        /// The argument passed to CanAttack, set to AT_NONE in the constructor and not changed
        /// anywhere in this class.
        /// </summary>
        RENNOTIA.ActorType method_p0;
        public Action_bt_npc_fight_node7()
        {
            method_p0 = RENNOTIA.ActorType.AT_NONE;
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // Gate for the attack branch: BT_FAILURE skips skill choice and moves the selector
                // to node6.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
                return result;
            }
        }
    }
    
    // Assignment
    class Assignment_bt_npc_fight_node18 : behaviac.Assignment
    {
        public Assignment_bt_npc_fight_node18()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Preset to success, as the assignment has no failure path whatever ChooseSkill
            // returns.
            behaviac.EBTStatus result = behaviac.EBTStatus.BT_SUCCESS;
            {
                int opl = ((RENNOTIA.ActorAgent)pAgent).ChooseSkill();
                // Stores the chosen id under the name par_SkillID and id 1110486791, the number
                // that the later attack nodes read by.
                pAgent.SetVariable<int>("par_SkillID", opl, 1110486791);
            }
            
            return result;
        }
    }
    
    // Action
    class Action_bt_npc_fight_node12 : behaviac.Action
    {
        /// <summary>
        /// The ActorType passed to SetAttackTarget, fixed at AT_NONE by the constructor.
        /// </summary>
        RENNOTIA.ActorType method_p0;
        public Action_bt_npc_fight_node12()
        {
            method_p0 = RENNOTIA.ActorType.AT_NONE;
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Reads the id stored by node18 earlier in the same pass.
            int var_par_SkillID = pAgent.GetVariable<int>(1110486791);
            {
                // A failure here stops the attack before any movement and sends the selector to
                // node6.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, var_par_SkillID);
                return result;
            }
        }
    }
    
    // Action
    class Action_bt_npc_fight_node15 : behaviac.Action
    {
        public Action_bt_npc_fight_node15()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            int var_par_SkillID = pAgent.GetVariable<int>(1110486791);
            {
                // While this reports running, the sequence holds here and the wait and cast do not
                // start.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).RunToAttackPos(var_par_SkillID);
                return result;
            }
        }
    }
    
    // Wait
    class Wait_bt_npc_fight_node13 : behaviac.Wait
    {
        public Wait_bt_npc_fight_node13()
        {
            // The wait uses the scaled clock.
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(behaviac.Agent pAgent)
        {
            // A fixed duration of 10 between reaching the attack position and casting.
            return 10F;
        }
    }
    
    // Action
    class Action_bt_npc_fight_node9 : behaviac.Action
    {
        public Action_bt_npc_fight_node9()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            int var_par_SkillID = pAgent.GetVariable<int>(1110486791);
            {
                // Casts the stored skill; the completion check in node17 reads the same id.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(var_par_SkillID);
                return result;
            }
        }
    }
    
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_npc_fight_node16 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_fight_node16()
        {
            this.m_bDecorateWhenChildEnds = true;
            // With m_until true, the loop succeeds once node17 succeeds and reports running after
            // each failed check.
            this.m_until = true;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            // -1: the check repeats with no count limit.
            return -1;
        }
    }
    
    // Condition
    class Condition_bt_npc_fight_node17 : behaviac.Condition
    {
        public Condition_bt_npc_fight_node17()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Reads par_SkillID by the id that node18 writes with; the two must match.
            int var_par_SkillID = pAgent.GetVariable<int>(1110486791);
            bool opl_p0;
            
            {
                {
                    opl_p0 = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(var_par_SkillID);
                }
            }
            
            {
                bool opr_p0 = true;
                bool literalEqual = (opl_p0 == opr_p0);
                // BT_FAILURE means the cast is still going, and the enclosing loop turns it into
                // running.
                return (literalEqual)?(behaviac.EBTStatus.BT_SUCCESS):(behaviac.EBTStatus.BT_FAILURE);
            }
        }
    }
    
    // Action
    class Action_bt_npc_fight_node21 : behaviac.Action
    {
        public Action_bt_npc_fight_node21()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // A failure skips node22 and moves the selector to node8.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).NPCAutoMove();
                return result;
            }
        }
    }
    
    // Wait
    class Wait_bt_npc_fight_node22 : behaviac.Wait
    {
        public Wait_bt_npc_fight_node22()
        {
            // The wait uses the scaled clock.
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(behaviac.Agent pAgent)
        {
            // A fixed duration of 10.
            return 10F;
        }
    }
    
    // Action
    class Action_bt_npc_fight_node10 : behaviac.Action
    {
        public Action_bt_npc_fight_node10()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // Its result decides whether the Noop runs; a failure fails the selector, which
                // node3 turns into success.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
                return result;
            }
        }
    }
}
