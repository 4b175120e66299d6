/*
 * Hosts one XLua environment, runs the Lua entry module Main, and relays Unity's frame, physics
 * and focus callbacks to the global Lua functions of the same names. Init must run before
 * StartGame, because StartGame uses the environment that Init creates to bind the delegates. Until
 * StartGame has run, the per-frame calls find null delegates and do nothing. Destroy clears every
 * delegate and then disposes the environment.
 */
using UnityEngine;
using XLua;

/// <summary>Module that runs the game's Lua: the main script and its per-frame functions.</summary>
public class LuaModule : BaseModule
{
    public delegate void UpdateLua(float p0, float p1, float p2, float p3);
    public delegate void LateUpdateLua();
    public delegate void FixedUpdateLua(float p0);
    public delegate void EditorCall();
    public delegate void OnApplicationFocusLua();
    public delegate void OnApplicationLostFocusLua();

    LuaEnv m_Env;
    UpdateLua m_Update;
    LateUpdateLua m_LateUpdate;
    FixedUpdateLua m_FixedUpdate;
    OnApplicationFocusLua m_Focus;
    OnApplicationLostFocusLua m_LostFocus;

    /// <summary>Makes the Lua environment; require finds modules in LuaFileManager.</summary>
    public override void Init()
    {
        m_Env = new LuaEnv();
        m_Env.AddLoader((ref string path) => LuaFileManager.Instance.GetBytes(path));
    }

    /// <summary>Runs the main script and binds its global functions.</summary>
    public void StartGame()
    {
        m_Env.DoString("require 'Main'", "Main");
        m_Update = m_Env.GetGlobalDelegate<UpdateLua>("Update");
        m_LateUpdate = m_Env.GetGlobalDelegate<LateUpdateLua>("LateUpdate");
        m_FixedUpdate = m_Env.GetGlobalDelegate<FixedUpdateLua>("FixedUpdate");
        m_Focus = m_Env.GetGlobalDelegate<OnApplicationFocusLua>("OnApplicationFocus");
        m_LostFocus = m_Env.GetGlobalDelegate<OnApplicationLostFocusLua>("OnApplicationLostFocus");
    }

    public override void Update()
    {
        // Lua's Update gets four floats in this order: scaled delta, unscaled delta, scaled time
        // since start, and real time since startup.
        m_Update?.Invoke(Time.deltaTime, Time.unscaledDeltaTime, Time.time, Time.realtimeSinceStartup);
    }

    public override void LateUpdate()
    {
        m_LateUpdate?.Invoke();
    }

    public override void FixedUpdate()
    {
        m_FixedUpdate?.Invoke(Time.fixedDeltaTime);
    }

    public override void OnApplicationFocus()
    {
        m_Focus?.Invoke();
    }

    public override void OnApplicationLostFocus()
    {
        m_LostFocus?.Invoke();
    }

    public override void Destroy()
    {
        // The delegates are bound to functions inside m_Env, so they are released before the
        // environment is disposed.
        m_Update = null;
        m_LateUpdate = null;
        m_FixedUpdate = null;
        m_Focus = null;
        m_LostFocus = null;
        m_Env.Dispose();
    }
}
