using UnityEngine;
using System;


public enum CutsceneActionType
{
    PlayCurve,
    PlayAnimator,
    PlayAnimation,
    SendMsg,
    ShowTarget,
    HideTarget,
    ShowTalk,
}

[Serializable]
public class CutsceneAction : IComparable<CutsceneAction>
{
    public CutsceneActionType actionType;
    public string name = string.Empty;
    public string param = string.Empty;
    public float startTime;
    public GameObject target;
    [HideInInspector]
    public bool playing;

    private FollowCurve followCurve;



    public void Play()
    {
        playing = true;

        param = param.Trim();
        switch (actionType)
        {
            case CutsceneActionType.PlayCurve:
                followCurve = target.GetComponent<FollowCurve>();
                if (followCurve != null)
                {
                    followCurve.Play(int.Parse(param) - 1);
                }
                break;
            case CutsceneActionType.PlayAnimator:
                Animator animator = target.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetInteger("Action", int.Parse(param));
                }
                break;
            case CutsceneActionType.PlayAnimation:
                Animation animation = target.GetComponent<Animation>();
                if (animation != null)
                {
                    animation.Play();
                }
                break;
            case CutsceneActionType.SendMsg:
                LuaFramework.Util.CallMethod("_G", "sendMsg", param);
                break;
            case CutsceneActionType.ShowTarget:
                target.SetActive(true);
                break;
            case CutsceneActionType.HideTarget:
                target.SetActive(false);
                break;
			case CutsceneActionType.ShowTalk:
				// ShowTalk是action里的剧情对话字段
				LuaFramework.Util.CallMethod("_G", "sendMsg", "CUTSCENE_TALK", param);
				break;
        }
    }

    public void UpdateAction(float time)
    {
        switch (actionType)
        {
            case CutsceneActionType.PlayCurve:
                if (followCurve != null && startTime + followCurve.time > time)
                {
                    followCurve.UpdateCurve(time - startTime);
                }
                break;
        }
    }

    public int CompareTo(CutsceneAction other)
    {
        if (startTime > other.startTime)
        {
            return 1;
        }
        else if (startTime < other.startTime)
        {
            return -1;
        }

        return 0;
    }
}

#if UNITY_EDITOR
[ExecuteInEditMode]
#endif
public class Cutscene : MonoBehaviour
{
    public float totalTime;
    public bool playOnStart;
    public bool playEndDestroy;
    public bool sendMsg = true;
    public CutsceneAction[] actions;

    private bool playing;
    private float curTime;

    #if UNITY_EDITOR
    public bool sortList;
	#endif

    void Start()
    {
        if (playOnStart)
        {
            Reset();
            Play();
        }
    }

    void Update()
    {
        if (Application.isPlaying)
        {
            if (!playing)
            {
                return;
            }

            if (curTime >= totalTime)
            {
                Stop();
            }
            else
            {
                curTime = curTime + Time.deltaTime;
                UpdateCutscene(curTime);
            }
        }
        else
        {
            #if !UNITY_EDITOR
            return;
            #else
            if(!sortList)
                return;

            sortList = false;
            Array.Sort(actions);
            #endif
        }
    }

    void UpdateCutscene(float time)
    {
        int len = actions.Length;
        for (int i = 0; i < len; ++i)
        {
            CutsceneAction action = actions[i];
            if (!action.playing)
            {
                if (time >= action.startTime)
                {
                    action.Play();
                }
            }
            else
            {
                action.UpdateAction(time);
            }
        }
    }

    public void Reset()
    {
        if (actions != null)
        {
            foreach (CutsceneAction action in actions)
            {
                action.playing = false;
            }
        }
        playing = false;
        curTime = 0;
    }

    public void Play()
    {
        if (playing == false)
        {
            playing = true;
            curTime = 0;
            SendMsgToGame("CUTSCENE_START");
        }
    }

    // 停止剧情
    public void Stop()
    {
        if (playing)
        {
            playing = false;
            SendMsgToGame("CUTSCENE_END");
        }
        if(playEndDestroy)
            Destroy(gameObject);
    }

    private void SendMsgToGame(string msg)
    {
        if(sendMsg)
            LuaFramework.Util.CallMethod("_G", "sendMsg", msg);
    }
}
