/*
 * The constructor loads every save part from PlayerPrefs, so the first read of instance does all
 * the reading; code then changes the public parts in place and writes them back through Save for
 * one part or SaveAll for all. Level state sits in nested arrays indexed by pack, then level, and
 * active_pack and active_level pick the entry that Pack() and Level() return. Opening levels
 * follows packOrder, so the tournament pack is reached last.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's progress. Each part is kept as JSON in PlayerPrefs under "progress_" + its SaveType
/// and read back when the instance is first used; a missing part starts fresh.
/// Packs and levels are 1-based: slot 0 of each array is unused (6 packs x 12 levels).
/// </summary>
public class ProgressManager : ProgressBase<ProgressManager>
{
	/// <summary>
	/// Each member's name is its key's suffix, for example Key(SaveType.Game) is "progress_Game";
	/// Part maps members to fields, and anything unmatched falls to cars.
	/// </summary>
	public enum SaveType { Levels, Review, Game, Settings, Tutorial, Facebook, Purchases, CarUpgrades }

	// Story order of the locations: pack 6 is the fifth one, pack 5 the tournament (see Preloader).
	static readonly byte[] packOrder = { 1, 2, 3, 4, 6, 5 };

	/// <summary>
	/// IncludeFields is needed because all saved data is public fields; IgnoreReadOnlyProperties
	/// keeps getter-only tutorRace and fb_id out of the JSON.
	/// </summary>
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

	public class LevelProgress
	{
		public bool isOpen, isComplete, isMissionWin, isFirstPlace;
	}

	public class PackProgress
	{
		public bool isOpen, packAnimed;
		/// <summary>
		/// 13 slots so levels 1 to 12 index directly; slot 0 is never opened.
		/// </summary>
		public LevelProgress[] _level = new LevelProgress[13];

		public PackProgress()
		{
			for (int l = 0; l < _level.Length; l++)
				_level[l] = new LevelProgress();
		}

		public LevelProgress Level(int level)
		{
			return _level[level];
		}

		public LevelProgress Level()
		{
			// Uses the active level index from the singleton, applied to this pack even when it is
			// not the active pack.
			return _level[instance.levels.active_level];
		}
	}

	public class Levels
	{
		public byte active_pack = 1, active_level = 1;
		public bool isTurnire;
		/// <summary>
		/// 7 slots for packs 1 to 6; slot 0 is unused.
		/// </summary>
		public PackProgress[] _pack = new PackProgress[7];

		public Levels()
		{
			for (int p = 0; p < _pack.Length; p++)
				_pack[p] = new PackProgress();
			_pack[1].isOpen = true;
			_pack[1]._level[1].isOpen = true;
		}

		public PackProgress Pack(int pack)
		{
			return _pack[pack];
		}

		public PackProgress Pack()
		{
			return _pack[active_pack];
		}

		public byte GetLastAvailableLevelInPack(int pack)
		{
			// Starts at 1, so a pack with nothing open still reports level 1; with levels 1 to 4
			// open it returns 4.
			byte last = 1;
			for (byte l = 1; l < _pack[pack]._level.Length; l++)
				if (_pack[pack]._level[l].isOpen)
					last = l;
			return last;
		}

		/// <summary>
		/// The last open level in story order, tournament left out; 0/0 when none is open.
		/// </summary>
		public void GetLastAvailable(out byte pack, out byte level)
		{
			pack = 0;
			level = 0;
			// A later open level in packOrder overwrites an earlier one: with pack 4 complete and
			// pack 6 level 2 open, the result is 6/2.
			foreach (byte p in packOrder)
				for (byte l = 1; l < _pack[p]._level.Length; l++)
					if (p != 5 && _pack[p]._level[l].isOpen)
					{
						pack = p;
						level = l;
					}
		}

		public void SetActiveLastAvailable(out byte pack, out byte level)
		{
			// When nothing is open, the active pack and level become 0, the unused slots.
			GetLastAvailable(out pack, out level);
			active_pack = pack;
			active_level = level;
		}
	}

	public class Review
	{
		public bool atLeastOnePurchase;
	}

	public class Statistics
	{
		public int totalKills, flipsDone;
	}

	public class Spiel
	{
		public bool isStarsCollected;
	}

	public class Game
	{
		public int currency, forLimited, RealActiveCar, losePodryad, activeCar;
		/// <summary>
		/// One entry per car, matching the five cars entries; only car 0 starts owned.
		/// </summary>
		public bool[] boughtCars = { true, false, false, false, false };
		public bool isInfinite, buy3gold, BonusCarAdded, activeLevelSelected, TurnireShowed, foundProgress, loseBoss;
		public DateTime EsterEndTime;
		public Statistics statistics = new Statistics();
		public Spiel spiel = new Spiel();
		public int fuel = GameEnergyLogic.maxFuel;
		public DateTime lastCollectedDB;
	}

	public class Challenge
	{
		public int collectedCoins, collectedCup, makeFlip, killEnemy;
	}

	public class Settings
	{
		public bool isSound = true, isMusic = true, isGhost = true;
		public string GDPRads;
		public bool chalengesStart, StartDailt, StartWeek, StartMonth, StartMissionsCoin, StartMissionsCups, StartMissionsFlips, StartMissionsKils;
		public int forDailyStart;
		/// <summary>
		/// Seven daily challenges, each a separate object.
		/// </summary>
		public Challenge[] dailyChal = { new Challenge(), new Challenge(), new Challenge(), new Challenge(), new Challenge(), new Challenge(), new Challenge() };
		public Challenge weekChal = new Challenge(), monthChal = new Challenge();
	}

	public class Tutorial
	{
		public int p_tutorShop, p_tutorRace;
		/// <summary>
		/// Derived from p_tutorRace, which is what gets saved.
		/// </summary>
		public int tutorRace { get { return p_tutorRace; } }
	}

	public class Facebook
	{
		public string p_fb_id;
		public int p_fb_freeSpin;
		public string fb_id { get { return p_fb_id; } }
	}

	public class CarUpgrades
	{
		public int engineActLev, armorActLev, nitroActLev, boughtAbsorbers, activeAbsorber, boughtWheels, activeWheel, boughtWeapons, activeWeapon, activeDecal;
		public int[] ramSkiner = { 1, 0, 0 };
		public bool[] boughtDecals = { true, false, false, false };
	}

	public Levels levels = new Levels();
	public Review review = new Review();
	public Game game = new Game();
	public Settings settings = new Settings();
	public Tutorial tutorial = new Tutorial();
	public Facebook facebook = new Facebook();
	public HashSet<string> purchases = new HashSet<string>();
	public CarUpgrades[] cars = { new CarUpgrades(), new CarUpgrades(), new CarUpgrades(), new CarUpgrades(), new CarUpgrades() };

	public ProgressManager()
	{
		// Car 1 comes with two of each part and car 4 at level 4 in everything
		// (UIShopModel.CheckUpgradesAchievements takes these off).
		CarUpgrades c = cars[1];
		// These defaults only survive when no CarUpgrades part is saved, since Load then replaces
		// the whole array.
		c.boughtAbsorbers = c.activeAbsorber = c.boughtWheels = c.activeWheel = c.boughtWeapons = c.activeWeapon = 2;
		c = cars[4];
		c.boughtAbsorbers = c.activeAbsorber = c.boughtWheels = c.activeWheel = c.boughtWeapons = c.activeWeapon = 4;
		c.engineActLev = c.armorActLev = c.nitroActLev = 4;

		levels = Load(SaveType.Levels, levels);
		review = Load(SaveType.Review, review);
		game = Load(SaveType.Game, game);
		settings = Load(SaveType.Settings, settings);
		tutorial = Load(SaveType.Tutorial, tutorial);
		facebook = Load(SaveType.Facebook, facebook);
		purchases = Load(SaveType.Purchases, purchases);
		cars = Load(SaveType.CarUpgrades, cars);
		// Set after loading, so it reflects whether a Game part exists and overrides any saved
		// value.
		game.foundProgress = PlayerPrefs.HasKey(Key(SaveType.Game));
	}

	static string Key(SaveType type)
	{
		return "progress_" + type;
	}

	/// <summary>
	/// Without a saved key the given fresh object is kept; otherwise it is discarded for the
	/// deserialized one.
	/// </summary>
	static T Load<T>(SaveType type, T fresh)
	{
		if (!PlayerPrefs.HasKey(Key(type)))
			return fresh;
		return JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(Key(type)), json);
	}

	object Part(SaveType type)
	{
		switch (type)
		{
		case SaveType.Levels: return levels;
		case SaveType.Review: return review;
		case SaveType.Game: return game;
		case SaveType.Settings: return settings;
		case SaveType.Tutorial: return tutorial;
		case SaveType.Facebook: return facebook;
		case SaveType.Purchases: return purchases;
		default: return cars;
		}
	}

	public void Save(SaveType type)
	{
		object part = Part(type);
		// Serializes with the runtime type so nested fields of the part are written.
		PlayerPrefs.SetString(Key(type), JsonSerializer.Serialize(part, part.GetType(), json));
	}

	public static void SaveAll()
	{
		foreach (SaveType type in Enum.GetValues(typeof(SaveType)))
			instance.Save(type);
		// Save only writes PlayerPrefs in memory; this call flushes all parts to storage.
		PlayerPrefs.Save();
	}

	public void OpenAllLevels()
	{
		// Opens the tournament pack 5 too, unlike GetLastAvailable, which skips it.
		for (int p = 1; p < levels._pack.Length; p++)
		{
			levels._pack[p].isOpen = true;
			for (int l = 1; l < levels._pack[p]._level.Length; l++)
				levels._pack[p]._level[l].isOpen = true;
		}
		Save(SaveType.Levels);
	}

	/// <summary>
	/// Opens the first locked level in story order, and its pack.
	/// </summary>
	public void OpenNextLevel()
	{
		// With pack 1 fully open and pack 2 closed, this opens pack 2 and its level 1; when every
		// level is open, nothing changes and nothing is saved.
		foreach (byte p in packOrder)
			for (int l = 1; l < levels._pack[p]._level.Length; l++)
				if (!levels._pack[p]._level[l].isOpen)
				{
					levels._pack[p].isOpen = true;
					levels._pack[p]._level[l].isOpen = true;
					Save(SaveType.Levels);
					return;
				}
	}
}
