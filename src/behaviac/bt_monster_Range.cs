/*
 * Builds the monster_Range behaviour tree and defines the node subclasses it creates, each
 * overriding one behaviac hook to call into RENNOTIA.ActorAgent. build_behavior_tree wires the
 * nodes into a loop whose body first checks that the actor is not dead. It then tries an attack
 * sequence: check that the local player can be attacked, choose a skill, target the player, run to
 * the attack position, wait, cast, and poll until the cast is over. If any attack step fails, a
 * fallback sequence makes the actor stand. The chosen skill id is the only value the nodes share:
 * the assignment node stores it and later nodes read it back by numeric id, so the assignment must
 * run before them.
 */
using UnityEngine;

namespace behaviac
{
public static class bt_monster_Range
{
	/// <summary>
	/// Fills the given tree in place and returns true. Node ids are not in creation order (7, 18,
	/// 12, 8...), so the run order of siblings comes from the order of the AddChild calls, not from
	/// the ids. The brace nesting mirrors the parent-child structure.
	/// </summary>
	public static bool build_behavior_tree(BehaviorTree bt)
	{
		bt.SetClassNameString("BehaviorTree");
		bt.SetId(-1);
		bt.SetName("monster_Range");
		// Declares tree parameters as type, name and default text. par_SkillID holds 0 until the
		// assignment node overwrites it.
		bt.AddPar("int", "par_SkillID", "0", "");
		bt.AddPar("int", "par_randomAngle", "0", "");
		bt.AddPar("float", "par_randomRange", "0", "");
		bt.AddPar("UnityEngine.Vector3", "par_vDestPos", "{kEpsilon=0;x=0;y=0;z=0;}", "");
		DecoratorLoopUntil_bt_monster_Range_node0 node0 = new DecoratorLoopUntil_bt_monster_Range_node0();
		node0.SetClassNameString("DecoratorLoopUntil");
		node0.SetId(0);
		bt.AddChild(node0);
		{
			Sequence node1 = new Sequence();
			node1.SetClassNameString("Sequence");
			node1.SetId(1);
			node0.AddChild(node1);
			{
				Condition_bt_monster_Range_node2 node2 = new Condition_bt_monster_Range_node2();
				node2.SetClassNameString("Condition");
				node2.SetId(2);
				node1.AddChild(node2);
				// Each child's HasEvents flag is ORed into its parent after the child's own
				// subtree is finished, so the flag climbs level by level up to the tree itself.
				node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
			}
			{
				// Wrapping the selector means that even when both the attack and the stand branch
				// fail, the outer sequence still succeeds and the root loop goes on.
				DecoratorAlwaysSuccess_bt_monster_Range_node3 node3 = new DecoratorAlwaysSuccess_bt_monster_Range_node3();
				node3.SetClassNameString("DecoratorAlwaysSuccess");
				node3.SetId(3);
				node1.AddChild(node3);
				{
					// Tries the attack sequence first and runs the stand sequence only when the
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
							// Any non-success from CanAttack stops the sequence here, before a
							// skill is chosen, and the selector falls through to standing.
							Action_bt_monster_Range_node7 node7 = new Action_bt_monster_Range_node7();
							node7.SetClassNameString("Action");
							node7.SetId(7);
							node5.AddChild(node7);
							node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
						}
						{
							// Must stay ahead of nodes 12, 8, 9 and 17, which all read the skill
							// id this node stores.
							Assignment_bt_monster_Range_node18 node18 = new Assignment_bt_monster_Range_node18();
							node18.SetClassNameString("Assignment");
							node18.SetId(18);
							node5.AddChild(node18);
							node5.SetHasEvents(node5.HasEvents() | node18.HasEvents());
						}
						{
							Action_bt_monster_Range_node12 node12 = new Action_bt_monster_Range_node12();
							node12.SetClassNameString("Action");
							node12.SetId(12);
							node5.AddChild(node12);
							node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
						}
						{
							Action_bt_monster_Range_node8 node8 = new Action_bt_monster_Range_node8();
							node8.SetClassNameString("Action");
							node8.SetId(8);
							node5.AddChild(node8);
							node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
						}
						{
							// Pauses between reaching the attack position and casting.
							Wait_bt_monster_Range_node13 node13 = new Wait_bt_monster_Range_node13();
							node13.SetClassNameString("Wait");
							node13.SetId(13);
							node5.AddChild(node13);
							node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
						}
						{
							Action_bt_monster_Range_node9 node9 = new Action_bt_monster_Range_node9();
							node9.SetClassNameString("Action");
							node9.SetId(9);
							node5.AddChild(node9);
							node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
						}
						{
							// Holds the sequence until the cast reports that it is over, so a new
							// round cannot begin mid-cast.
							DecoratorLoopUntil_bt_monster_Range_node16 node16 = new DecoratorLoopUntil_bt_monster_Range_node16();
							node16.SetClassNameString("DecoratorLoopUntil");
							node16.SetId(16);
							node5.AddChild(node16);
							{
								Condition_bt_monster_Range_node17 node17 = new Condition_bt_monster_Range_node17();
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
							Action_bt_monster_Range_node10 node10 = new Action_bt_monster_Range_node10();
							node10.SetClassNameString("Action");
							node10.SetId(10);
							node6.AddChild(node10);
							node6.SetHasEvents(node6.HasEvents() | node10.HasEvents());
						}
						{
							// Placed after Stand, so the sequence's result follows Stand's result.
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
/// Root loop: GetCount returns -1, so there is no iteration limit. With m_until false it repeats
/// while the child succeeds and stops once the child fails, which the death check causes.
/// </summary>
class DecoratorLoopUntil_bt_monster_Range_node0 : DecoratorLoopUntil
{
	public DecoratorLoopUntil_bt_monster_Range_node0()
	{
		m_bDecorateWhenChildEnds = true;
		
		
		m_until = false;
	}

	protected override int GetCount(Agent pAgent)
	{
		return -1;
	}}


class Condition_bt_monster_Range_node2 : Condition
{
	public Condition_bt_monster_Range_node2()
	{
	}

	/// <summary>
	/// Succeeds only when IsDeath() is false, which is the same as testing !IsDeath().
	/// </summary>
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
		bool opr_constvalue = (bool)(bool)(false);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


class DecoratorAlwaysSuccess_bt_monster_Range_node3 : DecoratorAlwaysSuccess
{
	public DecoratorAlwaysSuccess_bt_monster_Range_node3()
	{
		m_bDecorateWhenChildEnds = false;
	}
}

/// <summary>
/// method_p0 is the actor type passed to CanAttack. The constructor fixes it to AT_LOCAL_PLAYER.
/// </summary>
class Action_bt_monster_Range_node7 : Action
{
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Range_node7()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Returns the agent's status unchanged, so RUNNING keeps the sequence on this step.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
		return result;
	}
}


class Assignment_bt_monster_Range_node18 : Assignment
{
	public Assignment_bt_monster_Range_node18()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Always reports success whatever ChooseSkill returns, so an id such as 0 still lets the
		// sequence go on.
		EBTStatus opr_status = (EBTStatus)(EBTStatus.BT_SUCCESS);
		int local_m1 = (int)(int)(((RENNOTIA.ActorAgent)pAgent).ChooseSkill());
		// Reading nodes look the value up only by this numeric id, so the id here must match
		// theirs.
		pAgent.SetVariable<int>("par_SkillID", local_m1, 1110486791u);
		return opr_status;
	}
}


class Action_bt_monster_Range_node12 : Action
{
	RENNOTIA.ActorType method_p0;
	
	public Action_bt_monster_Range_node12()
	{
		method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
	}
	
	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Targets the local player for the skill that was stored earlier.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, local_m0);
		return result;
	}
}


class Action_bt_monster_Range_node8 : Action
{
	public Action_bt_monster_Range_node8()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Moves toward a position suited to the stored skill. A RUNNING result keeps the sequence
		// here until the move ends.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).RunToAttackPos(local_m0);
		return result;
	}
}


class Wait_bt_monster_Range_node13 : Wait
{
	public Wait_bt_monster_Range_node13()
	{
		m_ignoreTimeScale = false;
		
		
		
	}

	protected override float GetTime(Agent pAgent)
	{
		// Returns the same fixed duration on every run. m_ignoreTimeScale false means the wait is
		// not set to ignore the time scale.
		return 10;
	}
}


class Action_bt_monster_Range_node9 : Action
{
	public Action_bt_monster_Range_node9()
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
/// Unlike the root loop, m_until true makes it repeat its condition until the condition succeeds.
/// With count -1 there is no limit on the number of polls.
/// </summary>
class DecoratorLoopUntil_bt_monster_Range_node16 : DecoratorLoopUntil
{
	public DecoratorLoopUntil_bt_monster_Range_node16()
	{
		m_bDecorateWhenChildEnds = true;
		
		
		m_until = true;
	}

	protected override int GetCount(Agent pAgent)
	{
		return -1;
	}}


class Condition_bt_monster_Range_node17 : Condition
{
	public Condition_bt_monster_Range_node17()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		int local_m0 = (int)(int)pAgent.GetVariable(1110486791u);
		// Uses the same stored skill id that CastSkill received, and succeeds once that cast is
		// over.
		bool opr_return = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(local_m0);
		bool opr_constvalue = (bool)(bool)(true);
		bool opr_equal = (bool)(opr_return == opr_constvalue);
		return opr_equal ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
	}
}


class Action_bt_monster_Range_node10 : Action
{
	public Action_bt_monster_Range_node10()
	{
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		// Fallback whenever the attack sequence fails at any step.
		EBTStatus result = ((RENNOTIA.ActorAgent)pAgent).Stand();
		return result;
	}
}

}
