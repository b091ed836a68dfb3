using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A charge (turbo, jump) held in its barrel: while UsePower(true) holds and charge is left, each
/// step spends cost per second of it and pushes every body along direction. The computer spends
/// its charge as soon as it has some.
/// </summary>
[System.Serializable]
public class Car2DPowerModuleBase : Car2DModuleBase
{
	[System.Serializable]
	public class Barrel
	{
		public float Value;
	}

	public Barrel barrel = new Barrel();
	public Vector2 direction = Vector2.right;
	public float power = 30f;
	public float cost = 20f;

	List<Rigidbody2D> bodies;
	bool use;
	bool ai;

	/// <summary>
	/// bodies[0] is the hull.
	/// </summary>
	public void Init(List<Rigidbody2D> bodies)
	{
		this.bodies = bodies;
		car = bodies[0].gameObject;
	}

	public void InitAI(List<Rigidbody2D> bodies, int path)
	{
		Init(bodies);
		ai = true;
	}

	public void UsePower(bool use)
	{
		this.use = use;
	}

	public void Increase(float value)
	{
		barrel.Value += value;
	}

	protected override void Step()
	{
		if (!(use || ai) || barrel.Value <= 0)
			return;
		barrel.Value = Mathf.Max(barrel.Value - cost * Time.fixedDeltaTime, 0);
		foreach (Rigidbody2D body in bodies)
			body.AddForce(direction * power * body.mass);
	}
}
