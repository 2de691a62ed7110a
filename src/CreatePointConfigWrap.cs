/*
 * Exposes the CreatePointConfig component to Lua through ToLua. Register declares the class with
 * MonoBehaviour as its base and binds two methods, an equality operator, a string conversion and
 * five read-write fields to static callbacks. Each callback receives the raw Lua state. It reads
 * the target object from stack slot 1 and any argument from slot 2, and returns how many values it
 * pushed back. Every callback catches its own exceptions and hands them to toluaL_exception, so
 * none crosses into the native caller.
 */
using System;
using LuaInterface;

public class CreatePointConfigWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass and EndClass bracket the registration, so every RegFunction and RegVar
		// between them attaches to this class. Passing MonoBehaviour as the base lets Lua reach
		// inherited members.
		L.BeginClass(typeof(CreatePointConfig), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetPointsCount", GetPointsCount);
		L.RegFunction("GetPointChild", GetPointChild);
		// __eq is the Lua metamethod behind ==, so Lua comparisons of these objects run through
		// op_Equality and use Unity's object equality instead of raw userdata identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua reads and writes of these field names
		// route to the get_ and set_ callbacks below.
		L.RegVar("openDoor", get_openDoor, set_openDoor);
		L.RegVar("closeDoor", get_closeDoor, set_closeDoor);
		L.RegVar("openDoorIdx", get_openDoorIdx, set_openDoorIdx);
		L.RegVar("index", get_index, set_index);
		L.RegVar("points", get_points, set_points);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native Lua code on ahead-of-time
	/// compiled platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPointsCount(IntPtr L)
	{
		try
		{
			// A method call such as obj:GetPointsCount() passes the object as its only argument,
			// so any other count raises an error that the catch below reports.
			ToLua.CheckArgsCount(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)ToLua.CheckObject(L, 1, typeof(CreatePointConfig));
			LuaDLL.lua_pushinteger(L, createPointConfig.GetPointsCount());
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception converts the managed exception into a Lua error, and its return
			// value is passed back as the callback's result.
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetPointChild(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CreatePointConfig createPointConfig = (CreatePointConfig)ToLua.CheckObject(L, 1, typeof(CreatePointConfig));
			// luaL_checknumber yields a double, and the cast truncates it toward zero, so 2.7
			// becomes 2. No range check happens here, so bounds handling is left to GetPointChild.
			int index = (int)LuaDLL.luaL_checknumber(L, 2);
			ToLua.Push(L, createPointConfig.GetPointChild(index));
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so an argument that is not a UnityEngine.Object makes
			// the cast throw, and the catch reports it.
			UnityEngine.Object lhs = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)ToLua.ToObject(L, 2);
			LuaDLL.lua_pushboolean(L, lhs == rhs);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_openDoor(IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil target (obj still null) from
		// a failure in the member access, and choose the message to match.
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			ToLua.Push(L, createPointConfig.openDoor);
			return 1;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index openDoor on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_closeDoor(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			ToLua.Push(L, createPointConfig.closeDoor);
			return 1;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index closeDoor on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_openDoorIdx(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			// openDoorIdx is pushed as a Lua integer, while the GameObject fields go through
			// ToLua.Push.
			LuaDLL.lua_pushinteger(L, createPointConfig.openDoorIdx);
			return 1;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index openDoorIdx on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_index(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			LuaDLL.lua_pushinteger(L, createPointConfig.index);
			return 1;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index index on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_points(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			// The list field goes out through PushObject, whereas the GameObject fields use Push.
			ToLua.PushObject(L, createPointConfig.points);
			return 1;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index points on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_openDoor(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			// CheckUnityObject requires slot 2 to be a GameObject, so a wrong type throws before
			// the assignment and leaves the field unchanged. Setters return 0 because they push no
			// values.
			UnityEngine.GameObject openDoor = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			createPointConfig.openDoor = openDoor;
			return 0;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index openDoor on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_closeDoor(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			UnityEngine.GameObject closeDoor = (UnityEngine.GameObject)ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			createPointConfig.closeDoor = closeDoor;
			return 0;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index closeDoor on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_openDoorIdx(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			// This uses the same truncating conversion as GetPointChild, so 3.9 is stored as 3.
			int openDoorIdx = (int)LuaDLL.luaL_checknumber(L, 2);
			createPointConfig.openDoorIdx = openDoorIdx;
			return 0;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index openDoorIdx on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_index(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			// The Lua number is truncated in the same way, so -1.5 becomes -1, and no range is
			// enforced before storing.
			int index = (int)LuaDLL.luaL_checknumber(L, 2);
			createPointConfig.index = index;
			return 0;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index index on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_points(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			CreatePointConfig createPointConfig = (CreatePointConfig)obj;
			// CheckObject requires slot 2 to hold a List of Transform, and that list replaces the
			// field as a whole.
			System.Collections.Generic.List<UnityEngine.Transform> points = (System.Collections.Generic.List<UnityEngine.Transform>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Transform>));
			createPointConfig.points = points;
			return 0;
		}
		catch (Exception e)
		{
			string extraInfo = (obj != null) ? e.Message : "attempt to index points on a nil value";
			return LuaDLL.toluaL_exception(L, e, extraInfo);
		}
	}
}
