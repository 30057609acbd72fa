using System.Collections.Generic;

namespace RENNOTIA
{
    /// <summary>
    /// A handler of a named UI event; it reads the event's name from EventToUI.sEvent and its
    /// arguments with EventToUI.GetArg.
    /// </summary>
    public delegate void UIOnEvent();

    /// <summary>
    /// The argument slots of a UI event.
    /// </summary>
    public enum UIEventArg
    {
        Arg1 = 0,
        Arg2,
        Arg3,
        Arg4,
        Max,
    }

    /// <summary>
    /// Named events from the game logic to the UI (fight UI, tips, result windows). The sender sets
    /// the arguments with SetArg and calls SendEvent; every handler registered for that name runs at
    /// once, with sEvent holding the name. Arguments stay set until they are set again.
    /// </summary>
    public static class EventToUI
    {
        /// <summary>
        /// The name of the event being sent.
        /// </summary>
        public static string sEvent = string.Empty;

        private static Dictionary<string, List<UIOnEvent>> sHandlers = new Dictionary<string, List<UIOnEvent>>();
        private static object[] sArgs = new object[(int)UIEventArg.Max];

        /// <summary>
        /// A handler registered twice for the same name runs once.
        /// </summary>
        public static void RegisterEvent(string name, UIOnEvent handler)
        {
            List<UIOnEvent> handlers;
            if (!sHandlers.TryGetValue(name, out handlers))
            {
                handlers = new List<UIOnEvent>();
                sHandlers.Add(name, handlers);
            }
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }

        /// <summary>
        /// Removes the handler equal to handler (same method on the same object).
        /// </summary>
        public static void UnRegisterEvent(string name, UIOnEvent handler)
        {
            List<UIOnEvent> handlers;
            if (sHandlers.TryGetValue(name, out handlers))
            {
                handlers.Remove(handler);
            }
        }

        public static void SetArg(UIEventArg arg, object value)
        {
            sArgs[(int)arg] = value;
        }

        public static object GetArg(UIEventArg arg)
        {
            return sArgs[(int)arg];
        }

        /// <summary>
        /// Runs the handlers of name in the order they were registered; a handler may register or
        /// remove handlers meanwhile. After a nested SendEvent, sEvent names the outer event again.
        /// </summary>
        public static void SendEvent(string name)
        {
            List<UIOnEvent> handlers;
            if (!sHandlers.TryGetValue(name, out handlers) || handlers.Count == 0)
            {
                return;
            }
            string outer = sEvent;
            UIOnEvent[] snapshot = handlers.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                sEvent = name;
                snapshot[i]();
            }
            sEvent = outer;
        }
    }
}
