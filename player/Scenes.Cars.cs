// Car prefabs: Car_Player_N, Car_Enemy_<pack>_<id>, Rocket; a hull with a body sprite and two
// wheels, each wheel a solid circle with its own Rigidbody2D.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Car builds the hull every car shares. The root sits on the "Car" layer with a mass-10
	/// Rigidbody2D. A "Body" sprite holds three Detail sprites drawn over it (sortingOrder 1). Two
	/// wheels are drawn over both (sortingOrder 2). Callers add the controller and find "Body" by
	/// that name.
	/// </summary>
	static GameObject Car (string name)
	{
		GameObject car = Go (name);
		car.layer = LayerMask.NameToLayer ("Car");
		car.Add<Rigidbody2D> (r => r.mass = 10);
		GameObject body = Go ("Body", car.transform);
		body.Add<SpriteRenderer> ();
		for (int i = 0; i < 3; i++)
			Go ("Detail" + i, body.transform).Add<SpriteRenderer> (s => s.sortingOrder = 1);
		for (int i = 0; i < 2; i++) {
			GameObject wheel = Go (i == 0 ? "WheelBack" : "WheelFront", car.transform);
			wheel.layer = car.layer;
			// i == 0 gives WheelBack at local (-1, -0.5), and i == 1 gives WheelFront at (1,
			// -0.5), so the wheels sit 2 units apart, half a unit below the hull's center.
			wheel.transform.localPosition = new Vector3 (i == 0 ? -1 : 1, -0.5f);
			wheel.Add<CircleCollider2D> (c => c.radius = 0.4f);
			wheel.Add<Rigidbody2D> ();
			wheel.Add<SpriteRenderer> (s => s.sortingOrder = 2);
		}
		return car;
	}

	static GameObject Prefab_Car_Player (int n)
	{
		GameObject car = Car ("Car_Player_" + n);
		car.tag = "CarMain";
		car.Add<Car2DController> (c => {
			c.carIndex = n;
			// maxHp grows by 25 per car index: n = 0 gives 100 and n = 2 gives 150.
			c.maxHp = 100 + 25 * n;
			c.SkinerModule.BodySkin.BodySprites = car.transform.Find ("Body");
		});
		return car;
	}

	static GameObject Prefab_Car_Enemy (int pack, int id)
	{
		GameObject car = Car ("Car_Enemy_" + pack + "_" + id);
		car.Add<Car2DAIController> (c => {
			// An id of 2 marks the pack's boss, with 200 hp; any other id gets 60.
			c.boss = id == 2;
			c.maxHp = id == 2 ? 200 : 60;
			c.SkinerModule.BodySkin.BodySprites = car.transform.Find ("Body");
		});
		return car;
	}

	static GameObject Prefab_Rocket ()
	{
		GameObject rocket = Go ("Rocket");
		rocket.Add<SpriteRenderer> ();
		return rocket;
	}
}
