/*
 * Checks what ProgressManager, reached through Progress, keeps in the save: the opening state, the
 * order in which OpenNextLevel unlocks packs and levels, and the daily bonus and per-race fuel.
 * Values asserted after Fresh are expected to be the ones written before it.
 */
using System;
using UnityEngine;
using Xunit;

// Progress, its save, the daily bonus and fuel.
public class ProgressTests : GameTest
{
	[Fact]
	public void SecondRunReadsWhatTheFirstSaved ()
	{
		var p = Progress;
		// A new save has only pack 1 and its first level open and active, with sound and music on
		// and car 0 owned and chosen.
		Assert.True (p.levels.Pack (1).isOpen && p.levels.Pack (1).Level (1).isOpen && !p.levels.Pack (1).Level (2).isOpen);
		Assert.Equal ((1, 1), (p.levels.active_pack, p.levels.active_level));
		Assert.True (p.settings.isSound && p.settings.isMusic && p.game.boughtCars [0] && p.game.activeCar == 0);
		// The changes are made while in Menu, and the move to CarSelect after them is expected to
		// carry them into the save.
		Load ("Menu", 40);
		p.OpenNextLevel ();
		p.settings.isMusic = false;
		Host.Tap ("Shop");
		Host.Frames (100);
		Assert.Equal ("CarSelect", Application.loadedLevelName);

		Fresh ();
		Load ("Menu", 40);
		// The 100 coins the first Menu visit paid as the daily bonus are kept, and the second
		// visit pays no more.
		Assert.Equal (100, Progress.game.currency);
		Assert.True (Progress.levels.Pack (1).Level (2).isOpen);
		Load ("MainPreloader", 2);
		// Music was switched off before the save, so it stays off after the reread; the static
		// flag is then set back on.
		Assert.False (Audio.isBackgroundMusicPlaying);
		Audio.musicEnabled = true;
	}

	[Fact]
	public void LevelsOpenInStoryOrder ()
	{
		var levels = Progress.levels;
		// 47 calls plus the first level make 48 open levels, all of packs 1 to 4. The 48th call
		// skips pack 5 and opens pack 6, which stays closed until OpenAllLevels.
		for (int i = 0; i < 47; i++)
			Progress.OpenNextLevel ();
		Assert.True (levels.Pack (4).Level (12).isOpen && !levels.Pack (6).isOpen);
		Progress.OpenNextLevel ();
		Assert.True (levels.Pack (6).isOpen && levels.Pack (6).Level (1).isOpen && !levels.Pack (5).isOpen);
		Assert.Equal (12, levels.GetLastAvailableLevelInPack (3));
		Assert.Equal ("37", Utilities.LastAvailableLevelGlobalString ());
		byte pack, level;
		levels.SetActiveLastAvailable (out pack, out level);
		// SetActiveLastAvailable returns the furthest open level and also makes it the active one.
		Assert.Equal ((6, 1, 6, 1), (pack, level, levels.active_pack, levels.active_level));
		Progress.OpenAllLevels ();
		Assert.True (levels.Pack (5).isOpen && levels.Pack (5).Level (12).isOpen);
	}

	[Fact]
	public void DailyBonusIsDueADayAfterCollectingAndFuelIsSpentPerRace ()
	{
		// 23 hours after collecting, the bonus is not yet due; 25 hours after, it is.
		DailyBonus.lastCollectedDB = DateTime.Now.AddHours (-23);
		Assert.False (DailyBonus.isAvailable ());
		DailyBonus.lastCollectedDB = DateTime.Now.AddHours (-25);
		Assert.True (DailyBonus.isAvailable ());

		var fuel = GameEnergyLogic.instance;
		// Each race takes one unit, so maxFuel races empty the tank.
		for (int i = 0; i < GameEnergyLogic.maxFuel; i++) {
			Assert.True (fuel.isEnoughForRace);
			fuel.GetFuelForRace ();
		}
		Assert.False (fuel.isEnoughForRace);
		// Showing the bonus window collects the bonus, which refills fuel and makes the bonus
		// unavailable again.
		DailyBonusCanvasModel.Show ();
		Assert.True (fuel.isEnoughForRace);
		Assert.False (DailyBonus.isAvailable ());
		// With isInfinite set, GetFuelForRace leaves fuel at 0 and a race is still allowed.
		Progress.game.fuel = 0;
		Progress.game.isInfinite = true;
		fuel.GetFuelForRace ();
		Assert.True (fuel.isEnoughForRace);
		Assert.Equal (0, Progress.game.fuel);
	}
}
