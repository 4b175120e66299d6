// Stand-in for the xLua runtime's ObjectTranslator: puts C# values on the Lua stack and reads them back.
using System;
using System.Runtime.InteropServices;
using KeraLua;
using UnityEngine;

namespace XLua
{
    /// <summary>
    /// Numbers, strings and booleans become Lua values, vectors tables {x, y(, z)}, any other object a
    /// userdata holding a GCHandle to it (freed by __gc).
    /// </summary>
    public class ObjectTranslator
    {
        const string k_MetaName = "XLua.Object";
        static readonly LuaFunction s_Collect = Collect;

        public ObjectTranslator(IntPtr L)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            lua.NewMetaTable(k_MetaName);
            lua.PushCFunction(s_Collect);
            lua.SetField(-2, "__gc");
            lua.Pop(1);
        }

        static int Collect(IntPtr L)
        {
            GCHandle.FromIntPtr(Marshal.ReadIntPtr(KeraLua.Lua.FromIntPtr(L).ToUserData(1))).Free();
            return 0;
        }

        public void Push(IntPtr L, object o)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            if (o == null)
                lua.PushNil();
            else if (o is bool b)
                lua.PushBoolean(b);
            else if (o is string s)
                lua.PushString(s);
            else if (o is float or double)
                lua.PushNumber(Convert.ToDouble(o));
            else if (o is sbyte or byte or short or ushort or int or uint or long or char)
                lua.PushInteger(Convert.ToInt64(o));
            else if (o is Vector3 v3)
                PushUnityEngineVector3(L, v3);
            else if (o is Vector2 v2)
                PushUnityEngineVector2(L, v2);
            else
            {
                Marshal.WriteIntPtr(lua.NewUserData(IntPtr.Size), GCHandle.ToIntPtr(GCHandle.Alloc(o)));
                lua.SetMetaTable(k_MetaName);
            }
        }

        /// <summary>Pushes by the runtime type of o, as Push does.</summary>
        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        /// <summary>The object held by a userdata that Push made, else null.</summary>
        public object GetObject(IntPtr L, int index)
        {
            IntPtr block = KeraLua.Lua.FromIntPtr(L).TestUserData(index, k_MetaName);
            return block == IntPtr.Zero ? null : GCHandle.FromIntPtr(Marshal.ReadIntPtr(block)).Target;
        }

        public void PushUnityEngineVector3(IntPtr L, Vector3 val)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            lua.CreateTable(0, 3);
            SetNumber(lua, "x", val.x);
            SetNumber(lua, "y", val.y);
            SetNumber(lua, "z", val.z);
        }

        public void PushUnityEngineVector2(IntPtr L, Vector2 val)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            lua.CreateTable(0, 2);
            SetNumber(lua, "x", val.x);
            SetNumber(lua, "y", val.y);
        }

        /// <summary>Reads a table {x, y, z} (missing fields are 0); anything else gives Vector3.zero.</summary>
        public void Get(IntPtr L, int index, out Vector3 val)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            index = lua.AbsIndex(index);
            val = lua.IsTable(index)
                ? new Vector3(GetNumber(lua, index, "x"), GetNumber(lua, index, "y"), GetNumber(lua, index, "z"))
                : Vector3.zero;
        }

        static void SetNumber(KeraLua.Lua lua, string key, float value)
        {
            lua.PushNumber(value);
            lua.SetField(-2, key);
        }

        static float GetNumber(KeraLua.Lua lua, int table, string key)
        {
            lua.GetField(table, key);
            float value = (float)lua.ToNumber(-1);
            lua.Pop(1);
            return value;
        }
    }
}
