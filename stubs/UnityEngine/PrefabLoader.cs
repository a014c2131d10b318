// Part of the stand-in for the Unity engine: builds prefab templates from the text prefab files
// under Resources (Unity's serialized prefabs do not exist here). The format:
//
//   UIMailbox                          first line: the components of the root (comma or space separated)
//   Index = Popup                      a literal: number, true/false, null, enum value name, "text", (x,y[,z[,w]])
//   Content.Template = UIMailboxItem   a child object carrying that component (or several), for a field of a base type
//   Stars = tk2dSprite[5]              an array or List of N children, named Stars[0]..Stars[4]
//   Tabs[2] = UICharge_Acc             one element of an array or List (it grows to hold it; others stay null)
//   Item = @UI/GoodsItem               a child that is a copy of another prefab
//   Gateway = &Panel.Gateway           a reference to an object made in this prefab (by the fields leading to it)
//   # comment
//
// A dotted left side addresses the object a field holds (its components, then GameObject's name,
// tag, layer and `active`); a name that is no serialized field may be a settable property (TextMesh.text).
// Auto-wiring: every Component or GameObject field (public or [SerializeField], inherited ones
// too) that the file does not name gets a child object named after the field, carrying that
// component (or none for GameObject), wired the same way; not for abstract or interface types,
// [HideInInspector] fields (no author could have set them), fields already holding an object, or
// a type already being built further up the same chain. Arrays and lists stay empty unless sized.
//
// The template is kept out of the scene (no messages, not shown); Instantiate makes live copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    internal sealed class PrefabException : Exception
    {
        internal PrefabException(string file, int line, string message)
            : base(line > 0 ? file + ":" + line + ": " + message : file + ": " + message) { }
    }

    internal static class PrefabLoader
    {
        private static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        private static readonly List<string> loading = new List<string>();

        internal static void Clear()
        {
            foreach (GameObject template in templates.Values) Scene.DestroyNow(template);
            templates.Clear();
            loading.Clear();
            TypeIndex.Clear();
        }

        internal static GameObject Load(string resourcePath, string file)
        {
            GameObject template;
            if (templates.TryGetValue(resourcePath, out template) && template != null) return template;
            if (loading.Contains(resourcePath))
            {
                throw new PrefabException(file, 0, "the prefab contains itself (through " + string.Join(" -> ", loading) + ")");
            }
            loading.Add(resourcePath);
            try
            {
                template = new Builder(file).Build();
                templates[resourcePath] = template;
                return template;
            }
            finally
            {
                loading.Remove(resourcePath);
            }
        }

        // ---- the parsed file ----

        private enum Kind { Literal, Text, Null, Words, Array, Prefab, Reference }

        private sealed class Value
        {
            public Kind kind;
            public string text;          // literal text, string contents, prefab or reference path
            public List<string> words;   // type names or an enum value name
            public int count;            // for Array
        }

        // One left-side segment: what is said of that field, and of fields inside it.
        private sealed class Node
        {
            public readonly Dictionary<string, Node> children = new Dictionary<string, Node>();
            public readonly List<string> order = new List<string>();
            public Value value;
            public int line;
            public bool used;

            public Node Child(string name)
            {
                Node n;
                if (!children.TryGetValue(name, out n))
                {
                    n = new Node();
                    children[name] = n;
                    order.Add(name);
                }
                return n;
            }
        }

        // A field or settable property (or a GameObject setting) of one object.
        private sealed class Member
        {
            public string name;
            public Type type;
            public Func<object> get;
            public Action<object> set;
        }

        private sealed class Builder
        {
            private static readonly Regex Identifier = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\[\d+\])?$");
            private static readonly Regex Element = new Regex(@"^(.+)\[(\d+)\]$");
            private static readonly Regex TypeName = new Regex(@"^[A-Za-z_][A-Za-z0-9_.]*$");
            private static readonly Regex SizedType = new Regex(@"^([A-Za-z_][A-Za-z0-9_.]*)\s*\[\s*(\d+)\s*\]$");
            private static readonly Regex Number = new Regex(@"^-?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?[fF]?$");

            private readonly string file;
            private readonly List<KeyValuePair<Member, Node>> references = new List<KeyValuePair<Member, Node>>();
            private GameObject root;

            public Builder(string file) { this.file = file; }

            private PrefabException Error(int line, string message) { return new PrefabException(file, line, message); }

            public GameObject Build()
            {
                List<Type> rootTypes = null;
                int rootLine = 0;
                var tree = new Node();
                string[] lines = File.ReadAllLines(file);
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim().TrimStart('\uFEFF');
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (rootTypes == null)
                    {
                        rootLine = i + 1;
                        rootTypes = ParseTypes(SplitWords(line), rootLine);
                        continue;
                    }
                    int eq = line.IndexOf('=');
                    if (eq < 0) throw Error(i + 1, "expected 'Field = value'");
                    string left = line.Substring(0, eq).Trim();
                    Node node = tree;
                    foreach (string part in left.Split('.'))
                    {
                        if (!Identifier.IsMatch(part)) throw Error(i + 1, "'" + left + "' is not a field name or a dotted path of field names");
                        node = node.Child(part);
                    }
                    if (node.value != null) throw Error(i + 1, "'" + left + "' is already given on line " + node.line);
                    node.value = ParseValue(line.Substring(eq + 1).Trim(), i + 1);
                    node.line = i + 1;
                }
                if (rootTypes == null) throw Error(0, "empty prefab file: the first line must name the root's components");

                Scene.BeginDefer();
                try
                {
                    root = new GameObject(Path.GetFileNameWithoutExtension(file));
                    try
                    {
                        AddComponents(root, rootTypes, rootLine);
                        FillObject(root, tree, rootTypes, true);
                        foreach (var reference in references) ResolveReference(reference.Key, reference.Value);
                    }
                    finally
                    {
                        Placeholder.MakeAsset(root);
                    }
                }
                catch
                {
                    Scene.DestroyNow(root);
                    throw;
                }
                finally
                {
                    Scene.EndDefer();
                }
                return root;
            }

            // ---- parsing ----

            private static List<string> SplitWords(string text)
            {
                return new List<string>(text.Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            }

            private Value ParseValue(string text, int line)
            {
                if (text.Length == 0) throw Error(line, "missing value after '='");
                if (text[0] == '"')
                {
                    if (text.Length < 2 || text[text.Length - 1] != '"') throw Error(line, "unterminated \"text\"");
                    return new Value { kind = Kind.Text, text = Unescape(text.Substring(1, text.Length - 2)) };
                }
                if (text[0] == '@') return new Value { kind = Kind.Prefab, text = text.Substring(1).Trim() };
                if (text[0] == '&') return new Value { kind = Kind.Reference, text = text.Substring(1).Trim() };
                if (text == "null") return new Value { kind = Kind.Null };
                if (text == "true" || text == "false" || Number.IsMatch(text)) return new Value { kind = Kind.Literal, text = text };
                if (text[0] == '(')
                {
                    if (text[text.Length - 1] != ')') throw Error(line, "unterminated (x, y, z)");
                    return new Value { kind = Kind.Literal, text = text };
                }
                Match sized = SizedType.Match(text);
                if (sized.Success)
                {
                    return new Value { kind = Kind.Array, words = new List<string> { sized.Groups[1].Value }, count = int.Parse(sized.Groups[2].Value) };
                }
                List<string> words = SplitWords(text);
                foreach (string word in words)
                {
                    if (!TypeName.IsMatch(word)) throw Error(line, "cannot read the value '" + text + "' (text goes in quotes)");
                }
                return new Value { kind = Kind.Words, words = words };
            }

            private static string Unescape(string s)
            {
                var sb = new StringBuilder();
                for (int i = 0; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c == '\\' && i + 1 < s.Length)
                    {
                        char n = s[++i];
                        sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n);
                    }
                    else sb.Append(c);
                }
                return sb.ToString();
            }

            private List<Type> ParseTypes(List<string> names, int line)
            {
                var types = new List<Type>();
                foreach (string name in names)
                {
                    string problem;
                    Type t = TypeIndex.Find(name, out problem);
                    if (t == null) throw Error(line, problem);
                    types.Add(t);
                }
                return types;
            }

            // ---- building ----

            private void AddComponents(GameObject go, List<Type> types, int line)
            {
                foreach (Type t in types)
                {
                    if (t == typeof(GameObject) || t == typeof(Transform)) continue;
                    if (t.IsAbstract) throw Error(line, t.Name + " is abstract");
                    if (go.AddComponent(t) == null) throw Error(line, "cannot add " + t.Name);
                }
            }

            private GameObject MakeChild(GameObject parent, string name, List<Type> types, int line)
            {
                var child = new GameObject(name);
                child.transform.AttachTo(parent.transform);
                AddComponents(child, types, line);
                return child;
            }

            // What a field of that type gets from a child object.
            private object Pick(GameObject child, Type wanted, int line)
            {
                if (wanted == typeof(GameObject)) return child;
                if (typeof(Component).IsAssignableFrom(wanted))
                {
                    Component c = child.GetComponent(wanted);
                    if (c == null) throw Error(line, "'" + child.name + "' carries no " + wanted.Name);
                    return c;
                }
                if (wanted == typeof(Object)) return child;
                throw Error(line, "a field of type " + wanted.Name + " cannot hold an object");
            }

            // Unity cannot add these base classes as components.
            private static readonly Type[] BaseClasses = { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Renderer), typeof(Collider) };

            private static bool IsWirable(Type t)
            {
                return t == typeof(GameObject)
                    || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && Array.IndexOf(BaseClasses, t) < 0);
            }

            // A field that may be given an object (of a type named in the file).
            private static bool HoldsObjects(Type t)
            {
                return t == typeof(GameObject) || t == typeof(Object) || typeof(Component).IsAssignableFrom(t);
            }

            // The chain of types being built, with the ones a new child is made for.
            private static List<Type> With(List<Type> chain, List<Type> types)
            {
                var longer = new List<Type>(chain);
                longer.AddRange(types);
                return longer;
            }

            // Applies what the file says about the object's fields, and auto-wires the others.
            private void FillObject(GameObject go, Node node, List<Type> chain, bool autoWire)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Transform) continue;
                    foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
                    {
                        Node sub;
                        if (node.children.TryGetValue(f.Name, out sub))
                        {
                            if (sub.used) continue;
                            sub.used = true;
                            Apply(FieldMember(c, f), go, sub, chain);
                        }
                        else if (autoWire)
                        {
                            AutoWire(c, f, go, chain);
                        }
                    }
                }
                foreach (string name in node.order)
                {
                    Node sub = node.children[name];
                    if (sub.used) continue;
                    sub.used = true;
                    Member m = FindMember(go, name);
                    if (m == null) throw Error(FirstLine(sub), "no field or property '" + name + "' on '" + go.name + "' (" + TypesOf(go) + ")");
                    Apply(m, go, sub, chain);
                }
            }

            private void AutoWire(Component c, FieldInfo f, GameObject go, List<Type> chain)
            {
                Type t = f.FieldType;
                // Unity's own serializer leaves an object field that a prefab never assigned as
                // null; here such a field gets a made-up child object instead, unless one of these
                // tests skips it.
                if (!IsWirable(t) || chain.Contains(t) || f.IsDefined(typeof(HideInInspector), true)) return;
                object current = f.GetValue(c);
                if (current is Object o && o != null) return;
                var types = new List<Type> { t };
                GameObject child = MakeChild(go, f.Name, types, 0);
                f.SetValue(c, Pick(child, t, 0));
                FillObject(child, new Node(), With(chain, types), true);
            }

            // Fields inside a plain [Serializable] object: only what the file names.
            private void FillPlain(object target, GameObject owner, Node node, List<Type> chain)
            {
                foreach (string name in node.order)
                {
                    Node sub = node.children[name];
                    Member m = MemberOf(target, name);
                    if (m == null) throw Error(FirstLine(sub), "no field or property '" + name + "' on " + target.GetType().Name);
                    sub.used = true;
                    Apply(m, owner, sub, chain);
                }
            }

            private void FillInside(object target, GameObject owner, Node node, List<Type> chain, bool autoWire)
            {
                if (node.order.Count == 0) return;
                GameObject go = Cloner.GameObjectOf(target as Object);
                if (go != null) FillObject(go, node, chain, autoWire);
                else FillPlain(target, owner, node, chain);
            }

            private void Apply(Member m, GameObject owner, Node node, List<Type> chain)
            {
                Value v = node.value;
                int line = FirstLine(node);
                if (v == null)
                {
                    // Only fields inside this one are named: make what it holds, then fill it.
                    object current = m.get();
                    if (current is Object o && o == null) current = null;
                    if (current != null)
                    {
                        FillInside(current, owner, node, chain, false);
                        return;
                    }
                    if (IsWirable(m.type))
                    {
                        var types = new List<Type> { m.type };
                        GameObject child = MakeChild(owner, m.name, types, line);
                        m.set(Pick(child, m.type, line));
                        FillObject(child, node, With(chain, types), true);
                        return;
                    }
                    // This branch runs only when the file names fields inside the field. A plain
                    // [Serializable] class field that the file does not name keeps whatever its
                    // initializer gave it, possibly null. Unity's serializer always gives such a
                    // field an instance.
                    if (Cloner.IsSerializableType(m.type) && m.type.IsClass && !m.type.IsArray && !typeof(IList).IsAssignableFrom(m.type))
                    {
                        object plain = Activator.CreateInstance(m.type, true);
                        m.set(plain);
                        FillPlain(plain, owner, node, chain);
                        return;
                    }
                    throw Error(line, "cannot name fields inside '" + m.name + "' (" + m.type.Name + ")");
                }
                if (node.order.Count > 0 && (v.kind != Kind.Words && v.kind != Kind.Prefab))
                {
                    throw Error(line, "'" + m.name + "' is given a value, so fields inside it cannot be named");
                }
                switch (v.kind)
                {
                    case Kind.Null:
                        m.set(null);
                        break;
                    case Kind.Text:
                    case Kind.Literal:
                        m.set(Convert(v, m.type, line));
                        break;
                    case Kind.Words:
                        if (Nullable.GetUnderlyingType(m.type) != null || m.type.IsEnum)
                        {
                            m.set(Convert(v, m.type, line));
                            break;
                        }
                        if (m.type == typeof(string)) throw Error(line, "text goes in quotes: " + m.name + " = \"" + string.Join(" ", v.words) + "\"");
                        if (!HoldsObjects(m.type)) throw Error(line, "'" + m.name + "' (" + m.type.Name + ") cannot hold " + string.Join(", ", v.words));
                        {
                            List<Type> types = ParseTypes(v.words, line);
                            GameObject child = MakeChild(owner, m.name, types, line);
                            m.set(Pick(child, m.type, line));
                            FillObject(child, node, With(chain, types), true);
                        }
                        break;
                    case Kind.Array:
                        m.set(MakeArray(m, owner, v, chain, line));
                        break;
                    case Kind.Prefab:
                        {
                            if (!HoldsObjects(m.type)) throw Error(line, "'" + m.name + "' (" + m.type.Name + ") cannot hold a prefab");
                            GameObject template = LoadPrefab(v.text, line);
                            var instance = (GameObject)Cloner.Instantiate(template, null, null);
                            instance.name = m.name;
                            instance.transform.AttachTo(owner.transform);
                            object picked = Pick(instance, m.type, line);
                            m.set(picked);
                            FillInside(picked, owner, node, chain, false);
                        }
                        break;
                    case Kind.Reference:
                        references.Add(new KeyValuePair<Member, Node>(m, node));
                        break;
                }
            }

            private object MakeArray(Member m, GameObject owner, Value v, List<Type> chain, int line)
            {
                Type element = m.type.IsArray ? m.type.GetElementType()
                    : m.type.IsGenericType && m.type.GetGenericTypeDefinition() == typeof(List<>) ? m.type.GetGenericArguments()[0]
                    : null;
                if (element == null) throw Error(line, "'" + m.name + "' is not an array or a list");
                List<Type> types = ParseTypes(v.words, line);
                IList items = m.type.IsArray ? (IList)Array.CreateInstance(element, v.count) : (IList)Activator.CreateInstance(m.type);
                for (int i = 0; i < v.count; i++)
                {
                    GameObject child = MakeChild(owner, m.name + "[" + i + "]", types, line);
                    object item = Pick(child, element, line);
                    if (m.type.IsArray) items[i] = item; else items.Add(item);
                    FillObject(child, new Node(), With(chain, types), true);
                }
                return items;
            }

            private GameObject LoadPrefab(string path, int line)
            {
                foreach (string candidate in Resources.Files(path))
                {
                    if (candidate.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase)) return PrefabLoader.Load(path, candidate);
                }
                throw Error(line, "no prefab Resources/" + path + ".prefab");
            }

            private void ResolveReference(Member m, Node node)
            {
                int line = node.line;
                string path = node.value.text;
                object current = root;
                string walked = "";
                if (path.Length > 0)
                {
                    foreach (string part in path.Split('.'))
                    {
                        Member step = MemberOf(current, part);
                        if (step == null) throw Error(line, "no field '" + part + "' on " + (walked.Length == 0 ? "the root" : "'" + walked + "'"));
                        walked = walked.Length == 0 ? part : walked + "." + part;
                        current = step.get();
                        if (current == null || (current is Object o && o == null)) throw Error(line, "'" + walked + "' holds nothing");
                    }
                }
                Type wanted = m.type;
                if (current is Object found && (wanted == typeof(GameObject) || typeof(Component).IsAssignableFrom(wanted)) && !wanted.IsInstanceOfType(current))
                {
                    GameObject go = Cloner.GameObjectOf(found);
                    current = go == null ? null : wanted == typeof(GameObject) ? go : (object)go.GetComponent(wanted);
                    if (current == null) throw Error(line, "'&" + path + "' has no " + wanted.Name);
                }
                if (!wanted.IsInstanceOfType(current)) throw Error(line, "'&" + path + "' is not a " + wanted.Name);
                m.set(current);
            }

            // ---- members ----

            private static Member FieldMember(object target, FieldInfo f)
            {
                return new Member { name = f.Name, type = f.FieldType, get = () => f.GetValue(target), set = value => f.SetValue(target, value) };
            }

            // A serialized field, else a public settable property, of this one object.
            private static Member MemberOf(object target, string name)
            {
                if (target is GameObject go) return FindMember(go, name);
                foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
                {
                    if (f.Name == name) return FieldMember(target, f);
                }
                PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    return new Member { name = name, type = p.PropertyType, get = () => p.CanRead ? p.GetValue(target) : null, set = value => p.SetValue(target, value) };
                }
                if (target is Component c && c.gameObject != null) return FindMember(c.gameObject, name);
                return null;
            }

            // A member of any component of the object, else one of the object's own settings.
            private static Member FindMember(GameObject go, string name)
            {
                Match element = Element.Match(name);
                if (element.Success) return ElementMember(FindMember(go, element.Groups[1].Value), name, int.Parse(element.Groups[2].Value));
                foreach (Component c in go.components)
                {
                    foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
                    {
                        if (f.Name == name) return FieldMember(c, f);
                    }
                }
                foreach (Component c in go.components)
                {
                    PropertyInfo p = c.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
                    if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Object) && p.DeclaringType != typeof(Component))
                    {
                        Component owner = c;
                        return new Member { name = name, type = p.PropertyType, get = () => p.CanRead ? p.GetValue(owner) : null, set = value => p.SetValue(owner, value) };
                    }
                }
                switch (name)
                {
                    case "active": return new Member { name = name, type = typeof(bool), get = () => go.activeSelf, set = value => go.SetActive((bool)value) };
                    case "name": return new Member { name = name, type = typeof(string), get = () => go.name, set = value => go.name = (string)value };
                    case "tag": return new Member { name = name, type = typeof(string), get = () => go.tag, set = value => go.tag = (string)value };
                    case "layer": return new Member { name = name, type = typeof(int), get = () => go.layer, set = value => go.layer = (int)value };
                }
                return null;
            }

            // Element i of an array or List member; setting it grows the array or List to hold it.
            private static Member ElementMember(Member list, string name, int i)
            {
                Type t = list == null ? null : list.type;
                Type element = t == null ? null : t.IsArray ? t.GetElementType()
                    : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
                if (element == null) return null;
                return new Member { name = name, type = element,
                    get = () => { var items = list.get() as IList; return items != null && i < items.Count ? items[i] : null; },
                    set = value =>
                    {
                        var items = list.get() as IList;
                        if (items == null || (t.IsArray && items.Count <= i))
                        {
                            IList grown = t.IsArray ? Array.CreateInstance(element, i + 1) : (IList)Activator.CreateInstance(t);
                            if (items != null) for (int k = 0; k < items.Count; k++) if (t.IsArray) grown[k] = items[k]; else grown.Add(items[k]);
                            list.set(items = grown);
                        }
                        while (items.Count <= i) items.Add(null);
                        items[i] = value;
                    } };
            }

            private static string TypesOf(GameObject go)
            {
                var names = new List<string>();
                foreach (Component c in go.components) names.Add(c.GetType().Name);
                return string.Join(", ", names);
            }

            private static int FirstLine(Node node)
            {
                if (node.line > 0) return node.line;
                foreach (Node child in node.children.Values)
                {
                    int line = FirstLine(child);
                    if (line > 0) return line;
                }
                return 0;
            }

            // ---- literals ----

            private object Convert(Value v, Type type, int line)
            {
                Type t = Nullable.GetUnderlyingType(type) ?? type;
                string s = v.kind == Kind.Words ? v.words[0] : v.text;
                try
                {
                    if (v.kind == Kind.Text)
                    {
                        if (t == typeof(string) || t == typeof(object)) return s;
                        if (t == typeof(char) && s.Length == 1) return s[0];
                        throw Error(line, "\"text\" given for a field of type " + type.Name);
                    }
                    if (t.IsEnum)
                    {
                        if (Number.IsMatch(s)) return Enum.ToObject(t, long.Parse(s, CultureInfo.InvariantCulture));
                        if (v.kind != Kind.Words || v.words.Count != 1 || !Enum.IsDefined(t, s)) throw Error(line, "'" + s + "' is not a value of " + t.Name);
                        return Enum.Parse(t, s);
                    }
                    if (t == typeof(bool))
                    {
                        if (s == "true") return true;
                        if (s == "false") return false;
                    }
                    else if (t.IsPrimitive && Number.IsMatch(s))
                    {
                        double d = double.Parse(s.TrimEnd('f', 'F'), CultureInfo.InvariantCulture);
                        return System.Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
                    }
                    else if (s.StartsWith("("))
                    {
                        string[] parts = s.Substring(1, s.Length - 2).Split(',');
                        var n = new float[parts.Length];
                        for (int i = 0; i < parts.Length; i++) n[i] = float.Parse(parts[i].Trim().TrimEnd('f', 'F'), CultureInfo.InvariantCulture);
                        if (t == typeof(Vector2) && n.Length == 2) return new Vector2(n[0], n[1]);
                        if (t == typeof(Vector3) && (n.Length == 2 || n.Length == 3)) return new Vector3(n[0], n[1], n.Length == 3 ? n[2] : 0f);
                        if (t == typeof(Vector4) && n.Length == 4) return new Vector4(n[0], n[1], n[2], n[3]);
                        if (t == typeof(Color) && (n.Length == 3 || n.Length == 4)) return new Color(n[0], n[1], n[2], n.Length == 4 ? n[3] : 1f);
                    }
                }
                catch (FormatException e)
                {
                    throw Error(line, e.Message);
                }
                catch (OverflowException e)
                {
                    throw Error(line, e.Message);
                }
                throw Error(line, "cannot give a field of type " + type.Name + " the value " + s);
            }
        }
    }
}
