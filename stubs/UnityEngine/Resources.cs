// Stand-in for the Unity engine: Resources (text assets and prefab views read from the Resources folder), TextAsset, and the prefab view loader.
//
// Also: image files (.png .jpg .tga) load as blank Texture2D, sound files (.wav .ogg .mp3) as AudioClip, .mat as Material.
//
// Prefab view format (a UTF-8 text file "<path>.prefab.txt" under the resources root; one statement a line; '#' starts a comment line):
//   <path>                                   declares an object, e.g. LoginPanel/Bottom/BtnLogin; parents are implied;
//                                            the first segment is the root. A path with spaces is written in double quotes.
//   <path> !inactive                         declares it and makes it inactive (activeSelf false).
//   <path> : <TypeName> f=v f2="a b" f3=@P   adds a component of that type (simple or full name, any loaded assembly; a type
//                                            that no assembly has is skipped with a warning) and sets its fields or properties.
//                                            Type Transform means the object's own transform, GameObject the object itself
//                                            (tag=, layer=). !inactive may stand before the colon.
// Values: numbers; true/false; "quoted text" (\" and \\ escapes, \n newline); enum members by name; plain words as text;
//   @<path> = the object at that path (full path from the root; "@<path>" when it holds spaces): a GameObject, its Transform, or the component of the field's
//   type on it; @<path>:<Method> = for a field whose type is made from (MonoBehaviour, string), such as NGUI's EventDelegate
//   (UIButton onClick=[@LoginPanel:OnLoginBtn]), one that calls that method of the object's script that has it;
//   @<path>:<Method>(@<argpath>) gives the method's one argument, the object at argpath (NGUI's EventDelegate.Parameter),
//   @<path>:<Method>(@<argpath>.<member>) the value of that member of one of its components (e.g. a UIToggle's value);
//   @<path>:<Method>(<literal>) a plain argument, a number or "quoted text" (e.g. onBtnDownTeam(0)); (x,y) Vector2, (x,y,z) Vector3, (x,y,z,w) Vector4/Quaternion; #rrggbb or #rrggbbaa Color;
//   [v1,v2,...] an array or List of such values (null: an empty element of an array of objects); [(t,v),...] for an AnimationCurve, its keys (time, value).
// Set fields that Unity serializes (public, or [SerializeField]): Instantiate copies those, as Unity does.
// Resources.Load returns the root GameObject of the view as a template: it is not in the scene (no Awake/Update);
// Instantiate makes the live copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public byte[] bytes { get { return m_Bytes; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".csv", ".xml", ".json" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return LoadFrom(EngineLoop.ResourcesRoot, path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type) { return LoadFrom(EngineLoop.ResourcesRoot, path, type); }

        // Loads the asset at path (no extension) under the folder root: a prefab view or a text asset; cached per file.
        internal static Object LoadFrom(string root, string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.GetFullPath(Path.Combine(root, path.Replace('\\', '/').TrimStart('/')));
            full = Path.Combine(MatchCase(Path.GetDirectoryName(full)), Path.GetFileName(full));
            Object o;
            if (!s_Cache.TryGetValue(full, out o) || !o)
            {
                o = null;
                if (File.Exists(full + ".prefab.txt")) o = PrefabView.Load(full + ".prefab.txt");
                else
                    foreach (string ext in s_TextExtensions)
                        if (File.Exists(full + ext)) { o = new TextAsset(Path.GetFileName(full), File.ReadAllBytes(full + ext)); break; }
                if (o == null) o = LoadPlaceholder(full);
                if (o != null) s_Cache[full] = o;
            }
            if (o == null || type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        // Unity's asset paths ignore case: a folder named in another case (UI/Prefabs/item) is the one there (UI/Prefabs/Item).
        static string MatchCase(string dir)
        {
            string parent = Path.GetDirectoryName(dir);
            if (Directory.Exists(dir) || parent == null) return dir;
            parent = MatchCase(parent);
            if (!Directory.Exists(parent)) return dir;
            foreach (string d in Directory.GetDirectories(parent))
                if (string.Equals(Path.GetFileName(d), Path.GetFileName(dir), StringComparison.OrdinalIgnoreCase)) return d;
            return dir;
        }

        // Art and sound are blank placeholders: an image file gives a Texture2D of its size (PNG) or 1x1,
        // a sound file an AudioClip, a .mat file a Material; none is decoded.
        static Object LoadPlaceholder(string full)
        {
            string n = Path.GetFileName(full);
            foreach (string ext in new[] { ".png", ".jpg", ".tga" })
            {
                if (!File.Exists(full + ext)) continue;
                byte[] b = File.ReadAllBytes(full + ext);
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                int w = png ? (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19]) : 1, h = png ? (b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]) : 1;
                return new Texture2D(w, h) { name = n };
            }
            foreach (string ext in new[] { ".wav", ".ogg", ".mp3" })
                if (File.Exists(full + ext)) return new AudioClip { name = n };
            if (File.Exists(full + ".mat")) return new Material((Shader)null) { name = n };
            return null;
        }


        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
        public static Object[] LoadAll(string path, Type type) { return LoadAllFrom(EngineLoop.ResourcesRoot, path, type); }

        internal static Object[] LoadAllFrom(string root, string path, Type type)
        {
            var res = new List<Object>();
            string dir = Path.Combine(root, path ?? "");
            if (!Directory.Exists(dir)) return res.ToArray();
            var seen = new HashSet<string>();
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                string n = Path.GetFileName(f);
                n = n.EndsWith(".prefab.txt") ? n.Substring(0, n.Length - 11) : Path.GetFileNameWithoutExtension(n);
                if (!seen.Add(n)) continue;
                Object o = LoadFrom(dir, n, type);
                if (o != null) res.Add(o);
            }
            return res.ToArray();
        }

    }

    /// <summary>Reads the prefab view format described at the top of this file.</summary>
    internal static class PrefabView
    {
        internal static GameObject Load(string file)
        {
            var objects = new Dictionary<string, GameObject>();
            GameObject root = null;
            var pending = new List<Action>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                var tokens = Tokenize(line);
                string path = tokens[0].Trim('/');
                GameObject go = Declare(path, objects, ref root);
                int i = 1;
                if (i < tokens.Count && tokens[i] == "!inactive") { go.m_ActiveSelf = false; i++; }
                if (i >= tokens.Count) continue;
                if (tokens[i] != ":" || i + 1 >= tokens.Count) { Debug.LogWarning(file + ":" + lineNo + ": cannot read '" + line + "'"); continue; }
                string typeName = tokens[i + 1];
                Type type = FindType(typeName);
                if (type == null) { Debug.LogWarning(file + ":" + lineNo + ": no component type " + typeName + "; skipped"); continue; }
                object target;
                if (type == typeof(GameObject)) target = go;
                else if (type == typeof(Transform)) target = go.transform;
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    var c = (Component)Activator.CreateInstance(type, true);
                    go.Attach(c);
                    target = c;
                    // as when Unity reads a prefab, a serialized curve is never null (an empty one)
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                        if (f.FieldType == typeof(AnimationCurve) && f.GetValue(c) == null) f.SetValue(c, new AnimationCurve());
                }
                else { Debug.LogWarning(file + ":" + lineNo + ": " + typeName + " is not a component; skipped"); continue; }
                for (int k = i + 2; k < tokens.Count; k++)
                {
                    string tok = tokens[k];
                    int eq = tok.IndexOf('=');
                    if (eq <= 0) { Debug.LogWarning(file + ":" + lineNo + ": no value in '" + tok + "'"); continue; }
                    string member = tok.Substring(0, eq), value = tok.Substring(eq + 1);
                    string where = file + ":" + lineNo;
                    // values are set after all objects are declared, so that @paths may point forward
                    pending.Add(() => SetMember(target, member, value, objects, where));
                }
            }
            foreach (Action a in pending) a();
            return root;
        }

        static GameObject Declare(string path, Dictionary<string, GameObject> objects, ref GameObject root)
        {
            if (objects.TryGetValue(path, out GameObject go)) return go;
            int slash = path.LastIndexOf('/');
            string name = slash < 0 ? path : path.Substring(slash + 1);
            go = new GameObject(name, true);
            objects[path] = go;
            if (slash < 0)
            {
                if (root == null) root = go;
            }
            else
            {
                GameObject parent = Declare(path.Substring(0, slash), objects, ref root);
                go.transform.m_Parent = parent.transform;
                parent.transform.m_Children.Add(go.transform);
            }
            return go;
        }

        // Splits on spaces, keeping "quoted text" (also after '=') and (...) / [...] groups together.
        static List<string> Tokenize(string line)
        {
            var res = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false; int depth = 0;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '\\' && i + 1 < line.Length) { sb.Append(c).Append(line[++i]); continue; }
                    if (c == '"') quoted = false;
                    sb.Append(c);
                    continue;
                }
                if (c == '"') { quoted = true; sb.Append(c); continue; }
                if (c == '(' || c == '[') depth++;
                if (c == ')' || c == ']') depth--;
                if (char.IsWhiteSpace(c) && depth <= 0) { if (sb.Length > 0) { res.Add(sb.ToString()); sb.Clear(); } continue; }
                sb.Append(c);
            }
            if (sb.Length > 0) res.Add(sb.ToString());
            if (res.Count > 0 && res[0].StartsWith("\"")) res[0] = Unquote(res[0]);
            return res;
        }

        static string Unquote(string s)
        {
            if (s.Length < 2 || s[0] != '"') return s;
            var sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length - 1) { char c = s[++i]; sb.Append(c == 'n' ? '\n' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            lock (s_Types)
            {
                if (s_Types.TryGetValue(name, out Type t)) return t;
                t = Search(name);
                if (t == null && LoadReferences()) t = Search(name);
                s_Types[name] = t;
                return t;
            }
        }

        static Type Search(string name)
        {
            Type found = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                {
                    if (x == null) continue;
                    if (x.FullName == name) return x;
                    if (found == null && x.Name == name) found = x;
                }
            }
            return found;
        }

        // .NET loads an assembly when first used: load every assembly the loaded ones refer to, so that
        // a component type of a library nothing has touched yet is found. True when any was loaded.
        static bool LoadReferences()
        {
            bool any = false;
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly a in queue) seen.Add(a.GetName().Name);
            while (queue.Count > 0)
            {
                foreach (AssemblyName r in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(r.Name) || r.Name.StartsWith("System") || r.Name.StartsWith("Microsoft") || r.Name == "netstandard" || r.Name == "mscorlib") continue;
                    try { queue.Enqueue(Assembly.Load(r)); any = true; }
                    catch (Exception) { }
                }
            }
            return any;
        }

        static void SetMember(object target, string member, string value, Dictionary<string, GameObject> objects, string where)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, all);
                if (f != null) { f.SetValue(target, Convert(value, f.FieldType, objects, where)); return; }
                PropertyInfo p = t.GetProperty(member, all);
                if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, objects, where)); return; }
            }
            Debug.LogWarning(where + ": " + target.GetType().Name + " has no field or property " + member);
        }

        static float F(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        static object Convert(string value, Type type, Dictionary<string, GameObject> objects, string where)
        {
            if (value.StartsWith("\"")) value = Unquote(value);
            if (value == "null" && !type.IsValueType) return null;
            if (value.StartsWith("@") && value.IndexOf(':') > 0)
            {
                int colon = value.IndexOf(':');
                string method = value.Substring(colon + 1);
                int paren = method.IndexOf('(');
                string arg = paren > 0 ? method.Substring(paren + 1).TrimEnd(')') : null;
                if (paren > 0) method = method.Substring(0, paren);
                objects.TryGetValue(value.Substring(1, colon - 1).Trim('/'), out GameObject go);
                MonoBehaviour target = null;
                foreach (MonoBehaviour m in go != null ? go.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
                    for (Type t = m.GetType(); t != null && target == null; t = t.BaseType)
                        if (t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null) target = m;
                if (target == null) Debug.LogWarning(where + ": no script with " + method + " at " + value);
                object del = Activator.CreateInstance(type, target, method);
                if (arg != null && type.GetProperty("parameters")?.GetValue(del) is Array ps && ps.Length > 0)
                {
                    object p = Activator.CreateInstance(ps.GetType().GetElementType());
                    int dot = arg.LastIndexOf('.');
                    if (!arg.StartsWith("@")) p.GetType().GetField("text")?.SetValue(p, Unquote(arg));
                    else if (dot > arg.LastIndexOf('/'))
                    {
                        p.GetType().GetField("field")?.SetValue(p, arg.Substring(dot + 1));
                        arg = arg.Substring(0, dot);
                    }
                    if (arg.StartsWith("@")) p.GetType().GetField("obj")?.SetValue(p, Convert(arg, typeof(GameObject), objects, where));
                    ps.SetValue(p, 0);
                }
                return del;
            }
            else if (value.StartsWith("@"))
            {
                objects.TryGetValue(value.Substring(1).Trim('/'), out GameObject go);
                if (go == null) { Debug.LogWarning(where + ": no object at " + value); return null; }
                if (type.IsAssignableFrom(typeof(GameObject))) return go;
                if (!typeof(Component).IsAssignableFrom(type)) return go;
                Component c = go.GetComponent(type);
                if (c == null) Debug.LogWarning(where + ": no " + type.Name + " on " + value);
                return c;
            }
            else if (type == typeof(AnimationCurve) && value.StartsWith("[") && value.EndsWith("]"))
            {
                var keys = new List<Keyframe>();
                foreach (string part in SplitTop(value.Substring(1, value.Length - 2)))
                    if (part.Trim().Length > 0) { var v = (Vector2)Convert(part.Trim(), typeof(Vector2), objects, where); keys.Add(new Keyframe(v.x, v.y)); }
                return new AnimationCurve(keys.ToArray());
            }
            else if (value.StartsWith("[") && value.EndsWith("]"))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                var items = new List<object>();
                foreach (string part in SplitTop(value.Substring(1, value.Length - 2)))
                    if (part.Trim().Length > 0) items.Add(Convert(part.Trim(), elem, objects, where));
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(elem, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Quaternion))
            {
                string[] p = value.Trim('(', ')').Split(',');
                float x = F(p[0]), y = F(p[1]), z = p.Length > 2 ? F(p[2]) : 0f, w = p.Length > 3 ? F(p[3]) : 0f;
                if (type == typeof(Vector2)) return new Vector2(x, y);
                if (type == typeof(Vector3)) return new Vector3(x, y, z);
                if (type == typeof(Vector4)) return new Vector4(x, y, z, w);
                return p.Length > 3 ? new Quaternion(x, y, z, w) : Quaternion.Euler(x, y, z);
            }
            if (type == typeof(Color) || type == typeof(Color32))
            {
                string h = value.TrimStart('#');
                byte B(int i) { return byte.Parse(h.Substring(i, 2), NumberStyles.HexNumber); }
                var c = new Color32(B(0), B(2), B(4), h.Length >= 8 ? B(6) : (byte)255);
                return type == typeof(Color) ? (object)(Color)c : c;
            }
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        static IEnumerable<string> SplitTop(string s)
        {
            int depth = 0, start = 0; bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"' && (i == 0 || s[i - 1] != '\\')) quoted = !quoted;
                if (quoted) continue;
                if (c == '(' || c == '[') depth++;
                else if (c == ')' || c == ']') depth--;
                else if (c == ',' && depth == 0) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            yield return s.Substring(start);
        }
    }
}
