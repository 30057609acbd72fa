/*
 * Builds the monster_boss behavior tree and its node classes. A root loop repeats while the agent
 * is alive, and each round a selector either runs an attack sequence or, if that fails, stands and
 * waits. The attack sequence checks CanAttack against the local player and stores the result of
 * ChooseSkillWithEvent in par_SkillID. It then sets the target, moves with BossRunToAttackPos,
 * waits, casts with ToutuoBossCastSkill and polls until the cast is over. Those two boss methods
 * require a RENNOTIA.MonsterBossAgent, while the other nodes only need an ActorAgent.
 */
using System;


namespace behaviac
{
    /// <summary>
    /// Root loop: GetCount -1 removes the count limit, and m_until false stops it at the first
    /// BT_FAILURE from sequence node1. Trace: an alive agent makes node2 succeed, node3 always
    /// succeeds and the loop repeats; a dead agent makes node2 fail and the loop ends.
    /// </summary>
    internal class DecoratorLoopUntil_bt_monster_boss_node0 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_boss_node0() {
          m_bDecorateWhenChildEnds = true;
          m_until = false;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }

    /// <summary>
    /// IsDeath() false gives BT_SUCCESS and true gives BT_FAILURE; this is the only way sequence
    /// node1 can fail.
    /// </summary>
    internal class Condition_bt_monster_boss_node2 : Condition
    {
        public Condition_bt_monster_boss_node2() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            bool result = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
            bool opr = false;
            EBTStatus opl_exp = (result == opr) ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
            return opl_exp;
        }
    }

    /// <summary>
    /// Turns any result of selector node4 into success, so failing both the attack branch and the
    /// stand branch never stops the root loop.
    /// </summary>
    internal class DecoratorAlwaysSuccess_bt_monster_boss_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_monster_boss_node3() {
            m_bDecorateWhenChildEnds = false;
        }
    }

    /// <summary>
    /// Gate of attack sequence node5: a BT_FAILURE from CanAttack for the local-player type sends
    /// the selector to stand sequence node6.
    /// </summary>
    internal class Action_bt_monster_boss_node7 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_monster_boss_node7() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Calls ChooseSkillWithEvent and stores its result as par_SkillID under id 1110486791, always
    /// returning BT_SUCCESS. Nodes 12, 15, 9 and 17 read it with that id, so this node must run
    /// before them.
    /// </summary>
    internal class Assignment_bt_monster_boss_node8 : Assignment
    {
        public Assignment_bt_monster_boss_node8() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = EBTStatus.BT_SUCCESS;
            int result_exp;
            result_exp = ((RENNOTIA.ActorAgent)pAgent).ChooseSkillWithEvent();
            pAgent.SetVariable<int>("par_SkillID", (int)(result_exp), 1110486791);
            return result;
        }
    }

    /// <summary>
    /// Sets the local player as the attack target for the stored skill id and returns
    /// SetAttackTarget's status.
    /// </summary>
    internal class Action_bt_monster_boss_node12 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_monster_boss_node12() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p1;
            method_p1 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, method_p1);
            return result;
        }
    }

    /// <summary>
    /// Moves with MonsterBossAgent.BossRunToAttackPos for the stored skill; the agent must be a
    /// MonsterBossAgent or the cast throws InvalidCastException.
    /// </summary>
    internal class Action_bt_monster_boss_node15 : Action
    {
        public Action_bt_monster_boss_node15() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.MonsterBossAgent)pAgent).BossRunToAttackPos(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Fixed wait of 10 between reaching the attack position and casting.
    /// </summary>
    internal class Wait_bt_monster_boss_node13 : Wait
    {
        public Wait_bt_monster_boss_node13() {
          m_ignoreTimeScale = false;
        }

        protected override float GetTime(Agent pAgent) {
            return 10f;
        }
    }

    /// <summary>
    /// Casts the stored skill with MonsterBossAgent.ToutuoBossCastSkill; loop node16 then waits for
    /// IsCastSkillOver on the same id.
    /// </summary>
    internal class Action_bt_monster_boss_node9 : Action
    {
        public Action_bt_monster_boss_node9() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.MonsterBossAgent)pAgent).ToutuoBossCastSkill(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Repeats condition node17 with no count limit until it succeeds (m_until true). The attack
    /// sequence cannot finish while the cast is still reported as running.
    /// </summary>
    internal class DecoratorLoopUntil_bt_monster_boss_node16 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_monster_boss_node16() {
          m_bDecorateWhenChildEnds = true;
          m_until = true;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }

    /// <summary>
    /// IsCastSkillOver true for the stored skill gives BT_SUCCESS and ends loop node16; false gives
    /// BT_FAILURE, so the loop checks again.
    /// </summary>
    internal class Condition_bt_monster_boss_node17 : Condition
    {
        public Condition_bt_monster_boss_node17() {
        }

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
    /// First step of fallback sequence node6, which runs when the attack sequence fails. Stand's
    /// status is returned unchanged, and a failure skips wait node11.
    /// </summary>
    internal class Action_bt_monster_boss_node10 : Action
    {
        public Action_bt_monster_boss_node10() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
            return result;
        }
    }

    /// <summary>
    /// Fixed wait of 10 after standing, so an idle round lasts that long before the root loop
    /// reruns the alive check and the attack branch.
    /// </summary>
    internal class Wait_bt_monster_boss_node11 : Wait
    {
        public Wait_bt_monster_boss_node11() {
          m_ignoreTimeScale = false;
        }

        protected override float GetTime(Agent pAgent) {
            return 10f;
        }
    }

    #region BehaviorTree Creator
    static public class bt_monster_boss
    {
        /// <summary>
        /// Creates each node, gives it its class name string and matching id, and attaches it with
        /// AddChild. It then ORs the child's HasEvents flag into the parent, so the flag reaches
        /// bt. Returns true unconditionally.
        /// </summary>
        static public bool build_behavior_tree(BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("monster_boss");
            // Declares the int par_SkillID with default 0; node8 writes it by this name, and the
            // later attack nodes read it by id.
            bt.AddPar("int", "par_SkillID", "0", "");
            DecoratorLoopUntil_bt_monster_boss_node0 node0 = new DecoratorLoopUntil_bt_monster_boss_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            bt.AddChild(node0);
            {
                Sequence node1 = new Sequence();
                node1.SetClassNameString("Sequence");
                node1.SetId(1);
                node0.AddChild(node1);
                Condition_bt_monster_boss_node2 node2 = new Condition_bt_monster_boss_node2();
                node2.SetClassNameString("Condition");
                node2.SetId(2);
                node1.AddChild(node2);
                node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
                DecoratorAlwaysSuccess_bt_monster_boss_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_boss_node3();
                node3.SetClassNameString("DecoratorAlwaysSuccess");
                node3.SetId(3);
                node1.AddChild(node3);
                {
                    // Tries attack sequence node5 first and falls back to stand sequence node6
                    // only when node5 fails.
                    Selector node4 = new Selector();
                    node4.SetClassNameString("Selector");
                    node4.SetId(4);
                    node3.AddChild(node4);
                    {
                        Sequence node5 = new Sequence();
                        node5.SetClassNameString("Sequence");
                        node5.SetId(5);
                        node4.AddChild(node5);
                        Action_bt_monster_boss_node7 node7 = new Action_bt_monster_boss_node7();
                        node7.SetClassNameString("Action");
                        node7.SetId(7);
                        node5.AddChild(node7);
                        node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
                        Assignment_bt_monster_boss_node8 node8 = new Assignment_bt_monster_boss_node8();
                        node8.SetClassNameString("Assignment");
                        node8.SetId(8);
                        node5.AddChild(node8);
                        node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
                        Action_bt_monster_boss_node12 node12 = new Action_bt_monster_boss_node12();
                        node12.SetClassNameString("Action");
                        node12.SetId(12);
                        node5.AddChild(node12);
                        node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
                        Action_bt_monster_boss_node15 node15 = new Action_bt_monster_boss_node15();
                        node15.SetClassNameString("Action");
                        node15.SetId(15);
                        node5.AddChild(node15);
                        node5.SetHasEvents(node5.HasEvents() | node15.HasEvents());
                        Wait_bt_monster_boss_node13 node13 = new Wait_bt_monster_boss_node13();
                        node13.SetClassNameString("Wait");
                        node13.SetId(13);
                        node5.AddChild(node13);
                        node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
                        Action_bt_monster_boss_node9 node9 = new Action_bt_monster_boss_node9();
                        node9.SetClassNameString("Action");
                        node9.SetId(9);
                        node5.AddChild(node9);
                        node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
                        DecoratorLoopUntil_bt_monster_boss_node16 node16 = new DecoratorLoopUntil_bt_monster_boss_node16();
                        node16.SetClassNameString("DecoratorLoopUntil");
                        node16.SetId(16);
                        node5.AddChild(node16);
                        {
                            Condition_bt_monster_boss_node17 node17 = new Condition_bt_monster_boss_node17();
                            node17.SetClassNameString("Condition");
                            node17.SetId(17);
                            node16.AddChild(node17);
                            node16.SetHasEvents(node16.HasEvents() | node17.HasEvents());
                        }
                        node5.SetHasEvents(node5.HasEvents() | node16.HasEvents());
                        node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
                        Sequence node6 = new Sequence();
                        node6.SetClassNameString("Sequence");
                        node6.SetId(6);
                        node4.AddChild(node6);
                        Action_bt_monster_boss_node10 node10 = new Action_bt_monster_boss_node10();
                        node10.SetClassNameString("Action");
                        node10.SetId(10);
                        node6.AddChild(node10);
                        node6.SetHasEvents(node6.HasEvents() | node10.HasEvents());
                        Wait_bt_monster_boss_node11 node11 = new Wait_bt_monster_boss_node11();
                        node11.SetClassNameString("Wait");
                        node11.SetId(11);
                        node6.AddChild(node11);
                        node6.SetHasEvents(node6.HasEvents() | node11.HasEvents());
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
