/*
 * Sets up a loop-until decorator that acts when its child ends, with the until flag false and a
 * count of -1.
 */
namespace behaviac
{
	class DecoratorLoopUntil_bt_baixiang_boss_node0 : DecoratorLoopUntil
	{
		public DecoratorLoopUntil_bt_baixiang_boss_node0() {
			m_bDecorateWhenChildEnds = true;
			m_until = false;
		}

		protected override int	GetCount(Agent pAgent)
		{
			return -1;
		}
	}

}
