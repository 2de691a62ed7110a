/*
 * Holds a stop flag, starting true, that StartCollider clears and StopCollider sets; FixedUpdate
 * checks it each physics step.
 */
using UnityEngine;

public class MgrCollider : MonoBehaviour
{
    // 是否停止
    private bool bStop = true;

    //---开始碰撞检测---
    public void StartCollider()
    {
        bStop = false;
    }
    //---停止碰撞检测---
    public void StopCollider()
    {
        bStop = true;
    }

    protected void FixedUpdate()
    {
        // While stopped, this early return skips the rest of the physics step.
        if (bStop)
            return;
    }
}
