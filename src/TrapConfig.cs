/*
 * A data-only component exposing two integers and a transform array for inspector editing.
 */
using UnityEngine;

public class TrapConfig : MonoBehaviour
{
    public int id;
    public int gid;
    public Transform[] points;
}
