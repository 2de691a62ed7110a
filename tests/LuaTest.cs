using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

// The engine's frame loop and the running Lua state are one per process, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A Lua state with the wraps bound, as the game joins them, and a scene that goes when the test ends.
public abstract class LuaTest : IDisposable
{
    protected readonly LuaState lua = new LuaState();
    private readonly List<GameObject> scene = new List<GameObject>();

    protected LuaTest()
    {
        LuaBinder.Bind(lua);
    }

    protected GameObject Make(string name)
    {
        GameObject go = new GameObject(name);
        scene.Add(go);
        return go;
    }

    protected string LuaError(string chunk)
    {
        return Assert.Throws<LuaException>(() => lua.DoString(chunk)).Message;
    }

    public void Dispose()
    {
        scene.ForEach(UnityEngine.Object.Destroy);
        lua.Dispose();
    }
}
