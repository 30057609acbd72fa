/*
 * Builds the behaviac tree named npc_fight_ex: a root loop whose only child is a Noop, with no
 * conditions, parameters or agent calls.
 */
using behaviac;

namespace behaviac
{
    public static class bt_npc_fight_ex
    {
        public static bool build_behavior_tree(behaviac.BehaviorTree bt) {
            bt.SetClassNameString("BehaviorTree");
            bt.SetId(-1);
            bt.SetName("npc_fight_ex");
            DecoratorLoopUntil_bt_npc_fight_ex_node0 node0 = new DecoratorLoopUntil_bt_npc_fight_ex_node0();
            node0.SetClassNameString("DecoratorLoopUntil");
            node0.SetId(0);
            bt.AddChild(((behaviac.BehaviorNode)(node0)));
            Noop node1 = new Noop();
            node1.SetClassNameString("Noop");
            node1.SetId(1);
            node0.AddChild(((behaviac.BehaviorNode)(node1)));
            node0.SetHasEvents((node0.HasEvents() | node1.HasEvents()));
            bt.SetHasEvents((bt.HasEvents() | node0.HasEvents()));
            return true;
        }
    }
    // DecoratorLoopUntil
    class DecoratorLoopUntil_bt_npc_fight_ex_node0 : behaviac.DecoratorLoopUntil
    {
        public DecoratorLoopUntil_bt_npc_fight_ex_node0()
        {
            this.m_bDecorateWhenChildEnds = true;
            // The Noop succeeds, so with m_until false the loop never meets its failure rule. With
            // the -1 count below, it keeps repeating and the tree stays running.
            this.m_until = false;
        }
        
        protected override int GetCount(behaviac.Agent pAgent)
        {
            return -1;
        }
    }
}
