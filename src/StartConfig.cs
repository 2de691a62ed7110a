using UnityEngine;

/// <summary>
/// Marks the scene's start for the game's Lua scripts; its data is set in the Inspector.
/// </summary>
public class StartConfig : MonoBehaviour
{
}
