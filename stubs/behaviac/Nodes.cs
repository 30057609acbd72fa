// Stand-in for the behaviac runtime: the node classes that the generated trees (src/behaviac/bt_*.cs) build and derive from.
using System.Collections.Generic;
using UnityEngine;

namespace behaviac
{
    public enum EBTStatus
    {
        BT_INVALID,
        BT_SUCCESS,
        BT_FAILURE,
        BT_RUNNING,
    }

    /// <summary>
    /// A node of a built tree. Every agent loads its own copy of a tree, so a node keeps its own run
    /// state: a node left running is resumed on the next tick, any other is entered afresh.
    /// </summary>
    public class BehaviorNode
    {
        protected readonly List<BehaviorNode> m_children = new List<BehaviorNode>();
        private string m_className;
        private int m_id;
        private bool m_hasEvents;
        private EBTStatus m_status = EBTStatus.BT_INVALID;

        public void SetClassNameString(string className)
        {
            m_className = className;
        }

        public void SetId(int id)
        {
            m_id = id;
        }

        public bool HasEvents()
        {
            return m_hasEvents;
        }

        public void SetHasEvents(bool hasEvents)
        {
            m_hasEvents = hasEvents;
        }

        public void AddChild(BehaviorNode child)
        {
            m_children.Add(child);
        }

        internal EBTStatus exec(Agent pAgent)
        {
            if (m_status != EBTStatus.BT_RUNNING)
            {
                onenter(pAgent);
            }
            m_status = update_impl(pAgent, EBTStatus.BT_RUNNING);
            return m_status;
        }

        /// <summary>Forgets the run state of this node and all below it.</summary>
        internal void reset()
        {
            m_status = EBTStatus.BT_INVALID;
            foreach (BehaviorNode child in m_children)
            {
                child.reset();
            }
        }

        internal virtual void onenter(Agent pAgent)
        {
        }

        protected virtual EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            return EBTStatus.BT_SUCCESS;
        }
    }

    /// <summary>The root of a built tree: its parameters and the one node below it.</summary>
    public class BehaviorTree : BehaviorNode
    {
        internal readonly List<string[]> m_pars = new List<string[]>();
        private string m_name;

        public void SetName(string name)
        {
            m_name = name;
        }

        /// <summary>Declares a tree parameter: its type name, name, default value (as text) and event parameter.</summary>
        public void AddPar(string type, string name, string value, string eventParam)
        {
            m_pars.Add(new string[] { type, name, value });
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            return m_children.Count > 0 ? m_children[0].exec(pAgent) : EBTStatus.BT_FAILURE;
        }
    }

    /// <summary>Runs its children in order until one does not succeed; a running child is resumed on the next tick.</summary>
    public class Sequence : BehaviorNode
    {
        private int m_activeChild;

        internal override void onenter(Agent pAgent)
        {
            m_activeChild = 0;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            for (; m_activeChild < m_children.Count; m_activeChild++)
            {
                EBTStatus status = m_children[m_activeChild].exec(pAgent);
                if (status != EBTStatus.BT_SUCCESS)
                {
                    return status;
                }
            }
            return EBTStatus.BT_SUCCESS;
        }
    }

    /// <summary>Runs its children in order until one does not fail; a running child is resumed on the next tick.</summary>
    public class Selector : BehaviorNode
    {
        private int m_activeChild;

        internal override void onenter(Agent pAgent)
        {
            m_activeChild = 0;
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            for (; m_activeChild < m_children.Count; m_activeChild++)
            {
                EBTStatus status = m_children[m_activeChild].exec(pAgent);
                if (status != EBTStatus.BT_FAILURE)
                {
                    return status;
                }
            }
            return EBTStatus.BT_FAILURE;
        }
    }

    /// <summary>A leaf whose generated update_impl tests the agent.</summary>
    public class Condition : BehaviorNode
    {
    }

    /// <summary>A leaf whose generated update_impl calls a method of the agent and returns its status.</summary>
    public class Action : BehaviorNode
    {
    }

    /// <summary>A leaf whose generated update_impl stores a value into the agent's tree variables.</summary>
    public class Assignment : BehaviorNode
    {
    }

    /// <summary>Does nothing and succeeds.</summary>
    public class Noop : BehaviorNode
    {
    }

    /// <summary>
    /// Stays running for GetTime milliseconds, counted from when it is entered: of game time
    /// (Time.time, which the time scale slows or speeds), or of real time when m_ignoreTimeScale is set.
    /// The trees wait 10 between reaching a target and casting, the remaining skill cooldown
    /// (QuerySkillCDOverTime, in milliseconds) in the patrol tree, and 100 between the treasure
    /// monster's checks of its 5-10 second rest.
    /// </summary>
    public class Wait : BehaviorNode
    {
        protected bool m_ignoreTimeScale;
        private float m_start;
        private float m_time;

        protected virtual float GetTime(Agent pAgent)
        {
            return 0f;
        }

        private float Now()
        {
            return m_ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        }

        internal override void onenter(Agent pAgent)
        {
            m_start = Now();
            m_time = GetTime(pAgent);
        }

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            return (Now() - m_start) * 1000f >= m_time ? EBTStatus.BT_SUCCESS : EBTStatus.BT_RUNNING;
        }
    }

    /// <summary>
    /// Runs its one child and rewrites the child's status. With m_bDecorateWhenChildEnds set, a running
    /// child keeps the decorator running; without it, the status is rewritten on every tick, and a
    /// child left running is resumed the next time the decorator runs.
    /// </summary>
    public class DecoratorNode : BehaviorNode
    {
        protected bool m_bDecorateWhenChildEnds;

        protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
        {
            EBTStatus status = m_children[0].exec(pAgent);
            if (status == EBTStatus.BT_RUNNING && m_bDecorateWhenChildEnds)
            {
                return EBTStatus.BT_RUNNING;
            }
            return decorate(pAgent, status);
        }

        internal virtual EBTStatus decorate(Agent pAgent, EBTStatus status)
        {
            return status;
        }
    }

    /// <summary>Succeeds whatever its child returns.</summary>
    public class DecoratorAlwaysSuccess : DecoratorNode
    {
        internal override EBTStatus decorate(Agent pAgent, EBTStatus status)
        {
            return EBTStatus.BT_SUCCESS;
        }
    }

    /// <summary>
    /// Runs its child again, once a tick, until the child ends with success (m_until true) or with
    /// failure (m_until false), and then returns that status. GetCount limits the runs; -1 leaves them unbounded.
    /// </summary>
    public class DecoratorLoopUntil : DecoratorNode
    {
        protected bool m_until;
        private int m_count;

        protected virtual int GetCount(Agent pAgent)
        {
            return -1;
        }

        internal override void onenter(Agent pAgent)
        {
            m_count = GetCount(pAgent);
        }

        internal override EBTStatus decorate(Agent pAgent, EBTStatus status)
        {
            if (status == EBTStatus.BT_RUNNING)
            {
                return EBTStatus.BT_RUNNING;
            }
            if ((status == EBTStatus.BT_SUCCESS) == m_until)
            {
                return status;
            }
            if (m_count > 0 && --m_count == 0)
            {
                return status;
            }
            return EBTStatus.BT_RUNNING;
        }
    }
}
