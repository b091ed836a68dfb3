using UnityEngine;
using System;



public class NotificationsWrapper 
{
	/// <summary>
	/// Cancels all scheduled local notifications
	/// </summary>
	public static void ClearAll()
	{
		LocalNotification.CancelAllNotification();
	}
	
	/// <summary>
	/// cancels local notification with seted id
	/// </summary>
	/// <param name="id">notification idneifier</param>
	public static void Clear(int id)
	{
		LocalNotification.CancelNotification(id);
	}
	
	
	/// <summary>
	/// Schedules an local notification
	/// </summary>
	/// <returns>The local notification.</returns>
	/// <param name="id">Notification idenifirer.</param>
	/// <param name="title">Notification Title.</param>
	/// <param name="message">Notification Message.</param>
	/// <param name="time">Notification Time *(from Now).</param>
	/// <param name="sound">If set to <c>true</c> play sound.</param>
	/// <param name="badges">Button badge counter.</param>
	public static int ScheduleLocalNotification(int id, string title, string message, int time, bool sound = true, int badges = 0)
	{

		// time is in seconds from now: 3600 fires an hour later. The accent colour is fixed for
		// every notification.
		LocalNotification.SendNotification(id,TimeSpan.FromSeconds(time), title, message, new Color32(0xff, 0x44, 0x44, 255), sound);

		// Returns the id it was given, so the caller can later pass it to Clear.
		return id;

	}

	public static void HideAllNotifications ()
	{

	}
}
