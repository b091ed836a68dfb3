// Stands in for the device local-notification plugin. Nothing is shown: what is scheduled is kept
// in scheduled (id -> delay) so tests can read it, and cancelling removes it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public static Dictionary<int, TimeSpan> scheduled = new Dictionary<int, TimeSpan>();

	public static void SendNotification(int id, TimeSpan delay, string title, string message, Color32 color, bool sound)
	{
		Debug.Log("LocalNotification.SendNotification " + id + " in " + delay.TotalSeconds + " s: " + title + " / " + message);
		scheduled[id] = delay;
	}

	public static void CancelNotification(int id)
	{
		Debug.Log("LocalNotification.CancelNotification " + id);
		scheduled.Remove(id);
	}

	public static void CancelAllNotification()
	{
		Debug.Log("LocalNotification.CancelAllNotification");
		scheduled.Clear();
	}
}
