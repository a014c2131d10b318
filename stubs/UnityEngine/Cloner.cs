// Part of the stand-in for the Unity engine: Object.Instantiate, a deep copy of an object's
// hierarchy. Like Unity's serializer it copies the serialized fields of every component (public
// or [SerializeField], not [NonSerialized]): values, engine-object references, arrays and lists,
// and [Serializable] plain classes deeply. References to objects inside the copied hierarchy are
// pointed at their copies; other fields keep what the component's constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;  // Unity stops at a small depth of nested plain classes too

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject GameObjectOf(Object o)
        {
            if (o is GameObject go) return go;
            if (o is Component c) return c.gameObject;
            return null;
        }

        // The copy is a new root (at the given place, if any); its scripts get Awake / OnEnable
        // once the whole copy is made.
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = GameObjectOf(original);
            if (source == null) return CopyPlainObject(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Scene.BeginDefer();
            try
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map)
                {
                    if (pair.Key is Component from) CopySerializedFields(from, pair.Value, map, 0);
                }
                Scene.Refresh(copy);
            }
            finally
            {
                Scene.EndDefer();
            }
            return map[original];
        }

        // Makes the objects and components of the hierarchy, without sending any message yet.
        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelfValue = source.activeSelfValue;
            go.layer = source.layer;
            go.tag = source.tag;
            go.transform.AttachTo(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AddExisting(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.destroyed) CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static Object CopyPlainObject(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopySerializedFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // The fields Unity would serialize, from the base class down; the engine's own bookkeeping
        // (Object, Component) is left out.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            var list = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerialized(f)) list.Add(f);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            if (t.Assembly == typeof(Object).Assembly) return t.IsValueType;  // Vector3, Color...
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null array, list or [Serializable] plain-class field stays null in the copy here;
            // Unity's serializer has no null for these and gives an empty array or list, or a new
            // instance of the class.
            if (value == null) return null;
            if (value is Object o)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            Type t = value.GetType();
            if (t.IsValueType || t == typeof(string)) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth >= MaxDepth) return null;
            object plain = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopySerializedFields(value, plain, map, depth + 1);
            return plain;
        }
    }
}
