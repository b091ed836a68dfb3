using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's race car (Car_Player_N). Once Enabled it drives itself and applies the touch
/// controls (rotationUse, turboUse) each step. With GhostModule.Enabled set before Init it is a
/// ghost: only its skin and ghost modules are set up.
/// </summary>
public class Car2DController : MonoBehaviour
{
	/// <summary>
	/// N of Car_Player_N; the ghost record of a level is "pack_level_N".
	/// </summary>
	public int carIndex;
	public float maxHp = 100f;

	public Car2DEngineModuleBase EngineModule = new Car2DEngineModuleBase();
	public Car2DSuspensionModuleBase SuspensionModule = new Car2DSuspensionModuleBase();
	public Car2DHealthModuleBase HealthModule = new Car2DHealthModuleBase();
	public Car2DPowerModuleBase TurboModule = new Car2DPowerModuleBase();
	public Car2DWeaponModuleBase WeaponModule = new Car2DWeaponModuleBase();
	public Car2DGhostModuleBase GhostModule = new Car2DGhostModuleBase();
	public Car2DSkinerModule SkinerModule = new Car2DSkinerModule();

	/// <summary>
	/// Set by the touch controls: -1 tilts back (Left), 1 forward (Right).
	/// </summary>
	[HideInInspector]
	public float rotationUse;
	[HideInInspector]
	public bool turboUse;

	bool inited;
	bool isEnabled;

	// RaceManager defers Init in pack 5 and never calls it there.
	void Start()
	{
		Init();
	}

	public void Init()
	{
		if (inited)
			return;
		inited = true;
		List<Rigidbody2D> wheels = WheelsRigitbodies();
		List<Transform> wheelTransforms = new List<Transform>();
		foreach (Rigidbody2D wheel in wheels)
			wheelTransforms.Add(wheel.transform);
		SkinerModule.Init(0);
		GhostModule.Init(wheelTransforms, transform, ProgressManager.instance.levels.active_pack + "_" + ProgressManager.instance.levels.active_level + "_" + carIndex);
		if (GhostModule.Enabled)
			return;

		Rigidbody2D body = GetComponent<Rigidbody2D>();
		List<Rigidbody2D> bodies = new List<Rigidbody2D>(wheels);
		bodies.Insert(0, body);
		EngineModule.Init(wheels, gameObject);
		SuspensionModule.Init(body, wheels);
		TurboModule.Init(bodies);
		WeaponModule.Init(transform);
		HealthModule.MaxValue = maxHp;
		HealthModule.Value = maxHp;
		HealthModule.Init(SkinerModule.BodySkin.CheckBodyDetail, BodyObjects());
		HealthModule.Enabled = true;
	}

	/// <summary>
	/// Switches the driving modules; switching off (at the finish) stops the engine and saves the
	/// run as this level's ghost.
	/// </summary>
	public bool Enabled
	{
		get { return isEnabled; }
		set
		{
			isEnabled = value;
			EngineModule.Enabled = value;
			SuspensionModule.Enabled = value;
			TurboModule.Enabled = value;
			WeaponModule.Enabled = value;
			EngineModule.Move(value ? 1 : 0);
			if (!value)
				GhostModule.SaveRecord();
		}
	}

	void FixedUpdate()
	{
		if (!isEnabled)
			return;
		SuspensionModule.Rotate(-rotationUse);
		TurboModule.UsePower(turboUse);
	}

	public void Turbo(bool use = true)
	{
		TurboModule.UsePower(use);
	}

	public void Fire()
	{
		WeaponModule.Fire();
	}

	public void OnFlip(int dir)
	{
		RaceManager.instance.OnFlipAdd(dir);
	}

	public List<GameObject> BodyObjects()
	{
		return new List<GameObject> { SkinerModule.BodySkin.BodySprites.gameObject };
	}

	/// <summary>
	/// The wheels: solid circle colliders with their own Rigidbody2D.
	/// </summary>
	public List<Rigidbody2D> WheelsRigitbodies()
	{
		List<Rigidbody2D> wheels = new List<Rigidbody2D>();
		foreach (CircleCollider2D circle in GetComponentsInChildren<CircleCollider2D>())
		{
			if (!circle.isTrigger && circle.GetComponent<Rigidbody2D>() != null)
				wheels.Add(circle.GetComponent<Rigidbody2D>());
		}
		return wheels;
	}
}
