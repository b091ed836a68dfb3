// Stands in for the device plugin that opens the store's rating page and shows toasts: logged only.
using UnityEngine;

public static class RateUs
{
	public static void RateApp(int rate)
	{
		Debug.Log("RateUs.RateApp " + rate);
	}

	public static void ShowToastNotification(string message)
	{
		Debug.Log("RateUs.ShowToastNotification " + message);
	}
}
