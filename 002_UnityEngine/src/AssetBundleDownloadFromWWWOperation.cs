/// <summary>Loads one asset bundle; subclasses say where from.</summary>
public abstract class AssetBundleDownloadFromWWWOperation : AssetBundleLoadOperation
{
    public string assetBundleName;
    public LoadedAssetBundle assetBundle;
    public string error;

    public AssetBundleDownloadFromWWWOperation(string assetBundleName)
    {
        this.assetBundleName = assetBundleName;
    }

    protected abstract bool downloadIsDone { get; }

    protected abstract void FinishDownload();

    public abstract string GetSourceURL();
}
