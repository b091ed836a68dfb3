// Stands in for the ad mediation wrapper. No ad network here: no video is ever available, so every
// request answers through onFail.
using System;
using UnityEngine;

public class AdvertWrapper
{
	public static AdvertWrapper instance = new AdvertWrapper();

	public void ShowSpilVideo(bool showNoVideo, string placement, Action<bool> onResult, Action onFail)
	{
		Debug.Log("AdvertWrapper.ShowSpilVideo " + placement + ": no video");
		onFail();
	}
}
