using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows a race once StartRace has run: the player's place among the cars by how far right
/// (toward the finish) each is, and the finish. RaceManager overrides the virtuals.
/// </summary>
public class RaceManagerBase : MonoBehaviour
{
	public Transform car;
	public Transform finish;
	public List<Transform> carTransforms = new List<Transform>();
	public int position;

	bool isRacing;

	public int totalCars
	{
		get { return carTransforms.Count; }
	}

	public void Init(Transform car, Transform finish, Transform[] enemies)
	{
		this.car = car;
		this.finish = finish;
		carTransforms = new List<Transform>();
		carTransforms.Add(car);
		carTransforms.AddRange(enemies);
	}

	public virtual void StartRace()
	{
		isRacing = true;
	}

	// Finishing the race tutorial marks it done (saved with the Finish state): the next start
	// goes to Locations.
	public virtual void OnFinish()
	{
		isRacing = false;
		if (TutorialInterface.isTutorial)
			ProgressManager.instance.tutorial.p_tutorRace = 1;
		TutorialInterface.isTutorial = false;
	}

	public virtual void OnLose()
	{
		isRacing = false;
	}

	public virtual void OnPositionChanged()
	{
	}

	/// <summary>
	/// 1 plus the number of cars further along than t.
	/// </summary>
	public int PlaceOf(Transform t)
	{
		int place = 1;
		foreach (Transform other in carTransforms)
		{
			if (other != t && other.position.x > t.position.x)
				place++;
		}
		return place;
	}

	// Only while racing: not paused, not in the briefing, not after the results.
	void Update()
	{
		if (!isRacing || GameManager.instance.currentState != GameManager.gameState.Race)
			return;

		int place = PlaceOf(car);
		if (place != position)
		{
			position = place;
			OnPositionChanged();
		}

		if (car.position.x >= finish.position.x)
			OnFinish();
	}
}
