/// <summary>Holds the Lua files of the Lua bundle.</summary>
public class LuaFileManager : Singleton<LuaFileManager>
{
    public void Init(LoadedAssetBundle ab)
    {
    }
}
