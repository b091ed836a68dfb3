// Jobs 17-19: the promo video (config, show rate, session), ads and local notifications.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PromoTests : GameTest
{
	/// <summary>
	/// The stub folder is found four levels above the test binaries' folder, under
	/// stubs/promo-server.
	/// </summary>
	static readonly string Server = Path.GetFullPath (Path.Combine (AppContext.BaseDirectory, "../../../../stubs/promo-server"));

	static Video_Controller Controller { get { return Video_Controller.instance; } }

	/// <summary>
	/// Runs at most the given number of frames and stops as soon as done holds, then asserts it, so
	/// a wait that never ends still fails.
	/// </summary>
	static void Until (Func<bool> done, int frames = 2000)
	{
		for (int i = 0; i < frames && !done (); i++)
			Host.Frame ();
		Assert.True (done ());
	}

	// The files stand in for the promo-config server, as the player's WWW_FOLDER setting makes them.
	public PromoTests ()
	{
		// Every test starts with WWW_FOLDER pointing at the stub server; a test that needs a
		// failing server changes it after this.
		Environment.SetEnvironmentVariable ("WWW_FOLDER", Server);
	}

	// The loader, in the start-up scene or alone.
	static void LoadConfig (bool startUp = false)
	{
		// With startUp the whole MainPreloader scene loads the config; otherwise only a
		// VideoConfig_Loader is added. Three frames are enough for the files to be read either
		// way.
		if (startUp)
			Load ("MainPreloader");
		else
			new GameObject ("loader").AddComponent<VideoConfig_Loader> ();
		Host.Frames (3);
	}

	[Fact]
	public void LoaderFillsTheControllerFromTheServer ()
	{
		LoadConfig (true);
		// The info list keeps the server's order, and the percent entries' ids 0 to 2 refer to the
		// videos in that order.
		Assert.Equal (new[] { "Crate Hopper", "Rally Rumble", "Dune Drifters" }, Controller.VideosInfoList.Select (v => v.NameText));
		Assert.Equal (new[] { 15, 10, 12 }, Controller.VideosInfoList.Select (v => v.VideoSec));
		Assert.Equal (new[] { 0, 1, 2 }, Controller.VideosPercentList.Select (p => p.Id));
		Assert.Equal (new[] { 50, 30, 20 }, Controller.VideosPercentList.Select (p => p.Percent));
		Assert.Equal (2, Controller.ShowRate);
	}

	[Fact]
	public void UnreachableServerLeavesTheListsAsTheyWere ()
	{
		Controller.VideosInfoList.Add (new Video_Controller.VideoInfo { Id = 7 });
		Controller.VideosPercentList.Add (new Video_Controller.PercentInfo { Id = 7, Percent = 1 });
		// WWW_FOLDER points at a folder that does not exist, so every read fails. The entries
		// added beforehand and a ShowRate of 1 must survive, and no error may be logged.
		Environment.SetEnvironmentVariable ("WWW_FOLDER", Path.Combine (Application.persistentDataPath, "no-server"));
		LoadConfig (true);
		Host.Frames (10);
		Assert.Equal (7, Controller.VideosInfoList.Single ().Id);
		Assert.Equal (7, Controller.VideosPercentList.Single ().Id);
		Assert.Equal (1, Controller.ShowRate);
		Assert.False (Logged ("Error"));
	}

	[Fact]
	public void TournamentPlayAsksIronSourceThenThePromoVideoWhoseRewardStartsTheRace ()
	{
		// Only "1" counts as GDPR consent, so the single setConsent True below follows from this
		// value.
		Progress.settings.GDPRads = "1";
		Progress.levels.active_pack = 5;
		Progress.levels.active_level = 4;
		LoadConfig ();
		// only video 2 has a weight
		Controller.VideosPercentList.ForEach (p => p.Percent = p.Id == 2 ? 1 : 0);
		Load ("Shop");
		// no ad; ShowRate 2 skips the first two asks, which stay in the Shop
		for (int i = 1; i <= 3; i++) {
			Assert.True (Host.Tap ("Play"));
			Host.Frames (60);
			// Each tap asks IronSource once. Math.Min caps the No video available count at 2
			// because the third tap shows the promo video on top of the Shop.
			Assert.Equal (i, Host.log.Count (l => l == "IronSource.isRewardedVideoAvailable: no"));
			Assert.Equal (Math.Min (i, 2), Host.log.Count (l => l.Contains ("No video available")));
			Assert.Equal ("Shop", Application.loadedLevelName);
		}
		Assert.Single (Host.log, "IronSource.setConsent True");
		Video_ShowOnCanvas v = GameObject.Find ("Video_container_rawImage(Clone)").GetComponent<Video_ShowOnCanvas> ();
		// The close button appears only after the video's timer reaches 0. The banner names video
		// 2, the only one with a weight.
		Until (() => v.CloseBut.gameObject.activeSelf);
		Assert.Equal ("0", v.TimerText.text);
		Assert.Equal ("Dune Drifters", v.BunerNameText.text);
		Host.Tap ("CloseBut");
		Host.Frames (150);
		// Closing after the full video pays the reward, which starts race 5_4 from the active pack
		// and level.
		Assert.Equal ("5_4", Application.loadedLevelName);
	}

	[Fact]
	public void InterstitialCanBeSkippedToTheBanner ()
	{
		LoadConfig ();
		// ShowRate 0 lets the first Show play at once; true asks for the interstitial, and the
		// lambda counts rewards.
		Controller.ShowRate = 0;
		int rewards = 0;
		Assert.True (Controller.Show (true, () => rewards++));
		Video_ShowOnCanvas v = GameObject.Find ("Video_container_rawImage(Clone)").GetComponent<Video_ShowOnCanvas> ();
		Until (() => v.GoToBanerBut.gameObject.activeSelf);
		Assert.False (v.BanerObj.activeSelf);
		Host.Tap ("GoToBanerBut");
		Host.Frames (10);
		Assert.True (v.BanerObj.activeSelf);
		// Escape on the banner pays the reward once and destroys the view, which Unity's
		// overloaded == then reports as null.
		Host.PressKey (KeyCode.Escape);
		Host.Frames (2);
		Assert.Equal (1, rewards);
		Assert.True (v == null);
	}

	[Fact]
	public void WithoutConfigTheNoVideoCallbackRunsAfterTenSeconds ()
	{
		Controller.ShowRate = 0;
		int rewards = 0, noVideo = 0;
		foreach (bool interstitial in new[] { false, true }) {
			Controller.Show (interstitial, () => rewards++, () => noVideo++);
			Video_ShowOnCanvas v = GameObject.Find ("Video_container_rawImage(Clone)").GetComponent<Video_ShowOnCanvas> ();
			// The counters carry over between the two passes, so the second pass's 1 and 2 include
			// the first pass's call. In each pass noVideo is called once, only after these 590
			// frames, and only the interstitial also pays the reward.
			Host.Frames (590);
			Assert.Equal (interstitial ? 1 : 0, noVideo);
			Until (() => v == null, 30);
			// the reward only for the interstitial
			Assert.Equal (interstitial ? 2 : 1, noVideo);
			Assert.Equal (interstitial ? 1 : 0, rewards);
		}
	}

	[Fact]
	public void AdsWrapperWithoutConsentHandsOnTheEvents ()
	{
		Progress.settings.GDPRads = "true";		// only "1" is consent
		IronSourceAdsWrapper.Instance.InitWrapper ();
		Host.Frames (2);
		// Without consent the wrapper still initialises and passes False to IronSource.
		Assert.True (Logged ("IronSource.setConsent False"));
		IronSourceAdsWrapper ads = IronSourceAdsWrapper.Instance;
		int accepted = 0, skipped = 0;
		bool? closed = null;
		ads.RewardAccepted = () => accepted++;
		ads.RewardSkip = () => skipped++;
		ads.InterstitialClosed = shown => closed = shown;

		// With nothing loaded, ShowInterstitial calls InterstitialClosed with false straight away.
		ads.ShowInterstitial ();
		Assert.False (closed);
		IronSourceEvents.RaiseRewardedVideoAdRewarded (new IronSourcePlacement ());
		Assert.Equal (1, accepted);
		IronSourceEvents.RaiseRewardedVideoAdClosed ();
		// The first close follows a reward and does not count as a skip; the second close has no
		// reward before it and calls RewardSkip once.
		IronSourceEvents.RaiseRewardedVideoAdClosed ();
		Assert.Equal (1, skipped);
		IronSourceEvents.RaiseInterstitialAdClosed ();
		Assert.True (closed);
	}

	[Fact]
	public void NotificationsAreScheduledAndClearedOnReturn ()
	{
		// The static schedule is shared between tests, so it is emptied first.
		LocalNotification.scheduled.Clear ();
		// ScheduleLocalNotification returns the id it was given, and a delay of 3600 seconds is
		// stored as one hour.
		Assert.Equal (4, NotificationsWrapper.ScheduleLocalNotification (4, "Fuel", "Full tank", 3600));
		NotificationsWrapper.ScheduleLocalNotification (5, "Bonus", "Daily bonus", 60);
		Assert.Equal (TimeSpan.FromHours (1), LocalNotification.scheduled [4]);
		NotificationsWrapper.Clear (4);
		Assert.Equal (new[] { 5 }, LocalNotification.scheduled.Keys);
		Load ("Menu");
		// Pausing in Menu keeps the one remaining notification; resuming clears every scheduled
		// notification.
		Host.Send ("OnApplicationPause", true);
		Assert.Single (LocalNotification.scheduled);
		Host.Send ("OnApplicationPause", false);
		Assert.Empty (LocalNotification.scheduled);
	}
}
