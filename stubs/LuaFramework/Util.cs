// Replacement for LuaFramework's Util (outside code): only CallMethod, which calls a Lua function
// in the running Lua state.
using KeraLua;
using LuaInterface;

namespace LuaFramework
{
    public static class Util
    {
        // Calls module.func(args...) and returns what it returns; null where there is no such function.
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaState state = LuaState.Running;
            Lua lua = state.lua;
            int top = lua.GetTop();
            if (lua.GetGlobal(module) != LuaType.Table || lua.GetField(-1, func) != LuaType.Function)
            {
                lua.SetTop(top);
                return null;
            }
            lua.Remove(-2);
            foreach (object arg in args)
                ToLua.PushObject(lua.Handle, arg);
            return state.PCall(args.Length);
        }
    }
}
