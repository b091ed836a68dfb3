using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A rival (Car_Enemy_pack_id): drives itself through its AI modules, held until the race runs.
/// Its death is reported to RaceManager.
/// </summary>
public class Car2DAIController : MonoBehaviour
{
	/// <summary>
	/// The level's boss: its death counts as a boss kill.
	/// </summary>
	public bool boss;
	public float maxHp = 100f;

	public Car2DEngineModuleBase EngineModule = new Car2DEngineModuleBase();
	public Car2DSuspensionModuleBase SuspensionModule = new Car2DSuspensionModuleBase();
	public Car2DPowerModuleBase TurboModule = new Car2DPowerModuleBase();
	public Car2DHealthModuleBase HealthModule = new Car2DHealthModuleBase();
	public Car2DSkinerModule SkinerModule = new Car2DSkinerModule();

	public void Init()
	{
		List<Rigidbody2D> wheels = new List<Rigidbody2D>();
		foreach (CircleCollider2D circle in GetComponentsInChildren<CircleCollider2D>())
		{
			if (!circle.isTrigger && circle.GetComponent<Rigidbody2D>() != null)
				wheels.Add(circle.GetComponent<Rigidbody2D>());
		}
		List<Rigidbody2D> bodies = new List<Rigidbody2D>(wheels);
		bodies.Insert(0, GetComponent<Rigidbody2D>());

		SkinerModule.Init(0);
		EngineModule.InitAI(wheels, path: 1);
		SuspensionModule.InitAI(GetComponent<Rigidbody2D>(), wheels, path: 1);
		TurboModule.InitAI(bodies, path: 1);
		HealthModule.MaxValue = maxHp;
		HealthModule.Value = maxHp;
		HealthModule.Init(SkinerModule.BodySkin.CheckBodyDetail, new List<GameObject> { SkinerModule.BodySkin.BodySprites.gameObject });
		HealthModule.OnDieEvent += OnDie;
		EngineModule.Break(true);
		EngineModule.Enabled = true;
		SuspensionModule.Enabled = true;
		HealthModule.Enabled = true;
	}

	/// <summary>
	/// Engine, suspension and turbo levels, -1 to 8: faster, steadier, more charge.
	/// </summary>
	public void Difficuld(int engine, int suspension, int turbo)
	{
		EngineModule.speed *= 1 + engine * 0.1f;
		SuspensionModule.spin *= 1 + suspension * 0.1f;
		TurboModule.barrel.Value = (turbo + 1) * 10;
	}

	/// <summary>
	/// The health bar over the rival is art; the stand-in draws nothing.
	/// </summary>
	public void HealthLabel()
	{
	}

	// Held at the start like the player (Init brakes), with no turbo, until the race runs.
	void FixedUpdate()
	{
		if (GameManager.instance.currentState != GameManager.gameState.Race)
			return;
		EngineModule.Break(false);
		TurboModule.Enabled = true;
	}

	void OnDie()
	{
		RaceManager.instance.OnAIDie(transform);
		if (boss)
			RaceManager.instance.OnBossKilled();
		else
			RaceManager.instance.OnEnemyKill();
		gameObject.SetActive(false);
	}
}
