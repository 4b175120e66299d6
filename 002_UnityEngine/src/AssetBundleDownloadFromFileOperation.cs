using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if !UNITY_METRO && !UNITY_WP8
using System.Net.Sockets;
#endif

public class AssetBundleDownloadFromFileOperation : AssetBundleDownloadFromWWWOperation
{
    string m_Url;

    AssetBundleCreateRequest assetBundleRequestFile;
    AssetBundleRequest assetBundleRequest;
    bool isLoadComplete;

    float loadStepCount = 1.0f;

    public AssetBundleDownloadFromFileOperation(string assetBundleName, string url) : base(assetBundleName)
    {
        m_Url = url;

        if(assetBundleName == ResUrl.ShaderPath)
        {
            loadStepCount = 2.0f;
        }

        if (AssetBundleManager.BundleLoadAssetAsync)
        {
            SingletonMonoBehaviour<CoroutineManager>.Instance.StartCoroutine(LoadFromFileAsync());
        }
        else
        {
            LoadFromFile();
        }
    }

    protected IEnumerator LoadFromFileAsync()
    {
        isLoadComplete = false;
        assetBundleRequestFile = AssetBundle.LoadFromFileAsync(m_Url);
        yield return assetBundleRequestFile;
        if (loadStepCount > 1.0f && assetBundleRequestFile.assetBundle != null)
        {
            assetBundleRequest = assetBundleRequestFile.assetBundle.LoadAllAssetsAsync();
            yield return assetBundleRequest;
            ShaderManager.Init(assetBundleRequest.allAssets);
        }
        isLoadComplete = true;
    }

    protected void LoadFromFile()
    {
        isLoadComplete = true;
        var bundle = AssetBundle.LoadFromFile(m_Url);
        if (bundle == null)
        {
            error = string.Format("{0} is not a valid asset bundle.", m_Url);
            GLogger.Error(error);
            return;
        }
        else
        {
            assetBundle = AssetBundleManager.GetLoadingAssetBundle(assetBundleName);
            assetBundle.assetBundle = bundle;
            assetBundle.isDone = true;
            if (loadStepCount > 1.0f)
            {
                ShaderManager.Init(bundle.LoadAllAssets());
            }
        }
    }

    protected override bool downloadIsDone
    {
        get
        {
            return isLoadComplete;
        }
    }

    protected override void FinishDownload()
    {
        try
        {
            if (assetBundleRequestFile != null)
            {
                var bundle = assetBundleRequestFile.assetBundle;
                if (bundle == null)
                {
                    error = string.Format("{0} is not a valid asset bundle.", m_Url);
                    GLogger.Error(error);
                }
                else
                {
                    assetBundle = AssetBundleManager.GetLoadingAssetBundle(assetBundleName);
                    assetBundle.assetBundle = assetBundleRequestFile.assetBundle;
                    assetBundle.isDone = true;
                }
                assetBundleRequestFile = null;
                assetBundleRequest = null;
            }
        }
        catch (Exception e)
        {
            GLogger.Exception(e);
        }
    }

    public override float Progress()
    {
        if (isLoadComplete || IsDone())
        {
            return 1.0f;
        }

        if(assetBundleRequest != null)
        {
            return (assetBundleRequestFile.progress + assetBundleRequest.progress) / loadStepCount;
        }
        return assetBundleRequestFile.progress / loadStepCount;
    }

    public override string GetSourceURL()
    {
        return m_Url;
    }
}
