using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rockets: Fire spends one from the barrel and hands a "Rocket" to the Pool, which steers it at
/// Target; a rocket that reaches its rival deals damage and bursts. Outside a race (no Pool in the
/// scene) the module flies its own rockets the way the Pool does.
/// </summary>
[System.Serializable]
public class Car2DWeaponModuleBase : Car2DModuleBase
{
	public Car2DPowerModuleBase.Barrel barrel = new Car2DPowerModuleBase.Barrel();
	public float damage = 50f;

	List<Pool.FlyingRocket> flying = new List<Pool.FlyingRocket>();
	Pool pool;

	public void Init(Transform car)
	{
		this.car = car.gameObject;
	}

	/// <summary>
	/// The nearest live rival ahead of the car, or null.
	/// </summary>
	public Transform Target
	{
		get
		{
			Transform target = null;
			foreach (Car2DAIController rival in Object.FindObjectsOfType<Car2DAIController>())
			{
				Transform t = rival.transform;
				if (t.position.x > car.transform.position.x && (target == null || t.position.x < target.position.x))
					target = t;
			}
			return target;
		}
	}

	public void Fire()
	{
		if (!Enabled || barrel.Value < 1)
			return;
		barrel.Value -= 1;
		GameObject rocket = Object.Instantiate(Resources.Load<GameObject>("Rocket"), car.transform.position + Vector3.right * 2, Quaternion.identity);
		rocket.SetActive(true);
		Pool.FlyingRocket flyingRocket = new Pool.FlyingRocket(rocket.transform, Target, 5f, 20f);
		pool = Object.FindObjectOfType<Pool>();
		if (pool != null)
			Pool.instance.rockets.Add(flyingRocket);
		flying.Add(flyingRocket);
	}

	/// <summary>
	/// grantedWithoutPickup: the rockets came from no pickup object (a reward, a revive).
	/// </summary>
	public void Increase(float value, bool grantedWithoutPickup)
	{
		barrel.Value += value;
	}

	protected override void Step()
	{
		for (int i = flying.Count - 1; i >= 0; i--)
		{
			Pool.FlyingRocket rocket = flying[i];
			if (pool == null && rocket.transform.gameObject.activeSelf)
				Fly(rocket);
			if (!rocket.transform.gameObject.activeSelf)
				flying.RemoveAt(i);
			else if (rocket.transformTarget != null && Vector3.Distance(rocket.transform.position, rocket.transformTarget.position) < 1.5f)
			{
				rocket.transformTarget.GetComponent<Car2DAIController>().HealthModule.Damage(damage);
				// The Pool (or Fly) bursts it on its next check.
				rocket.lifeTime = 0;
				rocket.transformTarget = null;
			}
		}
	}

	/// <summary>
	/// One step of a rocket of the module's own, as Pool's RocketChecker and RocketsUpdate do it:
	/// it turns toward Target (with none, it keeps its heading), speeds up as its life runs out, and
	/// bursts at its end.
	/// </summary>
	void Fly(Pool.FlyingRocket rocket)
	{
		rocket.lifeTime -= Time.fixedDeltaTime;
		if (rocket.lifeTime <= 0)
		{
			Audio.Play("car_explosion");
			Object.Instantiate(Resources.Load<GameObject>(Pool.name(Pool.Explosion.exp1)), rocket.transform.position, Quaternion.identity);
			rocket.transform.gameObject.SetActive(false);
			return;
		}
		rocket.transformTarget = Target;
		if (rocket.transformTarget != null)
		{
			Vector3 toTarget = rocket.transformTarget.position - rocket.transform.position;
			rocket.rotation = Quaternion.Slerp(rocket.rotation, Quaternion.AngleAxis(Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg, Vector3.forward), Time.fixedDeltaTime * rocket.angularSpeed);
			rocket.transform.rotation = rocket.rotation;
		}
		rocket.transform.position += rocket.transform.right * rocket.speed * Time.fixedDeltaTime * (2f / rocket.lifeTime);
	}
}
