/*
 * Tests Cutscene components played by advancing EngineLoop.Step in fixed increments, with a Lua
 * sendMsg function that records every message it is sent. Actions fire once the accumulated step
 * time passes their startTime. The tests check messages, object visibility, the animator
 * parameter, animation playback and curve motion midway and after totalTime.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CutsceneTests : LuaTest
{
    public CutsceneTests()
    {
        // sendMsg joins all its arguments with spaces into one entry. Received then joins the
        // entries with "|".
        lua.DoString("received = {} function sendMsg(...) received[#received + 1] = table.concat({...}, ' ') end");
    }

    private string Received() => (string)lua.DoString("return table.concat(received, '|')")[0];

    /// <summary>
    /// playOnStart and playEndDestroy make the cutscene start on the first step and destroy itself
    /// once totalTime has passed.
    /// </summary>
    private Cutscene MakeCutscene(float totalTime, params CutsceneAction[] actions)
    {
        Cutscene cutscene = Make("Cutscene").AddComponent<Cutscene>();
        cutscene.totalTime = totalTime;
        cutscene.playOnStart = true;
        cutscene.playEndDestroy = true;
        cutscene.actions = actions;
        return cutscene;
    }

    [Fact]
    public void ACutscenePlaysItsActionsOnTheFrameLoopAndTellsLua()
    {
        GameObject actor = Make("Actor");
        FollowCurve curve = actor.AddComponent<FollowCurve>();
        curve.points = Enumerable.Range(0, 7).Select(i => Make("P" + i).transform).ToArray();
        for (int i = 0; i < 7; i++)
            curve.points[i].position = new Vector3(i, i % 3 == 0 ? 0 : 5, 0);
        Animator animator = actor.AddComponent<Animator>();
        Animation animation = actor.AddComponent<Animation>();
        GameObject prop = Make("Prop");
        prop.SetActive(false);
        // The animator param " 3 " sets Action to 3, so surrounding spaces are accepted.
        Cutscene cutscene = MakeCutscene(1.5f,
            new CutsceneAction { actionType = CutsceneActionType.PlayCurve, param = "2", target = actor },
            new CutsceneAction { actionType = CutsceneActionType.PlayAnimator, param = " 3 ", target = actor },
            new CutsceneAction { actionType = CutsceneActionType.PlayAnimation, target = actor },
            new CutsceneAction { actionType = CutsceneActionType.SendMsg, param = "DOOR_OPEN", startTime = 0.2f },
            new CutsceneAction { actionType = CutsceneActionType.ShowTarget, startTime = 0.2f, target = prop },
            new CutsceneAction { actionType = CutsceneActionType.ShowTalk, param = "hello", startTime = 0.4f },
            new CutsceneAction { actionType = CutsceneActionType.HideTarget, startTime = 1.2f, target = prop });

        // Five 0.1 s steps reach 0.5 s. That is past the 0.2 s and 0.4 s actions but before the
        // hide at 1.2 s.
        for (int i = 0; i < 5; i++)
            EngineLoop.Step(0.1f);
        Assert.Equal("CUTSCENE_START|DOOR_OPEN|CUTSCENE_TALK hello", Received());
        Assert.True(prop.activeSelf);
        Assert.Equal(3, animator.GetInteger("Action"));
        Assert.True(animation.isPlaying);
        // Halfway along curve 1 (points 3 to 6): the cubic Bézier through (3,0), (4,5), (5,5), (6,0).
        Assert.Equal(4.5f, actor.transform.position.x, 3);
        Assert.Equal(3.75f, actor.transform.position.y, 3);

        // Eleven more steps bring the total to 1.6 s, past the hide at 1.2 s and the totalTime of
        // 1.5 s.
        for (int i = 0; i < 11; i++)
            EngineLoop.Step(0.1f);
        Assert.Equal("CUTSCENE_START|DOOR_OPEN|CUTSCENE_TALK hello|CUTSCENE_END", Received());
        Assert.False(prop.activeSelf);
        Assert.InRange(actor.transform.position.x, 5.5f, 6f);
        Assert.InRange(actor.transform.position.y, 0f, 1.5f);
        // Both checks rely on Unity's == treating destroyed objects as null.
        Assert.True(cutscene == null);
        Assert.True(cutscene.gameObject == null);
    }

    [Fact]
    public void WithSendMsgOffOnlyItsActionsReachLua()
    {
        Cutscene cutscene = MakeCutscene(0.2f, new CutsceneAction { actionType = CutsceneActionType.SendMsg, param = "ONLY" });
        // With sendMsg off, CUTSCENE_START and CUTSCENE_END are not sent. The SendMsg action's
        // param still reaches Lua.
        cutscene.sendMsg = false;
        for (int i = 0; i < 4; i++)
            EngineLoop.Step(0.1f);
        Assert.Equal("ONLY", Received());
        Assert.True(cutscene == null);
    }

    [Fact]
    public void ActionsSortByStartTime()
    {
        CutsceneAction[] actions = new[] { 2f, 0f, 1f, 0f }.Select(t => new CutsceneAction { startTime = t }).ToArray();
        // Array.Sort uses CutsceneAction's own comparison, which orders the actions by ascending
        // startTime.
        Array.Sort(actions);
        Assert.Equal(new[] { 0f, 0f, 1f, 2f }, actions.Select(a => a.startTime));
    }
}
