/*
 * Car tests load a scene and feed input through Host: axes, held keys, touch presses, taps, clicks
 * and trigger messages. They step frames at 1/60 s and check bodies, module barrels, PlayerPrefs
 * and scene objects. Race starts a numbered level and waits out its countdown. The ghost tests
 * save a run, call Fresh and load again to see it replayed. Dispose fails any test whose log holds
 * "Error:".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests : GameTest, System.IDisposable
{
	static T Find<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>
	/// Sends OnTriggerEnter2D to the object named at, passing the collider of the object named car,
	/// as a trigger contact would; this lets a car cross the Finish without driving there.
	/// </summary>
	static void Trigger (string at, string car)
	{
		Host.SendMessage (GameObject.Find (at), "OnTriggerEnter2D", Find<Collider2D> (car));
	}

	/// <summary>
	/// CarTests lists IDisposable again, so the interface maps to this new method and xUnit calls
	/// it. base.Dispose deletes the save folder first, so the folder goes even when the log check
	/// below fails.
	/// </summary>
	public new void Dispose ()
	{
		base.Dispose ();
		Assert.False (Logged ("Error:"), string.Join ("\n", Host.log));
	}

	[Fact]
	public void KeyboardCarDrivesItsModules ()
	{
		Load ("CarExample", 2);
		var car = Find<Car2DControllerExample> ("Car");
		var body = car.GetComponent<Rigidbody2D> ();

		Host.SetAxis ("Vertical", 1);
		Host.Frames (30);
		float speed = body.velocity.x;
		Assert.True (speed > 5 && car.transform.position.x > 1);
		Host.SetAxis ("Vertical", 0);
		// With the throttle off and the tilt on, the car loses speed. An angle between 300 and 360
		// degrees means it leaned clockwise by up to 60.
		Host.SetAxis ("Horizontal", 1);
		Host.Frames (10);
		Assert.True (body.velocity.x < speed);
		Assert.InRange (car.transform.eulerAngles.z, 300, 360);

		// Let go: one 0 stops the tilt, and no more are sent.
		Host.SetAxis ("Horizontal", 0);
		Host.Frame ();
		Assert.Equal (0, body.angularVelocity);
		// After that single 0, a tilt started by a direct Rotate(1) is left alone: it still spins
		// counter-clockwise five frames later.
		car.Rotate (1);
		Host.Frames (5);
		Assert.True (body.angularVelocity > 0);

		Host.HoldKey (KeyCode.LeftShift, true);
		Host.Frames (30);
		float turbo = car.TurboModule.barrel.Value;
		Assert.Equal (40, turbo, 3);
		Host.HoldKey (KeyCode.LeftShift, false);
		Host.Frames (5);
		Assert.Equal (turbo, car.TurboModule.barrel.Value, 3);

		// Held for ten frames, Space jumps once; the car comes back down.
		Host.HoldKey (KeyCode.Space, true);
		Host.Frames (10);
		// The expected value is 10 less one frame's share of cost (cost/60). The cost is taken
		// once, though Space was held for ten frames.
		Assert.Equal (10 - car.JumpModule.cost / 60, car.JumpModule.barrel.Value, 3);
		Assert.True (car.transform.position.y > 0.5f);
		Host.Frames (60);
		Assert.Equal (0, car.transform.position.y);
		Assert.Equal (new Vector3 (1, -0.5f), car.transform.Find ("WheelFront").localPosition);	// the wheel moves with it
	}

	[Fact]
	public void ExampleCarsRocketFliesAheadAndBurstsAtTheEndOfItsLife ()
	{
		Load ("CarExample", 2);
		Host.PressKey (KeyCode.X);
		Host.Frame ();
		Assert.Equal (4, Find<Car2DControllerExample> ("Car").WeaponModule.barrel.Value);
		Transform rocket = GameObject.Find ("Rocket(Clone)").transform;
		Vector3 start = rocket.position;
		Host.Frames (60);
		Assert.True (rocket.position.x > start.x + 20);
		Assert.Equal (start.y, rocket.position.y, 3);
		Host.Frames (70);
		// By 130 frames after firing, the rocket has been switched off and its explosion is shown
		// and heard.
		Assert.False (rocket.gameObject.activeSelf);
		Assert.True (GameObject.Find ("CarExplodion(Clone)").activeSelf);
		Assert.True (Audio.IsSoundPlaying ("car_explosion"));
	}

	[Fact]
	public void GhostSavedOnceAtTheFinishThenReplayedUpToIt ()
	{
		Load ("CarExample", 2);
		Host.SetAxis ("Vertical", 1);
		Host.Frames (30);
		float mid = GameObject.Find ("Car").transform.position.x;
		Host.Frames (30);
		Trigger ("Finish", "Car");
		string saved = PlayerPrefs.GetString ("1_0_0");
		Host.Frames (10);
		// 62/60 s is the two load frames plus the 60 driving frames. The ten frames after the
		// finish add nothing, so the clock stopped at the finish.
		Assert.Equal (62 / 60f, float.Parse (GUI.labels.Single ()), 3);	// the clock: one frame's time a frame
		Trigger ("Finish", "Car");
		Assert.Equal (saved, PlayerPrefs.GetString ("1_0_0"));
		Assert.Equal (Vector3.zero, GameObject.Find ("GhostCar").transform.position);

		// Fresh drops memory and reads the save back, so the reload finds the run saved above. No
		// throttle is set this time, so the car stays at x = 0.
		Fresh ();
		Load ("CarExample", 2);
		Transform ghost = GameObject.Find ("GhostCar").transform;
		Host.Frames (30);
		Assert.Equal (mid, ghost.position.x, 3);
		Assert.Equal (0, GameObject.Find ("Car").transform.position.x);
		// Once the ghost itself reaches the Finish it stops: 30 frames later it is still at mid.
		Trigger ("Finish", "GhostCar");
		Host.Frames (30);
		Assert.Equal (mid, ghost.position.x, 3);
	}

	[Fact]
	public void AIExampleDrivesThroughItsModules ()
	{
		Load ("AIExample", 1);
		Transform car = GameObject.Find ("AICar").transform;
		// Started 20 degrees off level, the AI car drives on, spends turbo and levels itself to
		// within a degree. DeltaAngle turns 359, for example, into -1.
		car.eulerAngles = new Vector3 (0, 0, 20);
		Host.Frames (60);
		Assert.True (car.position.x > 5);
		Assert.True (car.GetComponent<AIControllerExample> ().TurboModule.barrel.Value < 50);
		Assert.InRange (Mathf.DeltaAngle (0, car.eulerAngles.z), -1, 1);
	}

	[Fact]
	public void CameraFollowsCarMainAndClickedBricksFallAway ()
	{
		Load ("CarExample", 2);
		Transform car = GameObject.Find ("Car").transform;

		Host.SetAxis ("Vertical", 1);
		Host.Frames (30);
		Assert.Equal (new Vector3 (car.position.x, car.position.y, -10), Camera.main.transform.position);

		// A click 100 pixels right of the screen centre drops a brick one world unit right of the
		// camera.
		Host.Click (new Vector3 (Screen.width / 2 + 100, Screen.height / 2));
		Host.Frame ();
		GameObject brick = GameObject.Find ("Brick(Clone)");
		Assert.Equal (Camera.main.transform.position.x + 1, brick.transform.position.x, 3);
		// The brick is still there 290 frames after the click and destroyed by 300; == null holds
		// for a destroyed Unity object.
		Host.Frames (290);
		Assert.True (brick != null);
		Host.Frames (10);
		Assert.True (brick == null);
	}

	// The race of pack/level, started (the briefing's Start, the countdown).
	static RaceManager Race (int pack, int level)
	{
		// The save's active pack and level are pointed at the race before its scene is loaded. The
		// scene is named pack_level, for example 1_1 for Race(1, 1).
		Progress.levels.active_pack = (byte)pack;
		Progress.levels.active_level = (byte)level;
		Load (pack + "_" + level, 2);
		Host.Tap ("Start");
		Host.Frames (190);
		return RaceManager.instance;
	}

	[Fact]
	public void TouchButtonsTiltBoostAndFireByCharge ()
	{
		Car2DController car = Race (1, 1).carController;
		var cm = Object.FindObjectOfType<ControllsMessenger> ();
		var body = car.GetComponent<Rigidbody2D> ();
		car.TurboModule.barrel.Value = 1.5f;
		car.WeaponModule.barrel.Value = 2;
		car.WeaponModule.Increase (0, false);

		// Left gives a positive (counter-clockwise) spin and Right a negative one; letting go sets
		// the spin back to 0.
		Host.Press ("Left", true);
		Host.Frame ();
		Assert.True (body.angularVelocity > 0);
		Host.Press ("Left", false);
		Host.Frame ();
		Assert.Equal (0, body.angularVelocity);
		Host.Press ("Right", true);
		Host.Frame ();
		Assert.True (body.angularVelocity < 0);
		Host.Press ("Right", false);

		// Turbo: the held button boosts on below one charge while the others go dark.
		Host.Press ("Turbo", true);
		Host.Frames (3);
		Assert.True (car.TurboModule.barrel.Value < 1);
		Assert.Equal (IGUIControllsButton.State.Pressed, cm.buttonsTurbo [0].state);
		Assert.Equal (IGUIControllsButton.State.Disabled, cm.buttonsTurbo [3].state);
		Host.Frames (3);
		Assert.Equal (0, car.TurboModule.barrel.Value);
		Host.Press ("Turbo", false);
		Host.Frame ();
		Assert.All (cm.buttonsTurbo, b => Assert.False (b._enabled));
		car.TurboModule.Increase (5);
		Host.Frames (4);
		Assert.All (cm.buttonsTurbo, b => Assert.True (b._enabled));
		Host.Press ("Turbo", true);
		Host.Frames (3);
		// From 5 charges, three held frames leave exactly 4, and the barrel stays at 4 after
		// release.
		Assert.Equal (4, car.TurboModule.barrel.Value, 3);
		Host.Press ("Turbo", false);
		Host.Frames (3);
		Assert.Equal (4, car.TurboModule.barrel.Value, 3);
		// let go while the car is switched off (a death, a finish): no tilt or boost once it is back on
		Host.Press ("Left", true);
		Host.Press ("Turbo", true);
		Host.Frame ();
		car.Enabled = false;
		Host.Press ("Left", false);
		Host.Press ("Turbo", false);
		car.Enabled = true;
		float charge = car.TurboModule.barrel.Value;
		Host.Frames (3);
		Assert.Equal (0, body.angularVelocity);
		Assert.Equal (charge, car.TurboModule.barrel.Value, 3);

		// Rockets: one per press; dark when the barrel is empty, lit again as it refills.
		Host.Press ("Rocket", true);
		Host.Frames (5);
		Assert.Equal (1, car.WeaponModule.barrel.Value);
		Host.Press ("Rocket", false);
		Host.Frame ();
		// A press and a release in the same frame still fire a rocket, which empties the barrel.
		Host.Press ("Rocket", true);
		Host.Press ("Rocket", false);
		Host.Frames (4);
		Assert.Equal (2, Pool.instance.rockets.Count);
		Assert.All (cm.buttonsRocket, b => Assert.Equal (IGUIControllsButton.State.Disabled, b.state));
		car.WeaponModule.Increase (1, false);
		Host.Frames (4);
		Assert.All (cm.buttonsRocket, b => Assert.True (b._enabled));
		Host.Press ("Rocket", true);
		Assert.Equal (3, Pool.instance.rockets.Count);
	}

	[Fact]
	public void RivalsRaceAtTheirLevelsDifficulty ()
	{
		RaceManager race = Race (1, 1);		// rivals "0_1,1_2": difficulty 0 and 1
		Host.Frames (300);
		foreach (int i in new[] { 1, 2 }) {
			var rival = race.carTransforms [i].GetComponent<Car2DAIController> ();
			// Rival i drives at 15 × (1 + 0.1 × difficulty), checked to one decimal: 15 for rival
			// 1 at difficulty 0 and 16.5 for rival 2 at difficulty 1. Both have no turbo left.
			Assert.Equal (15 * (1 + 0.1f * (i - 1)), rival.GetComponent<Rigidbody2D> ().velocity.x, 1);
			Assert.Equal (0, rival.TurboModule.barrel.Value);
		}
	}

	[Fact]
	public void RaceFinishedWithGhostsOnReplaysAsTheNextRacesGhost ()
	{
		Race (1, 1);
		Host.Frames (900);
		Assert.True (PlayerPrefs.HasKey ("1_1_0"));
		Fresh ();
		RaceManager race = Race (1, 1);
		Host.Frames (100);
		Assert.True (race.ghost.position.x > 10);
		// The ghost sits exactly on the car, so it replays the saved run in step with this
		// identical one.
		Assert.Equal (race.car.position, race.ghost.position);
	}

	[Fact]
	public void TournamentCarInitsItselfBeforeTheRace ()
	{
		Car2DController car = Race (5, 1).carController;
		Host.Frames (60);
		// The tournament car drives without any set-up from the test, and heavy damage switches it
		// off on the next frame.
		Assert.True (car.transform.position.x > 5);
		car.HealthModule.Damage (1000);
		Host.Frame ();
		Assert.False (car.gameObject.activeSelf);
	}
}
