using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// The game's event hub: listeners register per GameEvent and TriggerEvent calls each of them
    /// in the order they were added, with the payload the sender gives (often null).
    /// </summary>
    public class EventMgr
    {
        public delegate void EventFunction(GameEvent ge, EventParameter parameter);

        private Dictionary<GameEvent, List<EventFunction>> m_listeners = new Dictionary<GameEvent, List<EventFunction>>();

        /// <summary>
        /// The same handler added twice is called twice, as a multicast delegate would be.
        /// </summary>
        public void AddListener(GameEvent ge, EventFunction func)
        {
            if (func == null)
            {
                return;
            }
            List<EventFunction> list;
            if (!m_listeners.TryGetValue(ge, out list))
            {
                list = new List<EventFunction>();
                m_listeners[ge] = list;
            }
            list.Add(func);
        }

        /// <summary>
        /// Removes one registration of the handler; delegates match by target and method, so a
        /// new EventFunction(this.Handler) removes the one added the same way.
        /// </summary>
        public void RemoveListener(GameEvent ge, EventFunction func)
        {
            List<EventFunction> list;
            if (func != null && m_listeners.TryGetValue(ge, out list))
            {
                int index = list.LastIndexOf(func);
                if (index >= 0)
                {
                    list.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Listeners added or removed by a handler take effect from the next trigger.
        /// </summary>
        public void TriggerEvent(GameEvent ge, EventParameter parameter = null)
        {
            List<EventFunction> list;
            if (!m_listeners.TryGetValue(ge, out list) || list.Count == 0)
            {
                return;
            }
            EventFunction[] funcs = list.ToArray();
            for (int i = 0; i < funcs.Length; i++)
            {
                funcs[i](ge, parameter);
            }
        }
    }
}
