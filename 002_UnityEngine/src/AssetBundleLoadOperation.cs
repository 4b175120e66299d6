using System.Collections;

/// <summary>An asset bundle load that a coroutine can wait on.</summary>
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

    public bool IsDone()
    {
        return false;
    }

    public bool CaculateProgress()
    {
        return false;
    }

    public virtual float Progress()
    {
        return 0;
    }

    public void Dispose()
    {
    }
}
