using UnityEngine;

/// <summary>
/// Added to the main camera by RaceManager; it has no behaviour of its own.
/// </summary>
public class AIMove : MonoBehaviour
{
}
