/*
 * Builds the monster_Shixiang behaviour tree and defines the node subclasses it creates. It is a
 * short loop that keeps a live actor cycling through attack rounds against the local player. Each
 * round checks that the player can be attacked, chooses and stores a skill id, targets the player,
 * waits, casts the skill, and polls until the cast is over. There is no step that moves toward an
 * attack position, and the fallback branch only makes the actor stand. The assignment node writes
 * the shared skill id, and the target, cast and poll nodes read it, so the assignment has to come
 * first.
 */
using UnityEngine;

namespace behaviac
{
public static class bt_monster_Shixiang
{
	/// <summary>
	/// Fills the given tree in place and returns true. Here node ids follow creation order, but run
	/// order still comes from the AddChild calls.
	/// </summary>
	public static bool build_behavior_tree(BehaviorTree bt)
	{
		bt.SetClassNameString("BehaviorTree");
		bt.SetId(-1);
		bt.SetName("monster_Shixiang");
		// The only tree parameter. It stays 0 until the assignment node stores a chosen skill.
		bt.AddPar("int", "par_SkillID", "0", "");
		DecoratorLoopUntil_bt_monster_Shixiang_node0 node0 = new DecoratorLoopUntil_bt_monster_Shixiang_node0();
		node0.SetClassNameString("DecoratorLoopUntil");
		node0.SetId(0);
		bt.AddChild(node0);
		{
			Sequence node1 = new Sequence();
			node1.SetClassNameString("Sequence");
			node1.SetId(1);
			node0.AddChild(node1);
			{
				Condition_bt_monster_Shixiang_node2 node2 = new Condition_bt_monster_Shixiang_node2();
				node2.SetClassNameString("Condition");
				node2.SetId(2);
				node1.AddChild(node2);
				// The HasEvents flag is ORed upward right after each child is added, so a parent
				// knows whether any node beneath it handles events.
				node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
			}
			{
				// Makes the round count as success even when both branches fail, so the root
				// loop's sequence does not fail on that account.
				DecoratorAlwaysSuccess_bt_monster_Shixiang_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_Shixiang_node3();
				node3.SetClassNameString("DecoratorAlwaysSuccess");
				node3.SetId(3);
				node1.AddChild(node3);
				{
					// The attack sequence runs first. Node 13 runs only when some attack step
					// fails.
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
							// Stops the round early, before a skill is chosen, when CanAttack does
							// not succeed.
							Action_bt_monster_Shixiang_node6 node6 = new Action_bt_monster_Shixiang_node6();
							node6.SetClassNameString("Action");
							node6.SetId(6);
							node5.AddChild(node6);
							node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
						}
						{
							// Has to precede nodes 8, 10 and 12, which read the stored skill id.
							Assignment_bt_monster_Shixiang_node7 node7 = new Assignment_bt_monster_Shixiang_node7();
							node7.SetClassNameString("Assignment");
							node7.SetId(7);
							node5.AddChild(node7);
							node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
						}
						{
							Action_bt_monster_Shixiang_node8 node8 = new Action_bt_monster_Shixiang_node8();
							node8.SetClassNameString("Action");
							node8.SetId(8);
							node5.AddChild(node8);
							node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
						}
						{
							// Target selection is followed directly by this wait, then the cast.
							Wait_bt_monster_Shixiang_node9 node9 = new Wait_bt_monster_Shixiang_node9();
							node9.SetClassNameString("Wait");
							node9.SetId(9);
							node5.AddChild(node9);
							node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
						}
						{
							Action_bt_monster_Shixiang_node10 node10 = new Action_bt_monster_Shixiang_node10();
							node10.SetClassNameString("Action");
							node10.SetId(10);
							node5.AddChild(node10);
							node5.SetHasEvents(node5.HasEvents() | node10.HasEvents());
						}
						{
							// Keeps the round from finishing until the stored skill's cast is
							// over.
							DecoratorLoopUntil_bt_monster_Shixiang_node11 node11 = new DecoratorLoopUntil_bt_monster_Shixiang_node11();
							node11.SetClassNameString("DecoratorLoopUntil");
							node11.SetId(11);
							node5.AddChild(node11);
							{
								Condition_bt_monster_Shixiang_node12 node12 = new Condition_bt_monster_Shixiang_node12();
								node12.SetClassNameString("Condition");
								node12.SetId(12);
								node11.AddChild(node12);
								node11.SetHasEvents(node11.HasEvents() | node12.HasEvents());
							}
							node5.SetHasEvents(node5.HasEvents() | node11.HasEvents());
						}
						node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
					}
					{
						// Fallback made of a single Stand action.
						Sequence node13 = new Sequence();
						node13.SetClassNameString("Sequence");
						node13.SetId(13);
						node4.AddChild(node13);
						{
							Action_bt_monster_Shixiang_node14 node14 = new Action_bt_monster_Shixiang_node14();
							node14.SetClassNameString("Action");
							node14.SetId(14);
							node13.AddChild(node14);
							node13.SetHasEvents(node13.HasEvents() | node14.HasEvents());
						}
						node4.SetHasEvents(node4.HasEvents() | node13.HasEvents());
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
/// Root loop with count -1, so it has no iteration limit. m_until false means it stops once its
/// child fails, which the death check brings about when the actor dies.
/// </summary>
class DecoratorLoopUntil_bt_monster_Shixiang_node0 : DecoratorLoopUntil
{
	public DecoratorLoopUntil_bt_monster_Shixiang_node0()
	{
		m_bDecorateWhenChildEnds = true;
		
		
		m_until = false;
	}

	protected override int GetCount(Agent pAgent)
	{
		return -1;
	}}


class Condition_bt_monster_Shixiang_node2 : Condition
{
	public Condition_bt_monster_Shixiang_node2()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Succeeds for a live actor and fails once IsDeath() returns true.
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
		bool opr_constvalue = (bool)(bool)(false);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


class DecoratorAlwaysSuccess_bt_monster_Shixiang_node3 : DecoratorAlwaysSuccess
{
	public DecoratorAlwaysSuccess_bt_monster_Shixiang_node3()
	{
		m_bDecorateWhenChildEnds = false;
	}
}

class Action_bt_monster_Shixiang_node6 : Action
{
	/// <summary>
	/// Target type for CanAttack, fixed to AT_LOCAL_PLAYER by the constructor.
	/// </summary>
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Shixiang_node6()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
		return result;
	}
}


class Assignment_bt_monster_Shixiang_node7 : Assignment
{
	public Assignment_bt_monster_Shixiang_node7()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Success is reported no matter which id ChooseSkill returns.
		EBTStatus opr_status = (EBTStatus)(EBTStatus.BT_SUCCESS);
		int local_m1 = (int)(int)(((RENNOTIA.ActorAgent)pAgent).ChooseSkill());
		// Readers find this value only by the numeric id passed here, so the id must match theirs.
		pAgent.SetVariable<int>("par_SkillID", local_m1, 1110486791u);
		return opr_status;
	}
}


class Action_bt_monster_Shixiang_node8 : Action
{
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Shixiang_node8()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Targets the local player with the stored skill and passes the agent's status through.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, local_m0);
		return result;
	}
}


class Wait_bt_monster_Shixiang_node9 : Wait
{
	public Wait_bt_monster_Shixiang_node9()
	{
		m_ignoreTimeScale = false;
		
		
		
	}

	protected override float GetTime(Agent pAgent)
	{
		// A fixed duration on every run. The wait is not set to ignore the time scale.
		return 10;
	}
}


class Action_bt_monster_Shixiang_node10 : Action
{
	public Action_bt_monster_Shixiang_node10()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Casts using the stored skill id. A failure ends the attack sequence and sends the
		// selector to Stand.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(local_m0);
		return result;
	}
}


/// <summary>
/// m_until true means it repeats its condition until the condition succeeds, and count -1 puts no
/// cap on the repeats.
/// </summary>
class DecoratorLoopUntil_bt_monster_Shixiang_node11 : DecoratorLoopUntil
{
	public DecoratorLoopUntil_bt_monster_Shixiang_node11()
	{
		m_bDecorateWhenChildEnds = true;
		
		
		m_until = true;
	}

	protected override int GetCount(Agent pAgent)
	{
		return -1;
	}}


class Condition_bt_monster_Shixiang_node12 : Condition
{
	public Condition_bt_monster_Shixiang_node12()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Same stored id as the cast. Success releases the polling loop.
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(local_m0);
		bool opr_constvalue = (bool)(bool)(true);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


class Action_bt_monster_Shixiang_node14 : Action
{
	public Action_bt_monster_Shixiang_node14()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Runs whenever the attack sequence fails.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
		return result;
	}
}

}
