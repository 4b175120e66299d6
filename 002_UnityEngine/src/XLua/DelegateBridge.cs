/*
 * Lets a Lua function, held by a reference number, be invoked as a typed C# delegate.
 * GetDelegateByType matches a requested delegate type exactly and wraps one of the
 * __Gen_Delegate_Imp methods. Several delegate types share one method when their parameter and
 * return types agree. Each method follows the same stack protocol on the environment's Lua state:
 * push the error handler, push the referenced function, push the arguments, run a protected call,
 * convert any result, then cut the stack back to its height before the call. The static
 * constructor sets Gen_Flag to true when the class is first used.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
	/// <summary>
	/// luaEnv, luaReference and errorFuncRef are not declared in this class, so they come from
	/// DelegateBridgeBase; the generated methods only read them. All methods work on luaEnv.rawL,
	/// so they share one Lua stack, and each must leave that stack at the height it found it.
	/// </summary>
	public class DelegateBridge : DelegateBridgeBase
	{
	    /// <summary>
	    /// C# runs static field initializers before the static constructor body. Gen_Flag is
	    /// therefore first set to false at its declaration and then to true here, so any code that
	    /// triggers class initialization sees true.
	    /// </summary>
	    static DelegateBridge()
        {
            Gen_Flag = true;
        }
	    
	    #region Gen_Delegate_Imp0
		
		
		/// <summary>
		/// Backs every parameterless, void-returning delegate listed in GetDelegateByType. A traced
		/// call: with a stack top of 3, load_error_func leaves the handler at index 4 and returns
		/// 4, and lua_getref puts the function at 5. lua_pcall with zero arguments and zero results
		/// then consumes slot 5, which leaves the top at 4.
		/// </summary>
		public void __Gen_Delegate_Imp0()
        {
		    var L = luaEnv.rawL;
            
            // The returned value is used as a stack index. lua_pcall takes it as the slot of its
            // message handler, and errFunc - 1 is the stack height from before this call, which
            // every exit path below relies on.
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            // The function must sit directly above the handler and below the arguments, because
            // lua_pcall finds it nargs slots below the top. Pushing the arguments first would make
            // it call the wrong value.
            LuaAPI.lua_getref(L, luaReference);
            
            // Zero means success; any other status means the Lua function raised an error, which
            // the handler at errFunc has already processed by the time lua_pcall returns.
            var __gen_error = LuaAPI.lua_pcall(L, 0, 0, errFunc);
            // On a non-zero status control passes to luaEnv.ThrowExceptionFromError, which is
            // given the stack height from before the handler was pushed.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // Dropping back to errFunc - 1 pops the handler and anything left above it. Without
            // this step each call would leave at least one extra slot behind, and the Lua stack
            // would grow with every delegate invocation.
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp1
		
		
		/// <summary>
		/// Serves Action&lt;bool&gt; and UnityAction&lt;bool&gt;. One argument is pushed, so nargs
		/// is 1; the push count and the nargs value must change together if parameters are added.
		/// </summary>
		public void __Gen_Delegate_Imp1(bool p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            // Pushed as a Lua boolean, so the Lua side sees true or false rather than a number.
            LuaAPI.lua_pushboolean(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp2
		
		
		/// <summary>
		/// Backs Action&lt;int&gt; and UnityAction&lt;int&gt;, using the same stack protocol as the
		/// parameterless method plus one integer argument.
		/// </summary>
		public void __Gen_Delegate_Imp2(int p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushinteger(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp3
		
		
		/// <summary>
		/// Only Action&lt;uint&gt; maps here. A uint has no implicit conversion to int in C#, so it
		/// goes through its own push helper instead of the integer push used elsewhere; a value
		/// such as 3000000000 would not fit an int anyway.
		/// </summary>
		public void __Gen_Delegate_Imp3(uint p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushuint(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
		}
		
		
		#endregion
				
		#region Gen_Delegate_Imp4
		
		
		/// <summary>
		/// Backs Action&lt;float, float&gt;. p0 becomes the first Lua parameter and p1 the second,
		/// which matches the nargs of 2.
		/// </summary>
		public void __Gen_Delegate_Imp4(float p0, float p1)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            
            // Two arguments and zero results: because nresults is 0, lua_pcall discards anything
            // the Lua function returns.
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
		}
		
		
		#endregion
				
		#region Gen_Delegate_Imp5
		
		
		/// <summary>
		/// Takes a UnityEngine.Object for Action&lt;UnityEngine.Object&gt;. The object translator
		/// is fetched only in methods that push or read non-primitive values.
		/// </summary>
		public void __Gen_Delegate_Imp5(UnityEngine.Object p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            // The Push overload is chosen at compile time from the declared type of p0, and it
            // converts the C# object into its Lua-side representation.
            translator.Push(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
		}
		
		
		#endregion
				
		#region Gen_Delegate_Imp6
		
		
		/// <summary>
		/// Shared by Action, UnityAction and the tween setter DOSetter for Vector3, all of which
		/// take one Vector3 and return nothing.
		/// </summary>
		public void __Gen_Delegate_Imp6(UnityEngine.Vector3 p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            // The Vector3-specific push is called instead of the general Push, so the struct goes
            // through a dedicated path rather than a general object push.
            translator.PushUnityEngineVector3(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp7
		
		
		/// <summary>
		/// The Vector2 counterpart of the Vector3 method, serving Action and UnityAction of
		/// Vector2.
		/// </summary>
		public void __Gen_Delegate_Imp7(UnityEngine.Vector2 p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector2(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp8
		
		
		/// <summary>
		/// Serves Action&lt;string&gt;, UnityAction&lt;string&gt; and the story dialogue callback,
		/// all of which take a single string.
		/// </summary>
		public void __Gen_Delegate_Imp8(string p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            // This is the string overload of lua_pushstring; the byte-array method below calls a
            // different overload of the same name.
            LuaAPI.lua_pushstring(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp9
		
		
		/// <summary>
		/// Backs Action&lt;byte[]&gt;, with the same one-argument, no-result protocol as the string
		/// method.
		/// </summary>
		public void __Gen_Delegate_Imp9(byte[] p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            // With a byte[] argument this call resolves to the byte-array overload, so the Lua
            // function receives the bytes as a Lua string value rather than as a C# array object.
            LuaAPI.lua_pushstring(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp10
		
		
		/// <summary>
		/// Shared by three pointer-event delegate types, each of which takes one PointerEventData
		/// and returns nothing.
		/// </summary>
		public void __Gen_Delegate_Imp10(UnityEngine.EventSystems.PointerEventData p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp11
		
		
		/// <summary>
		/// Pushes a string and then a Texture2D, which Lua receives as its first and second
		/// parameters, so nargs is 2.
		/// </summary>
		public void __Gen_Delegate_Imp11(string p0, UnityEngine.Texture2D p1)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            translator.Push(L, p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp12
		
		
		/// <summary>
		/// Backs Action&lt;double&gt;; the double reaches lua_pushnumber without any conversion.
		/// </summary>
		public void __Gen_Delegate_Imp12(double p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp13
		
		
		/// <summary>
		/// The float counterpart, used by UnityAction&lt;float&gt;, the load-progress callback,
		/// DOSetter&lt;float&gt; and the fixed-update callback.
		/// </summary>
		public void __Gen_Delegate_Imp13(float p0)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            // The float widens to double for lua_pushnumber. For example, 0.1f arrives as
            // 0.100000001490116..., not as exactly 0.1.
            LuaAPI.lua_pushnumber(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
		}
		
		
		#endregion
				
		#region Gen_Delegate_Imp14
		
		
		/// <summary>
		/// The first method that returns a value. It asks lua_pcall for exactly one result and
		/// reads that result from the slot the function occupied.
		/// </summary>
		public bool __Gen_Delegate_Imp14(UnityEngine.Transform p0, int p1)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            
            // An nresults of 1 makes Lua adjust the return count to one. It pads with nil if the
            // function returns nothing and drops extra values if it returns several.
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The result sits at errFunc + 1, where the function itself was, because lua_pcall
            // replaces the function and its arguments with results starting at that slot. Lua
            // truthiness applies: nil and false give false, while 0 or an empty string give true.
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            // The result is copied out before the stack is cut back, because this call removes the
            // slot that holds it.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp15
		
		
		/// <summary>
		/// Backs the alert close handler, pushing an int, an arbitrary object and a bool in
		/// parameter order.
		/// </summary>
		public void __Gen_Delegate_Imp15(int p0, object p1, bool p2)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushinteger(L, p0);
            // PushAny chooses the conversion from the runtime type of p1, because the declared
            // type, object, does not say how the value should be represented in Lua.
            translator.PushAny(L, p1);
            LuaAPI.lua_pushboolean(L, p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp16
		
		
		/// <summary>
		/// Used by both the load-complete and the per-item load-complete callbacks, which share the
		/// LoadedAssetBundle-plus-object signature.
		/// </summary>
		public void __Gen_Delegate_Imp16(LoadedAssetBundle p0, object p1)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            translator.PushAny(L, p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp17
		
		
		/// <summary>
		/// Shared by Action&lt;GameObject&gt; and the button VoidDelegate, both of which take one
		/// GameObject.
		/// </summary>
		public void __Gen_Delegate_Imp17(UnityEngine.GameObject p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp18
		
		
		/// <summary>
		/// Serves the collide listener's trigger-enter callback with a single Collider.
		/// </summary>
		public void __Gen_Delegate_Imp18(UnityEngine.Collider p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp19
		
		
		/// <summary>
		/// Backs InputField.OnValidateInput, whose parameters are a string, an int and a char and
		/// whose return type is char. Lua sees the char as a number and must return a number.
		/// </summary>
		public char __Gen_Delegate_Imp19(string p0, int p1, char p2)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            // The char converts implicitly to int, so Lua receives its character code; for
            // example, 'A' arrives as 65.
            LuaAPI.xlua_pushinteger(L, p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // The Lua integer is cast back to char, so a returned 97 becomes 'a'. In the default
            // unchecked context the cast keeps only the low 16 bits, so 65601 would also yield
            // 'A'.
            char __gen_ret = (char)LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp20
		
		
		/// <summary>
		/// Serves MotionControl.OnMotionEnd, passing the MotionControl instance to Lua through the
		/// translator.
		/// </summary>
		public void __Gen_Delegate_Imp20(MotionControl p0)
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            translator.Push(L, p0);
            
            var __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp21
		
		
		/// <summary>
		/// Backs DOGetter&lt;float&gt;: it takes no arguments and expects one result.
		/// </summary>
		public float __Gen_Delegate_Imp21()
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            
            var __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // lua_tonumber yields a double, which is narrowed to float here, so precision beyond
            // about seven significant digits is lost.
            float __gen_ret = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp22
		
		
		/// <summary>
		/// Backs DOGetter&lt;Vector3&gt;, reading the single Lua result back into a Vector3 through
		/// the translator.
		/// </summary>
		public UnityEngine.Vector3 __Gen_Delegate_Imp22()
        {
		    var L = luaEnv.rawL;
            
            var translator = luaEnv.translator;
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            
            var __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // translator.Get fills the out parameter from the result slot errFunc + 1, so it must
            // run before lua_settop removes that slot.
            UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp23
		
		
		/// <summary>
		/// Serves the per-frame update callback with four floats. Each becomes a Lua number in
		/// order, which gives an nargs of 4.
		/// </summary>
		public void __Gen_Delegate_Imp23(float p0, float p1, float p2, float p3)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            LuaAPI.lua_pushnumber(L, p3);
            
            var __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
		}
		
		
		#endregion
				
		#region Gen_Delegate_Imp24
		
		
		/// <summary>
		/// Backs the SDK callback, pushing its two strings in order.
		/// </summary>
		public void __Gen_Delegate_Imp24(string p0, string p1)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp25
		
		
		/// <summary>
		/// The story action callback takes two ints and then a float, so the first two go through
		/// the integer push and the third through lua_pushnumber.
		/// </summary>
		public void __Gen_Delegate_Imp25(int p0, int p1, float p2)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushinteger(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp26
		
		
		/// <summary>
		/// The story effect callback has seven parameters, and the sequence of pushes mirrors the
		/// parameter list exactly.
		/// </summary>
		public void __Gen_Delegate_Imp26(int p0, string p1, float p2, float p3, float p4, float p5, string p6)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushinteger(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            LuaAPI.lua_pushnumber(L, p3);
            LuaAPI.lua_pushnumber(L, p4);
            LuaAPI.lua_pushnumber(L, p5);
            LuaAPI.lua_pushstring(L, p6);
            
            // The 7 here must equal the number of pushes above; with a smaller count, lua_pcall
            // would treat one of the arguments as the function to call.
            var __gen_error = LuaAPI.lua_pcall(L, 7, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp27
		
		
		public void __Gen_Delegate_Imp27(string p0, int p1)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp28
		
		
		public void __Gen_Delegate_Imp28(int p0, string p1)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushinteger(L, p0);
            LuaAPI.lua_pushstring(L, p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp29
		
		
		/// <summary>
		/// The scene effect callback takes one string and seven floats, which makes eight pushes in
		/// all.
		/// </summary>
		public void __Gen_Delegate_Imp29(string p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            LuaAPI.lua_pushnumber(L, p3);
            LuaAPI.lua_pushnumber(L, p4);
            LuaAPI.lua_pushnumber(L, p5);
            LuaAPI.lua_pushnumber(L, p6);
            LuaAPI.lua_pushnumber(L, p7);
            
            // The nargs of 8 counts the string plus the seven floats.
            var __gen_error = LuaAPI.lua_pcall(L, 8, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp30
		
		
		/// <summary>
		/// The skill callback, with three ints pushed through the integer helper.
		/// </summary>
		public void __Gen_Delegate_Imp30(int p0, int p1, int p2)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.xlua_pushinteger(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            LuaAPI.xlua_pushinteger(L, p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp31
		
		
		/// <summary>
		/// The UI effect callback: a string followed by two floats.
		/// </summary>
		public void __Gen_Delegate_Imp31(string p0, float p1, float p2)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushstring(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            LuaAPI.lua_pushnumber(L, p2);
            
            var __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            LuaAPI.lua_settop(L, errFunc - 1);
            
        }
		
		
		#endregion
				
		#region Gen_Delegate_Imp32
		
		
		/// <summary>
		/// The only Func mapping in this class: two doubles in and one double out, read from
		/// errFunc + 1 like the other value-returning methods.
		/// </summary>
		public double __Gen_Delegate_Imp32(double p0, double p1)
        {
		    var L = luaEnv.rawL;
            
            var errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, p0);
            LuaAPI.lua_pushnumber(L, p1);
            
            var __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            
            // No cast is needed here, because lua_tonumber already returns a double.
            double __gen_ret = LuaAPI.lua_tonumber(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
		
		
		#endregion
				
		
		/// <summary>
		/// Hands the reference and the environment to DelegateBridgeBase, which holds the state
		/// every generated method reads. This class adds no instance fields of its own.
		/// </summary>
		public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
		{
		}
		
		
		/// <summary>
		/// Compares the requested type with each known delegate type using exact equality, and
		/// returns a new delegate bound to this instance. Invoking that delegate runs the Lua
		/// function behind luaReference. Inheritance and variance are not considered, so
		/// Action&lt;long&gt;, for instance, matches nothing and yields null. A new delegate object
		/// is created on every call, and the order of the checks affects only how many comparisons
		/// are made.
		/// </summary>
		public override Delegate GetDelegateByType(Type type)
		{
			// These ten parameterless void delegate types all bind to the same method.
			if (typeof(System.Action) == type)
			{
				return new System.Action(__Gen_Delegate_Imp0);
			}
			
			if (typeof(UnityEngine.Events.UnityAction) == type)
			{
				return new UnityEngine.Events.UnityAction(__Gen_Delegate_Imp0);
			}
			
			if (typeof(GameContext.OnScreenResize) == type)
			{
				return new GameContext.OnScreenResize(__Gen_Delegate_Imp0);
			}
			
			if (typeof(GUITabBar.ButtonSelectedChange) == type)
			{
				return new GUITabBar.ButtonSelectedChange(__Gen_Delegate_Imp0);
			}
			
			if (typeof(UIEventListener.VoidDelegate) == type)
			{
				return new UIEventListener.VoidDelegate(__Gen_Delegate_Imp0);
			}
			
			if (typeof(DG.Tweening.TweenCallback) == type)
			{
				return new DG.Tweening.TweenCallback(__Gen_Delegate_Imp0);
			}
			
			if (typeof(LuaModule.LateUpdateLua) == type)
			{
				return new LuaModule.LateUpdateLua(__Gen_Delegate_Imp0);
			}
			
			if (typeof(LuaModule.EditorCall) == type)
			{
				return new LuaModule.EditorCall(__Gen_Delegate_Imp0);
			}
			
			if (typeof(LuaModule.OnApplicationFocusLua) == type)
			{
				return new LuaModule.OnApplicationFocusLua(__Gen_Delegate_Imp0);
			}
			
			if (typeof(LuaModule.OnApplicationLostFocusLua) == type)
			{
				return new LuaModule.OnApplicationLostFocusLua(__Gen_Delegate_Imp0);
			}
			
			// The bool and int versions of both Action and UnityAction each share one method per
			// parameter type.
			if (typeof(System.Action<bool>) == type)
			{
				return new System.Action<bool>(__Gen_Delegate_Imp1);
			}
			
			if (typeof(UnityEngine.Events.UnityAction<bool>) == type)
			{
				return new UnityEngine.Events.UnityAction<bool>(__Gen_Delegate_Imp1);
			}
			
			if (typeof(System.Action<int>) == type)
			{
				return new System.Action<int>(__Gen_Delegate_Imp2);
			}
			
			if (typeof(UnityEngine.Events.UnityAction<int>) == type)
			{
				return new UnityEngine.Events.UnityAction<int>(__Gen_Delegate_Imp2);
			}
			
			if (typeof(System.Action<uint>) == type)
			{
				return new System.Action<uint>(__Gen_Delegate_Imp3);
			}
			
			if (typeof(System.Action<float, float>) == type)
			{
				return new System.Action<float, float>(__Gen_Delegate_Imp4);
			}
			
			if (typeof(System.Action<UnityEngine.Object>) == type)
			{
				return new System.Action<UnityEngine.Object>(__Gen_Delegate_Imp5);
			}
			
			if (typeof(System.Action<UnityEngine.Vector3>) == type)
			{
				return new System.Action<UnityEngine.Vector3>(__Gen_Delegate_Imp6);
			}
			
			if (typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector3>) == type)
			{
				return new UnityEngine.Events.UnityAction<UnityEngine.Vector3>(__Gen_Delegate_Imp6);
			}
			
			// A tween setter is a one-argument void callback, so it reuses the Vector3 method.
			if (typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>) == type)
			{
				return new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(__Gen_Delegate_Imp6);
			}
			
			if (typeof(System.Action<UnityEngine.Vector2>) == type)
			{
				return new System.Action<UnityEngine.Vector2>(__Gen_Delegate_Imp7);
			}
			
			if (typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector2>) == type)
			{
				return new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(__Gen_Delegate_Imp7);
			}
			
			if (typeof(System.Action<string>) == type)
			{
				return new System.Action<string>(__Gen_Delegate_Imp8);
			}
			
			if (typeof(UnityEngine.Events.UnityAction<string>) == type)
			{
				return new UnityEngine.Events.UnityAction<string>(__Gen_Delegate_Imp8);
			}
			
			if (typeof(CinemaDirector.NPCDialogueItem.OnStoryDialogCall) == type)
			{
				return new CinemaDirector.NPCDialogueItem.OnStoryDialogCall(__Gen_Delegate_Imp8);
			}
			
			if (typeof(System.Action<byte[]>) == type)
			{
				return new System.Action<byte[]>(__Gen_Delegate_Imp9);
			}
			
			if (typeof(UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>) == type)
			{
				return new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>(__Gen_Delegate_Imp10);
			}
			
			if (typeof(UIEventListener.PointerDelegate) == type)
			{
				return new UIEventListener.PointerDelegate(__Gen_Delegate_Imp10);
			}
			
			if (typeof(ToolTipEventListener.PointerDelegate) == type)
			{
				return new ToolTipEventListener.PointerDelegate(__Gen_Delegate_Imp10);
			}
			
			if (typeof(System.Action<string, UnityEngine.Texture2D>) == type)
			{
				return new System.Action<string, UnityEngine.Texture2D>(__Gen_Delegate_Imp11);
			}
			
			if (typeof(System.Action<double>) == type)
			{
				return new System.Action<double>(__Gen_Delegate_Imp12);
			}
			
			// UnityAction<float> is mapped but Action<float> is not, so a request for
			// Action<float> falls through to null.
			if (typeof(UnityEngine.Events.UnityAction<float>) == type)
			{
				return new UnityEngine.Events.UnityAction<float>(__Gen_Delegate_Imp13);
			}
			
			if (typeof(LoaderManager.OnLoadProgress) == type)
			{
				return new LoaderManager.OnLoadProgress(__Gen_Delegate_Imp13);
			}
			
			if (typeof(DG.Tweening.Core.DOSetter<float>) == type)
			{
				return new DG.Tweening.Core.DOSetter<float>(__Gen_Delegate_Imp13);
			}
			
			if (typeof(LuaModule.FixedUpdateLua) == type)
			{
				return new LuaModule.FixedUpdateLua(__Gen_Delegate_Imp13);
			}
			
			// This layer check is the one mapping that returns bool, so it binds to the method
			// that reads a boolean result.
			if (typeof(GameUtility.CheckLayer) == type)
			{
				return new GameUtility.CheckLayer(__Gen_Delegate_Imp14);
			}
			
			if (typeof(UIAlert.CloseHandler) == type)
			{
				return new UIAlert.CloseHandler(__Gen_Delegate_Imp15);
			}
			
			if (typeof(LoaderManager.OnLoadComplete) == type)
			{
				return new LoaderManager.OnLoadComplete(__Gen_Delegate_Imp16);
			}
			
			if (typeof(LoaderManager.OnLoadItemComplete) == type)
			{
				return new LoaderManager.OnLoadItemComplete(__Gen_Delegate_Imp16);
			}
			
			if (typeof(System.Action<UnityEngine.GameObject>) == type)
			{
				return new System.Action<UnityEngine.GameObject>(__Gen_Delegate_Imp17);
			}
			
			if (typeof(UButton.VoidDelegate) == type)
			{
				return new UButton.VoidDelegate(__Gen_Delegate_Imp17);
			}
			
			if (typeof(OnCollideListener.OnColliderTriggerEnter) == type)
			{
				return new OnCollideListener.OnColliderTriggerEnter(__Gen_Delegate_Imp18);
			}
			
			// The validation delegate needs a char result, which only the string-int-char method
			// provides.
			if (typeof(UnityEngine.UI.InputField.OnValidateInput) == type)
			{
				return new UnityEngine.UI.InputField.OnValidateInput(__Gen_Delegate_Imp19);
			}
			
			if (typeof(MotionControl.OnMotionEnd) == type)
			{
				return new MotionControl.OnMotionEnd(__Gen_Delegate_Imp20);
			}
			
			// Getter delegates need a return value, so they bind to the value-returning methods
			// with no parameters.
			if (typeof(DG.Tweening.Core.DOGetter<float>) == type)
			{
				return new DG.Tweening.Core.DOGetter<float>(__Gen_Delegate_Imp21);
			}
			
			if (typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>) == type)
			{
				return new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(__Gen_Delegate_Imp22);
			}
			
			if (typeof(LuaModule.UpdateLua) == type)
			{
				return new LuaModule.UpdateLua(__Gen_Delegate_Imp23);
			}
			
			if (typeof(SDKCallBack.OnSDKCall) == type)
			{
				return new SDKCallBack.OnSDKCall(__Gen_Delegate_Imp24);
			}
			
			// The cutscene callbacks each have a distinct parameter list, so each one gets its own
			// method.
			if (typeof(CinemaDirector.S_CutsceneActionItem.OnStoryActionCall) == type)
			{
				return new CinemaDirector.S_CutsceneActionItem.OnStoryActionCall(__Gen_Delegate_Imp25);
			}
			
			if (typeof(CinemaDirector.S_CutsceneEffectItem.OnStoryEffectCall) == type)
			{
				return new CinemaDirector.S_CutsceneEffectItem.OnStoryEffectCall(__Gen_Delegate_Imp26);
			}
			
			if (typeof(CinemaDirector.S_CutscenePauseUIItem.OnPauseUICall) == type)
			{
				return new CinemaDirector.S_CutscenePauseUIItem.OnPauseUICall(__Gen_Delegate_Imp27);
			}
			
			if (typeof(CinemaDirector.S_CutsceneSayItem.OnStorySayCall) == type)
			{
				return new CinemaDirector.S_CutsceneSayItem.OnStorySayCall(__Gen_Delegate_Imp28);
			}
			
			if (typeof(CinemaDirector.S_CutsceneSceneEffectItem.OnStorySceneEffectCall) == type)
			{
				return new CinemaDirector.S_CutsceneSceneEffectItem.OnStorySceneEffectCall(__Gen_Delegate_Imp29);
			}
			
			if (typeof(CinemaDirector.S_CutsceneSkillItem.OnStorySkillCall) == type)
			{
				return new CinemaDirector.S_CutsceneSkillItem.OnStorySkillCall(__Gen_Delegate_Imp30);
			}
			
			if (typeof(CinemaDirector.S_CutsceneUIEffectItem.OnStoryUIEffectCall) == type)
			{
				return new CinemaDirector.S_CutsceneUIEffectItem.OnStoryUIEffectCall(__Gen_Delegate_Imp31);
			}
			
			if (typeof(Func<double, double, double>) == type)
			{
				return new Func<double, double, double>(__Gen_Delegate_Imp32);
			}
			
			// Any type not listed above ends up here, and the caller receives null rather than an
			// exception.
			return null;
		}
		
		/// <summary>
		/// Starts as an empty array, so code that enumerates it sees zero bridges until it is
		/// assigned a new array.
		/// </summary>
		internal static DelegateBridge[] DelegateBridgeList = new DelegateBridge[0];
		/// <summary>
		/// Public and not readonly, so other code can read it or overwrite it after the static
		/// constructor has set it.
		/// </summary>
		public static bool Gen_Flag = false;
	}
}
