using UnityEngine;

/// <summary>
/// Marks a scenery object that the ObjectsActivator switches by distance.
/// </summary>
public class ObjectActor : MonoBehaviour
{
}
