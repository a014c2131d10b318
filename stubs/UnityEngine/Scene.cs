// Part of the stand-in for the Unity engine: the scene, i.e. the root objects, and the rules that
// send Awake / OnEnable / OnDisable when objects become active or inactive, and OnDestroy.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scene
    {
        // Objects without parent that belong to the scene (not prefab templates).
        internal static readonly List<GameObject> Roots = new List<GameObject>();

        // Scripts that are active and enabled (OnEnable sent), in the order they became so.
        internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();

        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<KeyValuePair<double, Object>> delayedDestroys = new List<KeyValuePair<double, Object>>();

        // While > 0, activation messages wait until the whole hierarchy is built.
        private static int deferDepth;
        private static readonly List<Object> deferred = new List<Object>();
        private static readonly HashSet<Object> deferredSet = new HashSet<Object>(ReferenceEqualityComparer.Instance);

        // ---- walking the hierarchy ----

        // The object and its descendants, depth first; inactive ones only when asked.
        internal static IEnumerable<GameObject> Subtree(GameObject root, bool includeInactive)
        {
            if (!includeInactive && !root.activeInHierarchy) yield break;
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.destroyed) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--)
                {
                    Transform child = t.children[i];
                    if (includeInactive || child.gameObject.activeSelf) stack.Push(child);
                }
            }
        }

        // Every object of the scene (a snapshot).
        internal static List<GameObject> AllObjects(bool includeInactive)
        {
            var all = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray()) all.AddRange(Subtree(root, includeInactive));
            return all;
        }

        // ---- activation ----

        internal static void BeginDefer() { deferDepth++; }

        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            Object[] pending = deferred.ToArray();
            deferred.Clear();
            deferredSet.Clear();
            foreach (Object o in pending) Refresh(o);
        }

        // Brings the scripts of an object's subtree (or one component) in line with their state:
        // Awake once when first active, OnEnable / OnDisable when active-and-enabled changes.
        internal static void Refresh(Object target)
        {
            if (deferDepth > 0)
            {
                if (deferredSet.Add(target)) deferred.Add(target);
                return;
            }
            if (target is MonoBehaviour single)
            {
                Refresh(single);
                return;
            }
            GameObject go = target as GameObject;
            if (go == null) return;
            foreach (GameObject node in Subtree(go, true))
            {
                foreach (Component c in node.components.ToArray())
                {
                    if (c is MonoBehaviour mb) Refresh(mb);
                }
            }
        }

        private static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.destroyed || go == null || go.isAsset) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
                if (mb.destroyed) return;
                active = go.activeInHierarchy;
            }
            if (!active) Coroutines.StopAll(mb);
            bool shouldBeLive = active && mb.enabled;
            if (shouldBeLive && !mb.live)
            {
                mb.live = true;
                Live.Add(mb);
                Messages.Send(mb, "OnEnable");
            }
            else if (!shouldBeLive && mb.live)
            {
                mb.live = false;
                Live.Remove(mb);
                Messages.Send(mb, "OnDisable");
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (delay > 0f) delayedDestroys.Add(new KeyValuePair<double, Object>(Time.exactTime + delay, obj));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        // Destroys what Destroy asked for, once its delay has passed (end of frame).
        internal static void RunDestroys()
        {
            foreach (var pair in delayedDestroys.ToArray())
            {
                if (Time.exactTime >= pair.Key)
                {
                    delayedDestroys.Remove(pair);
                    destroyQueue.Add(pair.Value);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
                return;
            }
            // A GameObject or a Component is torn down below, but any other Object is only marked
            // destroyed and gets no message in this stub, whereas Unity calls OnDisable and
            // OnDestroy on a ScriptableObject it destroys.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            var nodes = new List<GameObject>(Subtree(go, true));
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.components.ToArray()) Disable(c as MonoBehaviour);
            }
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
                }
            }
            go.transform.Detach();
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.components) Forget(c);
                node.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            Disable(mb);
            if (mb != null && mb.awoken) Messages.Send(mb, "OnDestroy");
            if (c.gameObject != null) c.gameObject.components.Remove(c);
            Forget(c);
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb == null || !mb.live) return;
            mb.live = false;
            Live.Remove(mb);
            Messages.Send(mb, "OnDisable");
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                Live.Remove(mb);
            }
        }

        // For Application.LoadLevel: every root not kept by DontDestroyOnLoad.
        internal static void DestroySceneObjects()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                if (!root.dontDestroyOnLoad) DestroyNow(root);
            }
        }

        // For PlayerLoop.Reset.
        internal static void Clear()
        {
            foreach (GameObject root in Roots.ToArray()) DestroyNow(root);
            Roots.Clear();
            Live.Clear();
            destroyQueue.Clear();
            delayedDestroys.Clear();
            deferred.Clear();
            deferredSet.Clear();
            deferDepth = 0;
        }
    }
}
