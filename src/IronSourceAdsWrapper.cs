using UnityEngine;
using System.Collections;


/// <summary>
/// Wraps the IronSource ads SDK in a lazily created singleton that survives scene loads.
/// InitWrapper starts a coroutine that waits one frame, initialises the SDK, sets consent from the
/// stored GDPR setting, subscribes to the reward and interstitial events and loads the first
/// interstitial. Callers assign the public Action fields before showing an ad, and the SDK event
/// handlers forward results to them.
/// </summary>
public class IronSourceAdsWrapper : MonoBehaviour
{
	public const string PREFIXLOG = "IronSourceUnity-->";


	const string APPID = "YOUR_IRONSOURCE_APP_KEY";


	#region Singleton

	static IronSourceAdsWrapper _instance;

	public static IronSourceAdsWrapper Instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("IronSourceAdsWrapper");
				_instance = go.AddComponent<IronSourceAdsWrapper>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	#endregion

	/// <summary>
	/// Stays -1 until SetConfigure runs, then becomes 1 when the stored GDPRads setting is "1" and
	/// 0 otherwise.
	/// </summary>
	public int GDPRUse = -1;


	#region Public Request

	/// <summary>
	/// InterstitialClosed receives true after an ad closes and false when none was ready;
	/// RewardSkip is cleared after one call, while the other callbacks persist until reassigned.
	/// </summary>
	public System.Action<bool> InterstitialClosed = null;
	public System.Action RewardAccepted = null;
	public System.Action RewardSkip = null;
	public System.Action AdNotAvailable = null;



	private bool _complete;
	#endregion

	#region Unity LifeCicle
	public void InitWrapper ()
	{
		StartCoroutine (SetConfigure ());
	}

	string [] zoneIds;
	IEnumerator SetConfigure ()
	{
		// Yielding 0 postpones SDK setup by one frame after InitWrapper.
		yield return 0;

		IronSource.Agent.init (APPID);

		if (ProgressManager.instance.settings.GDPRads ==  "1")
		{
			GDPRUse = 1;
		}
		else
		{
			GDPRUse = 0;
		}

		IronSource.Agent.validateIntegration ();
		// Consent is given only when GDPRUse is 1.
		IronSource.Agent.setConsent(GDPRUse == 1);
		IronSource.Agent.shouldTrackNetworkState (true);
		IronSource.Agent.setAdaptersDebug(true);

		IronSourceEvents.onRewardedVideoAdRewardedEvent += GrantedReward;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardClosed;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;


		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		RequestRewardBasedVideo ();
		RequestInterstitial ();
	}
	void RewardClosed ()
	{
		// Runs on every rewarded close, including after a granted reward, and fires RewardSkip at
		// most once before clearing it, so callers must set it again before each video.
		if (RewardSkip != null)
		{
			RewardSkip();
			RewardSkip = null;
		}
		Log ("Reward closed");
	}
	void InterstitialAdClosedEvent ()
	{
		if (InterstitialClosed != null)
		{
			InterstitialClosed (true);
		}
	}

	bool _hasRewarded;
	void RewardedVideoAvailabilityChangedEvent (bool obj)
	{
		// Mirrors the SDK's availability events; ShowVideo asks the SDK directly instead of
		// reading this flag.
		_hasRewarded = obj;
	}

	void GrantedReward (IronSourcePlacement obj)
	{
		Log ("Reward Granted");
		if (RewardAccepted != null)
		{
			RewardAccepted();
		}
	}

	public void RequestInterstitial ()
	{		
		Log ("Need to request interstitial");
		IronSource.Agent.loadInterstitial ();
	}

	public void RequestRewardBasedVideo ()
	{
		// Only logs; it loads nothing.
		Log("Need to request reward");
	}

	public void ShowBaner (IronSourceBannerPosition pos)
	{
		IronSource.Agent.loadBanner (IronSourceBannerSize.SMART, pos);
	}

	public void DestroyBaner ()
	{
		IronSource.Agent.destroyBanner ();
	}

	public void ShowVideo ()
	{
		// With no video ready, AdNotAvailable is called if set, otherwise only a log line is
		// written.
		if (IronSource.Agent.isRewardedVideoAvailable ())
		{
			IronSource.Agent.showRewardedVideo ();
		}
		else if (AdNotAvailable != null)
		{
			AdNotAvailable();
		}
		else
		{
			Log ("adnotavailable null");
		}
	}


	public void ShowInterstitial ()
	{
		if (IronSource.Agent.isInterstitialReady ())
		{
			IronSource.Agent.showInterstitial ();
		}
		else
		{
			// When no interstitial is ready, a new load is requested and InterstitialClosed is
			// called with false at once, so callers continue without waiting for an ad.
			RequestInterstitial ();

			if (InterstitialClosed != null)
			{
				InterstitialClosed (false);
			}
		}
	}

	void OnApplicationPause (bool isPaused)
	{
		Log ("Pause"+isPaused);
		// Forwards the pause state to the SDK.
		IronSource.Agent.onApplicationPause (isPaused);
	}

	void Log (string log)
	{
		Debug.Log (PREFIXLOG + log);
	}
	#endregion
}
