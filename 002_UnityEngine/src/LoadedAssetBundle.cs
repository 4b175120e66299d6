using UnityEngine;

/// <summary>A loaded asset bundle and its state.</summary>
public class LoadedAssetBundle
{
    public AssetBundle assetBundle;
    public bool isDone;
    public string assetName;
    public string assetBundleName;

    public T LoadAsset<T>(string name) where T : Object
    {
        return null;
    }

    public T GetAsset<T>() where T : Object
    {
        return null;
    }
}
