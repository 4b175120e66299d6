using System.Collections.Generic;
using UnityEngine;

/// <summary>Holds the Lua files of the Lua bundle by module name.</summary>
public class LuaFileManager : Singleton<LuaFileManager>
{
    readonly Dictionary<string, byte[]> m_Files = new Dictionary<string, byte[]>();

    /// <summary>Keeps the text of every Lua file in the bundle.</summary>
    public void Init(LoadedAssetBundle ab)
    {
        foreach (Object asset in ab.assetBundle.LoadAllAssets())
        {
            if (asset is TextAsset text)
            {
                m_Files[asset.name] = text.bytes;
            }
        }
    }

    /// <summary>The module's text, or null if the bundle had none.</summary>
    public byte[] GetBytes(string moduleName)
    {
        m_Files.TryGetValue(moduleName, out byte[] bytes);
        return bytes;
    }
}
