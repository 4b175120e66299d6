// Stand-in for the xLua runtime's LuaException: a script error surfaced in C#.
using System;

namespace XLua
{
    /// <summary>Thrown when a Lua chunk or function fails; the message is the script's.</summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
