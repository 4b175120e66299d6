// Stand-in for Unity's Resources: assets from the Resources folder next to the program, loaded by path without extension.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Loads assets from AppContext.BaseDirectory/Resources.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>The asset at path ("dir/name", no extension) as type, or null.</summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == typeof(Sprite) ? "sprite" : "");
            if (!s_Cache.TryGetValue(key, out Object asset) || !asset)
            {
                string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string dir = Path.GetDirectoryName(full);
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0];
                asset = files.Length > 0 ? AssetFile.As(AssetFile.Load(files[0]), type == typeof(Sprite) ? type : typeof(Object)) : null;
                s_Cache[key] = asset;
            }
            return AssetFile.As(asset, type);
        }
    }
}
