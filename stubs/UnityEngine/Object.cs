// Part of the stand-in for the Unity engine: the base of every engine object, with Unity's
// "a destroyed object equals null" rule, and the static create/destroy/find helpers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId = 1;

        private string objectName = "";
        private readonly int instanceId = nextInstanceId++;

        // Set when the object has really been destroyed (at the end of the frame for Destroy).
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value ?? ""; }

        public int GetInstanceID() { return instanceId; }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Unity compares engine objects so that a destroyed object equals null.
        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() { return instanceId; }

        // ---- creation and destruction ----

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Scene.Destroy(obj, 0f); }

        public static void Destroy(Object obj, float delay) { Scene.Destroy(obj, delay); }

        public static void DestroyImmediate(Object obj) { Scene.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = Cloner.GameObjectOf(target);
            // A target below the top of its hierarchy marks its whole root here, whereas Unity
            // only logs a warning for a non-root object and does not apply it.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- finding ----

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // Active objects of the scene only, as in Unity.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Scene.AllObjects(false))
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }
    }
}
