// Stand-in for Unity's AssetBundleRequest: an asynchronous load of assets from a bundle.
namespace UnityEngine
{
    /// <summary>Gives the loaded assets once done.</summary>
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest() : base(null)
        {
        }

        public Object[] allAssets { get; internal set; }
    }
}
