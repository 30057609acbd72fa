/*
 * Builds the player behavior tree from the node classes in bt_player_nodes.cs: a root loop that
 * runs while the agent is alive, holding a selector of seven sequences tried in priority order.
 * The nested brace blocks only mirror the tree's depth; each block adds a node's children, then
 * ORs their event flags into that node. Under node4 the order is: the EscapeBoss branch,
 * EscapeTower with HomeReset, EscapeTower alone, the monster attack, FollowPlayer, PlayerAutoMove
 * and finally Stand. Only the attack sequence uses the par_SkillID parameter declared first.
 */
using System;
namespace behaviac
{
	public static class bt_player
	{
		/// <summary>
		/// Fills the given tree in place and always returns true; the order of the AddChild calls
		/// is the order the nodes are evaluated in.
		/// </summary>
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("player");
			// par_SkillID is an int defaulting to "0". node8 writes it, and node12, node14, node9
			// and node26 read it.
			bt.AddPar("int", "par_SkillID", "0", string.Empty);

			DecoratorLoopUntil_bt_player_node0 node0 = new DecoratorLoopUntil_bt_player_node0();
			node0.SetClassNameString("DecoratorLoopUntil");
			node0.SetId(0);
			bt.AddChild(node0);
			{
				Sequence node1 = new Sequence();
				node1.SetClassNameString("Sequence");
				node1.SetId(1);
				node0.AddChild(node1);
				{
					Condition_bt_player_node2 node2 = new Condition_bt_player_node2();
					node2.SetClassNameString("Condition");
					node2.SetId(2);
					node1.AddChild(node2);
					node1.SetHasEvents(node1.HasEvents() | node2.HasEvents());
					DecoratorAlwaysSuccess_bt_player_node3 node3 = new DecoratorAlwaysSuccess_bt_player_node3();
					node3.SetClassNameString("DecoratorAlwaysSuccess");
					node3.SetId(3);
					// node3 wraps the whole selector, so when all seven branches fail node1 still
					// succeeds, and only the life check in node2 can end the root loop.
					node1.AddChild(node3);
					{
						Selector node4 = new Selector();
						node4.SetClassNameString("Selector");
						node4.SetId(4);
						// The selector stops at the first child that does not fail, so moving one
						// of the blocks below changes that behavior's priority.
						node3.AddChild(node4);
						{
							Sequence node30 = new Sequence();
							node30.SetClassNameString("Sequence");
							node30.SetId(30);
							// Highest-priority branch, EscapeBoss then Stand. While it succeeds or
							// is running, no later branch is tried.
							node4.AddChild(node30);
							{
								Action_bt_player_node31 node31 = new Action_bt_player_node31();
								node31.SetClassNameString("Action");
								node31.SetId(31);
								node30.AddChild(node31);
								node30.SetHasEvents(node30.HasEvents() | node31.HasEvents());
								Action_bt_player_node32 node32 = new Action_bt_player_node32();
								node32.SetClassNameString("Action");
								node32.SetId(32);
								node30.AddChild(node32);
								node30.SetHasEvents(node30.HasEvents() | node32.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node30.HasEvents());
							Sequence node27 = new Sequence();
							node27.SetClassNameString("Sequence");
							node27.SetId(27);
							node4.AddChild(node27);
							{
								Action_bt_player_node28 node28 = new Action_bt_player_node28();
								node28.SetClassNameString("Action");
								node28.SetId(28);
								node27.AddChild(node28);
								node27.SetHasEvents(node27.HasEvents() | node28.HasEvents());
								Action_bt_player_node29 node29 = new Action_bt_player_node29();
								node29.SetClassNameString("Action");
								node29.SetId(29);
								node27.AddChild(node29);
								node27.SetHasEvents(node27.HasEvents() | node29.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node27.HasEvents());
							Sequence node17 = new Sequence();
							node17.SetClassNameString("Sequence");
							node17.SetId(17);
							// Contains only EscapeTower, the same call node27 begins with. It is
							// reached only when node27 fails, either at EscapeTower or at
							// HomeReset. In the second case, a succeeding EscapeTower here
							// completes the selector without HomeReset.
							node4.AddChild(node17);
							{
								Action_bt_player_node23 node23 = new Action_bt_player_node23();
								node23.SetClassNameString("Action");
								node23.SetId(23);
								node17.AddChild(node23);
								node17.SetHasEvents(node17.HasEvents() | node23.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node17.HasEvents());
							Sequence node5 = new Sequence();
							node5.SetClassNameString("Sequence");
							node5.SetId(5);
							// Monster attack branch. PlayerGoToPos sits between CanAttack and the
							// skill assignment, so a skill is chosen only after that step
							// succeeds.
							node4.AddChild(node5);
							{
								Action_bt_player_node7 node7 = new Action_bt_player_node7();
								node7.SetClassNameString("Action");
								node7.SetId(7);
								node5.AddChild(node7);
								node5.SetHasEvents(node5.HasEvents() | node7.HasEvents());
								Action_bt_player_node16 node16 = new Action_bt_player_node16();
								node16.SetClassNameString("Action");
								node16.SetId(16);
								node5.AddChild(node16);
								node5.SetHasEvents(node5.HasEvents() | node16.HasEvents());
								// node8 must come before node12, node14, node9 and node26, which
								// read par_SkillID.
								Assignment_bt_player_node8 node8 = new Assignment_bt_player_node8();
								node8.SetClassNameString("Assignment");
								node8.SetId(8);
								node5.AddChild(node8);
								node5.SetHasEvents(node5.HasEvents() | node8.HasEvents());
								Action_bt_player_node12 node12 = new Action_bt_player_node12();
								node12.SetClassNameString("Action");
								node12.SetId(12);
								node5.AddChild(node12);
								node5.SetHasEvents(node5.HasEvents() | node12.HasEvents());
								Action_bt_player_node14 node14 = new Action_bt_player_node14();
								node14.SetClassNameString("Action");
								node14.SetId(14);
								node5.AddChild(node14);
								node5.SetHasEvents(node5.HasEvents() | node14.HasEvents());
								Wait_bt_player_node13 node13 = new Wait_bt_player_node13();
								node13.SetClassNameString("Wait");
								node13.SetId(13);
								node5.AddChild(node13);
								node5.SetHasEvents(node5.HasEvents() | node13.HasEvents());
								Action_bt_player_node9 node9 = new Action_bt_player_node9();
								node9.SetClassNameString("Action");
								node9.SetId(9);
								node5.AddChild(node9);
								node5.SetHasEvents(node5.HasEvents() | node9.HasEvents());
								DecoratorLoopUntil_bt_player_node25 node25 = new DecoratorLoopUntil_bt_player_node25();
								node25.SetClassNameString("DecoratorLoopUntil");
								node25.SetId(25);
								// The cast-over loop is node5's last child, so the attack branch
								// completes only after IsCastSkillOver reports true.
								node5.AddChild(node25);
								{
									Condition_bt_player_node26 node26 = new Condition_bt_player_node26();
									node26.SetClassNameString("Condition");
									node26.SetId(26);
									node25.AddChild(node26);
									node25.SetHasEvents(node25.HasEvents() | node26.HasEvents());
								}
								node5.SetHasEvents(node5.HasEvents() | node25.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node5.HasEvents());
							Sequence node15 = new Sequence();
							node15.SetClassNameString("Sequence");
							node15.SetId(15);
							node4.AddChild(node15);
							{
								Action_bt_player_node18 node18 = new Action_bt_player_node18();
								node18.SetClassNameString("Action");
								node18.SetId(18);
								node15.AddChild(node18);
								node15.SetHasEvents(node15.HasEvents() | node18.HasEvents());
								Wait_bt_player_node19 node19 = new Wait_bt_player_node19();
								node19.SetClassNameString("Wait");
								node19.SetId(19);
								node15.AddChild(node19);
								node15.SetHasEvents(node15.HasEvents() | node19.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node15.HasEvents());
							Sequence node20 = new Sequence();
							node20.SetClassNameString("Sequence");
							node20.SetId(20);
							node4.AddChild(node20);
							{
								Action_bt_player_node21 node21 = new Action_bt_player_node21();
								node21.SetClassNameString("Action");
								node21.SetId(21);
								node20.AddChild(node21);
								node20.SetHasEvents(node20.HasEvents() | node21.HasEvents());
								Wait_bt_player_node22 node22 = new Wait_bt_player_node22();
								node22.SetClassNameString("Wait");
								node22.SetId(22);
								node20.AddChild(node22);
								node20.SetHasEvents(node20.HasEvents() | node22.HasEvents());
							}
							node4.SetHasEvents(node4.HasEvents() | node20.HasEvents());
							Sequence node6 = new Sequence();
							node6.SetClassNameString("Sequence");
							node6.SetId(6);
							// Final fallback, reached when every earlier branch fails.
							node4.AddChild(node6);
							{
								Action_bt_player_node10 node10 = new Action_bt_player_node10();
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
			// The root's flag is set last, after every subtree has passed its flag up.
			bt.SetHasEvents(bt.HasEvents() | node0.HasEvents());
			return true;
		}
	}
}
