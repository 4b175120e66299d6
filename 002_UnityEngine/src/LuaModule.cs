/// <summary>Module that runs the game's Lua.</summary>
public class LuaModule : BaseModule
{
    public delegate void UpdateLua(float p0, float p1, float p2, float p3);
    public delegate void LateUpdateLua();
    public delegate void FixedUpdateLua(float p0);
    public delegate void EditorCall();
    public delegate void OnApplicationFocusLua();
    public delegate void OnApplicationLostFocusLua();

    public void StartGame()
    {
    }
}
