/*
 * Drives a ULGameCamera from Lua through its registered wrap and checks the pose after each
 * EngineLoop.Step, whose LateUpdate adds the 0.1 s delta to elapsed before interpolating.
 */
using UnityEngine;
using Xunit;

public class CameraTests : LuaTest
{
    private static void Near(float x, float y, float z, Vector3 v)
    {
        Assert.Equal(new[] { x, y, z }, new[] { v.x, v.y, v.z }, (a, b) => System.Math.Abs(a - b) < 1e-3);
    }

    [Fact]
    public void LuaDrivesTheCameraThroughTheFrameLoop()
    {
        ULGameCamera cam = Make("Camera").AddComponent<ULGameCamera>();
        Transform player = Make("Player").transform;
        player.position = new Vector3(10, 0, 0);
        cam.cameraConfigs = new[]
        {
            new CameraPosCfg { offset = new Vector3(0, 2, 0), euler = new Vector3(10, 0, 0) },
            new CameraPosCfg { offset = new Vector3(0, 4, -2), euler = new Vector3(30, 0, 0) },
        };
        lua.SetGlobal("cam", cam);
        lua.SetGlobal("player", player);
        Transform pose = cam.transform;

        // SetT(0) makes the move's duration zero, so Progress is 1 at once: (10,0,0) plus offset
        // (0,2,0).
        lua.DoString("cam.target = player cam.startFollow = true cam:SetT(0) cam:SetIndex(0)");
        EngineLoop.Step(0.1f);
        Near(10, 2, 0, pose.position);

        // Halfway through a one-second move, with the blur eased alike; then Complete ends it.
        lua.DoString("cam:SetT(1) cam:SetBlur(0, 2) cam:SetIndex(1)");
        // Five 0.1 s steps reach Progress 0.5: offset (0,3,-1), angle 20, blur 1.
        for (int i = 0; i < 5; i++)
            EngineLoop.Step(0.1f);
        Near(10, 3, -1, pose.position);
        Near(20, 0, 0, pose.eulerAngles);
        Assert.Equal(1, cam.blur, 3);
        lua.DoString("cam:Complete()");
        // Complete sets elapsed to duration; this step adds 0.1 more, and Lerp clamps Progress 1.1
        // to 1.
        EngineLoop.Step(0.1f);
        Near(10, 4, -2, pose.position);
        Near(30, 0, 0, pose.eulerAngles);
        Assert.Equal(2, cam.blur, 3);

        // SetEuler keeps the toOffset that SetOffset set, and duration 0 again lands both at once.
        lua.DoString("cam:SetT(0) cam:SetOffset({x = 1, y = 1, z = 1}) cam:SetEuler({x = 5, y = 6, z = 7})");
        EngineLoop.Step(0.1f);
        Near(11, 1, 1, pose.position);
        Near(5, 6, 7, pose.eulerAngles);

        // The shake stays within ±x, ±y for its countdown of frames, then stops.
        lua.DoString("cam:SetShake(0.5, 0.25, 3)");
        bool moved = false;
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Step(0.1f);
            // Shake adds up to ±0.5 on x and ±0.25 on y around (11,1,1), never on z.
            Assert.InRange(pose.position.x, 10.5f, 11.5f);
            Assert.InRange(pose.position.y, 0.75f, 1.25f);
            Assert.Equal(1, pose.position.z);
            moved |= pose.position.x != 11;
        }
        Assert.True(moved);
        // The countdown hit zero on the third frame, so this one has no shake.
        EngineLoop.Step(0.1f);
        Near(11, 1, 1, pose.position);

        // The refresh preview jumps to the config being edited and clears the flag.
        lua.DoString("cam:SetT(5) cam.editIndex = 0 cam.refresh = true");
        // Refresh copies config 0 into both ends, so the pose jumps there despite SetT(5).
        EngineLoop.Step(0.1f);
        Near(10, 2, 0, pose.position);
        Assert.Equal(new object[] { false }, lua.DoString("return cam.refresh"));
    }
}
