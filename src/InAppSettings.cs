/// <summary>
/// Names the game's purchases as the four members of Purchases.
/// </summary>
public static class InAppSettings
{
	public enum Purchases { Megapack, Moneytier4, UnlimitedFuel, OpenAllLevelsAnd }
}
