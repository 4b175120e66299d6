// Stand-in for the xLua runtime's LuaEnv: one real Lua 5.4 state (KeraLua) with an error handler, custom loaders and typed function lookup.
using System;
using System.Collections.Generic;
using KeraLua;

namespace XLua
{
    /// <summary>A Lua state with the standard libraries; script errors surface as LuaException.</summary>
    public class LuaEnv : IDisposable
    {
        /// <summary>Returns a module's text for require, or null; may change filepath to the name used in messages.</summary>
        public delegate byte[] CustomLoader(ref string filepath);

        const string k_ErrorFunc = "return debug.traceback(tostring((...)), 2)";
        const string k_Searcher = @"
local find = ...
table.insert(package.searchers, 2, function(name)
    local text, path = find(name)
    if not text then
        return '\n\tno custom loader gave ' .. name
    end
    return assert(load(text, '@' .. path)), path
end)";

        public IntPtr rawL;
        public ObjectTranslator translator;
        internal int errorFuncRef;
        readonly KeraLua.Lua m_lua;
        readonly List<CustomLoader> m_loaders = new List<CustomLoader>();
        readonly LuaFunction m_findModule;
        readonly LuaFunction m_print = Print;

        public LuaEnv()
        {
            m_lua = new KeraLua.Lua();
            rawL = m_lua.Handle;
            translator = new ObjectTranslator(rawL);
            m_lua.LoadString(k_ErrorFunc, "error_func");
            errorFuncRef = m_lua.Ref(LuaRegistry.Index);
            m_findModule = FindModule;
            m_lua.LoadString(k_Searcher, "searcher");
            m_lua.PushCFunction(m_findModule);
            m_lua.Call(1, 0);
            m_lua.Register("print", m_print);
        }

        /// <summary>Lets require find modules through loader (tried in the order added).</summary>
        public void AddLoader(CustomLoader loader)
        {
            m_loaders.Add(loader);
        }

        /// <summary>Runs a chunk of Lua source.</summary>
        public void DoString(string chunk, string chunkName = "chunk")
        {
            int oldTop = m_lua.GetTop();
            int errFunc = LuaDLL.Lua.load_error_func(rawL, errorFuncRef);
            if (m_lua.LoadString(chunk, chunkName) != LuaStatus.OK || m_lua.PCall(0, 0, errFunc) != LuaStatus.OK)
                ThrowExceptionFromError(oldTop);
            m_lua.SetTop(oldTop);
        }

        /// <summary>The global function name as a T delegate, or null if the global is nil or T has no wrapper.</summary>
        public T GetGlobalDelegate<T>(string name) where T : Delegate
        {
            if (m_lua.GetGlobal(name) == LuaType.Nil)
            {
                m_lua.Pop(1);
                return null;
            }
            return (T)new DelegateBridge(m_lua.Ref(LuaRegistry.Index), this).GetDelegateByType(typeof(T));
        }

        /// <summary>Takes the error message from the top, restores the stack to oldTop and throws it.</summary>
        public void ThrowExceptionFromError(int oldTop)
        {
            string message = m_lua.ToString(-1, false);
            m_lua.SetTop(oldTop);
            throw new LuaException(message);
        }

        public void Dispose()
        {
            m_lua.Dispose();
            rawL = IntPtr.Zero;
        }

        // As xLua does, Lua's print goes to Debug.Log with a "LUA: " prefix.
        static int Print(IntPtr L)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            var parts = new string[lua.GetTop()];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = lua.ToString(i + 1);
            }
            UnityEngine.Debug.Log("LUA: " + string.Join("\t", parts));
            return 0;
        }

        int FindModule(IntPtr L)
        {
            var lua = KeraLua.Lua.FromIntPtr(L);
            string name = lua.ToString(1, false);
            foreach (CustomLoader loader in m_loaders)
            {
                string path = name;
                byte[] text = loader(ref path);
                if (text != null)
                {
                    lua.PushBuffer(text);
                    lua.PushString(path);
                    return 2;
                }
            }
            return 0;
        }
    }
}
