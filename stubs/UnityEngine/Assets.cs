// Stand-in for the Unity engine (UnityEngine): Resources and AssetBundle read files from a folder; a
// text or xml file is a TextAsset, a png a Sprite named by its path, a missing one null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return LoadFrom(Path.Combine(Application.dataPath, "Resources"), path, systemTypeInstance);
        }

        internal static Object LoadFrom(string folder, string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            string file = Directory.GetFiles(dir).OrderBy(f => f)
                .FirstOrDefault(f => Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name);
            if (file == null) return null;
            Object asset;
            if (!s_Loaded.TryGetValue(file, out asset))
            {
                if (Path.GetExtension(file) == ".png") asset = new Sprite { name = path };
                else asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                s_Loaded[file] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class AssetBundle : Object
    {
        string m_Folder;

        /// <summary>A bundle is a folder of asset files.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return Directory.Exists(path) ? new AssetBundle { m_Folder = path, name = Path.GetFileName(path) } : null;
        }

        public Object LoadAsset(string name, Type type) { return Resources.LoadFrom(m_Folder, name, type); }
    }
}
