using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tilts the hull: Rotate(1) turns it counterclockwise (nose up), -1 clockwise, 0 holds it. The
/// direction holds until the next call. The computer keeps its car level.
/// </summary>
[System.Serializable]
public class Car2DSuspensionModuleBase : Car2DModuleBase
{
	public float spin = 180f;

	Rigidbody2D body;
	float rotate;
	bool ai;

	public void Init(Rigidbody2D body, List<Rigidbody2D> wheels)
	{
		this.body = body;
		car = body.gameObject;
	}

	public void InitAI(Rigidbody2D body, List<Rigidbody2D> wheels, int path)
	{
		Init(body, wheels);
		ai = true;
	}

	public void Rotate(float direction)
	{
		rotate = direction;
	}

	protected override void Step()
	{
		if (ai)
		{
			float z = body.transform.eulerAngles.z;
			rotate = Mathf.Clamp((z > 180 ? 360 - z : -z) / 30f, -1f, 1f);
		}
		body.angularVelocity = rotate * spin;
	}
}
