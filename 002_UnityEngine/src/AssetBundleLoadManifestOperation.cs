using System.Collections.Generic;

/// <summary>Loads the manifest bundle, then reads the dependency list from it.</summary>
public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperation
{
    public AssetBundleLoadManifestOperation(List<AssetBundleLoadOperation> loads) : base(loads, () =>
    {
        AssetBundleManager.ReadManifest();
        return null;
    })
    {
    }
}
