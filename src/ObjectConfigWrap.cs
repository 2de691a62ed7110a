/// <summary>
/// Registers ObjectConfig with a Lua state as a MonoBehaviour subclass, giving Lua equality and
/// string conversion; Register must run before scripts compare or print these objects.
/// </summary>
public class ObjectConfigWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(ObjectConfig), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Casting both arguments to UnityEngine.Object makes this use Unity's overloaded
			// equality operator instead of plain reference comparison.
			LuaInterface.LuaDLL.lua_pushboolean(L, obj == obj2);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}
}
