// Part of the stand-in for the Unity engine: assets that are not objects in the scene (text,
// textures, sprites, materials, sounds). There is no art here: apart from text they are blanks.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }

        internal TextAsset(byte[] data) { this.data = data ?? new byte[0]; }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(data);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public byte[] bytes { get { return data; } }

        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Blank stand-ins for assets that do not exist here (missing art, sound, bundles' contents).
    internal static class Placeholder
    {
        internal static Object Create(Type type, string name)
        {
            if (type == null || type == typeof(Object)) type = typeof(Object);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = NewAsset(name);
                if (type == typeof(GameObject)) return go;
                if (type.IsAbstract || type.IsInterface) return null;
                return go.AddComponent(type);
            }
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // An object that is not part of the scene: no messages, not shown, not found.
        internal static GameObject NewAsset(string name)
        {
            var go = new GameObject(name);
            MakeAsset(go);
            return go;
        }

        internal static void MakeAsset(GameObject root)
        {
            Scene.Roots.Remove(root);
            foreach (GameObject go in Scene.Subtree(root, true)) go.isAsset = true;
        }
    }
}
