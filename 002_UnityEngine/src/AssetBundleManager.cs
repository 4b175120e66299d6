using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Loads bundle folders, each after its dependencies, and keeps them until every load of them is unloaded.</summary>
public static class AssetBundleManager
{
    /// <summary>The bundle whose main TextAsset lists dependencies, one line a bundle: `bundle: dep1 dep2`.</summary>
    public const string ManifestBundleName = "manifest";

    /// <summary>True: bundles load over frames (LoadFromFileAsync); false: at once (LoadFromFile).</summary>
    public static bool BundleLoadAssetAsync = true;

    static readonly Dictionary<string, string[]> s_Dependencies = new Dictionary<string, string[]>();
    static readonly Dictionary<string, LoadedAssetBundle> s_Bundles = new Dictionary<string, LoadedAssetBundle>();

    /// <summary>Forgets every bundle and loads the dependency list from the manifest bundle.</summary>
    public static AssetBundleLoadManifestOperation Initialize()
    {
        s_Bundles.Clear();
        s_Dependencies.Clear();
        var loads = new List<AssetBundleLoadOperation>();
        LoadAssetBundle(ManifestBundleName, loads, false);
        return new AssetBundleLoadManifestOperation(loads);
    }

    internal static void ReadManifest()
    {
        LoadedAssetBundle ab = GetLoadedAssetBundle(ManifestBundleName);
        if (ab != null)
        {
            foreach (string line in ab.LoadAsset<TextAsset>(ManifestBundleName).text.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    s_Dependencies[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                }
            }
        }
        UnloadAssetBundle(ManifestBundleName);
    }

    /// <summary>The bundle's record from the start of its load until it is unloaded.</summary>
    public static LoadedAssetBundle GetLoadingAssetBundle(string assetBundleName)
    {
        s_Bundles.TryGetValue(assetBundleName, out LoadedAssetBundle ab);
        return ab;
    }

    /// <summary>The bundle's record once it is loaded, else null.</summary>
    public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName)
    {
        LoadedAssetBundle ab = GetLoadingAssetBundle(assetBundleName);
        return ab != null && ab.isDone ? ab : null;
    }

    /// <summary>Loads the bundle (its main asset named assetName); the bundle loads go into progressLoaders.</summary>
    public static AssetBundleLoadOperation LoadAssetAsync(string assetBundleName, string assetName, Type type, List<AssetBundleLoadOperation> progressLoaders, bool loadFromCacheOrWebServer)
    {
        LoadAssetBundle(assetBundleName, progressLoaders, loadFromCacheOrWebServer);
        s_Bundles[assetBundleName].assetName = assetName;
        return new AssetBundleLoadAssetOperation(new List<AssetBundleLoadOperation>(progressLoaders), null);
    }

    /// <summary>Loads the bundle, then the scene levelName through SceneManager.</summary>
    public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive, List<AssetBundleLoadOperation> progressLoaders, bool loadFromCacheOrWebServer)
    {
        LoadAssetBundle(assetBundleName, progressLoaders, loadFromCacheOrWebServer);
        return new AssetBundleLoadAssetOperation(new List<AssetBundleLoadOperation>(progressLoaders),
            () => SceneManager.LoadSceneAsync(levelName, isAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single));
    }

    /// <summary>Counts one load of the bundle and its dependencies off; a bundle is unloaded at zero.</summary>
    public static void UnloadAssetBundle(string assetBundleName)
    {
        LoadedAssetBundle ab = GetLoadingAssetBundle(assetBundleName);
        if (ab == null)
        {
            return;
        }
        if (--ab.m_ReferencedCount == 0)
        {
            if (ab.assetBundle != null)
            {
                ab.assetBundle.Unload(false);
            }
            s_Bundles.Remove(assetBundleName);
        }
        foreach (string dep in Dependencies(assetBundleName))
        {
            UnloadAssetBundle(dep);
        }
    }

    static string[] Dependencies(string assetBundleName)
    {
        return s_Dependencies.TryGetValue(assetBundleName, out string[] deps) ? deps : Array.Empty<string>();
    }

    // Counts one more load of the bundle, starting it (after its dependencies) if new; the loads go into loads.
    static void LoadAssetBundle(string assetBundleName, List<AssetBundleLoadOperation> loads, bool loadFromCacheOrWebServer)
    {
        foreach (string dep in Dependencies(assetBundleName))
        {
            LoadAssetBundle(dep, loads, loadFromCacheOrWebServer);
        }
        LoadedAssetBundle ab = GetLoadingAssetBundle(assetBundleName);
        if (ab == null)
        {
            ab = new LoadedAssetBundle { assetBundleName = assetBundleName };
            s_Bundles[assetBundleName] = ab;
            string path = Path.Combine(Application.persistentDataPath, assetBundleName);
            if (!loadFromCacheOrWebServer || !Directory.Exists(path))
            {
                path = Path.Combine(Application.streamingAssetsPath, assetBundleName);
            }
            ab.m_Load = new AssetBundleDownloadFromFileOperation(assetBundleName, path);
        }
        ab.m_ReferencedCount++;
        loads.Add(ab.m_Load);
    }
}
