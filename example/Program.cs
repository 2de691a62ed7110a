// The start: does Unity's part for the game's scripts. It builds a small scene in code, binds the
// wraps to a Lua state, runs a Lua file (default example/main.lua), then runs the frame loop at
// 30 frames a second until the cutscene has ended.
using System;
using System.Linq;
using System.Threading;
using LuaInterface;
using UnityEngine;

// Returns the transform of a bare GameObject placed at x, y, z.
Transform Point(string name, float x, float y, float z)
{
    Transform point = new GameObject(name).transform;
    point.position = new Vector3(x, y, z);
    return point;
}

ULGameCamera camera = new GameObject("Main Camera").AddComponent<ULGameCamera>();
camera.cameraConfigs = new[]
{
    new CameraPosCfg { offset = new Vector3(0, 4, -8), euler = new Vector3(20, 0, 0) },
    new CameraPosCfg { offset = new Vector3(0, 12, -2), euler = new Vector3(80, 0, 0) },
};
// Offsets and angles stay zero until SetIndex, SetOffset, SetEuler or refresh sets them, so the
// following camera sits on the target.
camera.target = Point("Player", 0, 0, 0);
camera.startFollow = true;

CreatePointConfig spawn = new GameObject("SpawnPoint").AddComponent<CreatePointConfig>();
spawn.points.AddRange(new[] { Point("Point0", -5, 0, 10), Point("Point1", 0, 0, 10), Point("Point2", 5, 0, 10) });
spawn.openDoor = new GameObject("OpenDoor");
spawn.closeDoor = new GameObject("CloseDoor");

GameObject actor = new GameObject("Actor");
FollowCurve curve = actor.AddComponent<FollowCurve>();
curve.time = 3;
// Four points make only curve 0, since curve i reads points 3i to 3i+3; with time 3,
// UpdateCurve(1.5) gives u = 0.5 and puts the actor at (3, 0, 4.5).
curve.points = new[] { Point("C0", 0, 0, 0), Point("C1", 0, 0, 6), Point("C2", 6, 0, 6), Point("C3", 6, 0, 0) };
Animator animator = actor.AddComponent<Animator>();
Animation animation = actor.AddComponent<Animation>();
GameObject banner = new GameObject("Banner");
banner.SetActive(false);

Cutscene cutscene = new GameObject("Cutscene").AddComponent<Cutscene>();
cutscene.totalTime = 4;
cutscene.playOnStart = true;
cutscene.playEndDestroy = true;
cutscene.actions = new[]
{
    new CutsceneAction { actionType = CutsceneActionType.PlayCurve, param = "1", startTime = 0, target = actor },
    new CutsceneAction { actionType = CutsceneActionType.PlayAnimator, param = "2", startTime = 0.5f, target = actor },
    new CutsceneAction { actionType = CutsceneActionType.PlayAnimation, startTime = 0.5f, target = actor },
    new CutsceneAction { actionType = CutsceneActionType.ShowTarget, startTime = 1, target = banner },
    new CutsceneAction { actionType = CutsceneActionType.SendMsg, param = "DOOR_OPEN", startTime = 1.5f },
    new CutsceneAction { actionType = CutsceneActionType.ShowTalk, param = "The door is open.", startTime = 2 },
    new CutsceneAction { actionType = CutsceneActionType.HideTarget, startTime = 3, target = banner },
};

using LuaState lua = new LuaState();
// Must precede SetGlobal: a userdata takes its nearest registered class's metatable when first
// pushed, so earlier globals would get only object's __tostring.
LuaBinder.Bind(lua);
lua.SetGlobal("camera", camera);
lua.SetGlobal("spawn", spawn);
lua.SetGlobal("objectConfig", new GameObject("Chest").AddComponent<ObjectConfig>());
lua.SetGlobal("startConfig", new GameObject("Start").AddComponent<StartConfig>());
try
{
    // A load or runtime error arrives as LuaException and ends the program with exit code 1 before
    // any frame runs.
    lua.DoFile(args.FirstOrDefault() ?? "example/main.lua");
}
catch (LuaException e)
{
    Console.Error.WriteLine("lua: " + e.Message);
    return 1;
}

// Unity-style == makes a destroyed cutscene equal null; the loop has no other exit.
for (int frame = 1; cutscene != null; frame++)
{
    // Simulated time advances 1/30 s per frame regardless of real time; the Sleep only paces it
    // roughly.
    EngineLoop.Step(1f / 30);
    // Every 30th frame is one simulated second: frame 90 prints as 3s.
    if (frame % 30 == 0)
        Console.WriteLine($"{frame / 30}s camera {camera.transform.position} angles {camera.transform.eulerAngles} blur {camera.blur:F2}"
            + $" | actor {actor.transform.position} action {animator.GetInteger("Action")} animation {animation.isPlaying} banner {banner.activeSelf}");
    Thread.Sleep(1000 / 30);
}
Console.WriteLine("cutscene ended");
return 0;
