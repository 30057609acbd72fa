/*
 * Builds the behaviac tree named monster_Shixiang and defines the node subclasses it creates; each
 * subclass overrides one hook to call the agent or return a constant. A root loop repeats a
 * sequence that goes on only while the agent is not dead and then runs a selector. The first
 * branch readies a skill, stores ChooseSkill's result in par_SkillID, stands, waits, casts, and
 * polls IsCastSkillOver for the stored id; if any of these steps fails, the second branch calls
 * ReadyToIdle. par_SkillID is the only state shared between nodes, so the assignment must run
 * before the polling condition reads it.
 */
using System;
using behaviac;

namespace behaviac
{
    public static class bt_monster_Shixiang
    {
        /// <summary>
        /// Creates the nodes depth-first and attaches each child as soon as it exists. A parent's
        /// event flag is folded in only after its whole subtree is built. Returns true with no
        /// failure path.
        /// </summary>
        public static bool build_behavior_tree(behaviac.BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("monster_Shixiang");
            // Declares the int parameter par_SkillID with default 0. node7 writes it and node12
            // reads it through the same numeric id.
            bt.AddPar("int", "par_SkillID", "0", string.Empty);
            DecoratorLoopUntil_bt_monster_Shixiang_node0 node0 = new DecoratorLoopUntil_bt_monster_Shixiang_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            // The root is the endless loop, so the body below runs again after each pass until the
            // loop itself stops.
            bt.AddChild(((behaviac.BehaviorNode)(node0)));
            Sequence node1 = new Sequence();
            node1.SetClassNameString("Sequence");
            node1.SetId(1);
            node0.AddChild(((behaviac.BehaviorNode)(node1)));
            Condition_bt_monster_Shixiang_node2 node2 = new Condition_bt_monster_Shixiang_node2();
            node2.SetClassNameString("Condition");
            node2.SetId(2);
            node1.AddChild(((behaviac.BehaviorNode)(node2)));
            // Each SetHasEvents call ORs the child's flag into the parent, so one event-bearing
            // leaf marks every ancestor up to bt.
            node1.SetHasEvents((node1.HasEvents() | node2.HasEvents()));
            DecoratorAlwaysSuccess_bt_monster_Shixiang_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_Shixiang_node3();
            node3.SetClassNameString("DecoratorAlwaysSuccess");
            node3.SetId(3);
            node1.AddChild(((behaviac.BehaviorNode)(node3)));
            // The selector tries node5 first and falls back to node13 only when node5 fails.
            Selector node4 = new Selector();
            node4.SetClassNameString("Selector");
            node4.SetId(4);
            node3.AddChild(((behaviac.BehaviorNode)(node4)));
            // Order matters here: the skill is chosen before CastSkill and before the completion
            // check, and a failure at any step abandons the rest of this sequence.
            Sequence node5 = new Sequence();
            node5.SetClassNameString("Sequence");
            node5.SetId(5);
            node4.AddChild(((behaviac.BehaviorNode)(node5)));
            Action_bt_monster_Shixiang_node6 node6 = new Action_bt_monster_Shixiang_node6();
            node6.SetClassNameString("Action");
            node6.SetId(6);
            node5.AddChild(((behaviac.BehaviorNode)(node6)));
            node5.SetHasEvents((node5.HasEvents() | node6.HasEvents()));
            Assignment_bt_monster_Shixiang_node7 node7 = new Assignment_bt_monster_Shixiang_node7();
            node7.SetClassNameString("Assignment");
            node7.SetId(7);
            node5.AddChild(((behaviac.BehaviorNode)(node7)));
            node5.SetHasEvents((node5.HasEvents() | node7.HasEvents()));
            Action_bt_monster_Shixiang_node8 node8 = new Action_bt_monster_Shixiang_node8();
            node8.SetClassNameString("Action");
            node8.SetId(8);
            node5.AddChild(((behaviac.BehaviorNode)(node8)));
            node5.SetHasEvents((node5.HasEvents() | node8.HasEvents()));
            Wait_bt_monster_Shixiang_node9 node9 = new Wait_bt_monster_Shixiang_node9();
            node9.SetClassNameString("Wait");
            node9.SetId(9);
            node5.AddChild(((behaviac.BehaviorNode)(node9)));
            node5.SetHasEvents((node5.HasEvents() | node9.HasEvents()));
            Action_bt_monster_Shixiang_node10 node10 = new Action_bt_monster_Shixiang_node10();
            node10.SetClassNameString("Action");
            node10.SetId(10);
            node5.AddChild(((behaviac.BehaviorNode)(node10)));
            node5.SetHasEvents((node5.HasEvents() | node10.HasEvents()));
            DecoratorLoopUntil_bt_monster_Shixiang_node11 node11 = new DecoratorLoopUntil_bt_monster_Shixiang_node11();
            node11.SetClassNameString("DecoratorLoopUntil");
            node11.SetId(11);
            node5.AddChild(((behaviac.BehaviorNode)(node11)));
            Condition_bt_monster_Shixiang_node12 node12 = new Condition_bt_monster_Shixiang_node12();
            node12.SetClassNameString("Condition");
            node12.SetId(12);
            node11.AddChild(((behaviac.BehaviorNode)(node12)));
            node11.SetHasEvents((node11.HasEvents() | node12.HasEvents()));
            node5.SetHasEvents((node5.HasEvents() | node11.HasEvents()));
            // Folded in only now, because node5's flag is complete only after all six children and
            // node11's subtree have been added.
            node4.SetHasEvents((node4.HasEvents() | node5.HasEvents()));
            Sequence node13 = new Sequence();
            node13.SetClassNameString("Sequence");
            node13.SetId(13);
            node4.AddChild(((behaviac.BehaviorNode)(node13)));
            Action_bt_monster_Shixiang_node14 node14 = new Action_bt_monster_Shixiang_node14();
            node14.SetClassNameString("Action");
            node14.SetId(14);
            node13.AddChild(((behaviac.BehaviorNode)(node14)));
            node13.SetHasEvents((node13.HasEvents() | node14.HasEvents()));
            // The Noop leaves node13's result to ReadyToIdle alone.
            Noop node15 = new Noop();
            node15.SetClassNameString("Noop");
            node15.SetId(15);
            node13.AddChild(((behaviac.BehaviorNode)(node15)));
            node13.SetHasEvents((node13.HasEvents() | node15.HasEvents()));
            node4.SetHasEvents((node4.HasEvents() | node13.HasEvents()));
            node3.SetHasEvents((node3.HasEvents() | node4.HasEvents()));
            node1.SetHasEvents((node1.HasEvents() | node3.HasEvents()));
            node0.SetHasEvents((node0.HasEvents() | node1.HasEvents()));
            // Set last, once node0 carries the aggregate flag of the whole tree.
            bt.SetHasEvents((bt.HasEvents() | node0.HasEvents()));
            return true;
        }
    }
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_monster_Shixiang_node0 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_Shixiang_node0()
        {
            // Decorates only when the child finishes. With m_until false, the loop stops only when
            // node1 fails, which happens when the death check fails.
            this.m_bDecorateWhenChildEnds = true;
            this.m_until = false;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            // -1 sets no iteration limit, so only the failure rule ends the loop.
            return -1;
        }
    }
    
    // Condition
    class Condition_bt_monster_Shixiang_node2 : behaviac.Condition
    {
        public Condition_bt_monster_Shixiang_node2()
        {
        }
        
        /// <summary>
        /// IsDeath() is compared with false, so a live agent gives BT_SUCCESS. A dead agent gives
        /// BT_FAILURE, which fails node1 and ends the root loop.
        /// </summary>
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            bool opl_p0;
            
            {
                {
                    // The cast throws InvalidCastException if the agent running this tree is not a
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
    class DecoratorAlwaysSuccess_bt_monster_Shixiang_node3 : behaviac.DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_monster_Shixiang_node3()
        {
            // Unlike the loop decorators, this one does not wait for the child to end. It turns
            // the selector's outcome into success, so the root loop continues even when both
            // branches fail.
            this.m_bDecorateWhenChildEnds = false;
        }
    }
    
    // Action
    class Action_bt_monster_Shixiang_node6 : behaviac.Action
    {
        public Action_bt_monster_Shixiang_node6()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // The agent's status is returned unchanged. BT_FAILURE stops node5 before any
                // skill is chosen and moves the selector on to node13.
                behaviac.EBTStatus result = ((RENNOTIA.MonsterShixiangAgent)pAgent).ReadyCastSkill();
                return result;
            }
        }
    }
    
    // Action
    class Action_bt_monster_Shixiang_node8 : behaviac.Action
    {
        public Action_bt_monster_Shixiang_node8()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                behaviac.EBTStatus result = ((RENNOTIA.MonsterShixiangAgent)pAgent).Stand();
                return result;
            }
        }
    }
    
    // Action
    class Action_bt_monster_Shixiang_node10 : behaviac.Action
    {
        public Action_bt_monster_Shixiang_node10()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // Passes the constant -1; the stored par_SkillID is read only by node12's
                // completion check.
                behaviac.EBTStatus result = ((RENNOTIA.MonsterShixiangAgent)pAgent).CastSkill(-1);
                return result;
            }
        }
    }
    
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_monster_Shixiang_node11 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_Shixiang_node11()
        {
            this.m_bDecorateWhenChildEnds = true;
            // With m_until true, the loop ends with success once node12 succeeds and reports
            // running after each failed check. This keeps node5 running while the cast is in
            // progress.
            this.m_until = true;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            return -1;
        }
    }
    
    // Condition
    class Condition_bt_monster_Shixiang_node12 : behaviac.Condition
    {
        public Condition_bt_monster_Shixiang_node12()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Reads par_SkillID by the same numeric id that node7 writes with. The two ids must
            // match for this check to see the chosen skill.
            int var_par_SkillID = pAgent.GetVariable<int>(1110486791);
            bool opl_p0;
            
            {
                {
                    opl_p0 = ((RENNOTIA.MonsterShixiangAgent)pAgent).IsCastSkillOver(var_par_SkillID);
                }
            }
            
            {
                bool opr_p0 = true;
                bool literalEqual = (opl_p0 == opr_p0);
                // Failure here is not an error: the enclosing loop turns it into running and
                // checks again on the next tick.
                return (literalEqual)?(behaviac.EBTStatus.BT_SUCCESS):(behaviac.EBTStatus.BT_FAILURE);
            }
        }
    }
    
    // Action
    class Action_bt_monster_Shixiang_node14 : behaviac.Action
    {
        public Action_bt_monster_Shixiang_node14()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                behaviac.EBTStatus result = ((RENNOTIA.MonsterShixiangAgent)pAgent).ReadyToIdle();
                // Returned as-is. A failure fails node13 and the selector, which node3 still turns
                // into success.
                return result;
            }
        }
    }
    
    // Assignment
    class Assignment_bt_monster_Shixiang_node7 : behaviac.Assignment
    {
        public Assignment_bt_monster_Shixiang_node7()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Preset to success, because the assignment has no failure path whatever ChooseSkill
            // returns.
            behaviac.EBTStatus result = behaviac.EBTStatus.BT_SUCCESS;
            {
                int opl = ((RENNOTIA.MonsterShixiangAgent)pAgent).ChooseSkill();
                // Stores the chosen id under the name par_SkillID and the id 1110486791, which is
                // the number node12 reads by.
                pAgent.SetVariable<int>("par_SkillID", opl, 1110486791);
            }
            
            return result;
        }
    }
    
    // Wait
    class Wait_bt_monster_Shixiang_node9 : behaviac.Wait
    {
        public Wait_bt_monster_Shixiang_node9()
        {
            // Time scale is not ignored, so the wait follows the scaled clock.
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(behaviac.Agent pAgent)
        {
            // A fixed duration of 10, independent of agent state.
            return 10F;
        }
    }
}
