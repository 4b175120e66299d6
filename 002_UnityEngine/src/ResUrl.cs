/// <summary>Asset bundle names; the asset loaded from a bundle is named as the bundle's last path part without Endfix.</summary>
public static class ResUrl
{
    public const string UIRootPath = "ui/uiroot";
    public const string UILoadingPath = "ui/uiloading";
    public const string ShaderPath = "shader";
    public const string ConfigPath = "config";
    public const string LuaListFileResPath32 = "lua32";
    public const string LuaListFileResPath64 = "lua64";
    /// <summary>Bundle file suffix, cut from a bundle name to name its asset; the folders here have none (an empty one would make string.Replace throw).</summary>
    public const string Endfix = ".unity3d";
    /// <summary>Name of a unit's shadow node.</summary>
    public const string ShadowPath = "Shadow";
}
