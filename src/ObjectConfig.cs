using UnityEngine;

/// <summary>
/// Marks a scene object for the game's Lua scripts; its data is set in the Inspector.
/// </summary>
public class ObjectConfig : MonoBehaviour
{
}
