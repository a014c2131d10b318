// Part of the stand-in for the Unity engine: Resources.Load, which reads the files under every
// folder named Resources below Application.dataPath: text files as TextAsset, .prefab files as
// prefab templates (see PrefabLoader), anything else as a blank placeholder of the asked type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Resolves a Resources path by searching every Resources folder under Application.dataPath for
    /// files with that name stem, caching each non-null result by path and asked type, and returns
    /// a prefab template, a TextAsset or a blank placeholder.
    /// </summary>
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" };

        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static List<string> folders;
        private static string foldersOf;

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            Object found;
            if (cache.TryGetValue(key, out found) && found != null) return found;
            found = Find(path, type);
            if (found != null) cache[key] = found;
            return found;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        public static void UnloadUnusedAssets() { }

        private static Object Find(string path, Type type)
        {
            List<string> files = Files(path);
            if (files.Count == 0) return null;
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            bool wantsText = type.IsAssignableFrom(typeof(TextAsset));
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".prefab" && wantsPrefab)
                {
                    GameObject template = PrefabLoader.Load(path.Replace('\\', '/'), file);
                    if (type == typeof(Object) || type == typeof(GameObject)) return template;
                    return template.GetComponent(type);
                }
                if (Array.IndexOf(TextExtensions, ext) >= 0 && wantsText)
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                }
            }
            // Art, sound and the like: there is only a blank of the asked type.
            if (type == typeof(Object)) type = typeof(Texture2D);
            // A blank of the asked type, where Unity would return the imported asset itself.
            return Placeholder.Create(type, Path.GetFileName(path));
        }

        // The files "<Resources>/<path>.<any extension>" in every Resources folder.
        internal static List<string> Files(string path)
        {
            var files = new List<string>();
            foreach (string folder in Folders())
            {
                string full = Path.Combine(folder, path);
                string dir = Path.GetDirectoryName(full);
                string stem = Path.GetFileName(full);
                if (!Directory.Exists(dir) || stem.Length == 0) continue;
                foreach (string file in Directory.GetFiles(dir))
                {
                    if (Path.GetFileNameWithoutExtension(file) == stem && !file.EndsWith(".meta")) files.Add(file);
                }
            }
            files.Sort(StringComparer.Ordinal);
            return files;
        }

        private static List<string> Folders()
        {
            string root = Application.dataPath;
            if (folders == null || foldersOf != root)
            {
                folders = new List<string>();
                if (Directory.Exists(root))
                {
                    folders.AddRange(Directory.GetDirectories(root, "Resources", SearchOption.AllDirectories));
                    folders.Sort(StringComparer.Ordinal);
                }
                foldersOf = root;
            }
            return folders;
        }

        // For PlayerLoop.Reset.
        internal static void Clear()
        {
            cache.Clear();
            folders = null;
            PrefabLoader.Clear();
        }
    }
}
