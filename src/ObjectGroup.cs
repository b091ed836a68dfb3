using UnityEngine;

/// <summary>
/// Marks a group of scenery objects that the ObjectsActivator switches by distance.
/// </summary>
public class ObjectGroup : MonoBehaviour
{
}
