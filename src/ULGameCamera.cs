using System;
using UnityEngine;

/// <summary>
/// One camera position of the list set in the Inspector.
/// </summary>
[Serializable]
public class CameraPosCfg
{
    // 相对目标的偏移
    public Vector3 offset;
    // 相机角度
    public Vector3 euler;
}

/// <summary>
/// The game camera: follows its target at an offset and angles, moving between them over T
/// seconds, with a blur that eases over the move and a shake on top.
/// </summary>
public class ULGameCamera : MonoBehaviour
{
    public CameraPosCfg[] cameraConfigs;
    public Transform target;
    public bool startFollow;
    public int editIndex;
    // Set in the editor to preview cameraConfigs[editIndex].
    public bool refresh;
    // The blur strength, for the camera's image effect.
    public float blur;

    private Vector3 fromOffset, toOffset, fromEuler, toEuler;
    private float moveTime;
    // The move under way: its seconds, and how many have passed.
    private float duration;
    private float elapsed;
    private float blurFrom, blurTo;
    private float shakeX, shakeY;
    // Frames left to shake; -1 shakes until SetShake(0, 0).
    private int shakeFrames;

    private float Progress => duration > 0 ? elapsed / duration : 1;

    public void SetIndex(int i)
    {
        MoveTo(cameraConfigs[i].offset, cameraConfigs[i].euler);
    }

    public void SetOffset(Vector3 offset)
    {
        MoveTo(offset, toEuler);
    }

    public void SetEuler(Vector3 euler)
    {
        MoveTo(toOffset, euler);
    }

    public void SetT(float t)
    {
        moveTime = t;
    }

    public void Complete()
    {
        elapsed = duration;
    }

    public void SetBlur(float from, float to)
    {
        blurFrom = from;
        blurTo = to;
        blur = from;
    }

    public void SetShake(float x, float y)
    {
        SetShake(x, y, -1);
    }

    public void SetShake(float x, float y, int countdown)
    {
        shakeX = x;
        shakeY = y;
        shakeFrames = countdown;
    }

    // The move starts from where the camera stands now.
    private void MoveTo(Vector3 offset, Vector3 euler)
    {
        fromOffset = Vector3.Lerp(fromOffset, toOffset, Progress);
        fromEuler = Vector3.Lerp(fromEuler, toEuler, Progress);
        toOffset = offset;
        toEuler = euler;
        duration = moveTime;
        elapsed = 0;
    }

    void LateUpdate()
    {
        if (refresh)
        {
            refresh = false;
            fromOffset = toOffset = cameraConfigs[editIndex].offset;
            fromEuler = toEuler = cameraConfigs[editIndex].euler;
        }
        elapsed += Time.deltaTime;
        if (!startFollow || target == null)
            return;

        blur = Mathf.Lerp(blurFrom, blurTo, Progress);
        Vector3 shake = new Vector3();
        if (shakeFrames != 0)
        {
            shake = new Vector3(UnityEngine.Random.Range(-shakeX, shakeX), UnityEngine.Random.Range(-shakeY, shakeY), 0);
            if (shakeFrames > 0)
                shakeFrames--;
        }
        transform.position = target.position + Vector3.Lerp(fromOffset, toOffset, Progress) + shake;
        transform.eulerAngles = Vector3.Lerp(fromEuler, toEuler, Progress);
    }
}
