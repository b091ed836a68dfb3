/*
 * Hides a target object on enable once ProgressManager's EsterEndTime has passed. Each helper
 * recomputes the remaining span from the current UTC time and returns one component of it.
 */
using UnityEngine;
using System;

public class EventGameObjectOff : MonoBehaviour {

	public GameObject off;

	void OnEnable(){
		// With no target assigned, the component hides its own GameObject.
		if (off == null) {
			off = gameObject;
		}
		// All four components must be zero or negative to hide the target. For example, 0 days, 0
		// hours, 0 minutes and -5 seconds hides it, while 0 days and 2 hours keeps it shown.
		if (GetTimeNextPlayMinutes() <= 0 && GetTimeNextPlayHours() <= 0 && GetTimeNextPlayDay() <= 0 && GetTimeNextPlaySeconds() <= 0) {
			off.SetActive (false);
		}
	}
	private int GetTimeNextPlayDay()
	{
		DateTime convertedDate = DateTime.UtcNow;
		TimeSpan duration = ProgressManager.instance.game.EsterEndTime - convertedDate;
		return duration.Days;
	}
	private int GetTimeNextPlayHours()
	{
		DateTime convertedDate = DateTime.UtcNow;
		TimeSpan duration = ProgressManager.instance.game.EsterEndTime - convertedDate;
		return  duration.Hours;
	}
	private int GetTimeNextPlayMinutes()
	{
		DateTime convertedDate = DateTime.UtcNow;
		TimeSpan duration = ProgressManager.instance.game.EsterEndTime - convertedDate;
		return  duration.Minutes;
	}
	private int GetTimeNextPlaySeconds()
	{
		DateTime convertedDate = DateTime.UtcNow;
		TimeSpan duration = ProgressManager.instance.game.EsterEndTime - convertedDate;
		return  duration.Seconds;
	}
}
