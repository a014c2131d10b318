// Part of the stand-in for the Unity engine: GameObject, the node of the scene hierarchy that
// carries components, with activation, tags, component lookup and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        // The Transform is always the first component.
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        // A prefab template or a placeholder: not part of the scene, never updated or shown.
        internal bool isAsset;
        internal bool dontDestroyOnLoad;

        private readonly Transform ownTransform;

        /// <summary>
        /// Any number is taken as the layer here; Unity accepts a layer only in the range 0 to 31
        /// and reports an error for others.
        /// </summary>
        public int layer;

        private string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.Attach(this);
            components.Add(ownTransform);
            Scene.Roots.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return tagValue; }
            // Any string becomes the tag here, and null gives "Untagged"; Unity refuses a tag that
            // is not defined in its tag list with an error, and its CompareTag reports such a tag
            // too.
            set { tagValue = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag) { return tagValue == tag; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        // ---- activation ----

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfValue) return false;
                }
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Scene.Refresh(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return ownTransform;
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType.IsInterface)
            {
                Debug.LogError("AddComponent: " + componentType + " is not a component type that can be added");
                return null;
            }
            // Only RequireComponent is looked at here; DisallowMultipleComponent is not, so a
            // second component of such a type is added, where Unity refuses it.
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && needed != componentType && GetComponent(needed) == null) AddComponent(needed);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AddExisting(c);
            Scene.Refresh(c);
            return c;
        }

        // Puts a freshly made component on this object without sending it any message.
        internal void AddExisting(Component c)
        {
            c.Attach(this);
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c.GetType().Name == type) return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        }

        public Component[] GetComponents(Type type)
        {
            var found = new List<Component>();
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject go in Scene.Subtree(this, includeInactive))
            {
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            foreach (GameObject go in Scene.Subtree(this, includeInactive))
            {
                found.AddRange(go.GetComponents(type));
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, Messages.NoArgument, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, Messages.NoArgument, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Messages.SendToObject(this, methodName, value);
            Messages.CheckReceiver(received, methodName, this, options);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, Messages.NoArgument, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, Messages.NoArgument, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy) received |= Messages.SendToObject(t.gameObject, methodName, value);
            }
            Messages.CheckReceiver(received, methodName, this, options);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, Messages.NoArgument, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, Messages.NoArgument, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in Scene.Subtree(this, false))
            {
                received |= Messages.SendToObject(go, methodName, parameter);
            }
            Messages.CheckReceiver(received, methodName, this, options);
        }

        // ---- finding ----

        // An active object by name, or by path from a root when the name holds a '/'.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in Scene.Roots.ToArray())
                {
                    if (root.name != parts[0] || !root.activeSelf) continue;
                    Transform t = root.transform;
                    for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Scene.AllObjects(false))
            {
                if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined just finds nothing here, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Scene.AllObjects(false))
            {
                if (go.tagValue == tag) found.Add(go);
            }
            return found.ToArray();
        }
    }
}
