/*
 * Builds the behaviac tree named monster_Treasure and defines its node subclasses. A root loop
 * repeats a sequence that goes on only while the agent is not dead, then runs a selector. The
 * first branch calls NeedRun, stores ChooseDesPos's result in par_vDestPos, updates move speed,
 * moves to the stored position and updates rest time. If any of these fails, the second branch
 * stands and then waits 100. par_vDestPos carries the position from the assignment to the move
 * action, so the assignment must come first.
 */
using System;
using behaviac;

namespace behaviac
{
    public static class bt_monster_Treasure
    {
        /// <summary>
        /// Creates and attaches nodes depth-first. Each child's event flag is folded into its
        /// parent once that child's subtree is complete. Returns true unconditionally.
        /// </summary>
        public static bool build_behavior_tree(behaviac.BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("monster_Treasure");
            // Declares the Vector3 parameter that node7 writes and node9 reads; its default string
            // gives zero components.
            bt.AddPar("UnityEngine.Vector3", "par_vDestPos", "{kEpsilon=0;x=0;y=0;z=0;}", string.Empty);
            bt.AddPar("float", "par_fLeisureTime", "0", string.Empty);
            DecoratorLoopUntil_bt_monster_Treasure_node0 node0 = new DecoratorLoopUntil_bt_monster_Treasure_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            // The loop is the root, so the whole body runs again after each pass until the loop
            // ends.
            bt.AddChild(((behaviac.BehaviorNode)(node0)));
            Sequence node1 = new Sequence();
            node1.SetClassNameString("Sequence");
            node1.SetId(1);
            node0.AddChild(((behaviac.BehaviorNode)(node1)));
            Condition_bt_monster_Treasure_node2 node2 = new Condition_bt_monster_Treasure_node2();
            node2.SetClassNameString("Condition");
            node2.SetId(2);
            node1.AddChild(((behaviac.BehaviorNode)(node2)));
            // ORs the child's flag into the parent, so any event-bearing leaf marks all of its
            // ancestors.
            node1.SetHasEvents((node1.HasEvents() | node2.HasEvents()));
            DecoratorAlwaysSuccess_bt_monster_Treasure_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_Treasure_node3();
            node3.SetClassNameString("DecoratorAlwaysSuccess");
            node3.SetId(3);
            node1.AddChild(((behaviac.BehaviorNode)(node3)));
            // The selector runs node11 only when node5 fails.
            Selector node4 = new Selector();
            node4.SetClassNameString("Selector");
            node4.SetId(4);
            node3.AddChild(((behaviac.BehaviorNode)(node4)));
            // A failing step stops this sequence at once, so a failed NeedRun skips choosing a
            // destination and moving.
            Sequence node5 = new Sequence();
            node5.SetClassNameString("Sequence");
            node5.SetId(5);
            node4.AddChild(((behaviac.BehaviorNode)(node5)));
            Action_bt_monster_Treasure_node6 node6 = new Action_bt_monster_Treasure_node6();
            node6.SetClassNameString("Action");
            node6.SetId(6);
            node5.AddChild(((behaviac.BehaviorNode)(node6)));
            node5.SetHasEvents((node5.HasEvents() | node6.HasEvents()));
            Assignment_bt_monster_Treasure_node7 node7 = new Assignment_bt_monster_Treasure_node7();
            node7.SetClassNameString("Assignment");
            node7.SetId(7);
            node5.AddChild(((behaviac.BehaviorNode)(node7)));
            node5.SetHasEvents((node5.HasEvents() | node7.HasEvents()));
            Action_bt_monster_Treasure_node8 node8 = new Action_bt_monster_Treasure_node8();
            node8.SetClassNameString("Action");
            node8.SetId(8);
            node5.AddChild(((behaviac.BehaviorNode)(node8)));
            node5.SetHasEvents((node5.HasEvents() | node8.HasEvents()));
            Action_bt_monster_Treasure_node9 node9 = new Action_bt_monster_Treasure_node9();
            node9.SetClassNameString("Action");
            node9.SetId(9);
            node5.AddChild(((behaviac.BehaviorNode)(node9)));
            node5.SetHasEvents((node5.HasEvents() | node9.HasEvents()));
            Action_bt_monster_Treasure_node10 node10 = new Action_bt_monster_Treasure_node10();
            node10.SetClassNameString("Action");
            node10.SetId(10);
            node5.AddChild(((behaviac.BehaviorNode)(node10)));
            node5.SetHasEvents((node5.HasEvents() | node10.HasEvents()));
            // Added only after node5 holds the flags of all five of its children.
            node4.SetHasEvents((node4.HasEvents() | node5.HasEvents()));
            Sequence node11 = new Sequence();
            node11.SetClassNameString("Sequence");
            node11.SetId(11);
            node4.AddChild(((behaviac.BehaviorNode)(node11)));
            Action_bt_monster_Treasure_node12 node12 = new Action_bt_monster_Treasure_node12();
            node12.SetClassNameString("Action");
            node12.SetId(12);
            node11.AddChild(((behaviac.BehaviorNode)(node12)));
            node11.SetHasEvents((node11.HasEvents() | node12.HasEvents()));
            // The wait follows Stand, so the idle branch stays running for the wait's duration.
            Wait_bt_monster_Treasure_node13 node13 = new Wait_bt_monster_Treasure_node13();
            node13.SetClassNameString("Wait");
            node13.SetId(13);
            node11.AddChild(((behaviac.BehaviorNode)(node13)));
            node11.SetHasEvents((node11.HasEvents() | node13.HasEvents()));
            node4.SetHasEvents((node4.HasEvents() | node11.HasEvents()));
            node3.SetHasEvents((node3.HasEvents() | node4.HasEvents()));
            node1.SetHasEvents((node1.HasEvents() | node3.HasEvents()));
            node0.SetHasEvents((node0.HasEvents() | node1.HasEvents()));
            // Set last, once node0 carries the aggregate flag.
            bt.SetHasEvents((bt.HasEvents() | node0.HasEvents()));
            return true;
        }
    }
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_monster_Treasure_node0 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_Treasure_node0()
        {
            // The child's result is decorated only when the child ends. With m_until false, the
            // loop ends only when node1 fails, which means the death check failed.
            this.m_bDecorateWhenChildEnds = true;
            this.m_until = false;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            // -1 removes the iteration cap.
            return -1;
        }
    }
    
    // Condition
    class Condition_bt_monster_Treasure_node2 : behaviac.Condition
    {
        public Condition_bt_monster_Treasure_node2()
        {
        }
        
        /// <summary>
        /// Compares IsDeath() with false. A live agent gives BT_SUCCESS; a dead agent gives
        /// BT_FAILURE, which stops node1 and the root loop.
        /// </summary>
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            bool opl_p0;
            
            {
                {
                    // Throws InvalidCastException if the agent is not a RENNOTIA.ActorAgent.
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
    class DecoratorAlwaysSuccess_bt_monster_Treasure_node3 : behaviac.DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_monster_Treasure_node3()
        {
            // Does not wait for the child to end before decorating. It reports success for the
            // selector, so node1 and the root loop continue even when both branches fail.
            this.m_bDecorateWhenChildEnds = false;
        }
    }
    
    // Action
    class Action_bt_monster_Treasure_node6 : behaviac.Action
    {
        public Action_bt_monster_Treasure_node6()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // Gate for the movement branch: BT_FAILURE sends the selector to node11.
                behaviac.EBTStatus result = ((RENNOTIA.MonsterTreasureAgent)pAgent).NeedRun();
                return result;
            }
        }
    }
    
    // Assignment
    class Assignment_bt_monster_Treasure_node7 : behaviac.Assignment
    {
        public Assignment_bt_monster_Treasure_node7()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Preset to success, since storing the position has no failure path here.
            behaviac.EBTStatus result = behaviac.EBTStatus.BT_SUCCESS;
            {
                UnityEngine.Vector3 opl = ((RENNOTIA.MonsterTreasureAgent)pAgent).ChooseDesPos();
                // Writes under the name par_vDestPos and the id 3841923746; node9 reads with that
                // same id.
                pAgent.SetVariable<UnityEngine.Vector3>("par_vDestPos", opl, 3841923746);
            }
            
            return result;
        }
    }
    
    // Action
    class Action_bt_monster_Treasure_node8 : behaviac.Action
    {
        public Action_bt_monster_Treasure_node8()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // Runs before MoveToDes, so the updated speed is in place when movement starts.
                behaviac.EBTStatus result = ((RENNOTIA.MonsterTreasureAgent)pAgent).UpdateMoveSpeed();
                return result;
            }
        }
    }
    
    // Action
    class Action_bt_monster_Treasure_node9 : behaviac.Action
    {
        public Action_bt_monster_Treasure_node9()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            // Reads the position that node7 stored earlier in this pass of the sequence.
            UnityEngine.Vector3 var_par_vDestPos = pAgent.GetVariable<UnityEngine.Vector3>(3841923746);
            {
                // Returned as-is. While movement reports running, the sequence holds here and
                // UpdateRestTime waits until it finishes.
                behaviac.EBTStatus result = ((RENNOTIA.MonsterTreasureAgent)pAgent).MoveToDes(var_par_vDestPos);
                return result;
            }
        }
    }
    
    // Action
    class Action_bt_monster_Treasure_node10 : behaviac.Action
    {
        public Action_bt_monster_Treasure_node10()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // The last step of the branch, so its result becomes node5's result.
                behaviac.EBTStatus result = ((RENNOTIA.MonsterTreasureAgent)pAgent).UpdateRestTime();
                return result;
            }
        }
    }
    
    // Action
    class Action_bt_monster_Treasure_node12 : behaviac.Action
    {
        public Action_bt_monster_Treasure_node12()
        {
        }
        
        protected override behaviac.EBTStatus update_impl(behaviac.Agent pAgent, behaviac.EBTStatus childStatus)
        {
            {
                // Calls through the ActorAgent base rather than MonsterTreasureAgent. A failure
                // skips the wait and fails the selector, which node3 still turns into success.
                behaviac.EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
                return result;
            }
        }
    }
    
    // Wait
    class Wait_bt_monster_Treasure_node13 : behaviac.Wait
    {
        public Wait_bt_monster_Treasure_node13()
        {
            // Waits on the scaled clock.
            m_ignoreTimeScale = false;
        }
        
        protected override System.Single GetTime(behaviac.Agent pAgent)
        {
            // A fixed duration of 100, independent of agent state.
            return 100F;
        }
    }
}
