// Stand-in for the xLua runtime's XLua.LuaDLL.Lua and lua_CSFunction: the Lua C API calls, handed on to KeraLua's Lua 5.4.
using System;
using KeraLua;

namespace XLua.LuaDLL
{
    /// <summary>A C function callable from Lua.</summary>
    public delegate int lua_CSFunction(IntPtr L);

    /// <summary>The Lua API on the raw state pointer, as the generated bridges call it.</summary>
    public static class Lua
    {
        static KeraLua.Lua State(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        /// <summary>Pushes registry[reference].</summary>
        public static void lua_getref(IntPtr L, int reference)
        {
            State(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        /// <summary>Pushes the error handler kept at registry[Ref] and returns its stack index.</summary>
        public static int load_error_func(IntPtr L, int Ref)
        {
            lua_getref(L, Ref);
            return State(L).GetTop();
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return (int)State(L).PCall(nArgs, nResults, errfunc);
        }

        public static void lua_settop(IntPtr L, int newTop)
        {
            State(L).SetTop(newTop);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            State(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double number)
        {
            State(L).PushNumber(number);
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            State(L).PushString(str);
        }

        public static void lua_pushstring(IntPtr L, byte[] str)
        {
            State(L).PushBuffer(str);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            State(L).PushInteger(value);
        }

        /// <summary>Pushes as a Lua integer, so values past int.MaxValue stay positive.</summary>
        public static void xlua_pushuint(IntPtr L, uint value)
        {
            State(L).PushInteger(value);
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            return State(L).ToBoolean(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return State(L).ToNumber(index);
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)State(L).ToInteger(index);
        }
    }
}
