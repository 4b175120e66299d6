// Stand-in for Unity's AssetBundleCreateRequest: an asynchronous AssetBundle.LoadFromFileAsync.
namespace UnityEngine
{
    /// <summary>Gives the loaded bundle once done.</summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest() : base(null)
        {
        }

        public AssetBundle assetBundle { get; internal set; }
    }
}
