/*
 * Builds the monster_Patrol behavior tree and defines two of its node classes; the other node
 * classes are in bt_monster_Patrol_nodes.cs. The tree repeats a sequence made of an alive check
 * and an always-succeeding selector. The selector's first branch attacks the local player, and its
 * second moves the agent on patrol. The attack branch passes par_SkillID and par_SkillCDCoolTime
 * from node to node, so the assignments that write them must stay before the nodes that read them.
 */
using UnityEngine;

namespace behaviac
{
public static class bt_monster_Patrol
{
	/// <summary>
	/// Declares five tree variables and then builds the nodes. Each nested block adds one node and
	/// ORs its HasEvents flag into its parent, so the root's flag reflects the whole tree. Returns
	/// true unconditionally.
	/// </summary>
	public static bool build_behavior_tree(BehaviorTree bt)
	{
		bt.SetClassNameString("BehaviorTree");
		bt.SetId(-1);
		bt.SetName("monster_Patrol");
		bt.AddPar("int", "par_SkillID", "0", "");
		bt.AddPar("int", "par_randomAngle", "0", "");
		bt.AddPar("float", "par_randomRange", "0", "");
		bt.AddPar("UnityEngine.Vector3", "par_vDestPos", "{kEpsilon=0;x=0;y=0;z=0;}", "");
		// par_SkillCDCoolTime is written by node14 and read by wait node13 as its duration. It is
		// declared as a float because node13 unboxes the value with a (float) cast.
		bt.AddPar("float", "par_SkillCDCoolTime", "0", "");
		DecoratorLoopUntil_bt_monster_Patrol_node0 node0 = new DecoratorLoopUntil_bt_monster_Patrol_node0();
		node0.SetClassNameString("DecoratorLoopUntil");
		node0.SetId(0);
		bt.AddChild(node0);
		{
			Sequence node1 = new Sequence();
			node1.SetClassNameString("Sequence");
			node1.SetId(1);
			node0.AddChild(node1);
			{
				Condition_bt_monster_Patrol_node2 node2 = new Condition_bt_monster_Patrol_node2();
				node2.SetClassNameString("Condition");
				node2.SetId(2);
				node1.AddChild(node2);
				node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
			}
			{
				DecoratorAlwaysSuccess_bt_monster_Patrol_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_Patrol_node3();
				node3.SetClassNameString("DecoratorAlwaysSuccess");
				node3.SetId(3);
				node1.AddChild(node3);
				{
					Selector node4 = new Selector();
					node4.SetClassNameString("Selector");
					node4.SetId(4);
					node3.AddChild(node4);
					{
						Sequence node5 = new Sequence();
						node5.SetClassNameString("Sequence");
						node5.SetId(5);
						node4.AddChild(node5);
						{
							Action_bt_monster_Patrol_node7 node7 = new Action_bt_monster_Patrol_node7();
							node7.SetClassNameString("Action");
							node7.SetId(7);
							node5.AddChild(node7);
							node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
						}
						{
							Assignment_bt_monster_Patrol_node18 node18 = new Assignment_bt_monster_Patrol_node18();
							node18.SetClassNameString("Assignment");
							node18.SetId(18);
							node5.AddChild(node18);
							node5.SetHasEvents(node5.HasEvents() | node18.HasEvents());
						}
						{
							Action_bt_monster_Patrol_node12 node12 = new Action_bt_monster_Patrol_node12();
							node12.SetClassNameString("Action");
							node12.SetId(12);
							node5.AddChild(node12);
							node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
						}
						{
							Action_bt_monster_Patrol_node8 node8 = new Action_bt_monster_Patrol_node8();
							node8.SetClassNameString("Action");
							node8.SetId(8);
							node5.AddChild(node8);
							node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
						}
						{
							Assignment_bt_monster_Patrol_node14 node14 = new Assignment_bt_monster_Patrol_node14();
							node14.SetClassNameString("Assignment");
							node14.SetId(14);
							node5.AddChild(node14);
							node5.SetHasEvents(node5.HasEvents() | node14.HasEvents());
						}
						{
							// node13 sits after node14 so that it waits for the cooldown time
							// node14 has just stored. For example, if QuerySkillCDOverTime returns
							// 2.5, the sequence pauses for 2.5 before node9 casts.
							Wait_bt_monster_Patrol_node13 node13 = new Wait_bt_monster_Patrol_node13();
							node13.SetClassNameString("Wait");
							node13.SetId(13);
							node5.AddChild(node13);
							node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
						}
						{
							Action_bt_monster_Patrol_node9 node9 = new Action_bt_monster_Patrol_node9();
							node9.SetClassNameString("Action");
							node9.SetId(9);
							node5.AddChild(node9);
							node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
						}
						{
							DecoratorLoopUntil_bt_monster_Patrol_node16 node16 = new DecoratorLoopUntil_bt_monster_Patrol_node16();
							node16.SetClassNameString("DecoratorLoopUntil");
							node16.SetId(16);
							node5.AddChild(node16);
							{
								Condition_bt_monster_Patrol_node17 node17 = new Condition_bt_monster_Patrol_node17();
								node17.SetClassNameString("Condition");
								node17.SetId(17);
								node16.AddChild(node17);
								node16.SetHasEvents(node16.HasEvents() | node17.HasEvents());
							}
							node5.SetHasEvents(node5.HasEvents() | node16.HasEvents());
						}
						node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
					}
					{
						// Second selector branch, reached when any step of attack sequence node5
						// fails. It is a selector with one child, so its result is node23's
						// result.
						Selector node6 = new Selector();
						node6.SetClassNameString("Selector");
						node6.SetId(6);
						node4.AddChild(node6);
						{
							Action_bt_monster_Patrol_node23 node23 = new Action_bt_monster_Patrol_node23();
							node23.SetClassNameString("Action");
							node23.SetId(23);
							node6.AddChild(node23);
							node6.SetHasEvents(node6.HasEvents() | node23.HasEvents());
						}
						node4.SetHasEvents(node4.HasEvents() | node6.HasEvents());
					}
					node3.SetHasEvents(node3.HasEvents() | node4.HasEvents());
				}
				node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
			}
			node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
		}
		bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());
		return true;
	}
}

/// <summary>
/// Ends loop node16: it reads par_SkillID by its id and succeeds when IsCastSkillOver returns true
/// for that skill. Otherwise it fails, so the loop polls again.
/// </summary>
class Condition_bt_monster_Patrol_node17 : Condition
{
	public Condition_bt_monster_Patrol_node17()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(local_m0);
		bool opr_constvalue = (bool)(bool)(true);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


/// <summary>
/// Patrol fallback: casts the agent to MonsterPatrolAgent and returns MoveOnPatrolState's status
/// for the local-player actor type, which becomes the result of selector node6.
/// </summary>
class Action_bt_monster_Patrol_node23 : Action
{
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Patrol_node23()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = ((RENNOTIA.MonsterPatrolAgent)pAgent).MoveOnPatrolState(method_p0);
		return result;
	}
}

}
