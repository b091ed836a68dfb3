using UnityEngine;

/// <summary>
/// A hill of the track; RaceManager puts its renderer on the Ground layer and the activator switches it.
/// </summary>
public class EasyHill2DNode : MonoBehaviour
{
}
