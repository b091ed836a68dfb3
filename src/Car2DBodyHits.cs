using UnityEngine;

/// <summary>
/// Put on a car's body object by Car2DHealthModuleBase.Init: a hit on the body (as the physics
/// engine sends it) costs the car as much health as the hit's speed.
/// </summary>
public class Car2DBodyHits : MonoBehaviour
{
	public Car2DHealthModuleBase health;

	void OnCollisionEnter2D(Collision2D collision)
	{
		health.Damage(collision.relativeVelocity.magnitude);
	}
}
