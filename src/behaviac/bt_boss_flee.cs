/*
 * Builds a looping behavior tree for a boss that flees when it can and otherwise attacks, together
 * with the node classes it uses. The root loop reruns a sequence that checks the agent is alive
 * and then runs a selector. The selector tries a flee branch of BossFleeMove plus a wait first,
 * and only if that fails does it run the attack branch. The attack branch picks a skill into
 * par_SkillID, sets a target, moves into range, waits, casts and polls until the cast ends. Every
 * action, condition and assignment node casts the agent to RENNOTIA.ActorAgent, so the tree needs
 * an agent of that type.
 */
using System;


namespace behaviac
{
    /// <summary>
    /// Root loop: GetCount -1 gives no count limit, and m_until false stops it only when its child
    /// returns BT_FAILURE. Trace: while the agent is alive, node2 succeeds, node3 always succeeds,
    /// sequence node1 succeeds and the loop runs again. Once the agent is dead, node2 fails, node1
    /// fails and the loop ends.
    /// </summary>
    internal class DecoratorLoopUntil_bt_boss_flee_node0 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_boss_flee_node0() {
          m_bDecorateWhenChildEnds = true;
          m_until = false;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }

    /// <summary>
    /// The only child of node1 that can make it fail: IsDeath() false gives BT_SUCCESS, while true
    /// gives BT_FAILURE and ends the root loop.
    /// </summary>
    internal class Condition_bt_boss_flee_node2 : Condition
    {
        public Condition_bt_boss_flee_node2() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            bool result = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
            bool opr = false;
            EBTStatus opl_exp = (result == opr) ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
            return opl_exp;
        }
    }

    /// <summary>
    /// Keeps node1 from failing when both selector branches fail. A round that neither flees nor
    /// attacks still counts as success, and the root loop continues.
    /// </summary>
    internal class DecoratorAlwaysSuccess_bt_boss_flee_node3 : DecoratorAlwaysSuccess
    {
        public DecoratorAlwaysSuccess_bt_boss_flee_node3() {
            m_bDecorateWhenChildEnds = false;
        }
    }

    /// <summary>
    /// First step of the flee branch, and its status decides the branch. BT_FAILURE sends the
    /// selector to attack sequence node6, and success carries on to wait node22.
    /// </summary>
    internal class Action_bt_boss_flee_node21 : Action
    {
        public Action_bt_boss_flee_node21() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).BossFleeMove();
            return result;
        }
    }

    /// <summary>
    /// Constant wait of 10 after a flee move; sequence node5, and with it the selector, succeeds
    /// only after this wait ends.
    /// </summary>
    internal class Wait_bt_boss_flee_node22 : Wait
    {
        public Wait_bt_boss_flee_node22() {
          m_ignoreTimeScale = false;
        }

        protected override float GetTime(Agent pAgent) {
            return 10f;
        }
    }

    /// <summary>
    /// Gate of attack sequence node6: the CanAttack status for the local-player type is returned as
    /// is, and a failure skips every later attack step.
    /// </summary>
    internal class Action_bt_boss_flee_node7 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_boss_flee_node7() {
          method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Calls ActorAgent.BossChooseSkill and stores its result as par_SkillID under id 1110486791,
    /// always returning BT_SUCCESS. Nodes 12, 15, 9 and 17 read the value back with that id, so
    /// this node must stay ahead of them in node6.
    /// </summary>
    internal class Assignment_bt_boss_flee_node18 : Assignment
    {
        public Assignment_bt_boss_flee_node18() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            EBTStatus result = EBTStatus.BT_SUCCESS;
            int result_exp;
            result_exp = ((RENNOTIA.ActorAgent)pAgent).BossChooseSkill();
            pAgent.SetVariable<int>("par_SkillID", (int)(result_exp), 1110486791);
            return result;
        }
    }

    /// <summary>
    /// Passes ActorType.AT_NONE, not the AT_LOCAL_PLAYER that node7 uses with CanAttack, to
    /// SetAttackTarget together with the stored skill id; the call's status becomes the node's
    /// result.
    /// </summary>
    internal class Action_bt_boss_flee_node12 : Action
    #region Parameters
    {
        private RENNOTIA.ActorType method_p0;
    #endregion Parameters
        public Action_bt_boss_flee_node12() {
          method_p0 = RENNOTIA.ActorType.AT_NONE;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p1;
            method_p1 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, method_p1);
            return result;
        }
    }

    /// <summary>
    /// Moves toward the attack position for the stored skill with the generic
    /// ActorAgent.RunToAttackPos. Its status is returned unchanged, so a failure ends node6 before
    /// the wait.
    /// </summary>
    internal class Action_bt_boss_flee_node15 : Action
    {
        public Action_bt_boss_flee_node15() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).RunToAttackPos(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Fixed wait of 10 between reaching the attack position and casting.
    /// </summary>
    internal class Wait_bt_boss_flee_node13 : Wait
    {
        public Wait_bt_boss_flee_node13() {
          m_ignoreTimeScale = false;
        }

        protected override float GetTime(Agent pAgent) {
            return 10f;
        }
    }

    /// <summary>
    /// Starts casting the stored skill; loop node16 then holds the sequence until that cast
    /// finishes.
    /// </summary>
    internal class Action_bt_boss_flee_node9 : Action
    {
        public Action_bt_boss_flee_node9() {
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus) {
            int method_p0;
            method_p0 = (int)(pAgent.GetVariable(1110486791));
            EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(method_p0);
            return result;
        }
    }

    /// <summary>
    /// Reruns condition node17 with no count limit (GetCount -1) until it succeeds (m_until true).
    /// Sequence node6 therefore stays on the cast until IsCastSkillOver reports true for the stored
    /// skill.
    /// </summary>
    internal class DecoratorLoopUntil_bt_boss_flee_node16 : DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_boss_flee_node16() {
          m_bDecorateWhenChildEnds = true;
          m_until = true;
        }

        protected override int GetCount(Agent pAgent) {
            return -1;
        }
    }

    internal class Condition_bt_boss_flee_node17 : Condition
    {
        public Condition_bt_boss_flee_node17() {
        }

        /// <summary>
        /// Reads the same skill id by its numeric id; true maps to BT_SUCCESS and ends loop node16,
        /// while false maps to BT_FAILURE and the loop checks again.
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

    #region BehaviorTree Creator
    static public class bt_boss_flee
    {
        /// <summary>
        /// Adds nodes parent-first, with ids that match their class names. After adding each child
        /// it ORs that child's HasEvents flag into its parent, so the flag reaches bt. Returns true
        /// unconditionally.
        /// </summary>
        static public bool build_behavior_tree(BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("boss_flee");
            // Declares the int par_SkillID with default 0; the name must match the string that
            // node18 passes to SetVariable.
            bt.AddPar("int", "par_SkillID", "0", "");
            DecoratorLoopUntil_bt_boss_flee_node0 node0 = new DecoratorLoopUntil_bt_boss_flee_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            bt.AddChild(node0);
            {
                Sequence node1 = new Sequence();
                node1.SetClassNameString("Sequence");
                node1.SetId(1);
                node0.AddChild(node1);
                Condition_bt_boss_flee_node2 node2 = new Condition_bt_boss_flee_node2();
                node2.SetClassNameString("Condition");
                node2.SetId(2);
                node1.AddChild(node2);
                node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
                DecoratorAlwaysSuccess_bt_boss_flee_node3 node3 = new DecoratorAlwaysSuccess_bt_boss_flee_node3();
                node3.SetClassNameString("DecoratorAlwaysSuccess");
                node3.SetId(3);
                node1.AddChild(node3);
                {
                    // Selector order matters: flee sequence node5 is tried first, so attack
                    // sequence node6 runs only on a round where node5 fails.
                    Selector node4 = new Selector();
                    node4.SetClassNameString("Selector");
                    node4.SetId(4);
                    node3.AddChild(node4);
                    {
                        Sequence node5 = new Sequence();
                        node5.SetClassNameString("Sequence");
                        node5.SetId(5);
                        node4.AddChild(node5);
                        Action_bt_boss_flee_node21 node21 = new Action_bt_boss_flee_node21();
                        node21.SetClassNameString("Action");
                        node21.SetId(21);
                        node5.AddChild(node21);
                        node5.SetHasEvents(node5.HasEvents() | node21.HasEvents());
                        Wait_bt_boss_flee_node22 node22 = new Wait_bt_boss_flee_node22();
                        node22.SetClassNameString("Wait");
                        node22.SetId(22);
                        node5.AddChild(node22);
                        node5.SetHasEvents(node5.HasEvents() | node22.HasEvents());
                        node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
                        Sequence node6 = new Sequence();
                        node6.SetClassNameString("Sequence");
                        node6.SetId(6);
                        node4.AddChild(node6);
                        Action_bt_boss_flee_node7 node7 = new Action_bt_boss_flee_node7();
                        node7.SetClassNameString("Action");
                        node7.SetId(7);
                        node6.AddChild(node7);
                        node6.SetHasEvents(node6.HasEvents() | node7.HasEvents());
                        Assignment_bt_boss_flee_node18 node18 = new Assignment_bt_boss_flee_node18();
                        node18.SetClassNameString("Assignment");
                        node18.SetId(18);
                        node6.AddChild(node18);
                        node6.SetHasEvents(node6.HasEvents() | node18.HasEvents());
                        Action_bt_boss_flee_node12 node12 = new Action_bt_boss_flee_node12();
                        node12.SetClassNameString("Action");
                        node12.SetId(12);
                        node6.AddChild(node12);
                        node6.SetHasEvents(node6.HasEvents() | node12.HasEvents());
                        Action_bt_boss_flee_node15 node15 = new Action_bt_boss_flee_node15();
                        node15.SetClassNameString("Action");
                        node15.SetId(15);
                        node6.AddChild(node15);
                        node6.SetHasEvents(node6.HasEvents() | node15.HasEvents());
                        Wait_bt_boss_flee_node13 node13 = new Wait_bt_boss_flee_node13();
                        node13.SetClassNameString("Wait");
                        node13.SetId(13);
                        node6.AddChild(node13);
                        node6.SetHasEvents(node6.HasEvents() | node13.HasEvents());
                        Action_bt_boss_flee_node9 node9 = new Action_bt_boss_flee_node9();
                        node9.SetClassNameString("Action");
                        node9.SetId(9);
                        node6.AddChild(node9);
                        node6.SetHasEvents(node6.HasEvents() | node9.HasEvents());
                        DecoratorLoopUntil_bt_boss_flee_node16 node16 = new DecoratorLoopUntil_bt_boss_flee_node16();
                        node16.SetClassNameString("DecoratorLoopUntil");
                        node16.SetId(16);
                        node6.AddChild(node16);
                        {
                            Condition_bt_boss_flee_node17 node17 = new Condition_bt_boss_flee_node17();
                            node17.SetClassNameString("Condition");
                            node17.SetId(17);
                            node16.AddChild(node17);
                            node16.SetHasEvents(node16.HasEvents() | node17.HasEvents());
                        }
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
