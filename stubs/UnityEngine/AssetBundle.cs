// Part of the stand-in for the Unity engine: AssetBundle. Bundles hold art made for Unity, which
// does not exist here, so whatever is asked of a bundle is a blank placeholder of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal AssetBundle() { }

        public Object mainAsset { get { return Load("main", typeof(Object)); } }

        public bool Contains(string name) { return true; }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            string key = name + "|" + type.FullName;
            Object asset;
            if (!loaded.TryGetValue(key, out asset) || asset == null)
            {
                asset = Placeholder.Create(type, name);
                loaded[key] = asset;
            }
            return asset;
        }

        public Object LoadAsset(string name) { return Load(name); }

        public Object LoadAsset(string name, Type type) { return Load(name, type); }

        // With true, what was loaded from the bundle is destroyed too, as in Unity.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in loaded.Values) Scene.DestroyNow(asset);
            }
            loaded.Clear();
        }
    }
}
