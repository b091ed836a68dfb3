/// <summary>
/// Fuel: each race costs fuelForRace out of game.fuel. Unlimited fuel (a purchase) or the
/// cheats' energy-off switch (isDebug) lets every race start for free.
/// </summary>
public class GameEnergyLogic
{
	public const int maxFuel = 5;
	public const int fuelForRace = 1;

	public static GameEnergyLogic instance = new GameEnergyLogic();

	public bool isDebug { get; set; }

	public bool isEnoughForRace
	{
		get { return ProgressManager.instance.game.isInfinite || isDebug || ProgressManager.instance.game.fuel >= fuelForRace; }
	}

	public void GetFuelForRace()
	{
		if (!ProgressManager.instance.game.isInfinite && !isDebug)
			ProgressManager.instance.game.fuel -= fuelForRace;
	}

	public static void Reset()
	{
		ProgressManager.instance.game.fuel = maxFuel;
	}
}
