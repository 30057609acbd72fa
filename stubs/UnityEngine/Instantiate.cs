// Stand-in for the Unity engine: Instantiate's copy of a hierarchy, its components and their serialized fields.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy: names, active flags, tags, layers, local transforms, and every component
    /// with its serialized fields (public or [SerializeField], not [NonSerialized]; of the kinds Unity serializes).
    /// References to objects inside the copied hierarchy point at the copies; others stay as they are.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position = null, Quaternion? rotation = null)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);

            Transform t = copy.transform;
            t.m_Parent = null;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                // Only world position and rotation are kept when parenting in world space in this
                // stub, unlike Unity, which also keeps the world scale.
                if (worldSpace && position == null) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            }
            if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }

            // the copy comes alive: register it, then Awake/OnEnable as in Unity
            foreach (Transform tr in t.GetComponentsInChildren<Transform>(true))
            {
                EngineLoop.Register(tr.gameObject);
                foreach (Component c in tr.gameObject.m_Components) if (c is MonoBehaviour mb) EngineLoop.Register(mb);
            }
            EngineLoop.RefreshHierarchy(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.m_IsTemplate = false;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag; go.layer = src.layer;
            Transform st = src.transform, dt = go.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            map[src] = go; map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledSilently(b.enabled);
                map[c] = nc;
            }
            foreach (Transform ch in st.m_Children)
            {
                if (ch.m_Destroyed) continue;
                GameObject cc = CopyTree(ch.gameObject, map);
                cc.transform.m_Parent = dt;
                dt.m_Children.Add(cc.transform);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            // MemberwiseClone makes a shallow copy that shares any referenced arrays and objects,
            // unlike Unity, which copies an asset's serialized data.
            var m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            var o = (Object)m.Invoke(original, null);
            o.name = original.name + "(Clone)";
            return o;
        }

        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static List<FieldInfo> SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out var list)) return list;
                list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                        if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                        if (!Serializable(f.FieldType)) continue;
                        list.Add(f);
                    }
                s_Fields[type] = list;
                return list;
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays and Lists whose elements are themselves arrays or Lists count as serializable
            // in this stub, unlike Unity, which does not serialize nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || IsSerializableType(t);
            return IsSerializableType(t) && t.Assembly != typeof(object).Assembly;
        }
        static bool IsSerializableType(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy in this stub, unlike Unity, which fills a null
            // field of a serializable class type with a new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            // Past depth 8 the copy shares the original object instead of copying it, unlike
            // Unity, whose serializer stops at depth 10.
            if (depth > 8) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList l && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in l) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            object copy;
            try { copy = Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }
}
