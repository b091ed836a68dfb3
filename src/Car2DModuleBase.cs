using UnityEngine;
using System.Collections;

/// <summary>
/// What the driving modules share: while Enabled, Step runs once per physics step as a coroutine
/// on _monoBehavior (the module host), skipped while the car is inactive (dead, before a revive).
/// </summary>
[System.Serializable]
public class Car2DModuleBase
{
	protected GameObject car;
	bool enabled;
	IEnumerator loop;

	public bool Enabled
	{
		get { return enabled; }
		set
		{
			if (value == enabled)
				return;
			enabled = value;
			if (value)
				_monoBehavior.instance.StartCoroutine(loop = Run());
			else
				_monoBehavior.instance.StopCoroutine(loop);
		}
	}

	IEnumerator Run()
	{
		while (true)
		{
			yield return new WaitForFixedUpdate();
			if (car != null && car.activeInHierarchy)
				Step();
		}
	}

	protected virtual void Step()
	{
	}
}
