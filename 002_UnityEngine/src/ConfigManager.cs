using System.Collections.Generic;
using UnityEngine;

/// <summary>Holds the game's config files: the bytes of each asset of the config bundle, by asset name.</summary>
public class ConfigManager : Singleton<ConfigManager>
{
    private readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();

    /// <summary>Keeps the bytes of every text asset of the loaded config bundle (the bundle is unloaded after).</summary>
    public void Init()
    {
        LoadedAssetBundle ab = AssetBundleManager.GetLoadedAssetBundle(ResUrl.ConfigPath);
        foreach (Object asset in ab.assetBundle.LoadAllAssets())
        {
            var text = asset as TextAsset;
            if (text != null)
            {
                m_Files[text.name] = text.bytes;
            }
        }
    }

    /// <summary>The bytes of the named config (null if unknown); when keep is false they are dropped.</summary>
    public byte[] GetBytes(string name, bool keep)
    {
        byte[] bytes;
        m_Files.TryGetValue(name, out bytes);
        if (!keep)
        {
            m_Files.Remove(name);
        }
        return bytes;
    }
}
