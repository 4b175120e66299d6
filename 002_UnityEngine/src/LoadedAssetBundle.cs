using UnityEngine;

/// <summary>A bundle's record in AssetBundleManager: its bundle once loaded and the name of its main asset.</summary>
public class LoadedAssetBundle
{
    public AssetBundle assetBundle;
    public bool isDone;
    public string assetName;
    public string assetBundleName;
    internal int m_ReferencedCount;
    internal AssetBundleLoadOperation m_Load;

    /// <summary>The asset of that name in the bundle.</summary>
    public T LoadAsset<T>(string name) where T : Object
    {
        return assetBundle.LoadAsset<T>(name);
    }

    /// <summary>The asset named assetName.</summary>
    public T GetAsset<T>() where T : Object
    {
        return LoadAsset<T>(assetName);
    }
}
