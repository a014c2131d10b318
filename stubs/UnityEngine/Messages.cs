// Part of the stand-in for the Unity engine: calling script methods by name, as Unity does for
// its messages (Awake, Update...), SendMessage, Invoke and StartCoroutine(string). Methods of
// any access level are found; an exception thrown inside is logged and the caller goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        // Marks "no argument given" (null is a valid argument).
        internal static readonly object NoArgument = new object();

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name with at most one parameter, the most derived first.
        private static MethodInfo[] Candidates(Type type, string name)
        {
            MethodInfo[] found;
            if (cache.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsAbstract || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
                    if (list.Exists(known => SameParameters(known, m))) continue;  // overridden or hidden
                    list.Add(m);
                }
            }
            found = list.ToArray();
            cache[(type, name)] = found;
            return found;
        }

        private static bool SameParameters(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
        }

        // The method to call: without an argument one without parameters (as Unity, which does not
        // call a method that needs one); with an argument a one-parameter method that takes it, else
        // one without parameters.
        internal static MethodInfo FindMethod(Type type, string name, object argument)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Candidates(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; }
                else if (one == null && argument != NoArgument && Accepts(ps[0].ParameterType, argument)) one = m;
            }
            return one ?? none;
        }

        private static bool Accepts(Type parameterType, object argument)
        {
            if (argument == null) return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            return parameterType.IsInstanceOfType(argument);
        }

        // Calls the method; returns its result, or null when it threw (the exception is logged).
        internal static object Invoke(object target, MethodInfo method, object argument)
        {
            object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // Sends a message to one script; a method that returns IEnumerator runs as a coroutine.
        // Returns whether the script has such a method.
        internal static bool Send(MonoBehaviour target, string name) { return Send(target, name, NoArgument); }

        internal static bool Send(MonoBehaviour target, string name, object argument)
        {
            MethodInfo method = FindMethod(target.GetType(), name, argument);
            if (method == null) return false;
            object result = Invoke(target, method, argument);
            if (result is IEnumerator routine && target.gameObject != null && target.gameObject.activeInHierarchy)
            {
                Coroutines.Start(target, routine, name);
            }
            return true;
        }

        // SendMessage to every script of one object, enabled or not.
        internal static bool SendToObject(GameObject go, string name, object argument)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Send(mb, name, argument);
            }
            return received;
        }

        internal static void CheckReceiver(bool received, string name, GameObject go, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver! (object '" + go.name + "')");
            }
        }
    }
}
