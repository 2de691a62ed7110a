// Replacement for tolua's runtime (LuaInterface), written from the calls the wraps make: moving
// values between C# and Lua, and checking them. A real Lua 5.4 does the work, through KeraLua.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        // A C# object lives in Lua as a full userdata; these find one from the other.
        private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<object, IntPtr> pointers = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count)
                throw new LuaException($"expected {count} arguments, got {n}");
        }

        public static object ToObject(IntPtr L, int idx)
        {
            Lua lua = Lua.FromIntPtr(L);
            switch (lua.Type(idx))
            {
                case LuaType.Boolean: return lua.ToBoolean(idx);
                case LuaType.Number: return lua.ToNumber(idx);
                case LuaType.String: return lua.ToString(idx);
                case LuaType.UserData:
                    objects.TryGetValue(lua.ToUserData(idx), out object obj);
                    return obj;
                default: return null;
            }
        }

        // nil, or a value of the type.
        public static object CheckObject(IntPtr L, int idx, Type type)
        {
            object obj = ToObject(L, idx);
            if (Lua.FromIntPtr(L).IsNil(idx) || type.IsInstanceOfType(obj))
                return obj;
            throw ArgError(L, idx, type.Name);
        }

        public static object CheckUnityObject(IntPtr L, int idx, Type type)
        {
            return CheckObject(L, idx, type);
        }

        public static T[] CheckObjectArray<T>(IntPtr L, int idx)
        {
            return (T[])CheckObject(L, idx, typeof(T[]));
        }

        // A table {x=, y=, z=}.
        public static UnityEngine.Vector3 ToVector3(IntPtr L, int idx)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (!lua.IsTable(idx))
                throw ArgError(L, idx, "Vector3");
            float[] v = new float[3];
            for (int i = 0; i < 3; i++)
            {
                lua.GetField(idx, "xyz"[i].ToString());
                v[i] = (float)lua.ToNumber(-1);
                lua.Pop(1);
            }
            return new UnityEngine.Vector3(v[0], v[1], v[2]);
        }

        public static void Push(IntPtr L, Array array)
        {
            PushObject(L, array);
        }

        // A null or destroyed object reaches Lua as nil.
        public static void Push(IntPtr L, UnityEngine.Object obj)
        {
            if (obj == null)
                Lua.FromIntPtr(L).PushNil();
            else
                PushUserData(L, obj);
        }

        public static void PushObject(IntPtr L, object obj)
        {
            switch (obj)
            {
                case null: Lua.FromIntPtr(L).PushNil(); break;
                case string s: Lua.FromIntPtr(L).PushString(s); break;
                case UnityEngine.Object u: Push(L, u); break;
                default: PushUserData(L, obj); break;
            }
        }

        // The same object is the same userdata while Lua holds it; its metatable is its class's,
        // or its nearest registered base class's.
        private static void PushUserData(IntPtr L, object obj)
        {
            Lua lua = Lua.FromIntPtr(L);
            lua.GetField(LuaRegistry.Index, "tolua.cache");
            if (pointers.TryGetValue(obj, out IntPtr p))
            {
                lua.PushLightUserData(p);
                if (lua.RawGet(-2) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(1);
            }
            p = lua.NewUserData(1);
            objects[p] = obj;
            pointers[obj] = p;
            Type type = obj.GetType();
            while (lua.GetMetaTable(type.FullName) == LuaType.Nil)
            {
                lua.Pop(1);
                type = type.BaseType;
            }
            lua.SetMetaTable(-2);
            lua.PushLightUserData(p);
            lua.PushCopy(-2);
            lua.RawSet(-4);
            lua.Remove(-2);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        internal static int Gc(IntPtr L)
        {
            IntPtr p = Lua.FromIntPtr(L).ToUserData(1);
            if (objects.Remove(p, out object obj) && pointers.TryGetValue(obj, out IntPtr q) && q == p)
                pointers.Remove(obj);
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            Lua.FromIntPtr(L).PushString(ToObject(L, 1).ToString());
            return 1;
        }

        internal static LuaException ArgError(IntPtr L, int idx, string expected)
        {
            Lua lua = Lua.FromIntPtr(L);
            string got = lua.Type(idx) == LuaType.UserData ? ToObject(L, idx)?.GetType().Name : lua.TypeName(lua.Type(idx));
            return new LuaException($"bad argument #{idx} ({expected} expected, got {got})");
        }
    }

    public static class LuaDLL
    {
        public static double luaL_checknumber(IntPtr L, int idx)
        {
            if (!Lua.FromIntPtr(L).IsNumber(idx))
                throw ToLua.ArgError(L, idx, "number");
            return lua_tonumber(L, idx);
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            if (!Lua.FromIntPtr(L).IsBoolean(idx))
                throw ToLua.ArgError(L, idx, "boolean");
            return Lua.FromIntPtr(L).ToBoolean(idx);
        }

        public static double lua_tonumber(IntPtr L, int idx) => Lua.FromIntPtr(L).ToNumber(idx);
        public static void lua_pushinteger(IntPtr L, int n) => Lua.FromIntPtr(L).PushInteger(n);
        public static void lua_pushboolean(IntPtr L, bool b) => Lua.FromIntPtr(L).PushBoolean(b);
        public static int lua_gettop(IntPtr L) => Lua.FromIntPtr(L).GetTop();

        // Returns the error marker and the message for the function to return; Lua raises the error.
        public static int luaL_throw(IntPtr L, string message)
        {
            Lua lua = Lua.FromIntPtr(L);
            lua.GetField(LuaRegistry.Index, "tolua.error");
            lua.PushString(message);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg)
        {
            return luaL_throw(L, msg ?? e.Message);
        }
    }

    public static class TypeChecker
    {
        // Exact Lua types: a number for a numeric type, a boolean for bool, else an object of the type.
        public static bool CheckTypes(IntPtr L, int begin, params Type[] types)
        {
            Lua lua = Lua.FromIntPtr(L);
            for (int i = 0; i < types.Length; i++)
            {
                int idx = begin + i;
                bool ok = types[i] == typeof(bool) ? lua.Type(idx) == LuaType.Boolean
                    : types[i].IsPrimitive ? lua.Type(idx) == LuaType.Number
                    : types[i].IsInstanceOfType(ToLua.ToObject(L, idx));
                if (!ok)
                    return false;
            }
            return true;
        }
    }
}
