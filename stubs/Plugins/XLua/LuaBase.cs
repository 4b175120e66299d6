// Stand-in for the xLua runtime's LuaBase: holds a registry reference to a Lua value in an environment.
using System;
using KeraLua;

namespace XLua
{
    /// <summary>A Lua value kept alive by a registry reference until disposed.</summary>
    public abstract class LuaBase : IDisposable
    {
        protected int luaReference;
        protected LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        /// <summary>Releases the registry reference.</summary>
        public virtual void Dispose()
        {
            if (luaEnv != null)
            {
                KeraLua.Lua.FromIntPtr(luaEnv.rawL).Unref(LuaRegistry.Index, luaReference);
                luaEnv = null;
            }
        }
    }
}
