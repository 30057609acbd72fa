/*
 * Builds a looping combat behavior tree for a RENNOTIA.BaixiangBossAgent, together with the custom
 * node classes the tree creates. Each round checks that the agent is alive and then runs a
 * selector. Its first branch targets the local player, picks a skill, moves into range, waits,
 * casts and polls until the cast ends. Its second branch makes the agent stand. The chosen skill
 * id in the tree variable par_SkillID is the only state the attack nodes share, so the node that
 * writes it must stay ahead of the nodes that read it.
 */
using System;


namespace behaviac
{
    /// <summary>
    /// Alive gate for sequence node1: IsDeath() is compared with false, so a living actor gives
    /// BT_SUCCESS and a dead one gives BT_FAILURE, which stops node1 before any combat node runs.
    /// </summary>
    internal class Condition_bt_baixiang_boss_node2 : Condition
    {
        public Condition_bt_baixiang_boss_node2() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            bool result = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
            bool opr = false;
            EBTStatus opl_exp = (result == opr) ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
            return opl_exp;
        }
    }

    /// <summary>
    /// Wraps selector node4 so that node1 never fails because of it. Even when both the attack
    /// branch and the stand branch fail, node1 still succeeds, which leaves the alive check as
    /// node1's only way to fail.
    /// </summary>
    internal class DecoratorAlwaysSuccess_bt_baixiang_boss_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_baixiang_boss_node3() {
            m_bDecorateWhenChildEnds = false;
        }
    }

    /// <summary>
    /// Gate of attack sequence node5: the status that CanAttack returns for the local-player actor
    /// type is passed through unchanged. A BT_FAILURE skips every later attack step, and the
    /// selector then tries stand sequence node6.
    /// </summary>
    internal class Action_bt_baixiang_boss_node7 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_baixiang_boss_node7() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
            return result;
        }
    }

    internal class Assignment_bt_baixiang_boss_node8 : Assignment
    {
        public Assignment_bt_baixiang_boss_node8() {
        }

        /// <summary>
        /// Always returns BT_SUCCESS; its work is storing the chosen skill id. The value goes under
        /// both the name par_SkillID and the id 1110486791, and nodes 9, 10, 12 and 14 read it back
        /// with GetVariable(1110486791). The name, the id and the AddPar declaration must therefore
        /// stay paired.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = EBTStatus.BT_SUCCESS;
            int result_exp;
            result_exp = ((RENNOTIA.BaixiangBossAgent)pAgent).BaixiangBossChooseSkill();
            pAgent.SetVariable<int>("par_SkillID", (int)(result_exp), 1110486791);
            return result;
        }
    }

    internal class Action_bt_baixiang_boss_node9 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_baixiang_boss_node9() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        /// <summary>
        /// The (int) cast unboxes the stored object and throws InvalidCastException unless the
        /// variable holds an int, which SetVariable&lt;int&gt; in node8 ensures. The local-player
        /// type and the skill id go to SetAttackTarget, whose status becomes this node's result.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p1;
            method_p1 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, method_p1);
            return result;
        }
    }

    internal class Action_bt_baixiang_boss_node10 : Action
    {
        public Action_bt_baixiang_boss_node10() {
        }

        /// <summary>
        /// Calls the boss-specific BaixiangBossRunToAttackPos with the stored skill id, so the
        /// agent must be a BaixiangBossAgent here, as in node8 and node12. A failure ends node5
        /// before the wait.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.BaixiangBossAgent)pAgent).BaixiangBossRunToAttackPos(method_p0);
            return result;
        }
    }

    /// <summary>
    /// GetTime returns a constant 10, the pause between reaching the attack position and casting.
    /// m_ignoreTimeScale is false, so the wait is not exempt from the time scale.
    /// </summary>
    internal class Wait_bt_baixiang_boss_node11 : Wait
    {
        public Wait_bt_baixiang_boss_node11() {
          m_ignoreTimeScale = false;
        }

        protected override float GetTime(Agent pAgent) {
            return 10f;
        }
    }

    internal class Action_bt_baixiang_boss_node12 : Action
    {
        public Action_bt_baixiang_boss_node12() {
        }

        /// <summary>
        /// Starts the cast of the stored skill; node13, right after it, holds the sequence until
        /// that cast reports that it is finished.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.BaixiangBossAgent)pAgent).BaixiangBossCastSkill(method_p0);
            return result;
        }
    }

    /// <summary>
    /// GetCount -1 puts no count limit on the loop, and m_until true stops it at the first
    /// BT_SUCCESS from node14. Trace: while the cast is running, node14 fails and the loop runs
    /// node14 again; once the cast is over, node14 succeeds, the loop succeeds, and so does node5.
    /// </summary>
    internal class DecoratorLoopUntil_bt_baixiang_boss_node13 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_baixiang_boss_node13() {
          m_bDecorateWhenChildEnds = true;
          m_until = true;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }

    internal class Condition_bt_baixiang_boss_node14 : Condition
    {
        public Condition_bt_baixiang_boss_node14() {
        }

        /// <summary>
        /// Checks the same skill id that node12 cast: IsCastSkillOver true maps to BT_SUCCESS and
        /// false maps to BT_FAILURE.
        /// </summary>
        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            bool result = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(method_p0);
            bool opr = true;
            EBTStatus opl_exp = (result == opr) ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
            return opl_exp;
        }
    }

    /// <summary>
    /// First step of fallback sequence node6. Stand's status is returned unchanged, and the Noop
    /// after it lets node6 succeed whenever Stand succeeds.
    /// </summary>
    internal class Action_bt_baixiang_boss_node15 : Action
    {
        public Action_bt_baixiang_boss_node15() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
            return result;
        }
    }

    #region BehaviorTree Creator
    static public class bt_baixiang_boss
    {
        /// <summary>
        /// Builds the tree top-down. Each node gets its class name string and the id that matches
        /// its class name, is attached with AddChild, and then has its HasEvents flag ORed into its
        /// parent. Returns true unconditionally.
        /// </summary>
        static public bool build_behavior_tree(BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("baixiang_boss");
            // Declares the int variable par_SkillID with default 0, which node8 writes and the
            // attack nodes read.
            bt.AddPar("int", "par_SkillID", "0", "");
            DecoratorLoopUntil_bt_baixiang_boss_node0 node0 = new DecoratorLoopUntil_bt_baixiang_boss_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            bt.AddChild(node0);
            {
                Sequence node1 = new Sequence();
                node1.SetClassNameString("Sequence");
                node1.SetId(1);
                node0.AddChild(node1);
                Condition_bt_baixiang_boss_node2 node2 = new Condition_bt_baixiang_boss_node2();
                node2.SetClassNameString("Condition");
                node2.SetId(2);
                node1.AddChild(node2);
                node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
                DecoratorAlwaysSuccess_bt_baixiang_boss_node3 node3 = new DecoratorAlwaysSuccess_bt_baixiang_boss_node3();
                node3.SetClassNameString("DecoratorAlwaysSuccess");
                node3.SetId(3);
                node1.AddChild(node3);
                {
                    // Child order matters: attack sequence node5 is tried first, and stand
                    // sequence node6 runs only when node5 fails.
                    Selector node4 = new Selector();
                    node4.SetClassNameString("Selector");
                    node4.SetId(4);
                    node3.AddChild(node4);
                    {
                        Sequence node5 = new Sequence();
                        node5.SetClassNameString("Sequence");
                        node5.SetId(5);
                        node4.AddChild(node5);
                        Action_bt_baixiang_boss_node7 node7 = new Action_bt_baixiang_boss_node7();
                        node7.SetClassNameString("Action");
                        node7.SetId(7);
                        node5.AddChild(node7);
                        node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
                        Assignment_bt_baixiang_boss_node8 node8 = new Assignment_bt_baixiang_boss_node8();
                        node8.SetClassNameString("Assignment");
                        node8.SetId(8);
                        node5.AddChild(node8);
                        node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
                        Action_bt_baixiang_boss_node9 node9 = new Action_bt_baixiang_boss_node9();
                        node9.SetClassNameString("Action");
                        node9.SetId(9);
                        node5.AddChild(node9);
                        node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
                        Action_bt_baixiang_boss_node10 node10 = new Action_bt_baixiang_boss_node10();
                        node10.SetClassNameString("Action");
                        node10.SetId(10);
                        node5.AddChild(node10);
                        node5.SetHasEvents(node5.HasEvents() | node10.HasEvents());
                        Wait_bt_baixiang_boss_node11 node11 = new Wait_bt_baixiang_boss_node11();
                        node11.SetClassNameString("Wait");
                        node11.SetId(11);
                        node5.AddChild(node11);
                        node5.SetHasEvents(node5.HasEvents() | node11.HasEvents());
                        Action_bt_baixiang_boss_node12 node12 = new Action_bt_baixiang_boss_node12();
                        node12.SetClassNameString("Action");
                        node12.SetId(12);
                        node5.AddChild(node12);
                        node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
                        DecoratorLoopUntil_bt_baixiang_boss_node13 node13 = new DecoratorLoopUntil_bt_baixiang_boss_node13();
                        node13.SetClassNameString("DecoratorLoopUntil");
                        node13.SetId(13);
                        node5.AddChild(node13);
                        {
                            Condition_bt_baixiang_boss_node14 node14 = new Condition_bt_baixiang_boss_node14();
                            node14.SetClassNameString("Condition");
                            node14.SetId(14);
                            node13.AddChild(node14);
                            node13.SetHasEvents(node13.HasEvents() | node14.HasEvents());
                        }
                        // node13's flag is final only after node14's flag is ORed in, so node5
                        // reads it here and not earlier. The same bottom-up order carries every
                        // flag up to bt.
                        node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
                        node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
                        Sequence node6 = new Sequence();
                        node6.SetClassNameString("Sequence");
                        node6.SetId(6);
                        node4.AddChild(node6);
                        Action_bt_baixiang_boss_node15 node15 = new Action_bt_baixiang_boss_node15();
                        node15.SetClassNameString("Action");
                        node15.SetId(15);
                        node6.AddChild(node15);
                        node6.SetHasEvents(node6.HasEvents() | node15.HasEvents());
                        Noop node16 = new Noop();
                        node16.SetClassNameString("Noop");
                        node16.SetId(16);
                        node6.AddChild(node16);
                        node6.SetHasEvents(node6.HasEvents() | node16.HasEvents());
                        node4.SetHasEvents(node4.HasEvents() | node6.HasEvents());
                    }
                    node3.SetHasEvents(node3.HasEvents() | node4.HasEvents());
                }
                node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
                node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
                bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());
            }
            return true;
        }
    }
    #endregion BehaviorTree Creator
}
