// Stand-in for the behaviac runtime: the agent, a component that loads behaviour trees by name and ticks the current one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace behaviac
{
    public class Agent : MonoBehaviour
    {
        private readonly Dictionary<string, BehaviorTree> m_trees = new Dictionary<string, BehaviorTree>();
        private BehaviorTree m_currentTree;
        private readonly Dictionary<uint, object> m_variables = new Dictionary<uint, object>();
        private readonly Dictionary<string, uint> m_variableIds = new Dictionary<string, uint>();
        private uint m_idFlag = 0xffffffff;

        /// <summary>Sets the id mask that tells this agent's trees apart (kept; no debugger reads it here).</summary>
        public void SetIdFlag(uint idMask)
        {
            m_idFlag = idMask;
        }

        /// <summary>Loads the tree of that name (the generated bt_&lt;name&gt;), again when bForce is set.</summary>
        public bool btload(string relativePath, bool bForce = false)
        {
            if (!bForce && m_trees.ContainsKey(relativePath))
            {
                return true;
            }
            BehaviorTree bt = Workspace.Load(relativePath);
            if (bt == null)
            {
                return false;
            }
            if (m_currentTree != null && m_trees.TryGetValue(relativePath, out BehaviorTree old) && old == m_currentTree)
            {
                m_currentTree = bt;
            }
            m_trees[relativePath] = bt;
            return true;
        }

        /// <summary>Makes the loaded tree of that name the one btexec ticks, from its start and with its parameters at their defaults.</summary>
        public void btsetcurrent(string relativePath)
        {
            if (!m_trees.ContainsKey(relativePath) && !btload(relativePath))
            {
                Debug.LogError("behaviac: tree not loaded: " + relativePath);
                return;
            }
            m_currentTree = m_trees[relativePath];
            m_currentTree.reset();
            m_variables.Clear();
            m_variableIds.Clear();
        }

        /// <summary>Ticks the current tree once: from its root, resuming the nodes left running.</summary>
        public EBTStatus btexec()
        {
            if (m_currentTree == null)
            {
                return EBTStatus.BT_INVALID;
            }
            return m_currentTree.exec(this);
        }

        public void btunload(string relativePath)
        {
            if (m_trees.TryGetValue(relativePath, out BehaviorTree bt))
            {
                m_trees.Remove(relativePath);
                if (m_currentTree == bt)
                {
                    m_currentTree = null;
                }
            }
        }

        /// <summary>Stores a tree variable under its name and id.</summary>
        public void SetVariable<T>(string variableName, T value, uint variableId)
        {
            m_variables[variableId] = value;
            m_variableIds[variableName] = variableId;
        }

        public T GetVariable<T>(uint variableId)
        {
            return (T)GetVariable(variableId);
        }

        /// <summary>
        /// Reads a tree variable by id. A parameter of the current tree that no node has stored yet
        /// holds its declared default: an id not stored yet is taken to be the one parameter whose
        /// id is not yet known.
        /// </summary>
        public object GetVariable(uint variableId)
        {
            if (m_variables.TryGetValue(variableId, out object value))
            {
                return value;
            }
            string[] par = null;
            if (m_currentTree != null)
            {
                foreach (string[] p in m_currentTree.m_pars)
                {
                    if (!m_variableIds.ContainsKey(p[1]))
                    {
                        if (par != null)
                        {
                            par = null;
                            break;
                        }
                        par = p;
                    }
                }
            }
            if (par == null)
            {
                Debug.LogError("behaviac: unknown variable " + variableId);
                return null;
            }
            value = ParseValue(par[0], par[2]);
            SetVariable(par[1], value, variableId);
            return value;
        }

        /// <summary>Reads a default as the generated trees write it: "0", "1.5", or "{x=0;y=0;z=0;}" for a struct.</summary>
        private static object ParseValue(string typeName, string text)
        {
            switch (typeName)
            {
                case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                case "uint": return uint.Parse(text, CultureInfo.InvariantCulture);
                case "float": return float.Parse(text, CultureInfo.InvariantCulture);
                case "bool": return text == "true";
                case "string": return text;
            }
            Type type = Workspace.FindType(typeName);
            if (type == null)
            {
                return null;
            }
            object value = Activator.CreateInstance(type);
            foreach (string member in text.Trim('{', '}').Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = member.Split('=');
                FieldInfo field = type.GetField(kv[0], BindingFlags.Public | BindingFlags.Instance);
                if (field != null)
                {
                    field.SetValue(value, Convert.ChangeType(kv[1], field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            return value;
        }
    }
}
