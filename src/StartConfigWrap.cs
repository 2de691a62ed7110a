/// <summary>
/// Registers StartConfig with a tolua LuaState as a class deriving from MonoBehaviour, adding Lua
/// equality and tostring metamethods, so Lua's == on two wrapped objects runs op_Equality.
/// </summary>
public class StartConfigWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(StartConfig), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// The casts make == use UnityEngine.Object's overloaded equality, under which a
			// destroyed object compares equal to null.
			UnityEngine.Object a = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object b = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			LuaInterface.LuaDLL.lua_pushboolean(L, a == b);
			return 1;
		} catch (System.Exception ex) {
			// Any exception is turned into a Lua error here instead of propagating through the
			// native callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
}
