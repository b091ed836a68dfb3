using UnityEngine;

/// <summary>
/// Boosts given without a pickup (a flip's nitro).
/// </summary>
public static class BoostsPool
{
	/// <summary>
	/// showLabel and position are for a floating "+N" label, which this HUD does not show.
	/// </summary>
	public static void AddBoost(Boosts.enBoost type, float amount, bool showLabel, Vector3 position)
	{
		RaceManager.instance.AddBoost(type, amount, null);
	}
}
