using System;
using UnityEngine;

/// <summary>
/// The game's ad mediation: a rewarded video comes from ironSource, or, when it has none, from the
/// promo video.
/// </summary>
public class AdvertWrapper
{
	public static AdvertWrapper instance = new AdvertWrapper();

	IronSourceAdsWrapper ads;

	public void ShowSpilVideo(bool showNoVideo, string placement, Action<bool> onResult, Action onFail)
	{
		if (ads == null)
		{
			ads = IronSourceAdsWrapper.Instance;
			ads.InitWrapper();
		}
		Action reward = () =>
		{
			if (onResult != null)
			{
				onResult(true);
			}
		};
		ads.RewardAccepted = reward;
		ads.AdNotAvailable = () =>
		{
			// Show skips calls by its ShowRate and then calls neither callback.
			if (!Video_Controller.instance.Show(false, reward, onFail))
			{
				onFail();
			}
		};
		ads.ShowVideo();
	}
}
