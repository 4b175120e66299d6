// Stand-in for Unity's AssetBundle: a folder StreamingAssets/<bundle>/ whose files are the assets, named without extension.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>A loaded bundle of assets.</summary>
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();
        readonly string m_Path;
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Object, Sprite> m_Sprites = new Dictionary<Object, Sprite>();

        AssetBundle(string path)
        {
            m_Path = path;
            name = Path.GetFileName(path);
            // Every file is read as soon as the bundle opens in this stub, whereas Unity's
            // LoadFromFile reads only the bundle header and loads each asset when it is requested.
            foreach (string file in Directory.GetFiles(path))
            {
                Object asset = AssetFile.Load(file);
                if (asset != null)
                {
                    m_Assets[Path.GetFileNameWithoutExtension(file)] = asset;
                }
            }
        }

        /// <summary>Loads the bundle folder at path; null (and an error) if missing or already loaded.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            string full = Path.GetFullPath(path).TrimEnd('/', '\\');
            if (s_Loaded.Exists(b => b.m_Path == full))
            {
                Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            if (!Directory.Exists(full))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var bundle = new AssetBundle(full);
            s_Loaded.Add(bundle);
            return bundle;
        }

        /// <summary>Loads the bundle on the next frame.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            request.m_Finish = () => request.assetBundle = LoadFromFile(path);
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        /// <summary>The asset of that name (file name without extension) as type, or null.</summary>
        public Object LoadAsset(string name, Type type)
        {
            if (!m_Assets.TryGetValue(name, out Object asset))
            {
                return null;
            }
            if (type == typeof(Sprite) && asset is Texture2D)
            {
                if (!m_Sprites.TryGetValue(asset, out Sprite sprite))
                {
                    sprite = (Sprite)AssetFile.As(asset, type);
                    m_Sprites[asset] = sprite;
                }
                return sprite;
            }
            return AssetFile.As(asset, type);
        }

        public Object[] LoadAllAssets()
        {
            return new List<Object>(m_Assets.Values).ToArray();
        }

        /// <summary>Gives all assets on the next frame.</summary>
        public AssetBundleRequest LoadAllAssetsAsync()
        {
            var request = new AssetBundleRequest();
            request.m_Finish = () => request.allAssets = LoadAllAssets();
            return request;
        }

        /// <summary>Unloads the bundle; with true, its assets are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_Loaded.Remove(this);
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Assets.Values)
                {
                    DestroyImmediate(asset);
                }
                foreach (Sprite sprite in m_Sprites.Values)
                {
                    sprite.m_Destroyed = true;
                }
            }
            m_Destroyed = true;
        }

        internal static void UnloadAll()
        {
            foreach (AssetBundle b in s_Loaded.ToArray())
            {
                b.Unload(true);
            }
        }
    }
}
