/*
 * Builds a looping behaviac tree for a world boss, together with the node classes it binds to
 * agent methods. Each pass of the root loop runs a sequence that checks the boss is alive and not
 * timed out, then runs a selector that tries an attack on the local player and otherwise makes the
 * boss stand. The attack branch passes its skill id from node to node through the tree parameter
 * par_skillid: node8 writes it and nodes 9, 17, 11 and 13 read it by the same numeric id. Nodes 16
 * and 8 cast the agent to RENNOTIA.WorldBossAgent and all the others cast it to
 * RENNOTIA.ActorAgent, so the agent running this tree must convert to both.
 */
using System;
namespace behaviac
{
	/// <summary>
	/// Root loop with no count limit that stops only when its child fails, which here means the
	/// boss is dead or has timed out.
	/// </summary>
	internal class DecoratorLoopUntil_bt_world_boss_node0 : DecoratorLoopUntil
	{
		public DecoratorLoopUntil_bt_world_boss_node0()
		{
			m_bDecorateWhenChildEnds = true;
			m_until = false;
		}

		/// <summary>
		/// -1 removes the iteration limit, so only the until condition ends the loop.
		/// </summary>
		protected override int GetCount(Agent pAgent)
		{
			return -1;
		}
	}
	//SG.ActorAgent :: IsDeath() [Condition]
	internal class Condition_bt_world_boss_node2 : Condition
	{
		public Condition_bt_world_boss_node2()
		{
		}


		/// <summary>
		/// Success while IsDeath is false; a dead boss fails the sequence before the timeout check
		/// runs.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool result = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
			bool compareResult = (result == (false));
			return compareResult ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}
	//SG.WorldBossAgent :: WorldBossTimeOut() [Condition]
	internal class Condition_bt_world_boss_node16 : Condition
	{
		public Condition_bt_world_boss_node16()
		{
		}


		/// <summary>
		/// Success while WorldBossTimeOut is false. Once it returns true, the sequence fails and
		/// the root loop ends.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool result = ((RENNOTIA.WorldBossAgent)pAgent).WorldBossTimeOut();
			bool compareResult = (result == (false));
			return compareResult ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}
	/// <summary>
	/// Turns the selector's result into success, mapping it on each tick rather than waiting for
	/// the child to end, so the root loop is not ended by a failed attack or stand.
	/// </summary>
	internal class DecoratorAlwaysSuccess_bt_world_boss_node3 : DecoratorAlwaysSuccess
	{
		public DecoratorAlwaysSuccess_bt_world_boss_node3()
		{
			m_bDecorateWhenChildEnds = false;
		}
	}
	//SG.ActorAgent :: CanAttack(SG.ActorType,?)
	internal class Action_bt_world_boss_node7 : Action
	{
		/// <summary>
		/// Target kind fixed to AT_LOCAL_PLAYER; node9 uses the same value, so the check and the
		/// targeting refer to the same kind of actor.
		/// </summary>
		private RENNOTIA.ActorType method_p0;
		public Action_bt_world_boss_node7()
		{
			method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
			return result;
		}
	}
	//SG.WorldBossAgent :: TeamBossChooseSkill(?) [Assignment]
	internal class Assignment_bt_world_boss_node8 : Assignment
	{
		public Assignment_bt_world_boss_node8()
		{
		}

		/// <summary>
		/// Always reports success, whatever TeamBossChooseSkill returns, so the attack sequence
		/// always goes on to targeting.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus status  = EBTStatus.BT_SUCCESS;
			Int32 result = ((RENNOTIA.WorldBossAgent)pAgent).TeamBossChooseSkill();
			// The numeric id must match the one used by nodes 9, 17, 11 and 13, or they would read
			// a different variable from the one written here.
			pAgent.SetVariable<Int32>("par_skillid", result, 0x168faf13U);
			return status;
		}
	}
	//SG.ActorAgent :: SetAttackTarget(SG.ActorType,System.Int32,?) [Method]
	internal class Action_bt_world_boss_node9 : Action
	{
		private RENNOTIA.ActorType method_p0;
		public Action_bt_world_boss_node9()
		{
			method_p0 = RENNOTIA.ActorType.AT_LOCAL_PLAYER;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Reads the skill id that node8 wrote earlier in this pass and passes it with the
			// fixed target kind.
			Int32 loc0 = (Int32)pAgent.GetVariable(0x168faf13U);
			var result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, loc0);
			return result;
		}
	}
	//SG.ActorAgent :: RunToAttackPos(System.Int32,?) [Method]
	internal class Action_bt_world_boss_node17 : Action
	{
		public Action_bt_world_boss_node17()
		{
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Same skill id as node9, so the boss moves to the position for the chosen skill.
			Int32 loc0 = (Int32)pAgent.GetVariable(0x168faf13U);
			var result = ((RENNOTIA.ActorAgent)pAgent).RunToAttackPos(loc0);
			return result;
		}
	}
	/// <summary>
	/// Pause of a constant 10 between moving into position and casting; m_ignoreTimeScale false
	/// keeps the wait subject to the time scale.
	/// </summary>
	internal class Wait_bt_world_boss_node10 : Wait
	{
		public Wait_bt_world_boss_node10()
		{
			m_ignoreTimeScale = false;
		}

		protected override float GetTime(Agent pAgent)
		{
			return 10F;
		}

	}
	//SG.ActorAgent :: CastSkill(System.Int32,?) [Method]
	internal class Action_bt_world_boss_node11 : Action
	{
		public Action_bt_world_boss_node11()
		{
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Casts the stored skill; only a success lets the sequence reach the wait-for-cast
			// loop in node12.
			Int32 loc0 = (Int32)pAgent.GetVariable(0x168faf13U);
			var result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(loc0);
			return result;
		}
	}
	/// <summary>
	/// With m_until true and no count limit, it repeats node13 and reports running until the cast
	/// is over.
	/// </summary>
	internal class DecoratorLoopUntil_bt_world_boss_node12 : DecoratorLoopUntil
	{
		public DecoratorLoopUntil_bt_world_boss_node12()
		{
			m_bDecorateWhenChildEnds = true;
			m_until = true;
		}

		protected override int GetCount(Agent pAgent)
		{
			return -1;
		}
	}
	//SG.ActorAgent :: IsCastSkillOver(System.Int32,!(System.Int32),true) [Condition]
	internal class Condition_bt_world_boss_node13 : Condition
	{
		public Condition_bt_world_boss_node13()
		{
		}


		/// <summary>
		/// Failure here is not final: node12 runs the check again on a later tick until it returns
		/// true.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			Int32 loc0 = (Int32)pAgent.GetVariable(0x168faf13U);
			bool result = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(loc0);
			bool compareResult = (result == (true));
			return compareResult ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}
	//SG.ActorAgent :: Stand
	internal class Action_bt_world_boss_node14 : Action
	{
		public Action_bt_world_boss_node14()
		{
		}


		/// <summary>
		/// Fallback action; its sequence adds only a Noop, so the branch result follows this call.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).Stand();
			return result;
		}
	}
	/// <summary>
	/// Holds the single entry point that puts the world_boss tree together.
	/// </summary>
	public static class bt_world_boss
	{
		/// <summary>
		/// Builds the tree depth first, naming and numbering each node, adding it to its parent,
		/// and ORing its HasEvents flag upward once its children are in place. Always returns true.
		/// </summary>
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("world_boss");
			// Declares par_skillid as an int with default "0". The name is all lower case, unlike
			// the PVP tree's par_SkillID, and nodes 8 and 9 use it with this exact spelling and
			// id.
			bt.AddPar("int", "par_skillid", "0", string.Empty);

			DecoratorLoopUntil_bt_world_boss_node0 node0 = new DecoratorLoopUntil_bt_world_boss_node0();
			node0.SetClassNameString("DecoratorLoopUntil");
			node0.SetId(0);
			bt.AddChild(node0);
			{
				Sequence node1 = new Sequence();
				node1.SetClassNameString("Sequence");
				node1.SetId(1);
				node0.AddChild(node1);
				{
					Condition_bt_world_boss_node2 node2 = new Condition_bt_world_boss_node2();
					node2.SetClassNameString("Condition");
					node2.SetId(2);
					node1.AddChild(node2);
					node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
					// Placed after the alive check and before the selector, so a timed-out boss
					// runs no actions on that pass.
					Condition_bt_world_boss_node16 node16 = new Condition_bt_world_boss_node16();
					node16.SetClassNameString("Condition");
					node16.SetId(16);
					node1.AddChild(node16);
					node1.SetHasEvents(node1.HasEvents() | node16.HasEvents());
					// Because this child always succeeds, the sequence it belongs to fails only
					// through node2 or node16.
					DecoratorAlwaysSuccess_bt_world_boss_node3 node3 = new DecoratorAlwaysSuccess_bt_world_boss_node3();
					node3.SetClassNameString("DecoratorAlwaysSuccess");
					node3.SetId(3);
					node1.AddChild(node3);
					{
						// Two branches, tried in order: the attack in node5 first and, if that
						// fails, the stand in node6.
						Selector node4 = new Selector();
						node4.SetClassNameString("Selector");
						node4.SetId(4);
						node3.AddChild(node4);
						{
							// Order matters: node8 must set the skill id before nodes 9, 17, 11
							// and 13 read it. If CanAttack fails, no skill is chosen and the
							// selector falls through to node6.
							Sequence node5 = new Sequence();
							node5.SetClassNameString("Sequence");
							node5.SetId(5);
							node4.AddChild(node5);
							{
								Action_bt_world_boss_node7 node7 = new Action_bt_world_boss_node7();
								node7.SetClassNameString("Action");
								node7.SetId(7);
								node5.AddChild(node7);
								node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
								Assignment_bt_world_boss_node8 node8 = new Assignment_bt_world_boss_node8();
								node8.SetClassNameString("Assignment");
								node8.SetId(8);
								node5.AddChild(node8);
								node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
								Action_bt_world_boss_node9 node9 = new Action_bt_world_boss_node9();
								node9.SetClassNameString("Action");
								node9.SetId(9);
								node5.AddChild(node9);
								node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
								// Runs after targeting, so it moves toward the target that node9
								// has just set for the chosen skill.
								Action_bt_world_boss_node17 node17 = new Action_bt_world_boss_node17();
								node17.SetClassNameString("Action");
								node17.SetId(17);
								node5.AddChild(node17);
								node5.SetHasEvents(node5.HasEvents() | node17.HasEvents());
								Wait_bt_world_boss_node10 node10 = new Wait_bt_world_boss_node10();
								node10.SetClassNameString("Wait");
								node10.SetId(10);
								node5.AddChild(node10);
								node5.SetHasEvents(node5.HasEvents() | node10.HasEvents());
								Action_bt_world_boss_node11 node11 = new Action_bt_world_boss_node11();
								node11.SetClassNameString("Action");
								node11.SetId(11);
								node5.AddChild(node11);
								node5.SetHasEvents(node5.HasEvents() | node11.HasEvents());
								// Last step of the attack branch, which therefore succeeds only
								// after the cast is reported over.
								DecoratorLoopUntil_bt_world_boss_node12 node12 = new DecoratorLoopUntil_bt_world_boss_node12();
								node12.SetClassNameString("DecoratorLoopUntil");
								node12.SetId(12);
								node5.AddChild(node12);
								{
									Condition_bt_world_boss_node13 node13 = new Condition_bt_world_boss_node13();
									node13.SetClassNameString("Condition");
									node13.SetId(13);
									node12.AddChild(node13);
									node12.SetHasEvents(node12.HasEvents() | node13.HasEvents());
								}
								node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
							// Reached only when the attack branch fails; if Stand also fails,
							// node3 still reports success.
							Sequence node6 = new Sequence();
							node6.SetClassNameString("Sequence");
							node6.SetId(6);
							node4.AddChild(node6);
							{
								Action_bt_world_boss_node14 node14 = new Action_bt_world_boss_node14();
								node14.SetClassNameString("Action");
								node14.SetId(14);
								node6.AddChild(node14);
								node6.SetHasEvents(node6.HasEvents() | node14.HasEvents());
								Noop node15 = new Noop();
								node15.SetClassNameString("Noop");
								node15.SetId(15);
								node6.AddChild(node15);
								node6.SetHasEvents(node6.HasEvents() | node15.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node6.HasEvents());
						}
						node3.SetHasEvents(node3.HasEvents() | node4.HasEvents());
					}
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}
				node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
			}
			// The root's flag ends up true if any node below it has events, through the ORs made
			// at each level.
			bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());
			return true;
		}
	}
}
