/*
 * Builds the behaviac tree named npc_escort and its node subclasses. A root loop repeats a
 * sequence that goes on only while the agent is not dead, then runs a selector. The first branch
 * calls NPCAutoMove and waits 10. If NPCAutoMove fails, the second branch calls Stand followed by
 * a Noop. No tree parameters are declared, so the nodes share no state beyond the agent.
 */
using System;
using behaviac;

namespace behaviac
{
    public static class bt_npc_escort
    {
        /// <summary>
        /// Builds depth-first and returns true unconditionally. The ids 21, 22, 10 and 11 are kept
        /// as set and do not follow creation order.
        /// </summary>
        public static bool build_behavior_tree(behaviac.BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("npc_escort");
            DecoratorLoopUntil_bt_npc_escort_node0 node0 = new DecoratorLoopUntil_bt_npc_escort_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            // The root loop repeats the body until it fails.
            bt.AddChild(((behaviac.BehaviorNode)(node0)));
            Sequence node1 = new Sequence();
            node1.SetClassNameString("Sequence");
            node1.SetId(1);
            node0.AddChild(((behaviac.BehaviorNode)(node1)));
            Condition_bt_npc_escort_node2 node2 = new Condition_bt_npc_escort_node2();
            node2.SetClassNameString("Condition");
            node2.SetId(2);
            node1.AddChild(((behaviac.BehaviorNode)(node2)));
            // ORs child flags into parents, each only after that child's subtree is complete.
            node1.SetHasEvents((node1.HasEvents() | node2.HasEvents()));
            DecoratorAlwaysSuccess_bt_npc_escort_node3 node3 = new DecoratorAlwaysSuccess_bt_npc_escort_node3();
            node3.SetClassNameString("DecoratorAlwaysSuccess");
            node3.SetId(3);
            node1.AddChild(((behaviac.BehaviorNode)(node3)));
            // The selector falls back to node6 only when node5 fails.
            Selector node4 = new Selector();
            node4.SetClassNameString("Selector");
            node4.SetId(4);
            node3.AddChild(((behaviac.BehaviorNode)(node4)));
            Sequence node5 = new Sequence();
            node5.SetClassNameString("Sequence");
            node5.SetId(5);
            node4.AddChild(((behaviac.BehaviorNode)(node5)));
            Action_bt_npc_escort_node21 node21 = new Action_bt_npc_escort_node21();
            node21.SetClassNameString("Action");
            node21.SetId(21);
            node5.AddChild(((behaviac.BehaviorNode)(node21)));
            node5.SetHasEvents((node5.HasEvents() | node21.HasEvents()));
            Wait_bt_npc_escort_node22 node22 = new Wait_bt_npc_escort_node22();
            node22.SetClassNameString("Wait");
            node22.SetId(22);
            node5.AddChild(((behaviac.BehaviorNode)(node22)));
            node5.SetHasEvents((node5.HasEvents() | node22.HasEvents()));
            node4.SetHasEvents((node4.HasEvents() | node5.HasEvents()));
            Sequence node6 = new Sequence();
            node6.SetClassNameString("Sequence");
            node6.SetId(6);
            node4.AddChild(((behaviac.BehaviorNode)(node6)));
            Action_bt_npc_escort_node10 node10 = new Action_bt_npc_escort_node10();
            node10.SetClassNameString("Action");
            node10.SetId(10);
            node6.AddChild(((behaviac.BehaviorNode)(node10)));
            node6.SetHasEvents((node6.HasEvents() | node10.HasEvents()));
            Noop node11 = new Noop();
            node11.SetClassNameString("Noop");
            node11.SetId(11);
            node6.AddChild(((behaviac.BehaviorNode)(node11)));
            node6.SetHasEvents((node6.HasEvents() | node11.HasEvents()));
            node4.SetHasEvents((node4.HasEvents() | node6.HasEvents()));
            node3.SetHasEvents((node3.HasEvents() | node4.HasEvents()));
            node1.SetHasEvents((node1.HasEvents() | node3.HasEvents()));
            node0.SetHasEvents((node0.HasEvents() | node1.HasEvents()));
            // Set last, from the aggregated node0 flag.
            bt.SetHasEvents((bt.HasEvents() | node0.HasEvents()));
            return true;
        }
    }
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_npc_escort_node0 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_escort_node0()
        {
            // With m_until false and decoration at child end, the loop stops only when node1
            // fails, that is, when the agent is dead.
            this.m_bDecorateWhenChildEnds = true;
            this.m_until = false;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            // -1 means no iteration cap.
            return -1;
        }
    }
    
    // Condition
    class Condition_bt_npc_escort_node2 : behaviac.Condition
    {
        public Condition_bt_npc_escort_node2()
        {
        }
        
        /// <summary>
        /// A live agent yields BT_SUCCESS. A dead one yields BT_FAILURE and ends the tree's loop.
        /// </summary>
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            bool opl_p0;
            
            {
                {
                    // The cast throws InvalidCastException for an agent that is not a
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
    class DecoratorAlwaysSuccess_bt_npc_escort_node3 : behaviac.DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_npc_escort_node3()
        {
            // Turns the selector's result into success, so the loop continues even when both
            // branches fail.
            this.m_bDecorateWhenChildEnds = false;
        }
    }
    
    // Action
    class Action_bt_npc_escort_node21 : behaviac.Action
    {
        public Action_bt_npc_escort_node21()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // A failure here skips the wait and moves the selector on to the Stand branch.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).NPCAutoMove();
                return result;
            }
        }
    }
    
    // Wait
    class Wait_bt_npc_escort_node22 : behaviac.Wait
    {
        public Wait_bt_npc_escort_node22()
        {
            // Uses scaled time.
            m_ignoreTimeScale = false;
        }
        
        protected override float GetTime(behaviac.Agent pAgent)
        {
            // A fixed duration of 10.
            return 10F;
        }
    }
    
    // Action
    class Action_bt_npc_escort_node10 : behaviac.Action
    {
        public Action_bt_npc_escort_node10()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
                // Its result decides whether the Noop runs; the sequence fails at once if Stand
                // fails.
                return result;
            }
        }
    }
}
