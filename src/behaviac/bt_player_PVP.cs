/*
 * Builds a looping behaviac behavior tree for a PVP actor agent, together with the node classes it
 * uses; each class binds one RENNOTIA.ActorAgent call, returning that call's status or mapping a
 * bool to success or failure. In build_behavior_tree the root loop keeps re-running a sequence
 * that first checks that the agent is alive and then runs a selector over fallback branches:
 * escape an attack and return home, escape a tower, attack a PVP player, move as an NPC, or stand.
 * The attack branch passes a skill id from node to node through the tree parameter par_SkillID.
 * Node8 writes it, and nodes 12, 14, 9 and 26 read it back by the same numeric id, so node8 must
 * run before them.
 */
using System;
namespace behaviac
{
	/// <summary>
	/// Root loop of the tree. With m_until false and a count of -1 it re-runs its child with no
	/// iteration limit, and stops only when the child returns failure, which here happens when the
	/// alive check in node2 fails.
	/// </summary>
	internal class DecoratorLoopUntil_bt_player_PVP_node0 : DecoratorLoopUntil
	{
		public DecoratorLoopUntil_bt_player_PVP_node0()
		{
			// The loop decides only once the child has finished; while the child is running, the
			// loop reports running too.
			m_bDecorateWhenChildEnds = true;
			m_until = false;
		}

		/// <summary>
		/// -1 means no count limit, so only the until condition can end the loop.
		/// </summary>
		protected override int GetCount(Agent pAgent)
		{
			return -1;
		}
	}
	/// <summary>
	/// Turns the fallback selector's result into success, so the outer sequence, and with it the
	/// root loop, goes on even when every branch fails.
	/// </summary>
	internal class DecoratorAlwaysSuccess_bt_player_PVP_node3 : DecoratorAlwaysSuccess
	{
		public DecoratorAlwaysSuccess_bt_player_PVP_node3()
		{
			// False here makes the decorator map the child's status on each tick instead of
			// waiting for the child to end.
			m_bDecorateWhenChildEnds = false;
		}
	}
	//SG.ActorAgent :: EscapeAttack
	internal class Action_bt_player_PVP_node22 : Action
	{
		public Action_bt_player_PVP_node22()
		{
		}


		/// <summary>
		/// Returns the agent method's status unchanged. The cast, used the same way in every node
		/// class here, throws if the agent is of another type.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).EscapeAttack();
			return result;
		}
	}
	//SG.ActorAgent :: HomeReset
	internal class Action_bt_player_PVP_node23 : Action
	{
		public Action_bt_player_PVP_node23()
		{
		}


		/// <summary>
		/// Runs only after EscapeAttack succeeds, because both sit in the same sequence.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).HomeReset();
			return result;
		}
	}
	//SG.ActorAgent :: EscapeTower
	internal class Action_bt_player_PVP_node19 : Action
	{
		public Action_bt_player_PVP_node19()
		{
		}


		/// <summary>
		/// Its sequence holds only this action, so the branch result is exactly this call's status.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).EscapeTower();
			return result;
		}
	}
	//SG.ActorAgent :: CanAttack(SG.ActorType,?)
	internal class Action_bt_player_PVP_node7 : Action
	{
		/// <summary>
		/// Target kind passed to CanAttack, fixed to AT_PVP_PLAYER in the constructor; node12 uses
		/// the same value, so the check and the targeting agree.
		/// </summary>
		private RENNOTIA.ActorType method_p0;
		public Action_bt_player_PVP_node7()
		{
			method_p0 = RENNOTIA.ActorType.AT_PVP_PLAYER;
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).CanAttack(method_p0);
			return result;
		}
	}
	//SG.ActorAgent :: ChooseSkillWithEvent(?) [Assignment]
	internal class Assignment_bt_player_PVP_node8 : Assignment
	{
		public Assignment_bt_player_PVP_node8()
		{
		}

		/// <summary>
		/// Reports success whatever skill id comes back, so the attack sequence never stops at this
		/// step; a bad id can only affect the later nodes that read it.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus status  = EBTStatus.BT_SUCCESS;
			Int32 result = ((RENNOTIA.ActorAgent)pAgent).ChooseSkillWithEvent();
			// Stores the chosen id in the parameter declared in build_behavior_tree. The numeric
			// id must match the one nodes 12, 14, 9 and 26 pass to GetVariable, or they would read
			// a different variable.
			pAgent.SetVariable<Int32>("par_SkillID", result, 0x4230af07U);
			return status;
		}
	}
	//SG.ActorAgent :: SetAttackTarget(SG.ActorType,System.Int32,?) [Method]
	internal class Action_bt_player_PVP_node12 : Action
	{
		private RENNOTIA.ActorType method_p0;
		public Action_bt_player_PVP_node12()
		{
			method_p0 = RENNOTIA.ActorType.AT_PVP_PLAYER;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Reads the skill id that node8 wrote earlier in the same pass and hands it to
			// SetAttackTarget together with the fixed target kind.
			Int32 loc0 = (Int32)pAgent.GetVariable(0x4230af07U);
			var result = ((RENNOTIA.ActorAgent)pAgent).SetAttackTarget(method_p0, loc0);
			return result;
		}
	}
	//SG.ActorAgent :: PlayerRunToAttackPos(System.Int32,?) [Method]
	internal class Action_bt_player_PVP_node14 : Action
	{
		public Action_bt_player_PVP_node14()
		{
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Uses the same skill id as node12, so the approach position is worked out for the
			// skill that was chosen.
			Int32 loc0 = (Int32)pAgent.GetVariable(0x4230af07U);
			var result = ((RENNOTIA.ActorAgent)pAgent).PlayerRunToAttackPos(loc0);
			return result;
		}
	}
	internal class Wait_bt_player_PVP_node13 : Wait
	{
		public Wait_bt_player_PVP_node13()
		{
			// False keeps this wait subject to the time scale.
			m_ignoreTimeScale = false;
		}

		/// <summary>
		/// A constant 10 that ignores the agent, so every agent waits the same amount between
		/// reaching the attack position and casting.
		/// </summary>
		protected override float GetTime(Agent pAgent)
		{
			return 10F;
		}

	}
	//SG.ActorAgent :: CastSkill(System.Int32,?) [Method]
	internal class Action_bt_player_PVP_node9 : Action
	{
		public Action_bt_player_PVP_node9()
		{
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Casts the skill chosen by node8; the sequence moves on to node25 only if this
			// returns success.
			Int32 loc0 = (Int32)pAgent.GetVariable(0x4230af07U);
			var result = ((RENNOTIA.ActorAgent)pAgent).CastSkill(loc0);
			return result;
		}
	}
	/// <summary>
	/// With m_until true and no count limit, it re-runs IsCastSkillOver and reports running until
	/// that returns success, which holds the attack branch open until the cast is over.
	/// </summary>
	internal class DecoratorLoopUntil_bt_player_PVP_node25 : DecoratorLoopUntil
	{
		public DecoratorLoopUntil_bt_player_PVP_node25()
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
	internal class Condition_bt_player_PVP_node26 : Condition
	{
		public Condition_bt_player_PVP_node26()
		{
		}


		/// <summary>
		/// Succeeds only when IsCastSkillOver returns true for the stored skill id; failure makes
		/// node25 try again on a later tick.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			Int32 loc0 = (Int32)pAgent.GetVariable(0x4230af07U);
			bool result = ((RENNOTIA.ActorAgent)pAgent).IsCastSkillOver(loc0);
			bool compareResult = (result == (true));
			return compareResult ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}
	//SG.ActorAgent :: NPCMoveToPos
	internal class Action_bt_player_PVP_node16 : Action
	{
		public Action_bt_player_PVP_node16()
		{
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// Its sequence pairs this call with a Noop, so the branch result follows this call.
			var result = ((RENNOTIA.ActorAgent)pAgent).NPCMoveToPos();
			return result;
		}
	}
	//SG.ActorAgent :: Stand
	internal class Action_bt_player_PVP_node10 : Action
	{
		public Action_bt_player_PVP_node10()
		{
		}


		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			var result = ((RENNOTIA.ActorAgent)pAgent).Stand();
			return result;
		}
	}
	//SG.ActorAgent :: IsDeath() [Condition]
	internal class Condition_bt_player_PVP_node2 : Condition
	{
		public Condition_bt_player_PVP_node2()
		{
		}


		/// <summary>
		/// Inverted check: success while IsDeath is false. A dead agent fails the sequence, and
		/// with m_until false that failure ends the root loop.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool result = ((RENNOTIA.ActorAgent)pAgent).IsDeath();
			bool compareResult = (result == (false));
			return compareResult ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}
	/// <summary>
	/// Holds the single entry point that puts the player_PVP tree together from the node classes
	/// above.
	/// </summary>
	public static class bt_player_PVP
	{
		/// <summary>
		/// Builds the tree depth first. Each node gets its class name string and id and is added to
		/// its parent, and once its own children are in place its HasEvents flag is ORed into the
		/// parent's.
		/// </summary>
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("player_PVP");
			// Declares par_SkillID as an int with default "0"; node8 writes it and nodes 12, 14, 9
			// and 26 read it.
			bt.AddPar("int", "par_SkillID", "0", string.Empty);

			DecoratorLoopUntil_bt_player_PVP_node0 node0 = new DecoratorLoopUntil_bt_player_PVP_node0();
			node0.SetClassNameString("DecoratorLoopUntil");
			node0.SetId(0);
			bt.AddChild(node0);
			{
				Sequence node1 = new Sequence();
				node1.SetClassNameString("Sequence");
				node1.SetId(1);
				node0.AddChild(node1);
				{
					// The alive check comes before the wrapper that always succeeds, so a dead
					// agent ends the pass without running any action.
					Condition_bt_player_PVP_node2 node2 = new Condition_bt_player_PVP_node2();
					node2.SetClassNameString("Condition");
					node2.SetId(2);
					node1.AddChild(node2);
					// Event flags are ORed upward after each child is added, so bt reports events
					// if any node below it has them; leaving out one of these calls would hide
					// that child's events from its ancestors.
					node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
					DecoratorAlwaysSuccess_bt_player_PVP_node3 node3 = new DecoratorAlwaysSuccess_bt_player_PVP_node3();
					node3.SetClassNameString("DecoratorAlwaysSuccess");
					node3.SetId(3);
					node1.AddChild(node3);
					{
						// Branches are tried in the order they are added: escape attack, escape
						// tower, attack, NPC move, stand. The first branch that does not fail ends
						// the selector for this pass.
						Selector node4 = new Selector();
						node4.SetClassNameString("Selector");
						node4.SetId(4);
						node3.AddChild(node4);
						{
							// Runs EscapeAttack and then HomeReset; if either fails, the selector
							// falls through to node18.
							Sequence node21 = new Sequence();
							node21.SetClassNameString("Sequence");
							node21.SetId(21);
							node4.AddChild(node21);
							{
								Action_bt_player_PVP_node22 node22 = new Action_bt_player_PVP_node22();
								node22.SetClassNameString("Action");
								node22.SetId(22);
								node21.AddChild(node22);
								node21.SetHasEvents(node21.HasEvents() | node22.HasEvents());
								Action_bt_player_PVP_node23 node23 = new Action_bt_player_PVP_node23();
								node23.SetClassNameString("Action");
								node23.SetId(23);
								node21.AddChild(node23);
								node21.SetHasEvents(node21.HasEvents() | node23.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node21.HasEvents());
							Sequence node18 = new Sequence();
							node18.SetClassNameString("Sequence");
							node18.SetId(18);
							node4.AddChild(node18);
							{
								Action_bt_player_PVP_node19 node19 = new Action_bt_player_PVP_node19();
								node19.SetClassNameString("Action");
								node19.SetId(19);
								node18.AddChild(node19);
								node18.SetHasEvents(node18.HasEvents() | node19.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node18.HasEvents());
							// Attack branch, where the order of children matters because node8
							// must set the skill id before any node reads it. For example, if
							// CanAttack fails, no skill is chosen and the selector moves on to
							// node15.
							Sequence node5 = new Sequence();
							node5.SetClassNameString("Sequence");
							node5.SetId(5);
							node4.AddChild(node5);
							{
								Action_bt_player_PVP_node7 node7 = new Action_bt_player_PVP_node7();
								node7.SetClassNameString("Action");
								node7.SetId(7);
								node5.AddChild(node7);
								node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
								Assignment_bt_player_PVP_node8 node8 = new Assignment_bt_player_PVP_node8();
								node8.SetClassNameString("Assignment");
								node8.SetId(8);
								node5.AddChild(node8);
								node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
								Action_bt_player_PVP_node12 node12 = new Action_bt_player_PVP_node12();
								node12.SetClassNameString("Action");
								node12.SetId(12);
								node5.AddChild(node12);
								node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
								Action_bt_player_PVP_node14 node14 = new Action_bt_player_PVP_node14();
								node14.SetClassNameString("Action");
								node14.SetId(14);
								node5.AddChild(node14);
								node5.SetHasEvents(node5.HasEvents() | node14.HasEvents());
								// Sits between the run to the attack position and the cast, so the
								// cast is delayed by the wait time.
								Wait_bt_player_PVP_node13 node13 = new Wait_bt_player_PVP_node13();
								node13.SetClassNameString("Wait");
								node13.SetId(13);
								node5.AddChild(node13);
								node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
								Action_bt_player_PVP_node9 node9 = new Action_bt_player_PVP_node9();
								node9.SetClassNameString("Action");
								node9.SetId(9);
								node5.AddChild(node9);
								node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
								// Last step, so the attack branch succeeds only once the cast is
								// reported over.
								DecoratorLoopUntil_bt_player_PVP_node25 node25 = new DecoratorLoopUntil_bt_player_PVP_node25();
								node25.SetClassNameString("DecoratorLoopUntil");
								node25.SetId(25);
								node5.AddChild(node25);
								{
									Condition_bt_player_PVP_node26 node26 = new Condition_bt_player_PVP_node26();
									node26.SetClassNameString("Condition");
									node26.SetId(26);
									node25.AddChild(node26);
									node25.SetHasEvents(node25.HasEvents() | node26.HasEvents());
								}
								node5.SetHasEvents(node5.HasEvents() | node25.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
							// Reached only when both escape branches and the attack branch have
							// failed.
							Sequence node15 = new Sequence();
							node15.SetClassNameString("Sequence");
							node15.SetId(15);
							node4.AddChild(node15);
							{
								Action_bt_player_PVP_node16 node16 = new Action_bt_player_PVP_node16();
								node16.SetClassNameString("Action");
								node16.SetId(16);
								node15.AddChild(node16);
								node15.SetHasEvents(node15.HasEvents() | node16.HasEvents());
								// The Noop adds nothing to the outcome; the branch result comes
								// from node16.
								Noop node17 = new Noop();
								node17.SetClassNameString("Noop");
								node17.SetId(17);
								node15.AddChild(node17);
								node15.SetHasEvents(node15.HasEvents() | node17.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node15.HasEvents());
							// Last fallback, reached when every earlier branch fails. If Stand
							// also fails, the selector fails, and node3 still turns that into
							// success.
							Sequence node6 = new Sequence();
							node6.SetClassNameString("Sequence");
							node6.SetId(6);
							node4.AddChild(node6);
							{
								Action_bt_player_PVP_node10 node10 = new Action_bt_player_PVP_node10();
								node10.SetClassNameString("Action");
								node10.SetId(10);
								node6.AddChild(node10);
								node6.SetHasEvents(node6.HasEvents() | node10.HasEvents());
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
			// Always returns true, since no step above reports failure.
			return true;
		}
	}
}
