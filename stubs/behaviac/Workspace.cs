// Stand-in for the behaviac runtime: the workspace, which builds a tree by name from the generated classes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace behaviac
{
    public static class Workspace
    {
        private static readonly Dictionary<string, MethodInfo> s_creators = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Builds a new tree of that name with the generated behaviac.bt_&lt;name&gt;.build_behavior_tree,
        /// found among the loaded assemblies; null when no such class builds it.
        /// </summary>
        internal static BehaviorTree Load(string name)
        {
            MethodInfo creator;
            lock (s_creators)
            {
                if (!s_creators.TryGetValue(name, out creator))
                {
                    Type type = FindType("behaviac.bt_" + name);
                    creator = type == null ? null : type.GetMethod("build_behavior_tree", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(BehaviorTree) }, null);
                    s_creators[name] = creator;
                }
            }
            if (creator == null)
            {
                return null;
            }
            BehaviorTree bt = new BehaviorTree();
            return (bool)creator.Invoke(null, new object[] { bt }) ? bt : null;
        }

        internal static Type FindType(string fullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        // The runtime's frame log, remote-debugger requests and hot reload of exported trees: the trees
        // here are compiled in and no debugger connects, so there is nothing to do.
        public static void LogFrames()
        {
        }

        public static void HandleRequests()
        {
        }

        public static void HotReload()
        {
        }
    }
}
