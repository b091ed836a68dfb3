// Stands in for the ironSource ads SDK (IronSource.Agent, IronSourceEvents and the types they use).
// No ad network here: no ad is ever ready or available, calls are logged, and the events fire only
// when a test raises them through the Raise* methods.
using System;
using UnityEngine;

public class IronSource
{
	public static IronSource Agent = new IronSource();

	public void init(string appKey) { Log("init " + appKey); }
	public void validateIntegration() { Log("validateIntegration"); }
	public void setConsent(bool consent) { Log("setConsent " + consent); }
	public void shouldTrackNetworkState(bool track) { Log("shouldTrackNetworkState " + track); }
	public void setAdaptersDebug(bool enabled) { Log("setAdaptersDebug " + enabled); }
	public void loadInterstitial() { Log("loadInterstitial"); }
	public bool isInterstitialReady() { return false; }
	public void showInterstitial() { Log("showInterstitial"); }
	public bool isRewardedVideoAvailable() { Log("isRewardedVideoAvailable: no"); return false; }
	public void showRewardedVideo() { Log("showRewardedVideo"); }
	public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) { Log("loadBanner " + position); }
	public void destroyBanner() { Log("destroyBanner"); }
	public void onApplicationPause(bool isPaused) { Log("onApplicationPause " + isPaused); }

	static void Log(string message)
	{
		Debug.Log("IronSource." + message);
	}
}

public static class IronSourceEvents
{
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action onInterstitialAdClosedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

	// for tests: the SDK's callbacks
	public static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement) { onRewardedVideoAdRewardedEvent?.Invoke(placement); }
	public static void RaiseRewardedVideoAdClosed() { onRewardedVideoAdClosedEvent?.Invoke(); }
	public static void RaiseInterstitialAdClosed() { onInterstitialAdClosedEvent?.Invoke(); }
}

public class IronSourcePlacement
{
}

public enum IronSourceBannerPosition
{
	TOP,
	BOTTOM
}

public class IronSourceBannerSize
{
	public static IronSourceBannerSize SMART = new IronSourceBannerSize();
}
