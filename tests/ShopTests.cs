/*
 * Drives the Shop scene by tapping its buttons and checks the coins charged, the parts raised and
 * equipped, the sounds, the mechanic achievements and the coins and fuel panels. Reread clears the
 * static instance, so checks after it see only what reached PlayerPrefs. Tap asserts that each
 * named button exists, then runs a frame so its handler has acted.
 */
using System;
using UnityEngine;
using Xunit;
using Mech = GameCenterWrapper.AchievementType;

public class ShopTests : GameTest
{
	public ShopTests ()
	{
		// The static achievement counts are shared between tests and start from zero here.
		GameCenterWrapper.achievements.Clear ();
	}

	/// <summary>
	/// Looked up on every use, so changing activeCar switches which upgrade record Car returns.
	/// </summary>
	static ProgressManager.CarUpgrades Car { get { return Progress.cars [Progress.game.activeCar]; } }

	// A new ProgressManager reads back what the shop saved to PlayerPrefs.
	static void Reread ()
	{
		// Sets the private static p_instance of ProgressBase<ProgressManager> to null by
		// reflection.
		typeof (ProgressBase<ProgressManager>).GetField ("p_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue (null, null);
	}

	static bool Active (string name) { return GameObject.Find (name) != null; }

	static void Tap (params string[] names)
	{
		foreach (string name in names) {
			// The button name is the failure message, so a missing button is named.
			Assert.True (Host.Tap (name), name);
			Host.Frame ();
		}
	}

	[Fact]
	public void EachUpgradeChargesNextPriceRaisesEquipsSavesAndCountsForMechanics ()
	{
		// car 2 ("alien"): next level's price is 200 for every part at level 0
		Progress.game.activeCar = 2;
		// 1200 pays for six parts at 200: after the n-th tap 1200 - 200n is left, 0 after the
		// sixth.
		Progress.game.currency = 1200;
		Load ("Shop");
		var upgrades = new (string btn, Func<ProgressManager.CarUpgrades, int> lev, Func<ProgressManager.CarUpgrades, int> equipped)[] {
			("Engine", c => c.engineActLev, null),
			("Armor", c => c.armorActLev, null),
			("Absorbers", c => c.boughtAbsorbers, c => c.activeAbsorber),
			("Nitro", c => c.nitroActLev, null),
			("Wheels", c => c.boughtWheels, c => c.activeWheel),
			("Rockets", c => c.boughtWeapons, c => c.activeWeapon),
		};
		int n = 0;
		foreach (var u in upgrades) {
			Host.log.Clear ();
			Tap (u.btn);
			n++;
			Assert.Equal (1200 - 200 * n, Progress.game.currency);
			// Every part goes from level 0 to 1, and absorbers, wheels and rockets are also
			// equipped as bought.
			Assert.Equal (1, u.lev (Car));
			if (u.equipped != null)
				Assert.Equal (1, u.equipped (Car));
			Assert.True (Logged ("Audio: shop_upgrade"), u.btn);
			// car 2 isn't counted (CheckUpgradesAchievements); car 0 is
			Assert.Equal (0, GameCenterWrapper.achievements [Mech.JUNIOR_MECHANIC]);
		}
		Progress.game.activeCar = 0;
		Progress.game.currency = 300;
		Load ("Shop");
		// Car 0 with 300 coins: two wheel taps leave 0, as the reread shows, and raise all three
		// mechanic achievements to 2.
		Tap ("Wheels", "Wheels");
		foreach (Mech m in new[] { Mech.TRAINE_MECHANIC, Mech.JUNIOR_MECHANIC, Mech.SENIOR_MECHANIC })
			Assert.Equal (2, GameCenterWrapper.achievements [m]);
		// The reread also shows that car 2's upgrades from the first loop were saved.
		Reread ();
		Assert.Equal (0, Progress.game.currency);
		Assert.Equal (2, Progress.cars [0].activeWheel);
		Assert.Equal (1, Progress.cars [2].boughtWeapons);
		Assert.Equal (1, Progress.cars [2].nitroActLev);
	}

	[Fact]
	public void UpgradeShortOfCoinsOpensCoinsPanelAndAtMaxDoesNothing ()
	{
		Progress.game.currency = 99;
		// Nitro already at 5 counts as the maximum, so its tap neither charges nor opens the coins
		// panel.
		Car.nitroActLev = 5;
		Load ("Shop");
		// With 99 coins the engine is not bought: the coins panel opens and nothing changes.
		Tap ("Engine");
		Assert.True (Active ("CoinsPanel"));
		Assert.Equal (99, Progress.game.currency);
		Assert.Equal (0, Car.engineActLev);
		Tap ("CoinsClose");
		Progress.game.currency = 5000;
		Tap ("Nitro");
		Assert.False (Active ("CoinsPanel"));
		Assert.Equal (5000, Progress.game.currency);
		Assert.Equal (5, Car.nitroActLev);
		// the back key closes the coins panel before leaving the shop
		Progress.game.currency = 0;
		Tap ("Engine");
		Assert.True (Active ("CoinsPanel"));
		// With the panel open, the back key only closes the panel, and 120 frames later the game
		// is still in Shop.
		Host.PressKey (KeyCode.Escape);
		Host.Frames (120);
		Assert.False (Active ("CoinsPanel"));
		Assert.Equal ("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void RamAndDecalsChargeOnceAndOwnedDecalSwitchesFree ()
	{
		Progress.game.currency = 1000;
		Load ("Shop");
		// The second Ram1 tap charges nothing: 1000 - 300 = 700.
		Tap ("Ram1", "Ram1");
		Assert.Equal (700, Progress.game.currency);
		Assert.Equal (1, Car.ramSkiner [1]);
		// Decal2 costs 200 (700 to 500), again charged once for two taps, and is bought and
		// equipped.
		Tap ("Decal2", "Decal2");
		Assert.Equal (500, Progress.game.currency);
		Assert.True (Car.boughtDecals [2]);
		Assert.Equal (2, Car.activeDecal);
		Tap ("Decal0");
		Assert.Equal (0, Car.activeDecal);
		// Going back to the owned decal 2 is free, so 500 is left.
		Tap ("Decal2");
		Assert.Equal (2, Car.activeDecal);
		Assert.Equal (500, Progress.game.currency);
		Progress.game.currency = 100;
		// 100 coins do not buy Ram2, which stays at 0.
		Tap ("Ram2");
		Assert.True (Active ("CoinsPanel"));
		Assert.Equal (0, Car.ramSkiner [2]);
		// The reread keeps decal 2 and the 500 coins.
		Reread ();
		Assert.Equal (2, Progress.cars [0].activeDecal);
		Assert.Equal (500, Progress.game.currency);
	}

	[Fact]
	public void PlayWithFuelSpendsItAndLoadsTheRaceThroughThePreloader ()
	{
		// Play should load race 2_10, passing through the Preloader scene first.
		Progress.levels.active_pack = 2;
		Progress.levels.active_level = 10;
		Load ("Shop");
		Tap ("Play");
		Host.Frames (40);
		Assert.Equal ("Preloader", Application.loadedLevelName);
		Host.Frames (100);
		Assert.Equal ("2_10", Application.loadedLevelName);
		Reread ();
		// One race's worth of fuel is spent and saved.
		Assert.Equal (GameEnergyLogic.maxFuel - 1, Progress.game.fuel);
	}

	[Fact]
	public void PlayWithoutFuelOpensFuelPanel ()
	{
		// With an empty tank, Play opens the fuel panel and plays no_oil_to_start, and 150 frames
		// later the game is still in Shop.
		Progress.game.fuel = 0;
		Load ("Shop");
		Tap ("Play");
		Assert.True (Active ("FuelPanel"));
		Assert.True (Logged ("Audio: no_oil_to_start"));
		Host.Frames (150);
		Assert.Equal ("Shop", Application.loadedLevelName);
	}

	[Fact]
	public void BackGoesToCarSelectOrToLevelsInATournamentWithALevelChosen ()
	{
		Load ("Shop");
		Tap ("Back");
		Host.Frames (120);
		Assert.Equal ("CarSelect", Application.loadedLevelName);
		Progress.levels.isTurnire = true;
		Load ("Shop");
		Tap ("Back");
		Host.Frames (120);
		Assert.Equal ("CarSelect", Application.loadedLevelName);
		Progress.game.activeLevelSelected = true;
		Load ("Shop");
		Tap ("Back");
		Host.Frames (120);
		Assert.Equal ("Levels", Application.loadedLevelName);
	}

	[Fact]
	public void FromTheMenuTheRacePlaysAndCreditsTheLastOpenLevelEvenTheBoss ()
	{
		// Levels 1 to 9 of pack 1 are open and 3 is set as active. Coming from the Menu, the race
		// loaded is 1_9, the last open level, and active_level ends as 9.
		for (int l = 1; l <= 9; l++)
			Progress.levels.Pack (1).Level (l).isOpen = true;
		Progress.levels.active_level = 3;
		Load ("Menu", 2);
		GameManager.instance.LoadLevel ("Shop");
		Host.Frames (100);
		Assert.Equal ("Shop", Application.loadedLevelName);
		Tap ("Play");
		Host.Frames (140);
		Assert.Equal ("1_9", Application.loadedLevelName);
		// RaceManager reads its level data, and the results credit, active_level
		Assert.Equal (9, Progress.levels.active_level);
	}
}
