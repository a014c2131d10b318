// Part of the stand-in for the Unity engine: finds component types by name for the prefab files.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Component types by simple name (or full name), across every loaded assembly.
    internal static class TypeIndex
    {
        private static Dictionary<string, List<Type>> byName;
        private static int assemblyCount;

        internal static void Clear() { byName = null; }

        internal static Type Find(string name, out string problem)
        {
            problem = null;
            if (name == "GameObject") return typeof(GameObject);
            List<Type> found = Lookup(name);
            if (found == null)
            {
                LoadReferencedAssemblies();
                found = Lookup(name);
            }
            if (found == null)
            {
                problem = "unknown component type '" + name + "'";
                return null;
            }
            if (found.Count > 1)
            {
                problem = "'" + name + "' is ambiguous (" + string.Join(", ", found.ConvertAll(t => t.FullName)) + "); write the full name";
                return null;
            }
            return found[0];
        }

        private static List<Type> Lookup(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (byName == null || assemblies.Length != assemblyCount)
            {
                byName = new Dictionary<string, List<Type>>();
                foreach (Assembly assembly in assemblies)
                {
                    foreach (Type t in TypesOf(assembly))
                    {
                        if (!typeof(Component).IsAssignableFrom(t)) continue;
                        Add(t.Name, t);
                        if (t.FullName != null && t.FullName != t.Name) Add(t.FullName, t);
                    }
                }
                assemblyCount = assemblies.Length;
            }
            List<Type> found;
            return byName.TryGetValue(name, out found) ? found : null;
        }

        private static void Add(string key, Type t)
        {
            List<Type> list;
            if (!byName.TryGetValue(key, out list)) byName[key] = list = new List<Type>();
            if (!list.Contains(t)) list.Add(t);
        }

        private static Type[] TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }

        // The game's assembly may not be loaded yet when the first prefab is read.
        private static void LoadReferencedAssemblies()
        {
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                foreach (AssemblyName reference in a.GetReferencedAssemblies())
                {
                    if (!seen.Add(reference.FullName)) continue;
                    try
                    {
                        queue.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                        // not loadable here; its types cannot be in prefabs
                    }
                }
            }
        }
    }
}
