// Replacement for tolua's runtime (LuaInterface), written from the calls the wraps make: a Lua
// state and the classes the wraps register in it. A real Lua 5.4 does the work, through KeraLua.
using System;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaState : IDisposable
    {
        // A C# function reports an error by returning the marker E and the message; Lua code raises
        // it, so no Lua error unwinds through .NET frames. Registered functions are wrapped to do so,
        // getters and setters are checked in __index and __newindex.
        private const string Prelude = @"
local gc = ...
local E, cache = {}, setmetatable({}, { __mode = 'v' })
local function wrap(f)
  return function(...)
    local r = table.pack(f(...))
    if r[1] == E then error(r[2], 2) end
    return table.unpack(r, 1, r.n)
  end
end
local function class(mt, base)
  local get, set = {}, {}
  mt.__gc = gc
  mt.__index = function(o, k)
    local v = rawget(mt, k)
    if v ~= nil then return v end
    if get[k] then
      local v, msg = get[k](o)
      if v == E then error(msg, 2) end
      return v
    end
    if base then return base.__index(o, k) end
  end
  mt.__newindex = function(o, k, v)
    if set[k] then
      local e, msg = set[k](o, v)
      if e == E then error(msg, 2) end
    elseif base then base.__newindex(o, k, v)
    else error('field or property ' .. tostring(k) .. ' does not exist or is read-only', 2) end
  end
  return get, set
end
return E, cache, wrap, class";

        private readonly List<LuaFunction> functions = new List<LuaFunction>();
        private Type current;
        private int classTop;
        internal readonly Lua lua = new Lua(true) { Encoding = Encoding.UTF8 };

        // The state Lua is running in, for LuaFramework.
        public static LuaState Running { get; private set; }

        public LuaState()
        {
            lua.LoadString(Prelude, "tolua");
            PushFunction(ToLua.Gc);
            lua.Call(1, 4);
            foreach (string name in new[] { "class", "wrap", "cache", "error" })
                lua.SetField((int)LuaRegistry.Index, "tolua." + name);
            BeginClass(typeof(object), null, null);
            RegFunction("__tostring", ToLua.op_ToString);
            EndClass();
            Running = this;
        }

        // The class's metatable is its table too; a base class that nothing registered adds nothing.
        // The wraps register no constructor: ctor is null.
        public void BeginClass(Type type, Type baseType, LuaCSFunction ctor)
        {
            current = type;
            lua.NewMetaTable(type.FullName);
            classTop = lua.GetTop();
            lua.GetField(LuaRegistry.Index, "tolua.class");
            lua.PushCopy(classTop);
            if (baseType == null)
                lua.PushNil();
            else
                lua.GetMetaTable(baseType.FullName);
            lua.Call(2, 2);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            lua.GetField(LuaRegistry.Index, "tolua.wrap");
            PushFunction(func);
            lua.Call(1, 1);
            lua.SetField(classTop, name);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushFunction(get);
            lua.SetField(classTop + 1, name);
            if (set != null)
            {
                PushFunction(set);
                lua.SetField(classTop + 2, name);
            }
        }

        public void EndClass()
        {
            lua.SetTop(classTop);
            lua.SetGlobal(current.Name);
        }

        public void SetGlobal(string name, object value)
        {
            ToLua.PushObject(lua.Handle, value);
            lua.SetGlobal(name);
        }

        public object[] DoString(string chunk)
        {
            return Run(lua.LoadString(chunk));
        }

        public object[] DoFile(string fileName)
        {
            return Run(lua.LoadFile(fileName));
        }

        // Calls the function below the top nargs values; returns its results, or throws Lua's error.
        internal object[] PCall(int nargs)
        {
            int top = lua.GetTop() - nargs - 1;
            if (lua.PCall(nargs, -1, 0) != LuaStatus.OK)
                throw Error();
            object[] results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
                results[i] = ToLua.ToObject(lua.Handle, top + 1 + i);
            lua.SetTop(top);
            return results;
        }

        private object[] Run(LuaStatus loaded)
        {
            if (loaded != LuaStatus.OK)
                throw Error();
            return PCall(0);
        }

        private LuaException Error()
        {
            string message = lua.ToString(-1);
            lua.Pop(1);
            return new LuaException(message);
        }

        // Every delegate handed to Lua stays referenced for the state's life.
        private void PushFunction(LuaCSFunction func)
        {
            LuaFunction function = func.Invoke;
            functions.Add(function);
            lua.PushCFunction(function);
        }

        public void Dispose()
        {
            lua.Dispose();
            if (Running == this)
                Running = null;
        }
    }
}
