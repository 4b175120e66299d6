using System.Collections;

/// <summary>An asset bundle load that a coroutine can wait on: it runs until IsDone.</summary>
public abstract class AssetBundleLoadOperation : IEnumerator
{
    public object Current
    {
        get { return null; }
    }

    public bool MoveNext()
    {
        return !IsDone();
    }

    public void Reset()
    {
    }

    public abstract bool IsDone();

    /// <summary>Whether Progress counts in a load task's progress.</summary>
    public virtual bool CaculateProgress()
    {
        return false;
    }

    public virtual float Progress()
    {
        return IsDone() ? 1 : 0;
    }

    /// <summary>Nothing to free: AssetBundleManager.UnloadAssetBundle frees the bundle.</summary>
    public void Dispose()
    {
    }
}
