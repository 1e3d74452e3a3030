// The host's part of the Unity player: starts the game at SplashScreen, runs frames, and turns typed lines
// (a player's fingers and keys, the phone's or a web page's messages) into input, printing what the game shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Each command changes input or game state through Engine and then advances time in FrameTime
    /// steps, so the game has reacted before the next line is read. A failed command is reported on
    /// the same writer, prefixed with "?".
    /// </summary>
    public class Driver
    {
        /// <summary>
        /// Each input step advances one frame of this length, so "wait 1" runs 50 frames.
        /// </summary>
        public const float FrameTime = 0.02f;
        private readonly TextWriter output;
        private static bool registered;

        public Driver(TextWriter output)
        {
            this.output = output;
            // The engine's lines go to the same writer as the command reports, so they appear in
            // the order they happen.
            Engine.Output += line => this.output.WriteLine(line);
        }

        /// <summary>Starts the game as the Unity player does, its settings kept in the given file.</summary>
        public void Start(string prefsFile)
        {
            Engine.PlayerPrefsFile = prefsFile;
            // registered is static, so Scenes.Register runs once per process, even when Start is
            // called again or on a second Driver.
            if (!registered) Scenes.Register();
            registered = true;
            Engine.LoadFirstScene("SplashScreen");
        }

        /// <summary>
        /// Program checks this before reading each line, so no line is read after a quit.
        /// </summary>
        public bool Quit { get { return Engine.QuitRequested; } }

        public void Wait(float seconds)
        {
            // The 1e-4 slack absorbs float drift from summing FrameTime. For 1 second, t lands
            // near 1.0 after 50 steps, possibly just under it, and without the slack a 51st frame
            // could run. Zero or negative seconds run no frame.
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Frame(FrameTime);
        }

        /// <summary>Runs one typed command; a wrong one is reported and the game goes on.</summary>
        public void Run(string line)
        {
            // Null separators split on any whitespace, and empty entries are dropped, so "tap   10
            // 20" gives three words. Blank lines and lines starting with # do nothing.
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            try
            {
                // A missing argument, as in "tap 10", throws IndexOutOfRangeException, and a bad
                // number throws FormatException; both are reported below and the loop goes on.
                switch (words[0])
                {
                    case "wait": Wait(Float(words[1])); break;
                    case "tap": Stroke(new[] { Point(words[1], words[2]) }); break;
                    case "swipe":
                        Vector2 a = Point(words[1], words[2]), b = Point(words[3], words[4]);
                        // Eleven evenly spaced points from a to b: "swipe 0 0 100 0" touches x =
                        // 0, 10, ... 100, one frame each.
                        Stroke(Enumerable.Range(0, 11).Select(i => (Vector2)Vector3.Lerp(a, b, i / 10f)));
                        break;
                    case "slice": Slice(words[1]); break;
                    case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                    // Enum.Parse is case-sensitive and throws for a name that is not a KeyCode;
                    // the press is followed by one frame.
                    case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Engine.Frame(FrameTime); break;
                    case "message":
                        GameObject target = GameObject.Find(words[1]);
                        if (target == null) throw new ArgumentException("no object named " + words[1]);
                        // The second split, limited to 4 parts, leaves the rest of the line in the
                        // fourth part, so "message Phone OnResult a b" sends "a b". With no fourth
                        // word, null is sent.
                        string[] message = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
                        target.SendMessage(words[2], message.Length > 3 ? message[3] : null);
                        Engine.Frame(FrameTime);
                        break;
                    case "type":
                        GameObject field = GameObject.Find(words[1]);
                        if (field == null || field.GetComponent<InputField>() == null) throw new ArgumentException("no input field named " + words[1]);
                        // The words after the field name are joined by single spaces, so extra
                        // spaces in the typed text are lost.
                        field.GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                        Engine.Frame(FrameTime);
                        break;
                    case "get": output.WriteLine(words[1] + " = " + Show(Get(words[1]))); break;
                    case "quit": Application.Quit(); break;
                    default: throw new ArgumentException("unknown command " + words[0]);
                }
            }
            catch (Exception e) when (!(e is TargetInvocationException))
            {
                output.WriteLine("? " + line.Trim() + ": " + e.Message);
            }
        }

        private static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        private static Vector2 Point(string x, string y) { return new Vector2(Float(x), Float(y)); }

        /// <summary>One finger on the screen through the given points, a frame each, then lifted.</summary>
        private void Stroke(IEnumerable<Vector2> points)
        {
            // Off-screen points are skipped rather than clamped. The lift and its frame still
            // happen when every point was skipped.
            foreach (Vector2 p in points.Where(OnScreen))
            {
                Engine.Finger(p);
                Engine.Frame(FrameTime);
            }
            Engine.Finger(null);
            Engine.Frame(FrameTime);
        }

        /// <summary>A swipe across the named object; "*" crosses every fruit on screen in one stroke.</summary>
        private void Slice(string name)
        {
            // A candidate must have FirstBeCut and IsInScreen set. "*" keeps those whose ModeName
            // is not in Scenes.Bombs; any other name keeps those whose GameHelper mode name equals
            // it.
            List<GameObject> targets = Engine.Find<FruitControl>(false)
                .Where(f => f.FirstBeCut && f.IsInScreen && (name == "*" ? !Scenes.Bombs.Contains(f.ModeName) : GameHelper.Current.GetModeName(f.gameObject) == name))
                .Select(f => f.gameObject).ToList();
            if (targets.Count == 0) throw new ArgumentException("nothing to slice named " + name);
            // A name slices only the first match, while "*" slices every match in one stroke.
            Slice(name == "*" ? targets.ToArray() : targets.Take(1).ToArray());
        }

        /// <summary>One stroke across the objects in turn, following each as it moves.</summary>
        public void Slice(params GameObject[] targets)
        {
            var points = new List<Vector2>();
            foreach (GameObject target in targets)
                for (int i = 0; i < 3; i++)
                {
                    // The screen position is read again before each point, so a moving target is
                    // followed. Each target gets three points 12 pixels apart: a target at (200,
                    // 300) is touched at (188, 300), (200, 300) and (212, 300).
                    Vector3 screen = UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position);
                    Vector2 point = new Vector2(screen.x - 12 + 12 * i, screen.y);
                    if (!OnScreen(point)) continue;
                    Engine.Finger(point);
                    Engine.Frame(FrameTime);
                }
            // The finger stays down across all targets and is lifted once, so they are cut in a
            // single stroke.
            Engine.Finger(null);
            Engine.Frame(FrameTime);
        }

        private static bool OnScreen(Vector2 point) { return point.x >= 0 && point.y >= 0 && point.x <= Screen.width && point.y <= Screen.height; }

        /// <summary>A button: "Component.Method [arg]" runs what the inspector wires to it; a plain name presses that button.</summary>
        private void Click(string what, string arg)
        {
            int dot = what.IndexOf('.');
            if (dot < 0)
            {
                // nth counts from 1 among the buttons with that name, in the order Engine.Find
                // returns them, so "click Play 2" presses the second. A value below 1 skips
                // nothing and presses the first.
                int nth = arg == null ? 1 : int.Parse(arg);
                Button button = Engine.Find<Button>(false).Where(b => b.name == what).Skip(nth - 1).FirstOrDefault();
                if (button == null) throw new ArgumentException("no button named " + what);
                // The button is selected before its onClick runs, so handlers that read the
                // EventSystem's selection see it.
                Select(button.gameObject);
                button.onClick.Invoke();
            }
            else
            {
                Type type = FindType(what.Substring(0, dot));
                object target = Live(type);
                // Only methods with at most one parameter are candidates. Those whose parameter
                // count matches whether an argument was given come first, so "Menu.Open" without
                // an argument picks Open() over Open(string).
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(m => m.Name == what.Substring(dot + 1) && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
                if (method == null) throw new ArgumentException("no method " + what);
                ParameterInfo[] ps = method.GetParameters();
                // For a method with no parameter, the argument names a GameObject to select first;
                // a name that finds no object throws.
                if (ps.Length == 0 && arg != null) Select(GameObject.Find(arg));
                // The text is converted in the invariant culture. Without an argument, a
                // reference-type parameter receives null, while a value-type one makes ChangeType
                // throw, which Run reports.
                object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
                try { method.Invoke(target, args); }
                catch (TargetInvocationException e) { output.WriteLine("exception in " + what + ": " + e.InnerException); }
            }
            Engine.Frame(FrameTime);
        }

        private static void Select(GameObject selected)
        {
            if (selected == null) throw new ArgumentException("nothing to select");
            if (EventSystem.current != null) EventSystem.current.currentSelectedGameObject = selected;
        }

        private static Type TypeNamed(string name)
        {
            // Only the assemblies of Config and Engine are searched, by short name, so namespaces
            // are ignored and the first type found wins.
            return new[] { typeof(Config).Assembly, typeof(Engine).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name);
        }

        private static Type FindType(string name)
        {
            Type type = TypeNamed(name);
            if (type == null) throw new ArgumentException("no type named " + name);
            return type;
        }

        /// <summary>
        /// A value by path: "Type.member..." (a static member, or the member of the live object of that type), or
        /// "ObjectName.Component.member..."; a dictionary is indexed by key.
        /// </summary>
        public static object Get(string path)
        {
            string[] parts = path.Split('.');
            object value;
            Type type = TypeNamed(parts[0]);
            // A type name takes precedence over an object with the same name.
            if (type == null) value = GameObject.Find(parts[0]) ?? throw new ArgumentException("no type or object named " + parts[0]);
            else
            {
                // If the second part is a static member, its value is the start and the parts
                // shift; otherwise the start is the live instance, and the second part is read
                // from it. For "Config.Settings.SoundOpen", Settings is found statically, then
                // SoundOpen is read from its value.
                value = Member(type, null, parts.Length > 1 ? parts[1] : null, out bool found);
                if (found) parts = parts.Skip(1).ToArray();
                else value = Live(type);
            }
            foreach (string part in parts.Skip(1))
            {
                if (value == null) throw new ArgumentException(path + ": nothing at " + part);
                // Dictionary keys are matched by their ToString text, so enum keys go by name; no
                // match makes First throw InvalidOperationException.
                if (value is IDictionary dic) { value = dic.Keys.Cast<object>().Where(k => k.ToString() == part).Select(k => dic[k]).First(); continue; }
                value = Member(value.GetType(), value, part, out bool found);
                // A member that exists but holds null passes this check and then fails at the next
                // part with "nothing at".
                if (!found && value == null) throw new ArgumentException(path + ": no member " + part);
            }
            return value;
        }

        private static object Live(Type type)
        {
            // Components found with false are searched before those found with true, and
            // subclasses of the type also match.
            object live = Engine.Find<Component>(false).Concat(Engine.Find<Component>(true)).FirstOrDefault(type.IsInstanceOfType);
            if (live == null) throw new ArgumentException("no live " + type.Name);
            return live;
        }

        private static object Member(Type type, object target, string name, out bool found)
        {
            found = true;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            // Walking the base types is needed because GetField on a derived type does not return
            // private members of a base class, even with FlattenHierarchy. Without a target, only
            // static members match.
            for (Type t = type; t != null && name != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags);
                if (f != null && (target != null || f.IsStatic)) return f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && (target != null || p.GetMethod.IsStatic)) return p.GetValue(target);
            }
            found = false;
            // When no field or property has the name, a component with that short type name on the
            // object is taken, so a path can step from an object to its component.
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null || name == null) return null;
            Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == name);
            // found tells a member holding null apart from no member at all; Get uses it to decide
            // whether the parts shift.
            found = c != null;
            return c;
        }

        private static string Show(object value)
        {
            // Strings are checked before IEnumerable, since a string would otherwise print as a
            // list of characters.
            if (value is string) return (string)value;
            // Unity's overloaded == reports a destroyed object as null even while the reference is
            // still set.
            if (value is UnityEngine.Object) return (UnityEngine.Object)value == null ? "null (destroyed)" : ((UnityEngine.Object)value).name;
            if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]";
            // Numbers are printed in the invariant culture, so the decimal separator is always a
            // point.
            return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
