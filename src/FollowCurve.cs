using UnityEngine;

/// <summary>
/// Moves its GameObject along one of its curves. Curve i is the cubic Bézier curve through the
/// control points 3i to 3i+3, so each curve ends where the next begins.
/// </summary>
public class FollowCurve : MonoBehaviour
{
    // 一条曲线的时长(秒)
    public float time = 1;
    public Transform[] points;

    private int curve;

    public void Play(int index)
    {
        curve = index;
        transform.position = points[3 * index].position;
    }

    public void UpdateCurve(float t)
    {
        float u = t / time;
        float v = 1 - u;
        int i = 3 * curve;
        transform.position = points[i].position * (v * v * v) + points[i + 1].position * (3 * v * v * u)
            + points[i + 2].position * (3 * v * u * u) + points[i + 3].position * (u * u * u);
    }
}
