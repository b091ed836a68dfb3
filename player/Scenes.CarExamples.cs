// The car kit's example scenes: "CarExample" (the keyboard car, its ghost, a finish, a camera, brick
// clicks and an explosion) and "AIExample" (a computer-driven car); and the Brick prefab.
using UnityEngine;

public static partial class Scenes
{
	static void CarExample ()
	{
		Go ("Main Camera", tag: "MainCamera").Add<Camera> ().gameObject.Add<CameraFollowExample> ();
		GameObject car = ExampleCar ("Car", true);
		car.tag = "CarMain";
		ExampleCar ("GhostCar", false);
		GameObject finish = Go ("Finish");
		finish.transform.position = new Vector3 (60, 0);
		finish.Add<BoxCollider2D> (c => { c.isTrigger = true; c.size = new Vector2 (1, 50); });
		finish.Add<SpeedTestExample> ();
		Go ("Clickspawn").Add<Clickspawn> (c => c.Brick = Resources.Load<GameObject> ("Brick"));
		GameObject explosion = Go ("Explosion");
		explosion.transform.position = new Vector3 (30, 0);
		explosion.Add<BoxCollider2D> (c => c.isTrigger = true);
		explosion.Add<Explosion> (e => e.ParticleObj = Go ("Particles", explosion.transform));
	}

	static void AIExample ()
	{
		GameObject car = Car ("AICar");
		car.Add<BoxCollider2D> ();
		car.Add<AIControllerExample> (c => c.TurboModule.barrel.Value = 50);
	}

	// A car of the kit: hull (collider) and wheels on the "Car" layer, turbo, jump and rockets.
	static GameObject ExampleCar (string name, bool writeGhost)
	{
		GameObject car = Car (name);
		car.Add<BoxCollider2D> ();
		car.Add<Car2DControllerExample> (c => {
			c.WriteGhost = writeGhost;
			c.SkinerModule.BodySkin.BodySprites = car.transform.Find ("Body");
			c.TurboModule.barrel.Value = 50;
			c.JumpModule.barrel.Value = 10;
			c.JumpModule.direction = Vector2.up;
			c.JumpModule.power = 300;
			c.WeaponModule.barrel.Value = 5;
		});
		foreach (Transform part in car.transform)
			part.gameObject.layer = car.layer;
		return car;
	}

	static GameObject Prefab_Brick ()
	{
		GameObject brick = Go ("Brick");
		brick.Add<SpriteRenderer> ();
		brick.Add<BoxCollider2D> ();
		brick.Add<Rigidbody2D> ();
		return brick;
	}
}
