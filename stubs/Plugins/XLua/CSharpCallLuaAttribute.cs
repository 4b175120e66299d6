// Stand-in for the xLua runtime's CSharpCallLuaAttribute: marks delegate types that Lua functions are wrapped as.
using System;

namespace XLua
{
    public class CSharpCallLuaAttribute : Attribute
    {
    }
}
