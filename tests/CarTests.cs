using UnityEngine;
using Xunit;

public class CarTests : GameTest, System.IDisposable
{
	static T Find<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }

	static void Trigger (string at, string car)
	{
		Host.SendMessage (GameObject.Find (at), "OnTriggerEnter2D", Find<Collider2D> (car));
	}

	// A Pool that holds the fired rockets; disabled, as steering them needs a race.
	static Pool RocketPool ()
	{
		return Go ("Pool").Add<Pool> (p => p.enabled = false);
	}

	static GameObject Go (string name) { return new GameObject (name); }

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
		Host.SetAxis ("Horizontal", 1);
		Host.Frames (10);
		Assert.True (body.velocity.x < speed);
		Assert.InRange (car.transform.eulerAngles.z, 300, 360);

		// Let go: one 0 stops the tilt, and no more are sent.
		Host.SetAxis ("Horizontal", 0);
		Host.Frame ();
		Assert.Equal (0, body.angularVelocity);
		car.Rotate (1);
		Host.Frames (5);
		Assert.True (body.angularVelocity > 0);

		Host.HoldKey (KeyCode.LeftShift, true);
		Host.Frames (30);
		float turbo = car.TurboModule.barrel.Value;
		Assert.InRange (turbo, 30, 41);
		Host.HoldKey (KeyCode.LeftShift, false);
		Host.Frames (5);
		Assert.Equal (turbo, car.TurboModule.barrel.Value, 3);

		// Held for ten frames, Space jumps once.
		Host.HoldKey (KeyCode.Space, true);
		Host.Frames (10);
		Assert.Equal (10 - car.JumpModule.cost / 60, car.JumpModule.barrel.Value, 3);
		Assert.True (body.velocity.y > 4);

		Pool pool = RocketPool ();
		car.WeaponModule.barrel.Value = 1;
		Host.PressKey (KeyCode.X);
		Host.Frame ();
		Assert.Equal (0, car.WeaponModule.barrel.Value);
		Assert.Single (pool.rockets);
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
		Trigger ("Finish", "Car");
		Assert.Equal (saved, PlayerPrefs.GetString ("1_0_0"));
		Assert.Equal (Vector3.zero, GameObject.Find ("GhostCar").transform.position);

		Fresh ();
		Load ("CarExample", 2);
		Transform ghost = GameObject.Find ("GhostCar").transform;
		Host.Frames (30);
		Assert.Equal (mid, ghost.position.x, 3);
		Assert.Equal (0, GameObject.Find ("Car").transform.position.x);
		Trigger ("Finish", "GhostCar");
		Host.Frames (30);
		Assert.Equal (mid, ghost.position.x, 3);
	}

	[Fact]
	public void AIExampleDrivesThroughItsModules ()
	{
		Load ("AIExample", 1);
		Transform car = GameObject.Find ("AICar").transform;
		car.eulerAngles = new Vector3 (0, 0, 20);
		Host.Frames (60);
		Assert.True (car.position.x > 5);
		Assert.True (car.GetComponent<AIControllerExample> ().TurboModule.barrel.Value < 50);
		Assert.InRange (Mathf.DeltaAngle (0, car.eulerAngles.z), -1, 1);
	}

	[Fact]
	public void CameraFollowsCarMainBricksFallAwayExplosionShows ()
	{
		Load ("CarExample", 2);
		Transform car = GameObject.Find ("Car").transform;
		GameObject particles = GameObject.Find ("Explosion").transform.Find ("Particles").gameObject;
		Assert.False (particles.activeSelf);

		Host.SetAxis ("Vertical", 1);
		Host.Frames (30);
		Assert.Equal (new Vector3 (car.position.x, car.position.y, -10), Camera.main.transform.position);

		Host.Click (new Vector3 (Screen.width / 2 + 100, Screen.height / 2));
		Host.Frame ();
		GameObject brick = GameObject.Find ("Brick(Clone)");
		Assert.Equal (Camera.main.transform.position.x + 1, brick.transform.position.x, 3);
		Host.Frames (290);
		Assert.True (brick != null);
		Host.Frames (10);
		Assert.True (brick == null);

		Trigger ("Explosion", "Finish");
		Assert.False (particles.activeSelf);
		Trigger ("Explosion", "Car");
		Assert.True (particles.activeSelf);
	}

	// The race's car as the touch controls find it (RaceManager.carController), the race not run.
	static Car2DController RaceCar ()
	{
		var car = Object.Instantiate (Resources.Load<GameObject> ("Car_Player_0")).GetComponent<Car2DController> ();
		car.Init ();
		car.Enabled = true;
		Go ("RaceManager").Add<RaceManager> (r => { r.enabled = false; r.carController = car; });
		Time.timeScale = 1;
		return car;
	}

	static IGUIControllsButton[] Buttons (string name, int n)
	{
		var b = new IGUIControllsButton[n];
		for (int i = 0; i < n; i++)
			b [i] = Go (n == 4 ? name + i : name).Add<IGUIControllsButton> ();
		return b;
	}

	[Fact]
	public void TouchButtonsTiltBoostAndFireByCharge ()
	{
		Car2DController car = RaceCar ();
		Pool pool = RocketPool ();
		car.TurboModule.barrel.Value = 1.5f;
		car.WeaponModule.barrel.Value = 2;
		var cm = Go ("ControllsMessenger").Add<ControllsMessenger> (c => {
			c.buttonsTurbo = Buttons ("Turbo", 4);
			c.buttonsRocket = Buttons ("Rocket", 4);
			c.rotateLeft = Buttons ("Left", 3);
			c.rotateRight = Buttons ("Right", 3);
		});
		Host.Frame ();
		var body = car.GetComponent<Rigidbody2D> ();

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
		Host.Press ("Turbo0", true);
		Host.Frames (3);
		Assert.True (car.TurboModule.barrel.Value < 1);
		Assert.Equal (IGUIControllsButton.State.Pressed, cm.buttonsTurbo [0].state);
		Assert.Equal (IGUIControllsButton.State.Disabled, cm.buttonsTurbo [3].state);
		Host.Frames (3);
		Assert.Equal (0, car.TurboModule.barrel.Value);
		Host.Press ("Turbo0", false);
		Host.Frame ();
		Assert.All (cm.buttonsTurbo, b => Assert.False (b._enabled));
		car.TurboModule.Increase (5);
		Host.Frames (4);
		Assert.All (cm.buttonsTurbo, b => Assert.True (b._enabled));
		Host.Press ("Turbo1", true);
		Host.Frames (3);
		Assert.Equal (4, car.TurboModule.barrel.Value, 3);
		Host.Press ("Turbo1", false);
		Host.Frames (3);
		Assert.Equal (4, car.TurboModule.barrel.Value, 3);

		// Rockets: one per press; dark when the barrel is empty, lit again as it refills.
		Host.Press ("Rocket0", true);
		Host.Frames (5);
		Assert.Equal (1, car.WeaponModule.barrel.Value);
		Host.Press ("Rocket0", false);
		Host.Frame ();
		Host.Press ("Rocket1", true);
		Host.Press ("Rocket1", false);
		Host.Frames (4);
		Assert.Equal (2, pool.rockets.Count);
		Assert.All (cm.buttonsRocket, b => Assert.Equal (IGUIControllsButton.State.Disabled, b.state));
		car.WeaponModule.Increase (1, false);
		Host.Frames (4);
		Assert.All (cm.buttonsRocket, b => Assert.True (b._enabled));
		Host.Press ("Rocket2", true);
		Assert.Equal (3, pool.rockets.Count);
	}
}
