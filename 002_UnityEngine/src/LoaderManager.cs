using System;
using System.Collections;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.SceneManagement;
#endif
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoaderManager : SingletonMonoBehaviour<LoaderManager>
{
    public delegate void OnLoadProgress(float progress);
    public delegate void OnLoadComplete(LoadedAssetBundle ab, object args);
    public delegate void OnLoadItemComplete(LoadedAssetBundle ab, object args);

    uint mCurrentLoaderCount = 0;
    uint mMaxLoaderCount = 2;
    List<LoadTaskItem> mLoadTasks;
    List<LoadTaskItem> mProgressLoadTasks;

    public static bool OutputUIBaseResUrls = false;

    protected override void Awake()
    {
        base.Awake();
        mLoadTasks = new List<LoadTaskItem>();
        mProgressLoadTasks = new List<LoadTaskItem>();
    }

    public IEnumerator Initialize()
    {
        AssetBundleLoadManifestOperation request = AssetBundleManager.Initialize();
        if (request != null)
            yield return StartCoroutine(request);
    }

    public GameObject LoadAssetAtPath(string assetPath)
    {
        return null;
    }

    #region real Load

    public void UnloadScene(string sceneName)
    {
        SceneManager.UnloadSceneAsync(sceneName);
    }

    public LoadTaskItem Load(string assetBundleName, OnLoadComplete onAssetBundleLoadComplete, object args = null)
    {
        return Load(assetBundleName, null, null, onAssetBundleLoadComplete, args);
    }

    public LoadTaskItem Load(string assetBundleName, string assetName, Type assetType, OnLoadComplete onAssetBundleLoadComplete, object args = null)
    {
        LoadTaskItem item = PoolManager<LoadTaskItem>.Get();
        item.Reset();
        item.urls.Add(assetBundleName);
        item.assetName = assetName;
        item.assetType = assetType;
        item.args = args;
        item.OnAssetBundleLoadComplete = onAssetBundleLoadComplete;

        mLoadTasks.Add(item);
        return item;
    }

    public LoadTaskItem Load(List<string> assetbundles, OnLoadComplete onAssetBundleLoadComplete, OnLoadItemComplete onAssetBundleLoadItemComplete, object args = null)
    {
        LoadTaskItem item = PoolManager<LoadTaskItem>.Get();
        item.Reset();
        item.urls.AddRange(assetbundles);
        item.OnAssetBundleLoadComplete = onAssetBundleLoadComplete;
        item.OnAssetBundleLoadItemComplete = onAssetBundleLoadItemComplete;
        item.args = args;
        mLoadTasks.Add(item);
        return item;
    }

    #endregion

    protected void Update()
    {
        if (HasFreeLoader())
        {
            LoadTaskItem item;
            for (int i = 0; i < mLoadTasks.Count && HasFreeLoader(); ++i)
            {
                item = mLoadTasks[i];
                mLoadTasks.RemoveAt(i);
                --i;
                if (item.OnAssetLoadProgress != null)
                    mProgressLoadTasks.Add(item);
                StartCoroutine(BeginLoad(item));
            }
        }

        for (int i = 0; i < mProgressLoadTasks.Count; ++i)
        {
            LoadTaskItem item = mProgressLoadTasks[i];
            if (item.OnAssetLoadProgress != null)
            {
                item.OnAssetLoadProgress(item.Progress());
            }
        }
    }

    protected bool HasFreeLoader()
    {
        return mCurrentLoaderCount < mMaxLoaderCount;
    }

    protected IEnumerator BeginLoad(LoadTaskItem assetLoader)
    {
        bool loadFromCacheOrWebServer = assetLoader.loadFromCacheOrWebServer;
        if (!loadFromCacheOrWebServer)
            mCurrentLoaderCount++;

        AssetBundleLoadOperation load = null;

        string url = "";
        for (int index = 0; index < assetLoader.urls.Count; ++index)
        {
            url = assetLoader.urls[index];
            assetLoader.progressLoaders[url] = new List<AssetBundleLoadOperation>();
            if (!string.IsNullOrEmpty(assetLoader.assetName))
            {
                load = AssetBundleManager.LoadAssetAsync(url, assetLoader.assetName, assetLoader.assetType, assetLoader.progressLoaders[url], loadFromCacheOrWebServer);
            }
            else
            {
                if (url == assetLoader.sceneName)
                {
                    string[] parts = url.Split('/');
                    string sceneName = parts[parts.Length - 1].Replace(ResUrl.Endfix, "");
                    load = AssetBundleManager.LoadLevelAsync(url, sceneName, assetLoader.additive, assetLoader.progressLoaders[url], loadFromCacheOrWebServer);
                }
                else
                {
                    string[] parts = url.Split('/');
                    string sceneName = parts[parts.Length - 1].Replace(ResUrl.Endfix, "");
                    load = AssetBundleManager.LoadAssetAsync(url, sceneName, typeof(UnityEngine.Object), assetLoader.progressLoaders[url], loadFromCacheOrWebServer);
                }
            }

            if (load == null)
            {
                try
                {
                    if (assetLoader.OnAssetBundleLoadItemComplete != null)
                        assetLoader.OnAssetBundleLoadItemComplete(AssetBundleManager.GetLoadedAssetBundle(url), assetLoader.args);
                }
                catch (Exception e)
                {
                    GLogger.Exception(e);
                }
            }
            else
            {
                assetLoader.subLoaders.Add(load);
                yield return load;
                try
                {
                    if (assetLoader.OnAssetBundleLoadItemComplete != null)
                        assetLoader.OnAssetBundleLoadItemComplete(AssetBundleManager.GetLoadedAssetBundle(url), assetLoader.args);
                }
                catch (Exception e)
                {
                    GLogger.Exception(e);
                }
            }
        }
        yield return null;

        try
        {
            if (assetLoader.OnAssetBundleLoadComplete != null)
            {
                if (!string.IsNullOrEmpty(assetLoader.sceneName))
                    assetLoader.OnAssetBundleLoadComplete(assetLoader.subLoaders.Count > 0 ? AssetBundleManager.GetLoadingAssetBundle(assetLoader.urls[0]) : null, assetLoader.args);
                else
                    assetLoader.OnAssetBundleLoadComplete(assetLoader.subLoaders.Count > 0 ? AssetBundleManager.GetLoadedAssetBundle(assetLoader.urls[0]) : null, assetLoader.args);
            }
        }
        catch (Exception e)
        {
            GLogger.Exception(e);
        }

        if (mProgressLoadTasks.Contains(assetLoader))
            mProgressLoadTasks.Remove(assetLoader);
        yield return null;


        assetLoader.UnloadAssetBundles();

        PoolManager<LoadTaskItem>.Release(assetLoader);

        if (!loadFromCacheOrWebServer)
            mCurrentLoaderCount--;
        yield return true;
    }

    public void Destroy()
    {
        foreach (LoadTaskItem item in mLoadTasks)
        {
            item.UnloadAssetBundles();
        }
    }
}
