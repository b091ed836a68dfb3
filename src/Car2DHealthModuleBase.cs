using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The car's health. While Enabled, Damage lowers it and shows the body's state through the
/// Init callback; OnDieEvent is raised once when it runs out (Init, as on a revive, re-arms it).
/// </summary>
[System.Serializable]
public class Car2DHealthModuleBase
{
	[System.Serializable]
	public class ElementInfo
	{
		public float Value;
		public float MaxValue;
	}

	public event System.Action OnDieEvent;
	public bool Enabled;
	public float MaxValue = 100f;
	public float Value = 100f;
	public List<ElementInfo> ElementHealth = new List<ElementInfo>();

	System.Action<float> checkBodyDetail;
	bool dead;

	/// <summary>
	/// checkBodyDetail gets the share of health left; hits on the body objects cost health.
	/// OnDieEvent subscribers are kept.
	/// </summary>
	public void Init(System.Action<float> checkBodyDetail, List<GameObject> bodyObjects)
	{
		this.checkBodyDetail = checkBodyDetail;
		foreach (GameObject body in bodyObjects)
			if (body.GetComponent<Car2DBodyHits>() == null)
				body.AddComponent<Car2DBodyHits>().health = this;
		ElementHealth.Clear();
		dead = false;
		checkBodyDetail(Value / MaxValue);
	}

	public void IncreaseHealth(float value)
	{
		Value = Mathf.Min(Value + value, MaxValue);
		checkBodyDetail(Value / MaxValue);
	}

	public void Damage(float value)
	{
		if (!Enabled || dead)
			return;
		Value = Mathf.Max(Value - value, 0);
		checkBodyDetail(Value / MaxValue);
		if (Value > 0)
			return;
		dead = true;
		if (OnDieEvent != null)
			OnDieEvent();
	}
}
