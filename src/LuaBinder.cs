using LuaInterface;

/// <summary>
/// Registers the game's wraps with a Lua state, so that its scripts reach them.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        ULGameCameraWrap.Register(L);
        CreatePointConfigWrap.Register(L);
        ObjectConfigWrap.Register(L);
        StartConfigWrap.Register(L);
    }
}
