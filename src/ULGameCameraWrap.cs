/// <summary>
/// Exposes the ULGameCamera component to Lua through ToLua: Register builds a Lua class whose base
/// is MonoBehaviour and binds seven methods, equality, string conversion and five read/write fields
/// to the static callbacks below. Each callback reads its arguments from the Lua stack (slot 1 is
/// the camera instance from a colon call), calls the matching C# member, and returns how many
/// values it pushed back. Any C# exception is caught and handed to toluaL_exception, so scripts see
/// a Lua error instead of a managed exception. Field getters and setters add a "nil value" message
/// when slot 1 did not yield an object.
/// </summary>
public class ULGameCameraWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar between BeginClass and EndClass attaches to this class, so
		// any new binding must be added before EndClass.
		L.BeginClass(typeof(ULGameCamera), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetIndex", SetIndex);
		L.RegFunction("Complete", Complete);
		L.RegFunction("SetOffset", SetOffset);
		L.RegFunction("SetEuler", SetEuler);
		L.RegFunction("SetT", SetT);
		L.RegFunction("SetBlur", SetBlur);
		L.RegFunction("SetShake", SetShake);
		// Lua's == on two camera wrappers goes through op_Equality, and tostring uses the shared
		// ToLua helper.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so Lua reads and writes the name like a plain
		// field.
		L.RegVar("cameraConfigs", get_cameraConfigs, set_cameraConfigs);
		L.RegVar("target", get_target, set_target);
		L.RegVar("startFollow", get_startFollow, set_startFollow);
		L.RegVar("editIndex", get_editIndex, set_editIndex);
		L.RegVar("refresh", get_refresh, set_refresh);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the method be handed to native Lua as a LuaCSFunction; the int it returns
	/// is the count of values left on the stack as results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetIndex(System.IntPtr L)
	{
		try
		{
			// Exactly two arguments are required: the instance (supplied by cam:SetIndex(i)) and
			// the index; a dot call without self fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.CheckObject(L, 1, typeof(ULGameCamera));
			// The Lua number is a double, and the cast truncates toward zero, so 2.7 becomes 2 and
			// -1.5 becomes -1.
			int index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uLGameCamera.SetIndex(index);
			// Zero means the call returns nothing to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			// The caught exception becomes a Lua error raised in the calling script.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Complete(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.CheckObject(L, 1, typeof(ULGameCamera));
			uLGameCamera.Complete();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetOffset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.CheckObject(L, 1, typeof(ULGameCamera));
			// Slot 2 is read as a Vector3 value.
			UnityEngine.Vector3 offset = LuaInterface.ToLua.ToVector3(L, 2);
			uLGameCamera.SetOffset(offset);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetEuler(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.CheckObject(L, 1, typeof(ULGameCamera));
			UnityEngine.Vector3 euler = LuaInterface.ToLua.ToVector3(L, 2);
			uLGameCamera.SetEuler(euler);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetT(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.CheckObject(L, 1, typeof(ULGameCamera));
			// The double from Lua narrows to float, so very fine fractions can be lost.
			float t = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uLGameCamera.SetT(t);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetBlur(System.IntPtr L)
	{
		try
		{
			// Three arguments: the instance, then the blur start and end values in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.CheckObject(L, 1, typeof(ULGameCamera));
			float blurFrom = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float blurTo = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			uLGameCamera.SetBlur(blurFrom, blurTo);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetShake(System.IntPtr L)
	{
		try
		{
			// SetShake has two C# overloads, so dispatch depends on the argument count plus an
			// exact type check. For example, cam:SetShake(0.5, 0.2) gives count 3, and
			// cam:SetShake(0.5, 0.2, 10) gives count 4; any other count or mismatched types reach
			// the throw below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(ULGameCamera), typeof(float), typeof(float)))
			{
				// CheckTypes has already validated every slot, so the unchecked ToObject and
				// lua_tonumber reads are used here.
				ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.ToObject(L, 1);
				float magnitude_x = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float magnitude_y = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				uLGameCamera.SetShake(magnitude_x, magnitude_y);
				return 0;
			}
			if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(ULGameCamera), typeof(float), typeof(float), typeof(int)))
			{
				ULGameCamera uLGameCamera = (ULGameCamera)LuaInterface.ToLua.ToObject(L, 1);
				float magnitude_x = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				float magnitude_y = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				// The countdown is truncated from the Lua number the same way, so 10.9 becomes 10.
				int countdown = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				uLGameCamera.SetShake(magnitude_x, magnitude_y, countdown);
				return 0;
			}
			// Raises a Lua error naming the method when no overload matches.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: ULGameCamera.SetShake");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object, so == uses Unity's overloaded operator
			// rather than plain reference comparison.
			UnityEngine.Object x = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object y = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			LuaInterface.LuaDLL.lua_pushboolean(L, x == y);
			// One value, the boolean, is returned to Lua.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_cameraConfigs(System.IntPtr L)
	{
		// obj is declared outside the try so the catch can tell a nil instance (reported as
		// indexing a nil value) from a failure after the instance was read (reported with the
		// exception's own message).
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 holds something other than a ULGameCamera, the cast throws; obj is then
			// non-null, so the catch reports the cast message.
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// The array reference is pushed to Lua as a whole.
			LuaInterface.ToLua.Push(L, uLGameCamera.cameraConfigs);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index cameraConfigs on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_target(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			LuaInterface.ToLua.Push(L, uLGameCamera.target);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_startFollow(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			LuaInterface.LuaDLL.lua_pushboolean(L, uLGameCamera.startFollow);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index startFollow on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_editIndex(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// editIndex goes back to Lua as an integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, uLGameCamera.editIndex);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index editIndex on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_refresh(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			LuaInterface.LuaDLL.lua_pushboolean(L, uLGameCamera.refresh);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index refresh on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_cameraConfigs(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// The Lua value in slot 2 is converted to a CameraPosCfg array, and the assignment
			// replaces the field's whole array rather than editing its elements.
			CameraPosCfg[] cameraConfigs = LuaInterface.ToLua.CheckObjectArray<CameraPosCfg>(L, 2);
			uLGameCamera.cameraConfigs = cameraConfigs;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index cameraConfigs on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_target(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// Slot 2 must be a Transform, or CheckUnityObject raises an error before the field
			// changes.
			UnityEngine.Transform target = (UnityEngine.Transform)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.Transform));
			uLGameCamera.target = target;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index target on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_startFollow(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// luaL_checkboolean demands a boolean in slot 2; the field is only assigned after that
			// check passes.
			bool startFollow = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			uLGameCamera.startFollow = startFollow;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index startFollow on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_editIndex(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// The Lua number is truncated to an int before it is stored, so 3.9 stores 3.
			int editIndex = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uLGameCamera.editIndex = editIndex;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index editIndex on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_refresh(System.IntPtr L)
	{
		object obj = null;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			ULGameCamera uLGameCamera = (ULGameCamera)obj;
			// The refresh flag is written only after slot 2 has been checked as a boolean.
			bool refresh = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			uLGameCamera.refresh = refresh;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, (obj != null) ? e.Message : "attempt to index refresh on a nil value");
		}
	}
}
