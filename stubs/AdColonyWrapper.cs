// Stands in for the AdColony ads wrapper. No ad network here: there is never a video, so the
// no-video callback runs at once.
using System;
using UnityEngine;

public class AdColonyWrapper
{
	public static AdColonyWrapper instance = new AdColonyWrapper();

	public void PlayAdVideo(Action onNoVideo)
	{
		Debug.Log("AdColonyWrapper.PlayAdVideo: no video");
		onNoVideo();
	}

	public void PlayAdInter(Action onNoVideo)
	{
		Debug.Log("AdColonyWrapper.PlayAdInter: no video");
		onNoVideo();
	}
}
