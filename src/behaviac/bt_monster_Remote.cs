/*
 * Builds the monster_Remote behaviour tree and defines the node subclasses it creates, each
 * calling one RENNOTIA.ActorAgent method or evaluating one check. The root loop repeats while the
 * actor is alive. Each round tries to attack the local player: choose a skill, target the player,
 * and then either reset the attack position or run to it. After that it waits, casts, and polls
 * until the cast ends; otherwise it stands. The stored skill id links the steps, and the position
 * reset also reads a second stored integer. So the assignment node has to run before every node
 * that reads these values.
 */
using UnityEngine;

namespace behaviac
{
public static class bt_monster_Remote
{
	/// <summary>
	/// Fills the given tree in place and always returns true. Siblings run in the order of their
	/// AddChild calls; the ids are not sequential.
	/// </summary>
	public static bool build_behavior_tree(BehaviorTree bt)
	{
		bt.SetClassNameString("BehaviorTree");
		bt.SetId(-1);
		bt.SetName("monster_Remote");
		bt.AddPar("int", "par_SkillID", "0", "");
		// Declares a second integer parameter beside par_SkillID. Both default to 0.
		bt.AddPar("int", "par_fleeCount", "0", "");
		DecoratorLoopUntil_bt_monster_Remote_node0 node0 = new DecoratorLoopUntil_bt_monster_Remote_node0();
		node0.SetClassNameString("DecoratorLoopUntil");
		node0.SetId(0);
		bt.AddChild(node0);
		{
			Sequence node1 = new Sequence();
			node1.SetClassNameString("Sequence");
			node1.SetId(1);
			node0.AddChild(node1);
			{
				Condition_bt_monster_Remote_node2 node2 = new Condition_bt_monster_Remote_node2();
				node2.SetClassNameString("Condition");
				node2.SetId(2);
				node1.AddChild(node2);
				// Each parent ORs in its child's HasEvents flag only after the child's subtree is
				// complete, so the flag reaches the tree from the deepest node upward.
				node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
			}
			{
				// Turns a failure of the whole selector into success, so the root sequence does
				// not fail for that reason and the loop keeps going.
				DecoratorAlwaysSuccess_bt_monster_Remote_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_Remote_node3();
				node3.SetClassNameString("DecoratorAlwaysSuccess");
				node3.SetId(3);
				node1.AddChild(node3);
				{
					// The attack sequence is tried first. The stand sequence runs only if the
					// attack sequence fails.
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
							// A non-success from CanAttack ends the attack sequence before a skill
							// is chosen.
							Action_bt_monster_Remote_node7 node7 = new Action_bt_monster_Remote_node7();
							node7.SetClassNameString("Action");
							node7.SetId(7);
							node5.AddChild(node7);
							node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
						}
						{
							// Has to precede nodes 12, 14, 15, 9 and 17, since each reads the
							// skill id stored here.
							Assignment_bt_monster_Remote_node18 node18 = new Assignment_bt_monster_Remote_node18();
							node18.SetClassNameString("Assignment");
							node18.SetId(18);
							node5.AddChild(node18);
							node5.SetHasEvents(node5.HasEvents() | node18.HasEvents());
						}
						{
							Action_bt_monster_Remote_node12 node12 = new Action_bt_monster_Remote_node12();
							node12.SetClassNameString("Action");
							node12.SetId(12);
							node5.AddChild(node12);
							node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
						}
						{
							// ResetAttackPos is tried first. RunToAttackPos runs only if the reset
							// fails, and the sequence moves on as soon as either one succeeds.
							Selector node8 = new Selector();
							node8.SetClassNameString("Selector");
							node8.SetId(8);
							node5.AddChild(node8);
							{
								Action_bt_monster_Remote_node14 node14 = new Action_bt_monster_Remote_node14();
								node14.SetClassNameString("Action");
								node14.SetId(14);
								node8.AddChild(node14);
								node8.SetHasEvents(node8.HasEvents() | node14.HasEvents());
							}
							{
								Action_bt_monster_Remote_node15 node15 = new Action_bt_monster_Remote_node15();
								node15.SetClassNameString("Action");
								node15.SetId(15);
								node8.AddChild(node15);
								node8.SetHasEvents(node8.HasEvents() | node15.HasEvents());
							}
							node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
						}
						{
							// Waits a fixed time after positioning, before the cast.
							Wait_bt_monster_Remote_node13 node13 = new Wait_bt_monster_Remote_node13();
							node13.SetClassNameString("Wait");
							node13.SetId(13);
							node5.AddChild(node13);
							node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
						}
						{
							Action_bt_monster_Remote_node9 node9 = new Action_bt_monster_Remote_node9();
							node9.SetClassNameString("Action");
							node9.SetId(9);
							node5.AddChild(node9);
							node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
						}
						{
							// Keeps the sequence here until the cast of the stored skill reports
							// that it is over.
							DecoratorLoopUntil_bt_monster_Remote_node16 node16 = new DecoratorLoopUntil_bt_monster_Remote_node16();
							node16.SetClassNameString("DecoratorLoopUntil");
							node16.SetId(16);
							node5.AddChild(node16);
							{
								Condition_bt_monster_Remote_node17 node17 = new Condition_bt_monster_Remote_node17();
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
						Sequence node6 = new Sequence();
						node6.SetClassNameString("Sequence");
						node6.SetId(6);
						node4.AddChild(node6);
						{
							Action_bt_monster_Remote_node10 node10 = new Action_bt_monster_Remote_node10();
							node10.SetClassNameString("Action");
							node10.SetId(10);
							node6.AddChild(node10);
							node6.SetHasEvents(node6.HasEvents() | node10.HasEvents());
						}
						{
							// Follows Stand, so this sequence succeeds or fails with Stand.
							Noop node11 = new Noop();
							node11.SetClassNameString("Noop");
							node11.SetId(11);
							node6.AddChild(node11);
							node6.SetHasEvents(node6.HasEvents() | node11.HasEvents());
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
/// Root loop with no iteration limit (count -1). With m_until false it stops only when the child
/// fails, which happens once the actor is dead.
/// </summary>
class DecoratorLoopUntil_bt_monster_Remote_node0 : DecoratorLoopUntil
{
	public DecoratorLoopUntil_bt_monster_Remote_node0()
	{
		m_bDecorateWhenChildEnds = true;
		
		
		m_until = false;
	}

	protected override int GetCount(Agent pAgent)
	{
		return -1;
	}}


class Condition_bt_monster_Remote_node2 : Condition
{
	public Condition_bt_monster_Remote_node2()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Compares IsDeath() with false, so the node succeeds for a live actor and fails for a
		// dead one.
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
		bool opr_constvalue = (bool)(bool)(false);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


class DecoratorAlwaysSuccess_bt_monster_Remote_node3 : DecoratorAlwaysSuccess
{
	public DecoratorAlwaysSuccess_bt_monster_Remote_node3()
	{
		m_bDecorateWhenChildEnds = false;
	}
}

class Action_bt_monster_Remote_node7 : Action
{
	/// <summary>
	/// Actor type handed to CanAttack. The constructor sets it to AT_LOCAL_PLAYER.
	/// </summary>
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Remote_node7()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
		return result;
	}
}


class Assignment_bt_monster_Remote_node18 : Assignment
{
	public Assignment_bt_monster_Remote_node18()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Reports success whatever skill id comes back, so the sequence goes on even when the id
		// is 0.
		EBTStatus opr_status = (EBTStatus)(EBTStatus.BT_SUCCESS);
		int local_m1 = (int)(int)(((RENNOTIA.ActorAgent)pAgent).ChooseSkill());
		// Later nodes read the value only through this numeric id, so changing it here means
		// changing it in each reader.
		pAgent.SetVariable<int>("par_SkillID", local_m1, 1110486791u);
		return opr_status;
	}
}


class Action_bt_monster_Remote_node12 : Action
{
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Remote_node12()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Aims the stored skill at the local player. The agent's status is passed through as is.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, local_m0);
		return result;
	}
}


class Action_bt_monster_Remote_node14 : Action
{
	public Action_bt_monster_Remote_node14()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Reads a second integer by its own id. No node in this tree writes that id, so its value
		// comes from whatever the agent holds for it.
		int local_m1 = (int)pAgent.GetVariable(2864063904u);
		// Both stored integers go to the reset. A failure here lets the selector try
		// RunToAttackPos instead.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).ResetAttackPos(local_m0, local_m1);
		return result;
	}
}


class Action_bt_monster_Remote_node15 : Action
{
	public Action_bt_monster_Remote_node15()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Fallback move toward the attack position for the stored skill. RUNNING holds the
		// selector on this child.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).RunToAttackPos(local_m0);
		return result;
	}
}


class Wait_bt_monster_Remote_node13 : Wait
{
	public Wait_bt_monster_Remote_node13()
	{
		m_ignoreTimeScale = false;
		
		
		
	}

	protected override float GetTime(Agent pAgent)
	{
		// Returns the same fixed duration each time. With m_ignoreTimeScale false, the wait is not
		// set to ignore the time scale.
		return 10;
	}
}


class Action_bt_monster_Remote_node9 : Action
{
	public Action_bt_monster_Remote_node9()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(local_m0);
		return result;
	}
}


/// <summary>
/// m_until true repeats the condition until it succeeds, and count -1 puts no limit on the polls.
/// </summary>
class DecoratorLoopUntil_bt_monster_Remote_node16 : DecoratorLoopUntil
{
	public DecoratorLoopUntil_bt_monster_Remote_node16()
	{
		m_bDecorateWhenChildEnds = true;
		
		
		m_until = true;
	}

	protected override int GetCount(Agent pAgent)
	{
		return -1;
	}}


class Condition_bt_monster_Remote_node17 : Condition
{
	public Condition_bt_monster_Remote_node17()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Checks the same skill id that CastSkill used. Success ends the polling loop.
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(local_m0);
		bool opr_constvalue = (bool)(bool)(true);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


class Action_bt_monster_Remote_node10 : Action
{
	public Action_bt_monster_Remote_node10()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Makes the actor stand whenever any attack step fails.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
		return result;
	}
}

}
