using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A spawn point, set in the Inspector: its points and the doors it opens and closes.
/// </summary>
public class CreatePointConfig : MonoBehaviour
{
    public GameObject openDoor;
    public GameObject closeDoor;
    public int openDoorIdx;
    public int index;
    public List<Transform> points = new List<Transform>();

    public int GetPointsCount()
    {
        return points.Count;
    }

    public Transform GetPointChild(int i)
    {
        return points[i];
    }
}
