// Stands in for the 2D Toolkit sprite: holds the tint colour and scale Pool reads and writes;
// nothing is drawn.
using UnityEngine;

public class tk2dSprite : Component
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}
