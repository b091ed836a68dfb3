using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drives the hull toward speed times the Move direction and rolls the wheels with it. Move
/// holds until the next call; Break holds the car where it is along the track (it may still fall),
/// set before Init or after.
/// </summary>
[System.Serializable]
public class Car2DEngineModuleBase : Car2DModuleBase
{
	public float speed = 15f;
	public float acceleration = 2f;

	List<Rigidbody2D> wheels;
	Rigidbody2D body;
	float move;
	bool brake;

	public void Init(List<Rigidbody2D> wheels, GameObject car)
	{
		this.wheels = wheels;
		this.car = car;
		body = car.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// The computer keeps the gas down on its path.
	/// </summary>
	public void InitAI(List<Rigidbody2D> wheels, int path)
	{
		Init(wheels, wheels[0].transform.root.gameObject);
		move = 1;
	}

	public void Move(float direction)
	{
		move = direction;
	}

	public void Break(bool use)
	{
		brake = use;
	}

	protected override void Step()
	{
		if (brake)
			body.velocity = new Vector2(0, body.velocity.y);
		else
			body.AddForce(new Vector2((move * speed - body.velocity.x) * acceleration * body.mass, 0));
		foreach (Rigidbody2D wheel in wheels)
			wheel.angularVelocity = -body.velocity.x * 100;
	}
}
