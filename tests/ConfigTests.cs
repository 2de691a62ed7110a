/*
 * Checks that config components published to a Lua state can be read, written, called, compared
 * and printed from Lua, and that bad calls come back as LuaException messages. Each test builds
 * its objects with Make, so they are destroyed when the test is disposed. It then exposes them
 * with SetGlobal, runs a chunk with DoString and checks the returned values against the C#
 * objects.
 */
using UnityEngine;
using Xunit;

public class ConfigTests : LuaTest
{
    [Fact]
    public void LuaReadsAndSetsASpawnPointConfig()
    {
        CreatePointConfig cfg = Make("Spawn").AddComponent<CreatePointConfig>();
        CreatePointConfig other = Make("Other").AddComponent<CreatePointConfig>();
        cfg.points.AddRange(new[] { Make("A").transform, Make("B").transform });
        GameObject door = Make("Door");
        lua.SetGlobal("cfg", cfg);
        lua.SetGlobal("other", other);
        lua.SetGlobal("door", door);

        // Lua numbers come back as doubles. The count 2 returns as 2.0, and setting openDoorIdx to
        // 1.9 reads back as 1.0. GetPointChild(1) yields point "B", the second entry in the list.
        object[] r = lua.DoString(@"
            cfg.openDoor = door
            cfg.closeDoor = cfg.openDoor
            cfg.openDoorIdx = 1.9
            cfg.index = 3
            other.points = cfg.points
            return cfg:GetPointsCount(), tostring(cfg:GetPointChild(1)), cfg.openDoorIdx, cfg.index, cfg.closeDoor == door");

        Assert.Equal(new object[] { 2.0, "B (UnityEngine.Transform)", 1.0, 3.0, true }, r);
        Assert.Same(door, cfg.openDoor);
        Assert.Same(door, cfg.closeDoor);
        // Assigning one component's points to another shares the same List instance rather than
        // copying it.
        Assert.Same(cfg.points, other.points);
    }

    [Fact]
    public void LuaComparesAndPrintsObjectAndStartConfigs()
    {
        ObjectConfig chest = Make("Chest").AddComponent<ObjectConfig>();
        StartConfig start = Make("Start").AddComponent<StartConfig>();
        lua.SetGlobal("chest", chest);
        lua.SetGlobal("chest2", Make("Chest2").AddComponent<ObjectConfig>());
        lua.SetGlobal("start", start);

        // chest and chest2 are both ObjectConfig but are different objects, so == is false.
        // tostring gives the object name followed by its type in parentheses.
        Assert.Equal(new object[] { false, false, true, "Chest (ObjectConfig)", "Start (StartConfig)" },
            lua.DoString("return chest == chest2, start == chest, chest == chest, tostring(chest), tostring(start)"));

        // Unity's ==: two destroyed objects are both null.
        Object.Destroy(chest.gameObject);
        Object.Destroy(start.gameObject);
        Assert.Equal(new object[] { true, true }, lua.DoString("return chest == start, start == chest"));
    }

    [Fact]
    public void WrongArgumentsBecomeLuaErrorsThatPcallCatches()
    {
        lua.SetGlobal("cfg", Make("Spawn").AddComponent<CreatePointConfig>());
        lua.SetGlobal("cam", Make("Camera").AddComponent<ULGameCamera>());
        lua.SetGlobal("door", Make("Door"));

        // Messages are matched by substring. With colon calls, self is argument #1, so the first
        // explicit argument is reported as #2.
        Assert.Contains("expected 2 arguments, got 1", LuaError("cfg:GetPointChild()"));
        Assert.Contains("bad argument #2 (number expected, got string)", LuaError("cfg:GetPointChild('first')"));
        Assert.Contains("bad argument #1 (CreatePointConfig expected, got ULGameCamera)", LuaError("cfg.GetPointsCount(cam)"));
        // An exception thrown inside the C# method passes its own message through as the Lua
        // error.
        Assert.Contains("Index was out of range", LuaError("cfg:GetPointChild(0)"));
        // Setters check the Lua value's type against the member's type: a number is not a boolean,
        // a GameObject is not a Transform, and a Lua table is not converted to a List.
        Assert.Contains("(boolean expected, got number)", LuaError("cam.startFollow = 1"));
        Assert.Contains("(Transform expected, got GameObject)", LuaError("cam.target = door"));
        Assert.Contains("(List`1 expected, got table)", LuaError("cfg.points = {}"));
        Assert.Contains("(Vector3 expected, got number)", LuaError("cam:SetOffset(1)"));
        // Both too few and too many arguments to SetShake give this message rather than an
        // argument count.
        Assert.Contains("invalid arguments to method: ULGameCamera.SetShake", LuaError("cam:SetShake(1)"));
        Assert.Contains("invalid arguments to method: ULGameCamera.SetShake", LuaError("cam:SetShake(1, 'x', 2)"));
        Assert.Contains("field or property speed does not exist", LuaError("cam.speed = 1"));

        // The state goes on after each error.
        Assert.Equal(new object[] { false, "expected 1 arguments, got 2", 0.0 },
            lua.DoString("local ok, err = pcall(cam.Complete, cam, 1) return ok, err, cam.editIndex"));
    }
}
