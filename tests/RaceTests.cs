/*
 * Plays race scenes frame by frame through Host. Race sets the active pack and level on the save,
 * loads the scene named pack_level and, unless start is false, taps the briefing's Start and waits
 * out the countdown before returning RaceManager.instance. Touch, Drive and Hold act for the
 * player by sending trigger messages and button presses. The assertions follow pickups, flips,
 * turbo, kills, rockets and crashes into counters, labels, place and the saved progress, which
 * Fresh reads back after a finish.
 */
using System;
using System.Linq;
using SerializableClasses;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	// The race of pack/level on the save as set; with start, the briefing's Start and the countdown.
	static RaceManager Race (int pack, int level, bool start = true)
	{
		// The active pack and level are set before loading because the race reads its level data
		// from them.
		Progress.levels.active_pack = (byte)pack;
		Progress.levels.active_level = (byte)level;
		Load (pack + "_" + level, 2);
		if (start) {
			Host.Tap ("Start");
			// 190 frames is also the time from Resume to GO! and the Race state in the first test.
			Host.Frames (190);
		}
		return RaceManager.instance;
	}

	static InterfaceView View { get { return InterfaceModel.instance.view; } }

	// The player's car drives into the trigger of go.
	static void Touch (GameObject go)
	{
		// The message carries the player's own Collider2D, as physics would. The mine check shows
		// that a collider from any other object does not set off a trigger.
		Host.SendMessage (go, "OnTriggerEnter2D", RaceManager.instance.car.GetComponentInChildren<Collider2D> ());
	}

	// Runs frames, the player's car taking the pickups of a type it passes and firing every 20.
	static void Drive (int frames, Boosts.enBoost type)
	{
		for (int i = 0; i < frames; i++) {
			// Only pickups already behind the car are touched. FindObjectsOfType returns only
			// active objects, so a pickup hidden by collection is never touched twice.
			foreach (Boosts b in UnityEngine.Object.FindObjectsOfType<Boosts> ())
				if (b.type == type && b.transform.position.x < RaceManager.instance.car.position.x)
					Touch (b.gameObject);
			// Rocket is pressed on frames 0, 20, 40 and so on and released in between, so each
			// press is a new tap.
			Host.Press ("Rocket", i % 20 == 0);
			Host.Frame ();
		}
	}

	static void Hold (string button, int frames)
	{
		Host.Press (button, true);
		Host.Frames (frames);
		Host.Press (button, false);
	}

	[Fact]
	public void RaceStartsWithLevelCarsGhostAndCameraWaitsInBriefingThenCountsDown ()
	{
		Progress.game.activeCar = 4;
		PlayerPrefs.SetString ("2_9_4", "");
		RaceManager race = Race (2, 9, false);
		// carTransforms[0] is the player, so index 1 is the only rival here, the boss.
		Transform boss = race.carTransforms [1];
		Assert.Equal (LevelData.Mission.Kills, race.levelData.mission);
		Assert.Equal ("Car_Player_4(Clone)", race.car.name);
		Assert.Equal ("Car_Enemy_2_2(Clone)", boss.name);
		Assert.Equal (10, boss.position.x);		// dropped from 100 units above the start
		// The ghost stays hidden until the Race state begins.
		Assert.False (race.ghost.gameObject.activeSelf);
		// FORNUMBER has one child per car, and 2/2 puts the player behind the boss.
		Assert.Equal (2, View.FORNUMBER.transform.childCount);
		Assert.Equal ("2/2", View.placeLabel.text);
		Assert.Null (GameObject.Find ("Crate"));		// difficulty 1 drops Medium and Hard scenery
		Assert.Null (GameObject.Find ("CoinBoost5"));	// far from the camera
		Host.Frames (120);
		Assert.Equal (GameManager.gameState.ToDoList, GameManager.instance.currentState);
		Assert.Equal (new Vector3 (0, 0), race.car.position);	// fallen onto the ground

		// Pausing one frame after Start freezes the countdown, so 120 paused frames later it still
		// shows 3.
		Host.Tap ("Start");
		Host.Frame ();
		Host.Tap ("Pause");
		Host.Frames (120);
		Assert.Equal ("3", View.bonusMessageLabel.text);
		Host.Tap ("Resume");
		// 190 frames after Resume the countdown shows GO!, the state becomes Race and the ghost
		// appears.
		Host.Frames (190);
		Assert.Equal ("GO!", View.bonusMessageLabel.text);
		Assert.Equal (GameManager.gameState.Race, GameManager.instance.currentState);
		Assert.True (race.ghost.gameObject.activeSelf);
		Host.Frames (180);
		// After 180 race frames both cars have moved. The camera takes the car's x exactly,
		// Parallax_2 moves at half of it to two decimals, and CoinBoost5 has spawned near the
		// camera.
		Assert.True (race.car.position.x > 30 && boss.position.x > 40 && boss.position.y == 0);
		Assert.Equal (race.car.position.x, Camera.main.transform.position.x);
		Assert.Equal (race.car.position.x / 2, GameObject.Find ("Parallax_2").transform.position.x, 2);
		Assert.NotNull (GameObject.Find ("CoinBoost5"));
	}

	[Fact]
	public void PickupsFlipsTurboAndKillsChangeCountersLabelsCarAndPlace ()
	{
		RaceManager race = Race (1, 1);
		Car2DController car = race.carController;
		GameObject coin = GameObject.Find ("CoinBoost0");
		// One coin adds 5 both to the coin label and to the 20-coin mission counter, and the
		// pickup is hidden.
		Touch (coin);
		Assert.Equal ("5", View.coinsLabel.text);
		Assert.Equal ("5/20", View.missionLabel.text);
		Assert.False (coin.activeSelf);
		Touch (GameObject.Find ("NitroBoost1"));
		Touch (GameObject.Find ("RocketBoost2"));
		car.HealthModule.Damage (50);
		Touch (GameObject.Find ("HealthBoost3"));
		Assert.Equal (40, car.TurboModule.barrel.Value);
		Assert.Equal (2, car.WeaponModule.barrel.Value);
		Assert.Equal (90, car.HealthModule.Value);

		Hold ("Right", 125);			// a front flip
		Assert.Equal (1, race.flipsCount);
		Assert.Equal ("Flip", View.bonusMessageLabel.text);
		// The flip adds 20 turbo, taking it from 40 to 60, and a +20 label from LabelPool shows it
		// until it is hidden 60 frames later.
		Assert.Equal (60, car.TurboModule.barrel.Value);
		Text label = GameObject.Find ("LabelPool").GetComponentInChildren<Text> ();
		Assert.Equal ("+20", label.text);
		Host.Frames (60);
		Assert.False (label.gameObject.activeSelf);
		Assert.Equal (3, race.position);
		// Holding Turbo for 120 frames moves the car from 3rd to 2nd of 3.
		Hold ("Turbo", 120);
		Assert.Equal (2, race.position);
		Assert.Equal ("2/3", View.placeLabel.text);

		race.carTransforms [1].GetComponent<Car2DAIController> ().HealthModule.Damage (1000);	// the one behind
		// A kill is counted and shown as Kill, and the dead rival leaves the standings, so 2nd of
		// 3 becomes 2/2.
		Assert.Equal (1, race.enemiesKilled);
		Assert.Equal ("Kill", View.bonusMessageLabel.text);
		Assert.Equal ("2/2", View.placeLabel.text);
	}

	[Fact]
	public void FinishShowsResultsAndCreditsLevelCupChallengeAndGhost ()
	{
		// Level 2 is opened and the challenge flags are set so that the finish credits the level
		// and the daily kill challenge.
		Progress.levels.Pack (1).Level (2).isOpen = true;
		Progress.settings.chalengesStart = Progress.settings.StartDailt = Progress.settings.StartMissionsKils = true;
		RaceManager race = Race (1, 2);
		Touch (GameObject.Find ("CoinBoost0"));
		Drive (310, Boosts.enBoost.Rocket);		// two rockets at x = 45 kill the nearer rival
		Assert.Equal (1, race.enemiesKilled);
		Assert.Equal ("2/2", View.placeLabel.text);
		// The further 700 frames reach the finish. Place 1/1 shows that both rivals died on the
		// way, which the daily challenge counts as 2 kills.
		Drive (700, Boosts.enBoost.Rocket);
		Assert.True (View.ResultWindow.activeSelf);
		Assert.Equal ("Place 1/1, coins 5", View.resultLabel.text);

		// After the reread the level is complete with mission and first place, level 3 is open,
		// the one coin's 5 are banked and PlayerPrefs holds the 1_2_0 key.
		Fresh ();
		ProgressManager.LevelProgress level = Progress.levels.Pack (1).Level (2);
		Assert.True (level.isComplete && level.isMissionWin && level.isFirstPlace);
		Assert.True (Progress.levels.Pack (1).Level (3).isOpen);
		Assert.Equal (5, Progress.game.currency);
		Assert.Equal (2, Progress.settings.dailyChal [0].killEnemy);
		Assert.True (PlayerPrefs.HasKey ("1_2_0"));
	}

	[Fact]
	public void TournamentFinishOpensItsOwnNextLevelAndAFirstPlaceWinsIt ()
	{
		// Every rival of 5_1 dies at once, so 900 frames later the race has finished in first
		// place.
		foreach (Transform rival in Race (5, 1).carTransforms.Skip (1).ToList ())
			rival.GetComponent<Car2DAIController> ().HealthModule.Damage (1000);
		Host.Frames (900);
		Fresh ();
		// The tournament opens its own next level, 5_2, leaves 1_2 closed and records
		// TournamentWon.
		Assert.True (Progress.levels.Pack (5).Level (2).isOpen);
		Assert.False (Progress.levels.Pack (1).Level (2).isOpen);
		Assert.True (PlayerPrefs.HasKey ("TournamentWon"));
	}

	[Fact]
	public void TimeMissionIsLostWithoutTurboAndWonWithNitro ()
	{
		Race (1, 4);
		// The mission label shows the limit of 13 seconds.
		Assert.Equal ("13", View.missionLabel.text);
		Host.Frames (900);			// the 200 units take 13.7 s
		Assert.True (Logged ("RaceManager.OnLose"));
		Assert.Equal ("Race lost", View.resultLabel.text);
		Assert.False (Progress.levels.Pack (1).Level (4).isComplete);

		// On the second run, nitro fills the turbo and holding it for 120 frames brings the car in
		// within the limit, so the mission is won.
		Race (1, 4);
		Touch (GameObject.Find ("NitroBoost1"));
		Hold ("Turbo", 120);
		Host.Frames (800);
		Assert.StartsWith ("Place", View.resultLabel.text);
		Assert.True (Progress.levels.Pack (1).Level (4).isMissionWin);
	}

	[Fact]
	public void CoinsMissionIsWonByTheTracksCoins ()
	{
		Race (1, 1);
		// Collecting every coin on 1_1 gives 30 coins, which wins the 20-coin mission even in 3rd
		// place.
		Drive (1000, Boosts.enBoost.Coin);
		Assert.Equal ("Place 3/3, coins 30", View.resultLabel.text);
		Assert.True (Progress.levels.Pack (1).Level (1).isMissionWin);
	}

	[Fact]
	public void DeathOffersReviveAfterAWatchedVideoOrEndsTheRace ()
	{
		// a crash as the physics engine sends it to the car's body
		void Crash (Car2DController c) => Host.SendMessage (c.BodyObjects () [0], "OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2 (0, -1000) });
		Car2DController car = Race (1, 1).carController;
		// A -1000 impact kills the car at once: it is deactivated and the revive offer shows.
		Crash (car);
		Host.Frame ();
		Assert.False (car.gameObject.activeSelf);
		Assert.True (View.ReviveForUi.gameObject.activeSelf);
		// With no video available, Revive only logs it and leaves the car dead and the offer open.
		Host.Tap ("Revive");
		Host.Frames (2);
		Assert.True (Logged ("No video available"));
		Assert.False (car.gameObject.activeSelf);
		Assert.True (View.ReviveForUi.gameObject.activeSelf);
		car.transform.eulerAngles = new Vector3 (0, 0, 120);	// it died on its side
		Host.log.Clear ();
		IronSourceEvents.RaiseRewardedVideoAdRewarded (new IronSourcePlacement ());	// the network's video, watched late
		Host.Frames (2);
		// The late reward still revives the car. It is active again, turned from 120 degrees back
		// to identity, at full health, and the offer is closed.
		Assert.True (car.gameObject.activeSelf);
		Assert.Equal (Quaternion.identity, car.transform.rotation);
		Assert.False (Logged ("Error:"));
		Assert.Equal (car.maxHp, car.HealthModule.Value);
		Assert.False (View.ReviveForUi.gameObject.activeSelf);
		Crash (car);		// the revive is used up
		// The second death, 130 frames later, ends the race as lost without an offer.
		Host.Frames (130);
		Assert.False (View.ReviveForUi.gameObject.activeSelf);
		Assert.Equal ("Race lost", View.resultLabel.text);

		Crash (Race (1, 1).carController);
		Host.Frame ();
		// Declining with NoThanks ends the race the same way and leaves the level incomplete.
		Host.Tap ("NoThanks");
		Host.Frames (130);
		Assert.False (View.ReviveForUi.gameObject.activeSelf);
		Assert.Equal ("Race lost", View.resultLabel.text);
		Assert.False (Progress.levels.Pack (1).Level (1).isComplete);
	}

	[Fact]
	public void BossKilledUpdatesItsPacksAchievement ()
	{
		// Killing the 2_9 boss counts as a kill and raises VALIANT by 1; the message begins with a
		// space.
		Race (2, 9).carTransforms [1].GetComponent<Car2DAIController> ().HealthModule.Damage (1000);
		Assert.Equal (1, RaceManager.instance.enemiesKilled);
		Assert.True (Logged ("AchievementUpdate VALIANT 1"));
		Assert.Equal (" Boss killed", View.bonusMessageLabel.text);
	}

	[Fact]
	public void RocketFliesAtTargetLeavesFadingSmokeAndExplodesAtEndOfLife ()
	{
		RaceManager race = Race (1, 2);
		// The pickup arms the weapon, and a one-frame press fires exactly one rocket, aimed at
		// carTransforms[1].
		Touch (GameObject.Find ("RocketBoost2"));
		Host.Frame ();		// the rocket button lights up
		Hold ("Rocket", 1);
		Pool.FlyingRocket rocket = Pool.instance.rockets.Single ();
		Assert.Equal (race.carTransforms [1], rocket.transformTarget);
		float distance = Vector3.Distance (rocket.transform.position, rocket.transformTarget.position);
		Host.Frames (60);
		// Within 60 frames the rocket closes in by more than 20 units and leaves smoke sprites in
		// lst whose alpha is already below 1.
		Assert.True (Vector3.Distance (rocket.transform.position, rocket.transformTarget.position) < distance - 20);
		Assert.NotEmpty (Pool.instance.lst);
		Assert.True (Pool.instance.lst [0].sprite.color.a < 1);
		// 70 frames later its life is over: it is hidden and removed from rockets, and a
		// CarExplodion shows. 40 frames after that the smoke is gone.
		Host.Frames (70);
		Assert.False (rocket.transform.gameObject.activeSelf);
		Assert.Empty (Pool.instance.rockets);
		Assert.True (GameObject.Find ("CarExplodion(Clone)").activeSelf);
		Host.Frames (40);
		Assert.Empty (Pool.instance.lst);

		// With its target gone, the pickup's second rocket flies on along its heading.
		Hold ("Rocket", 1);
		rocket = Pool.instance.rockets.Single ();
		foreach (Transform rival in race.carTransforms.Skip (1))
			rival.gameObject.SetActive (false);
		// Both the rocket's stored rotation and its transform are set, so its heading is 30
		// degrees. With no target it keeps that heading to one decimal.
		rocket.rotation = rocket.transform.rotation = Quaternion.Euler (0, 0, 30);
		Host.Frames (30);
		Assert.Equal (30, rocket.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void DirtAndScrapsAppearAndFade ()
	{
		Race (1, 1, false);
		Host.Frame ();
		// The w1_brick dirt starts at this colour with full alpha. It then grows past scale 2.5
		// while fading and is hidden within 130 frames.
		Pool.ScrapDirt (Pool.Scraps.w1_brick, new Vector2 (5, 1), 45, 3, 1);
		tk2dSprite dirt = GameObject.Find ("dirt_01(Clone)").GetComponent<tk2dSprite> ();
		Assert.Equal (new Color (214 / 255f, 116 / 255f, 75 / 255f, 1), dirt.color);
		Host.Frames (30);
		Assert.True (dirt.color.a < 1 && dirt.scale.x > 2.5f);
		Host.Frames (100);
		Assert.False (dirt.gameObject.activeSelf);

		// A scrap launched at 90 degrees rises above 0.5 within 10 frames and is hidden after 40.
		GameObject scrap = Pool.Scrap (Pool.Scraps.scrap4, Vector2.zero, 90, 5, 0.5f);
		Host.Frames (10);
		Assert.True (scrap.activeSelf && scrap.transform.position.y > 0.5f);
		Host.Frames (30);
		Assert.False (scrap.activeSelf);
	}

	[Fact]
	public void SmallComponentsDoWhatTheirCodeSays ()
	{
		Progress.game.EsterEndTime = DateTime.UtcNow.AddDays (1);
		Race (1, 1, false);
		Host.Frames (5);
		GameObject egg = GameObject.Find ("EasterEgg"), debris = GameObject.Find ("Debris"), blast = GameObject.Find ("Mine").transform.GetChild (0).gameObject;
		// The end time is in the future while the scene loads and in the past when the egg is
		// enabled again, which switches the egg off.
		Progress.game.EsterEndTime = DateTime.UtcNow.AddSeconds (-1);
		egg.SetActive (false);
		egg.SetActive (true);
		Assert.False (egg.activeSelf);

		// Debris is hidden once the camera has gone past it.
		Assert.True (debris.activeSelf);
		RaceManager.instance.car.position = new Vector3 (20, 0);	// the camera passes it
		Host.Frames (4);
		Assert.False (debris.activeSelf);

		Assert.Equal (new Vector3 (200, 0), GameObject.Find ("FinishFlag").transform.position);
		Transform stone = GameObject.Find ("Stone").transform;
		// The Shadow sits half a unit below its stone.
		Assert.Equal (stone.position + Vector3.down * 0.5f, stone.GetComponent<Shadow> ().shadow.position);

		Assert.False (blast.activeSelf);
		// A coin's collider entering the mine leaves the blast off; only the player's car sets it
		// off.
		Host.SendMessage (blast.transform.parent.gameObject, "OnTriggerEnter2D", GameObject.Find ("CoinBoost0").GetComponent<Collider2D> ());
		Assert.False (blast.activeSelf);
		Touch (blast.transform.parent.gameObject);
		Assert.True (blast.activeSelf);
	}
}
