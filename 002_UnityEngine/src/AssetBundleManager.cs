using System;
using System.Collections.Generic;

/// <summary>Loads and keeps asset bundles.</summary>
public static class AssetBundleManager
{
    public static bool BundleLoadAssetAsync;

    public static AssetBundleLoadManifestOperation Initialize()
    {
        return null;
    }

    public static LoadedAssetBundle GetLoadingAssetBundle(string assetBundleName)
    {
        return null;
    }

    public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName)
    {
        return null;
    }

    public static AssetBundleLoadOperation LoadAssetAsync(string assetBundleName, string assetName, Type type, List<AssetBundleLoadOperation> progressLoaders, bool loadFromCacheOrWebServer)
    {
        return null;
    }

    public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive, List<AssetBundleLoadOperation> progressLoaders, bool loadFromCacheOrWebServer)
    {
        return null;
    }

    public static void UnloadAssetBundle(string assetBundleName)
    {
    }
}
