// Stand-in for the xLua runtime's DelegateBridgeBase: a referenced Lua function plus the environment's error handler.
using System;

namespace XLua
{
    /// <summary>Base of the generated bridge that wraps a Lua function as typed delegates.</summary>
    public abstract class DelegateBridgeBase : LuaBase
    {
        protected int errorFuncRef;

        protected DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
            errorFuncRef = luaenv.errorFuncRef;
        }

        /// <summary>A delegate of the given type calling the function, or null when there is no wrapper.</summary>
        public virtual Delegate GetDelegateByType(Type type)
        {
            return null;
        }
    }
}
