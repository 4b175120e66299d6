/// <summary>Loads one asset bundle; subclasses say where from. Done once the download is, after FinishDownload (run once).</summary>
public abstract class AssetBundleDownloadFromWWWOperation : AssetBundleLoadOperation
{
    public string assetBundleName;
    public LoadedAssetBundle assetBundle;
    public string error;
    bool m_Done;

    public AssetBundleDownloadFromWWWOperation(string assetBundleName)
    {
        this.assetBundleName = assetBundleName;
    }

    protected abstract bool downloadIsDone { get; }

    protected abstract void FinishDownload();

    public abstract string GetSourceURL();

    public override bool IsDone()
    {
        if (!m_Done && downloadIsDone)
        {
            m_Done = true;
            FinishDownload();
        }
        return m_Done;
    }

    public override bool CaculateProgress()
    {
        return true;
    }
}
