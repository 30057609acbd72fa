// The Launcher's console: the player's screen and touch, read as commands on standard input.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Launcher
{
    /// <summary>
    /// dotnet run --project Launcher [dataFolder]
    /// Starts the game (Boot), runs the first frames, then reads one command a line:
    ///   frames N          run N frames at the engine's pace (30 frames = 1 s of game time and of real time)
    ///   click PATH        a touch on the object at the hierarchy path (root/child/...), sent as NGUI sends one
    ///   drag PATH TOPATH  a touch down on the first object, moved onto the second and lifted there
    ///   type PATH TEXT    put TEXT into the UIInput at PATH
    ///   screen            print the active objects, with their labels' text and sprites' names
    ///   quit              end (exit code 0); the end of input ends the same way
    /// </summary>
    public static class Program
    {
        /// <summary>Frames run before the first command: one second of game time.</summary>
        public const int StartFrames = 30;

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            string root = Boot.FindRepoRoot();
            if (root == null)
            {
                Console.Error.WriteLine("launcher: no Game.sln above " + Directory.GetCurrentDirectory());
                return 1;
            }
            string dataRoot = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "GameLauncherData");
            if (Boot.Start(Path.Combine(root, "Resources"), dataRoot) == null)
            {
                return 1;
            }
            RunFramesPaced(StartFrames);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line == "quit")
                {
                    break;
                }
                Console.WriteLine(Commands.Run(line));
                Console.Out.Flush();
            }
            EngineLoop.Quit();
            return 0;
        }

        /// <summary>Runs the frames one after another, as fast as they run (the tests' way).</summary>
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        /// <summary>
        /// Runs the frames at the engine's pace, one each 1/30 s of real time, as a device shows
        /// them: what other threads do meanwhile (the network) takes the time it takes in the game.
        /// </summary>
        public static void RunFramesPaced(int count)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < count; i++)
            {
                EngineLoop.RunFrame();
                int wait = (int)((i + 1) * EngineLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0)
                {
                    System.Threading.Thread.Sleep(wait);
                }
            }
        }
    }

    /// <summary>The commands other than quit; each returns the text to print.</summary>
    public static class Commands
    {
        public static string Run(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            switch (parts[0])
            {
                case "frames":
                    int count;
                    if (!int.TryParse(arg, out count) || count < 0)
                    {
                        return "error: frames N";
                    }
                    Program.RunFramesPaced(count);
                    return "ok frames " + count;
                case "click":
                    return Click(arg);
                case "drag":
                    return Drag(arg);
                case "type":
                    return TypeText(arg);
                case "screen":
                    return Screen();
                default:
                    return "error: unknown command " + parts[0];
            }
        }

        /// <summary>
        /// The active object at the path: the root's name first, then each child's, split by '/'.
        /// Name[n] is the n-th (from 0) of the active siblings that share the name, as screen prints it.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Trim('/').Split('/');
            foreach (GameObject rootObj in Roots())
            {
                if (rootObj.name != names[0])
                {
                    continue;
                }
                Transform t = rootObj.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                {
                    // A child's own name may hold a '/' (the fight panels are named by their prefab path).
                    Transform next = null;
                    for (int k = i; k < names.Length && next == null; k++)
                    {
                        string name = string.Join("/", names, i, k - i + 1);
                        int skip = 0;
                        int bracket = name.LastIndexOf('[');
                        if (bracket > 0 && name.EndsWith("]") && int.TryParse(name.Substring(bracket + 1, name.Length - bracket - 2), out skip))
                        {
                            name = name.Substring(0, bracket);
                        }
                        for (int c = 0; c < t.childCount; c++)
                        {
                            Transform child = t.GetChild(c);
                            if (child.name == name && child.gameObject.activeInHierarchy && skip-- == 0)
                            {
                                next = child;
                                i = k;
                                break;
                            }
                        }
                    }
                    t = next;
                }
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// A touch that goes down and up on the object, as UICamera processes one: OnPress, OnPress(false), then OnClick.
        /// </summary>
        public static string Click(string path)
        {
            GameObject go = Find(path);
            if (go == null)
            {
                return "error: no active object at " + path;
            }
            if (NotifyMethod() == null)
            {
                return "error: UICamera.Notify is not in the build";
            }
            TouchOver(go);
            Notify(go, "OnPress", true);
            Notify(go, "OnPress", false);
            Notify(go, "OnClick", null);
            EndTouch();
            return "ok click " + path;
        }

        /// <summary>
        /// A touch that goes down on the first object and is lifted on the second, as UICamera processes one: OnPress on
        /// the first; moved off it, OnDragStart to the dragged object (the pressed one, unless a handler took the touch
        /// over), OnDragOver and OnDragOut on the first, OnDragOver on the second, OnDrag (the move on screen); lifted,
        /// OnDragOut on the second, OnDragEnd, OnPress(false) on the first, then OnDrop on the second with the dragged
        /// object. The two paths are split at the first space where both name active objects.
        /// </summary>
        public static string Drag(string arg)
        {
            GameObject from = null, to = null;
            for (int space = arg.IndexOf(' '); space > 0 && to == null; space = arg.IndexOf(' ', space + 1))
            {
                from = Find(arg.Substring(0, space));
                to = from == null ? null : Find(arg.Substring(space + 1));
            }
            if (to == null)
            {
                return "error: no two active objects in " + arg;
            }
            if (NotifyMethod() == null)
            {
                return "error: UICamera.Notify is not in the build";
            }
            TouchOver(from);
            Notify(from, "OnPress", true);
            Vector2 start = (Vector2)TouchMember("pos");
            TouchOver(to);
            Notify(TouchMember("dragged"), "OnDragStart", null);
            Vector2 delta = (Vector2)TouchMember("pos") - start;
            Notify(from, "OnDragOver", TouchMember("dragged"));
            Notify(from, "OnDragOut", TouchMember("dragged"));
            Notify(to, "OnDragOver", TouchMember("dragged"));
            Notify(TouchMember("dragged"), "OnDrag", delta);
            Notify(to, "OnDragOut", TouchMember("dragged"));
            Notify(TouchMember("dragged"), "OnDragEnd", null);
            Notify(from, "OnPress", false);
            Notify(to, "OnDrop", TouchMember("dragged"));
            EndTouch();
            return "ok drag " + arg;
        }

        private static MethodInfo NotifyMethod()
        {
            Type uiCamera = Boot.FindType("UICamera");
            return uiCamera == null ? null : uiCamera.GetMethod("Notify", BindingFlags.Public | BindingFlags.Static,
                null, new[] { typeof(GameObject), typeof(string), typeof(object) }, null);
        }

        private static void Notify(object go, string message, object arg)
        {
            NotifyMethod().Invoke(null, new object[] { go, message, arg });
        }

        /// <summary>UICamera's current touch (made on first use): the player's one touch.</summary>
        private static object Touch()
        {
            FieldInfo field = Boot.FindType("UICamera").GetField("currentTouch");
            if (field.GetValue(null) == null)
            {
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
            return field.GetValue(null);
        }

        private static object TouchMember(string name)
        {
            return GetMember(Touch(), name);
        }

        /// <summary>The object under the touch, as UICamera finds it where the touch is.</summary>
        private static void TouchOver(GameObject go)
        {
            SetMember(Touch(), "current", go);
        }

        /// <summary>The touch lifted: it is over nothing and drags nothing.</summary>
        private static void EndTouch()
        {
            SetMember(Touch(), "current", null);
            SetMember(Touch(), "dragged", null);
        }

        public static string TypeText(string arg)
        {
            int space = arg.IndexOf(' ');
            string path = space < 0 ? arg : arg.Substring(0, space);
            string text = space < 0 ? string.Empty : arg.Substring(space + 1);
            GameObject go = Find(path);
            if (go == null)
            {
                return "error: no active object at " + path;
            }
            Component input = GetComponent(go, "UIInput");
            if (input == null)
            {
                return "error: no UIInput at " + path;
            }
            SetMember(input, "value", text);
            return "ok type " + path;
        }

        /// <summary>
        /// Each active object on its own line, indented by depth, with the text of its label and
        /// the name of its sprite: e.g.  "  LoginPanel/BtnLogin  label=\"登录\" sprite=btn_01".
        /// </summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject rootObj in Roots())
            {
                Print(sb, rootObj.transform, rootObj.name, 0);
            }
            sb.Append("end screen");
            return sb.ToString();
        }

        private static void Print(StringBuilder sb, Transform t, string path, int depth)
        {
            sb.Append(' ', depth * 2).Append(path);
            Component label = GetComponent(t.gameObject, "UILabel");
            if (label != null)
            {
                sb.Append("  label=\"").Append(GetMember(label, "text")).Append('"');
            }
            Component sprite = GetComponent(t.gameObject, "UISprite");
            if (sprite != null)
            {
                sb.Append("  sprite=").Append(GetMember(sprite, "spriteName"));
            }
            Component input = GetComponent(t.gameObject, "UIInput");
            if (input != null)
            {
                sb.Append("  input=\"").Append(GetMember(input, "value")).Append('"');
            }
            sb.Append('\n');
            System.Collections.Generic.Dictionary<string, int> seen = new System.Collections.Generic.Dictionary<string, int>();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeInHierarchy)
                {
                    int n;
                    seen.TryGetValue(child.name, out n);
                    seen[child.name] = n + 1;
                    Print(sb, child, path + "/" + child.name + (n > 0 ? "[" + n + "]" : string.Empty), depth + 1);
                }
            }
        }

        /// <summary>The active root objects, in the order they were made.</summary>
        private static System.Collections.Generic.List<GameObject> Roots()
        {
            System.Collections.Generic.List<GameObject> roots = new System.Collections.Generic.List<GameObject>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.parent == null && !roots.Contains(t.gameObject))
                {
                    roots.Add(t.gameObject);
                }
            }
            return roots;
        }

        /// <summary>The first component whose type (or a base type) has the simple name.</summary>
        private static Component GetComponent(GameObject go, string typeName)
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                for (Type type = c == null ? null : c.GetType(); type != null; type = type.BaseType)
                {
                    if (type.Name == typeName)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        private static object GetMember(object target, string name)
        {
            PropertyInfo prop = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (prop != null)
            {
                return prop.GetValue(target, null);
            }
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
            return field != null ? field.GetValue(target) : null;
        }

        private static void SetMember(object target, string name, object value)
        {
            PropertyInfo prop = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (prop != null)
            {
                prop.SetValue(target, value, null);
                return;
            }
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(target, value);
            }
        }
    }
}
