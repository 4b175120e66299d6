/*
 * Tracks one load request: the bundle urls to fetch, the operations created for them, the
 * callbacks to fire, and the asset or scene to load from them. Completion is judged from
 * subLoaders, while progress is averaged from progressLoaders grouped by url. Reset clears the
 * item for reuse, and UnloadAssetBundles releases its bundles and marks it finished.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LoadTaskItem
{
    public List<string> urls = new List<string>();
    public List<AssetBundleLoadOperation> subLoaders = new List<AssetBundleLoadOperation>();
    public Dictionary<string, List<AssetBundleLoadOperation>> progressLoaders = new Dictionary<string, List<AssetBundleLoadOperation>>();

    public LoaderManager.OnLoadComplete OnAssetBundleLoadComplete;
    public LoaderManager.OnLoadItemComplete OnAssetBundleLoadItemComplete;
    public LoaderManager.OnLoadProgress OnAssetLoadProgress;

    public string sceneName;
    public string assetName;
    public System.Type assetType;
    public System.Object args;
    public bool additive;
    public bool loadFromCacheOrWebServer;

    protected bool isFinished;

    /// <summary>
    /// True only when there is one sub-loader per url and every one of them is done; with no urls
    /// and no sub-loaders it returns true.
    /// </summary>
    public bool IsDone()
    {
        if (subLoaders.Count == urls.Count)
        {
            bool ret = true;
            for (int i = 0; i < subLoaders.Count; ++i)
            {
                ret &= subLoaders[i].IsDone();
            }

            return ret;
        }

        return false;
    }

    public void Reset()
    {
        loadFromCacheOrWebServer = false;
        OnAssetBundleLoadComplete = null;
        OnAssetBundleLoadItemComplete = null;
        OnAssetLoadProgress = null;

        urls.Clear();
        assetName = null;
        assetType = null;
        sceneName = null;
        additive = false;
        subLoaders.Clear();
        progressLoaders.Clear();

        args = null;

        isFinished = false;
    }

    public float Progress()
    {
        // Set by UnloadAssetBundles, so a released item reports full progress.
        if (isFinished) return 1;

        float value = 0;
        int totalLoaders;
        float total;
        for (int i = 0; i < urls.Count; ++i)
        {
            if (progressLoaders.ContainsKey(urls[i]))
            {
                List<AssetBundleLoadOperation> loaders = progressLoaders[urls[i]];
                totalLoaders = 0;
                total = 0;
                for (int j = 0; j < loaders.Count; ++j)
                {
                    // Loaders that decline to report progress are left out of both the sum and the
                    // count.
                    if (loaders[j].CaculateProgress())
                    {
                        totalLoaders++;
                        total += loaders[j].Progress();
                    }
                }

                if (totalLoaders > 0)
                    value += total / totalLoaders;
            }
        }

        // Each url weighs the same: with two urls, one whose counted loaders report 0.5 and 1.0
        // and one with no entry, the result is (0.75 + 0) / 2 = 0.375.
        return value / urls.Count;
    }

    /// <summary>
    /// Drops only the callbacks; the lists and loaders stay as they are.
    /// </summary>
    public void Dispose()
    {
        OnAssetBundleLoadComplete = null;
        OnAssetBundleLoadItemComplete = null;
        OnAssetLoadProgress = null;
    }

    public void UnloadAssetBundles()
    {
        isFinished = true;
        for (int i = 0; i < urls.Count; ++i)
        {
            if (progressLoaders.ContainsKey(urls[i]))
            {
                List<AssetBundleLoadOperation> loaders = progressLoaders[urls[i]];
                for (int j = 0; j < loaders.Count; ++j)
                {
                    loaders[j].Dispose();
                }
            }
        }

        // Runs after the operations are disposed; the callbacks are cleared last, without being
        // invoked.
        for (int i = 0; i < urls.Count; ++i)
        {
            AssetBundleManager.UnloadAssetBundle(urls[i]);
        }

        OnAssetBundleLoadComplete = null;
        OnAssetBundleLoadItemComplete = null;
        OnAssetLoadProgress = null;
    }
}
