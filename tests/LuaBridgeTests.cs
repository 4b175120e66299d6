/*
 * Checks calls from C# into Lua through XLua delegates. NewEnv clears the engine, registers a
 * loader that answers require 'game' with k_Script and runs it, so every test starts with the same
 * globals. Each Lua function asserts on what it receives. A wrong conversion therefore surfaces as
 * a LuaException from the delegate call, not as a silently wrong value.
 */
using System;
using System.Text;
using UnityEngine;
using XLua;
using Xunit;

public class LuaBridgeTests
{
    /// <summary>
    /// count and big check math.type, so ints, and a uint above the int range, must reach Lua as
    /// integers, not floats.
    /// </summary>
    const string k_Script = @"
function add(a, b) return a + b end
function flag(on) assert(on == true) end
function count(n) assert(math.type(n) == 'integer' and n == -7) end
function big(u) assert(math.type(u) == 'integer' and u == 4000000000) end
function half() return 0.5 end
function say(s) assert(s == 'hi') end
function validate(text, pos, c) return c + #text + pos end
function check(t, layer) return layer == 5 end
function move(v) assert(v.x == 1 and v.y == 2 and v.z == 3) end
function where() return {x = 4, y = 5, z = 6} end
function keep(o) kept = o end
function fail() error('boom') end";

    static LuaEnv NewEnv()
    {
        Engine.Clear();
        var env = new LuaEnv();
        // Any other name gets null, which is why require 'missing' fails.
        env.AddLoader((ref string path) => path == "game" ? Encoding.UTF8.GetBytes(k_Script) : null);
        env.DoString("require 'game'");
        return env;
    }

    [Fact]
    public void LuaFunctionsAreCalledAsTypedDelegates()
    {
        using var env = NewEnv();
        var add = env.GetGlobalDelegate<Func<double, double, double>>("add");
        Assert.Equal(5.5, add(2, 3.5));
    }

    [Fact]
    public void EachKindOfArgumentAndResultCrosses()
    {
        using var env = NewEnv();
        env.GetGlobalDelegate<Action<bool>>("flag")(true);
        env.GetGlobalDelegate<Action<int>>("count")(-7);
        env.GetGlobalDelegate<Action<uint>>("big")(4000000000u);
        // Values returned through DOGetter are converted back to float and Vector3.
        Assert.Equal(0.5f, env.GetGlobalDelegate<DG.Tweening.Core.DOGetter<float>>("half")());
        env.GetGlobalDelegate<Action<string>>("say")("hi");
        // validate returns 'A' + 3 + 2, which is 70, the character F.
        Assert.Equal('F', env.GetGlobalDelegate<UnityEngine.UI.InputField.OnValidateInput>("validate")("abc", 2, 'A'));
        var transform = new GameObject("t").transform;
        Assert.True(env.GetGlobalDelegate<GameUtility.CheckLayer>("check")(transform, 5));
        Assert.False(env.GetGlobalDelegate<GameUtility.CheckLayer>("check")(transform, 4));
        env.GetGlobalDelegate<Action<Vector3>>("move")(new Vector3(1, 2, 3));
        Vector3 v = env.GetGlobalDelegate<DG.Tweening.Core.DOGetter<Vector3>>("where")();
        Assert.Equal((4f, 5f, 6f), (v.x, v.y, v.z));

        var go = new GameObject("kept");
        env.GetGlobalDelegate<Action<UnityEngine.Object>>("keep")(go);
        // The global is read straight from the Lua stack to prove that the same C# object came
        // back.
        var lua = KeraLua.Lua.FromIntPtr(env.rawL);
        lua.GetGlobal("kept");
        Assert.Same(go, env.translator.GetObject(env.rawL, -1));
        lua.Pop(1);
    }

    [Fact]
    public void ScriptErrorThrowsAndRestoresTheStack()
    {
        using var env = NewEnv();
        var fail = env.GetGlobalDelegate<Action>("fail");
        var lua = KeraLua.Lua.FromIntPtr(env.rawL);
        int top = lua.GetTop();
        var e = Assert.Throws<LuaException>(() => fail());
        Assert.Contains("boom", e.Message);
        // The stack top is unchanged after each error, so a failed call leaves nothing on the
        // stack.
        Assert.Equal(top, lua.GetTop());
        Assert.Throws<LuaException>(() => env.DoString("require 'missing'"));
        Assert.Equal(top, lua.GetTop());
    }

    [Fact]
    public void DelegateTypeWithoutWrapperGivesNull()
    {
        using var env = NewEnv();
        // Action<float> has no wrapper, so null comes back and nothing is thrown.
        Assert.Null(env.GetGlobalDelegate<Action<float>>("half"));
    }
}
