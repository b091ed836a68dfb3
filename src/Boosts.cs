using UnityEngine;

/// <summary>
/// A pickup on the track: the player's car touching it takes the boost.
/// </summary>
public class Boosts : MonoBehaviour
{
	public enum enBoost { Coin, Health, Nitro, Rocket }

	public enBoost type;
	public float cost;		// coins, health, nitro or rockets given

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.root == RaceManager.instance.car)
			RaceManager.instance.AddBoost(type, cost, transform);
	}
}
