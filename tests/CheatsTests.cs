// Job 16: the cheats window (GameCheats.Create) and what its buttons do.
using System;
using System.Linq;
using Lorvizo.DebugModule.DebugWindows;
using UnityEngine;
using Xunit;

public class CheatsTests : GameTest
{
	/// <summary>
	/// The energy cheat starts off and the last daily bonus is dated now, so no bonus is due when a
	/// test begins.
	/// </summary>
	public CheatsTests ()
	{
		GameEnergyLogic.instance.isDebug = false;
		Progress.game.lastCollectedDB = DateTime.Now;
		Load ("Menu", 2);
	}

	// Opens the window (as a later call does: shown again) and taps a button by its label.
	static void Cheat (string label)
	{
		// Create runs before every tap, so each cheat starts from an open window.
		GameCheats.Create ();
		Host.Frame ();
		Assert.True (Host.Tap (label));
		Host.Frames (2);
	}

	static void AssertReloaded (string scene)
	{
		// One frame puts the game in the Preloader scene, and 100 more bring it back to the given
		// scene.
		Host.Frame ();
		Assert.Equal ("Preloader", Application.loadedLevelName);
		Host.Frames (100);
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void WindowIsBuiltOnceAndShownAgain ()
	{
		GameCheats.Create ();
		Host.Frame ();
		Assert.Equal (24, GUI.labels.Count);
		Cheat ("Email");
		// Email closes the window: no labels remain.
		Assert.Empty (GUI.labels);
		Assert.True (Logged ("SendMail.EmailUs"));
		Cheat ("Levels");
		Assert.Equal (new[] { "Next", "Next 5", "All" }, GUI.labels);
		Assert.True (Host.Tap ("Next 5"));
		Host.Frame ();
		// Next 5 opens five levels past the first, up to 1_6 but not 1_7.
		Assert.True (Progress.levels.Pack (1).Level (6).isOpen);
		Assert.False (Progress.levels.Pack (1).Level (7).isOpen);
		Cheat ("Levels");
		Assert.False (ModalWindow.instance.HasWindow (2));
	}

	[Fact]
	public void DayBackMakesTheDailyBonusDueAndReloadsTheMenu ()
	{
		Assert.False (DailyBonus.isAvailable ());
		Cheat ("Add 1 Day");
		Assert.True (DailyBonus.isAvailable ());
		AssertReloaded ("Menu");
	}

	[Fact]
	public void StarsAndCupsAreAddedAndTheLevelsScreenReloaded ()
	{
		Load ("Levels", 2);
		Progress.levels.Pack (2).Level (3).isMissionWin = true;
		Cheat ("Add all start");
		// Levels 1 to 9 of packs 1 to 6 make 54 levels. 53 of them become complete and open; the
		// one left out is 2_3, which already had its star. Level 10 is not touched.
		var levels = Enumerable.Range (1, 6).SelectMany (p => Enumerable.Range (1, 9).Select (l => Progress.levels.Pack (p).Level (l)));
		Assert.All (levels, l => Assert.True (l.isMissionWin));
		// a level that had its star already is left as it was
		Assert.Equal (53, levels.Count (l => l.isComplete && l.isOpen));
		Assert.False (Progress.levels.Pack (1).Level (10).isMissionWin);
		AssertReloaded ("Levels");
		Cheat ("Add all cups");
		Assert.All (levels, l => Assert.True (l.isFirstPlace && l.isComplete));
		AssertReloaded ("Levels");
	}

	[Fact]
	public void CoinsEnergyRaceFinishAndNotification ()
	{
		int coins = Progress.game.currency;
		Cheat ("5k coins");
		Cheat ("50k coins");
		// 5,000 and 50,000 coins add 55,000.
		Assert.Equal (coins + 55000, Progress.game.currency);
		Cheat ("Energy On");
		// Energy On makes a race affordable and turns the debug flag on; the next tap turns the
		// flag off.
		Assert.True (GameEnergyLogic.instance.isEnoughForRace && GameEnergyLogic.instance.isDebug);
		Cheat ("Energy Off");	// the label names the next action
		Assert.False (GameEnergyLogic.instance.isDebug);

		Progress.levels.active_pack = 3;
		Progress.levels.active_level = 4;
		Load ("3_4", 2);
		Cheat ("Race Finish");
		var level = Progress.levels.Pack (3).Level (4);
		Assert.True (level.isOpen && level.isComplete && level.isFirstPlace && level.isMissionWin);
		Assert.Equal (200, RaceManager.instance.car.position.x);	// dropped onto the race's finish

		LocalNotification.scheduled.Clear ();
		Cheat ("Local Notification in 10sec");
		Assert.Equal (TimeSpan.FromSeconds (10), LocalNotification.scheduled [3]);
	}

	[Fact]
	public void AdButtonsReachTheirStandIns ()
	{
		Cheat ("ShowFyber");
		Assert.True (Logged ("IronSource.isRewardedVideoAvailable: no"));
		Assert.True (Logged ("RateUs.ShowToastNotification No video"));
		Cheat ("show adcolony");
		Assert.True (Logged ("AdColonyWrapper.PlayAdVideo"));
		Cheat ("show adcolony inter");
		Assert.True (Logged ("AdColonyWrapper.PlayAdInter"));
		// The count wants exact lines, so the RateUs line, which only contains "No video", is not
		// one of the two.
		Assert.Equal (2, Host.log.Count (l => l == "no video"));
	}
}
