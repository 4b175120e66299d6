/// <summary>Loads the asset bundle manifest.</summary>
public class AssetBundleLoadManifestOperation : AssetBundleLoadOperation
{
}
