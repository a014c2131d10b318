// Part of the stand-in for the Unity engine: the text screen that stands in for the renderer and
// the touch screen. It prints the active objects that show something (TextMesh text, with its colour unless white, what an
// IScreenItem says, [click] for an IClickable) by path, and runs the commands a person types:
// click PATH, type PATH TEXT, wait SECONDS, show [PATH], quit, help, and the host's commands.
//
// A path is "Root/Child/Grandchild"; among active siblings of the same name the second is
// "Name#2", the third "Name#3"... A unique tail of a path ("Child/Grandchild") is enough.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    // A component that shows something on the text screen (sprite name, progress, toggle state...).
    public interface IScreenItem
    {
        string ScreenText { get; }
    }

    // A component that `click PATH` presses.
    public interface IClickable
    {
        void Click();
    }

    public static partial class PlayerLoop
    {
        private static readonly Dictionary<string, Func<string, string>> commands = new Dictionary<string, Func<string, string>>();

        // Adds a host command: `name REST` calls handler(REST) and prints what it returns.
        public static void AddCommand(string name, Func<string, string> handler)
        {
            commands[name] = handler;
        }

        // ---- paths ----

        private static List<GameObject> ActiveSiblings(Transform t)
        {
            var list = new List<GameObject>();
            if (t.parent == null)
            {
                foreach (GameObject root in Scene.Roots) if (root.activeSelf) list.Add(root);
            }
            else
            {
                foreach (Transform child in t.parent.children) if (child.gameObject.activeSelf) list.Add(child.gameObject);
            }
            return list;
        }

        private static string Segment(Transform t)
        {
            int k = 0;
            foreach (GameObject sibling in ActiveSiblings(t))
            {
                if (sibling.name == t.name) k++;
                if (sibling == t.gameObject) break;
            }
            return k <= 1 ? t.name : t.name + "#" + k;
        }

        internal static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) parts.Insert(0, Segment(t));
            return string.Join("/", parts);
        }

        // An active object by its full path, or by a unique tail of it.
        public static GameObject Find(string path)
        {
            string error;
            return Find(path, out error);
        }

        private static GameObject Find(string path, out string error)
        {
            error = null;
            path = (path ?? "").Trim().Trim('/');
            if (path.Length == 0)
            {
                error = "no path given";
                return null;
            }
            GameObject exact = Walk(path.Split('/'));
            if (exact != null) return exact;
            var matches = new List<string>();
            GameObject match = null;
            foreach (GameObject go in Scene.AllObjects(false))
            {
                string full = PathOf(go);
                if (full.EndsWith("/" + path))
                {
                    matches.Add(full);
                    match = go;
                }
            }
            if (matches.Count == 1) return match;
            if (matches.Count == 0) error = "no active object at '" + path + "'";
            else error = "'" + path + "' is ambiguous: " + string.Join(", ", matches.GetRange(0, Math.Min(5, matches.Count))) + (matches.Count > 5 ? ", ..." : "");
            return null;
        }

        private static GameObject Walk(string[] parts)
        {
            var level = new List<GameObject>();
            foreach (GameObject root in Scene.Roots) if (root.activeSelf) level.Add(root);
            GameObject current = null;
            foreach (string part in parts)
            {
                current = Pick(level, part);
                if (current == null) return null;
                level = new List<GameObject>();
                foreach (Transform child in current.transform.children) if (child.gameObject.activeSelf) level.Add(child.gameObject);
            }
            return current;
        }

        // "Name" is the first active sibling of that name, "Name#k" the k-th.
        private static GameObject Pick(List<GameObject> siblings, string part)
        {
            string name = part;
            int k = 1;
            int hash = part.LastIndexOf('#');
            if (hash > 0 && int.TryParse(part.Substring(hash + 1), out k) && !siblings.Exists(s => s.name == part)) name = part.Substring(0, hash);
            else k = 1;
            foreach (GameObject sibling in siblings)
            {
                if (sibling.name == name && --k == 0) return sibling;
            }
            return null;
        }

        // ---- the screen ----

        // The text screen of all active objects, or of the subtree at path.
        public static string Screen(string path = null)
        {
            var tops = new List<GameObject>();
            if (string.IsNullOrWhiteSpace(path))
            {
                foreach (GameObject root in Scene.Roots.ToArray()) if (root.activeSelf) tops.Add(root);
            }
            else
            {
                string error;
                GameObject go = Find(path, out error);
                if (go == null) return error;
                tops.Add(go);
            }
            var sb = new StringBuilder();
            var shows = new Dictionary<GameObject, bool>();
            foreach (GameObject top in tops) Render(top, 0, true, sb, shows);
            return sb.Length == 0 ? "(nothing on screen)" : sb.ToString().TrimEnd('\n');
        }

        // An object is printed when it shows something, when it is at the top, or when two or more
        // of its children's subtrees show something (so that the structure can be read).
        private static void Render(GameObject go, int indent, bool top, StringBuilder sb, Dictionary<GameObject, bool> shows)
        {
            if (!Shows(go, shows)) return;
            string text = Describe(go);
            var children = new List<GameObject>();
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.activeSelf && Shows(child.gameObject, shows)) children.Add(child.gameObject);
            }
            if (top || text.Length > 0 || children.Count >= 2)
            {
                sb.Append(' ', indent * 2).Append(PathOf(go));
                if (text.Length > 0) sb.Append("  ").Append(text);
                sb.Append('\n');
                indent++;
            }
            foreach (GameObject child in children) Render(child, indent, false, sb, shows);
        }

        private static bool Shows(GameObject go, Dictionary<GameObject, bool> shows)
        {
            bool result;
            if (shows.TryGetValue(go, out result)) return result;
            result = Describe(go).Length > 0;
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.activeSelf && Shows(child.gameObject, shows)) result = true;
            }
            shows[go] = result;
            return result;
        }

        private static string Describe(GameObject go)
        {
            var parts = new List<string>();
            foreach (Component c in go.components)
            {
                if (c.destroyed) continue;
                if (c is TextMesh mesh)
                {
                    Renderer r = go.GetComponent<Renderer>();
                    if ((r == null || r.enabled) && mesh.text.Length > 0) parts.Add("\"" + mesh.text.Replace("\n", "\\n") + "\"" + (mesh.color == Color.white ? "" : " " + mesh.color));
                }
                if (c is IScreenItem item)
                {
                    string s;
                    try
                    {
                        s = item.ScreenText;
                    }
                    catch (Exception e)
                    {
                        s = "(" + e.GetType().Name + ")";
                    }
                    if (!string.IsNullOrEmpty(s) && !parts.Contains(s)) parts.Add(s);
                }
                else if (c is IClickable && !(c is Behaviour b && !b.enabled) && !parts.Contains("[click]"))
                {
                    parts.Add("[click]");
                }
            }
            return string.Join(" ", parts);
        }

        // ---- commands ----

        // Runs one command line and returns what it prints.
        public static string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0) return "";
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                Func<string, string> handler;
                if (commands.TryGetValue(command, out handler)) return handler(rest) ?? "";
                switch (command)
                {
                    case "click": return Click(rest);
                    case "type": return Type(rest);
                    case "wait": return WaitCommand(rest);
                    case "show": return Screen(rest);
                    case "quit":
                        quitRequested = true;
                        return "";
                    case "help": return Help();
                }
                return "unknown command '" + command + "' (help lists the commands)";
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return "error: " + e.Message;
            }
        }

        private static string Help()
        {
            var names = new List<string>(commands.Keys);
            names.Sort(StringComparer.Ordinal);
            return "commands: click PATH | type PATH TEXT | wait SECONDS | show [PATH] | quit"
                + (names.Count > 0 ? " | " + string.Join(" | ", names) : "");
        }

        private static string Click(string path)
        {
            string error;
            GameObject go = Find(path, out error);
            if (go == null) return error;
            error = Press(go, path);
            if (error != null) return error;
            Frame();
            return "";
        }

        // Clicks the object's IClickable components, or else the first one among its active children.
        private static string Press(GameObject go, string path)
        {
            var targets = new List<IClickable>(go.GetComponents<IClickable>());
            if (targets.Count == 0)
            {
                foreach (GameObject child in Scene.Subtree(go, false))
                {
                    if (child == go) continue;
                    IClickable first = child.GetComponent<IClickable>();
                    if (first != null)
                    {
                        targets.Add(first);
                        break;
                    }
                }
            }
            if (targets.Count == 0) return "nothing to click at '" + path + "'";
            foreach (IClickable target in targets)
            {
                try
                {
                    target.Click();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return null;
        }

        // type PATH TEXT: clicks PATH (a text field takes focus), then gives TEXT to the on-screen
        // keyboard if one is open, else makes it Input.inputString for one frame.
        private static string Type(string rest)
        {
            string path, text;
            if (rest.StartsWith("\""))
            {
                int close = rest.IndexOf('"', 1);
                if (close < 0) return "usage: type PATH TEXT";
                path = rest.Substring(1, close - 1);
                text = rest.Substring(close + 1).Trim();
            }
            else
            {
                int space = rest.IndexOf(' ');
                path = space < 0 ? rest : rest.Substring(0, space);
                text = space < 0 ? "" : rest.Substring(space + 1).Trim();
            }
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"') text = text.Substring(1, text.Length - 2);
            string error;
            GameObject go = Find(path, out error);
            if (go == null) return error;
            Press(go, path);
            TouchScreenKeyboard keyboard = TouchScreenKeyboard.Current;
            if (keyboard != null && keyboard.active && !keyboard.done)
            {
                keyboard.Finish(text);
                Frame();
            }
            else
            {
                Input.inputString = text;
                try
                {
                    Frame();
                }
                finally
                {
                    Input.inputString = "";
                }
            }
            return "";
        }

        private static string WaitCommand(string rest)
        {
            float seconds;
            if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
            {
                return "usage: wait SECONDS";
            }
            Wait(seconds);
            return "";
        }

        // ---- the interactive loop ----

        // Reads commands from input (on another thread) and runs them on this thread between
        // frames, printing the screen after each; frames keep running in real time meanwhile when
        // RealTime is set. Ends on quit (or Application.Quit) or at the end of the input.
        public static void Run(TextReader input, TextWriter output)
        {
            quitRequested = false;
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = input.ReadLine()) != null) lines.Add(line);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                finally
                {
                    lines.CompleteAdding();
                }
            });
            reader.IsBackground = true;
            reader.Name = "command reader";
            reader.Start();

            output.WriteLine(Execute("show"));
            output.Flush();
            while (!quitRequested)
            {
                string line;
                if (RealTime)
                {
                    if (!lines.TryTake(out line))
                    {
                        if (lines.IsCompleted) break;
                        try
                        {
                            Frame();
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                        Pace();
                        continue;
                    }
                }
                else if (!lines.TryTake(out line, Timeout.Infinite))
                {
                    break;
                }
                if (line.Trim().Length == 0) continue;
                output.WriteLine("> " + line.Trim());
                string result = Execute(line);
                if (result.Length > 0) output.WriteLine(result);
                string command = line.Trim().Split(' ')[0];
                if (command != "show" && command != "quit" && command != "help" && !quitRequested) output.WriteLine(Execute("show"));
                output.Flush();
            }
        }
    }
}
