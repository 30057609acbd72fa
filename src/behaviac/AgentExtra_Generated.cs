/*
 * Reads, writes and calls members of an agent by name through reflection, caching each match in
 * three static dictionaries shared by all callers. Each call first checks the cache, then walks
 * the agent's runtime type and its base types up to object, trying a field before a property. The
 * first match is stored and used. A name no type declares returns null, or for SetProperty does
 * nothing, and misses are not cached, so it is searched again on every call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace behaviac
{
	class AgentExtra_Generated
	{
		public AgentExtra_Generated() {}

		/// <summary>
		/// Keys are the runtime type's FullName followed directly by the member name; the three
		/// dictionaries fill lazily on first lookup and are never cleared.
		/// </summary>
		private static Dictionary<string, FieldInfo> _fields = new Dictionary<string, FieldInfo>();
		private static Dictionary<string, PropertyInfo> _properties = new Dictionary<string, PropertyInfo>();
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		public static object GetProperty(Agent agent, string property)
		{
			Type ty = agent.GetType();

			//first find it in _fields
			string t1 = ty.FullName + property;
			if (_fields.ContainsKey(t1))
			{
				return _fields[t1].GetValue(agent);
			}
			else if (_properties.ContainsKey(t1))
			{
				return _properties[t1].GetValue(agent, null);
			}
			else
			{
				// t1 was built from the runtime type before this loop, so a member found on a base
				// type is cached under the derived type's key and the next call hits the cache.
				// GetField and GetProperty on a derived type do not return a base type's private
				// members, so the loop climbs BaseType to reach them.
				for (; ty != typeof(System.Object); ty = ty.BaseType)
				{
					FieldInfo f = ty.GetField(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
					if (f != null)
					{
						_fields[t1] = f;
						return f.GetValue(agent);
					}

					PropertyInfo p = ty.GetProperty(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
					if (p != null)
					{
						_properties[t1] = p;
						return p.GetValue(agent, null);
					}
				}
			}
			return null;
		}
		public static void SetProperty(Agent agent, string property, object value)
		{
			Type ty = agent.GetType();
			string t1 = ty.FullName + property;
			if (_fields.ContainsKey(t1))
			{
				_fields[t1].SetValue(agent, value);
			}
			else if (_properties.ContainsKey(t1))
			{
				_properties[t1].SetValue(agent, value, null);
			}
			else
			{
				for (; ty != typeof(System.Object); ty = ty.BaseType)
				{
					FieldInfo f = ty.GetField(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
					if (f != null)
					{
						_fields[t1] = f;
						f.SetValue(agent, value);
						return;
					}

					PropertyInfo p = ty.GetProperty(property, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
					if (p != null)
					{
						_properties[t1] = p;
						p.SetValue(agent, value, null);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Methods are matched by name only, so args must fit the parameters of whichever method is
		/// found or cached.
		/// </summary>
		public static object ExecuteMethod(Agent agent, string method, object[] args)
		{
			Type ty = agent.GetType();
			string t1 = ty.FullName + method;
			if (_methods.ContainsKey(t1))
			{
				return _methods[t1].Invoke(agent, args);
			}
			else
			{
				for (; ty != typeof(System.Object); ty = ty.BaseType)
				{
					MethodInfo m = ty.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
					if (m != null)
					{
						_methods[t1] = m;
						return m.Invoke(agent, args);
					}
				}
			}
			return null;
		}
	}
}
