/*
 * Follows the way into the game and between screens: the first run from MainPreloader through
 * Comix and the tutorial race, the Menu's bonus and buttons, Locations built from the save, the
 * Preloader's pack art and level number, GameManager's states with their music, pause and saving,
 * sign-in and purchases, and the back key. Screens are reached either by loading their scene or by
 * building a GameObject with the needed component by hand. State changes are then sent to
 * GameManager.instance. Esc is one Escape press followed by a frame, so its handler has run before
 * the next assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Start-up, menu, locations, scene preloader, game states and the back key.
public class StartTests : GameTest
{
	static GameManager Gm { get { return GameManager.instance; } }

	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden window counts as closed.
	/// </summary>
	static bool Active (string name) { return GameObject.Find (name) != null; }

	static void Esc ()
	{
		Host.PressKey (KeyCode.Escape);
		Host.Frame ();
	}

	// The shop screen's view as the Shop scene holds it (first visit: its tutorial is shown).
	static UIShopView Shop ()
	{
		var shop = new GameObject ("Shop").AddComponent<UIShopView> ();
		// One Text serves as car name, coins and stars. TutorialGO starts active, and the back-key
		// test expects it to be closed.
		shop.CarNameText = shop.CoinsText = shop.StarsText = shop.gameObject.AddComponent<Text> ();
		shop.TutorialGO = new GameObject ("Tutorial");
		return shop;
	}

	[Fact]
	public void ANewPlayerGoesFromComixThroughTheTutorialRaceAndTheNextStartToLocations ()
	{
		Load ("MainPreloader", 50);
		// 50 frames into MainPreloader the fade is about half done, and 55 more reach Comix.
		Assert.InRange (GameObject.Find ("FadeImage").GetComponent<Image> ().color.a, 0.4f, 0.6f);
		Host.Frames (55);
		Assert.Equal ("Comix", Application.loadedLevelName);
		Host.Tap ("Continue");
		Host.Frames (100);
		Assert.Equal ("1_1", Application.loadedLevelName);
		// The first race is the tutorial, and finishing it clears the flag.
		Assert.True (TutorialInterface.isTutorial);
		Host.Tap ("Start");
		Host.Frames (1200);
		Assert.True (Logged ("Result: Place"));
		Assert.False (TutorialInterface.isTutorial);

		Fresh ();
		// On the next start the tutorial is done, so MainPreloader goes to Preloader, which plays
		// car_gas, and then on to Locations.
		Load ("MainPreloader", 105);
		Assert.Equal ("Preloader", Application.loadedLevelName);
		Assert.True (Audio.IsSoundPlaying ("car_gas"));
		Host.Frames (95);
		Assert.Equal ("Locations", Application.loadedLevelName);
	}

	[Fact]
	public void MenuShowsTheDueBonusAfterHalfASecondAndOpensLevelsAndCarSelectThroughPreloader ()
	{
		// At 28 frames the bonus has not been paid yet; 4 frames later the 100 coins are there.
		Load ("Menu", 28);
		Assert.Equal (0, Progress.game.currency);
		Host.Frames (4);
		Assert.Equal (100, Progress.game.currency);
		Host.Tap ("Play");
		Host.Frame ();
		Assert.Equal ("Preloader", Application.loadedLevelName);
		Host.Frames (95);
		Assert.Equal ("Levels", Application.loadedLevelName);

		// A second Menu visit pays nothing more.
		Load ("Menu", 40);
		Assert.Equal (100, Progress.game.currency);
		Host.Tap ("Shop");
		Host.Frames (2);
		Assert.Equal ("Preloader", Application.loadedLevelName);
		Host.Frames (95);
		Assert.Equal ("CarSelect", Application.loadedLevelName);
	}

	[Fact]
	public void LocationsFollowTheSave ()
	{
		var levels = Progress.levels;
		levels.Pack (2).isOpen = true;
		for (int l = 1; l <= 12; l++) {
			// Pack 1 has 4 levels open, 7 missions won and 5 first places out of 12, shown as
			// 7/12, 5/12 and 50%.
			levels.Pack (1).Level (l).isOpen = l <= 4;
			levels.Pack (1).Level (l).isMissionWin = l <= 7;
			levels.Pack (1).Level (l).isFirstPlace = l <= 5;
			levels.Pack (2).Level (l).isMissionWin = levels.Pack (2).Level (l).isFirstPlace = true;
		}
		Load ("Locations", 2);
		var view = Object.FindObjectOfType<LocationsSelectView> ().LocationsView;
		Assert.Equal ("7/12 5/12 50%", view [0].Starstext.text + " " + view [0].CupText.text + " " + view [0].ProgressText.text);
		Assert.True (view [1].Open.activeSelf && !view [2].Open.activeSelf && view [2].Closed.activeSelf);
		// Pack 2 is fully won, so on the first load it alone gets the isShowed trigger and
		// packAnimed is set. On the next load it only sets Compleated.
		Assert.Null (view [0].CompleatedAnimator.lastTrigger);
		Assert.Equal ("isShowed", view [1].CompleatedAnimator.lastTrigger);
		Assert.True (levels.Pack (2).packAnimed);

		Load ("Locations", 2);
		view = Object.FindObjectOfType<LocationsSelectView> ().LocationsView;
		Assert.Null (view [1].CompleatedAnimator.lastTrigger);
		Assert.True (view [1].CompleatedAnimator.GetBool ("Compleated"));
		// Location 3 is closed and only plays access_denied. Location 1 goes through Preloader to
		// Levels and makes 1_4, its last open level, active.
		Host.Tap ("Location3Btn");
		Host.Frames (100);
		Assert.True (Logged ("Audio: access_denied"));
		Assert.Equal ("Locations", Application.loadedLevelName);
		Host.Tap ("Location1Btn");
		Host.Frames (100);
		Assert.True (Logged ("[scene] Preloader"));
		Assert.Equal ("Levels", Application.loadedLevelName);
		Assert.Equal ((1, 4), (levels.active_pack, levels.active_level));
	}

	[Fact]
	public void PreloaderShowsPackCarDotsAndTheGlobalLevelNumber ()
	{
		Progress.levels.active_pack = 2;
		Progress.levels.active_level = 3;
		Gm.nextScene = "2_3";
		Load ("Preloader", 40);
		// Pack 2 shows its own text and car, and its third level lights all three dots.
		Assert.True (Active ("pompeiText") && !Active ("egyptText") && Active ("Car2") && !Active ("Car1"));
		Assert.True (Active ("Dot1") && Active ("Dot2") && Active ("Dot3"));
		Assert.Equal ("Level 12", GameObject.Find ("LevelLabel").GetComponent<Text> ().text);

		// The tournament (pack 5) is numbered after pack 6, the fifth location.
		Progress.levels.active_pack = 5;
		Load ("Preloader", 2);
		Assert.True (Active ("nemesisText") && Active ("Car5"));
		Assert.Equal ("Level 48", GameObject.Find ("LevelLabel").GetComponent<Text> ().text);
	}

	[Fact]
	public void StatesDriveTheMusicAndSaveEveryChange ()
	{
		// Levels plays music_interface. Pause stops the music and car_gas and sets timeScale to 0,
		// and going back to Race restarts both without starting music_gameplay a second time.
		Gm.OnStateChange (GameManager.gameState.Levels);
		Assert.True (Logged ("Audio: music music_interface") && Audio.isBackgroundMusicPlaying);
		Gm.OnStateChange (GameManager.gameState.Race);
		Audio.Play ("car_gas");
		Gm.OnStateChange (GameManager.gameState.Pause);
		Assert.False (Audio.isBackgroundMusicPlaying || Audio.IsSoundPlaying ("car_gas"));
		Assert.Equal (0, Time.timeScale);
		Progress.game.currency = 7;
		Gm.OnStateChange (GameManager.gameState.Race);
		Assert.True (Audio.isBackgroundMusicPlaying && Audio.IsSoundPlaying ("car_gas"));
		Assert.Equal (1, Time.timeScale);
		// Race and Pause changes do not save; the save is written on the way from Finish to
		// Levels, and the reread keeps the 7 coins.
		Assert.Single (Host.log, l => l == "Audio: music music_gameplay");
		Assert.False (Logged ("SaveGameSave"));
		Gm.OnStateChange (GameManager.gameState.Finish);
		Gm.OnStateChange (GameManager.gameState.Levels);
		Assert.True (Logged ("GameCenterWrapper.SaveGameSave"));
		Fresh ();
		Assert.Equal (7, Progress.game.currency);
	}

	[Fact]
	public void FirstSignInPaysOnceAndPurchasesAreGrantedAndSaved ()
	{
		// Only this test's GameManager listens to the sign-in.
		typeof (FBManager).GetField ("OnLogged", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue (null, null);
		GameObject gm = Gm.gameObject;
		Host.Frame ();
		FBManager.isLogged = true;
		FBManager.UserId = "u1";
		// Two LogIn calls with a user id pay the 500 only once.
		FBManager.LogIn ();
		FBManager.LogIn ();
		FBManager.isLogged = false;
		Assert.Equal (500, Progress.game.currency);

		// A Shop view is built before the purchase messages are sent to GameManager's object.
		Shop ();
		foreach (string product in new[] { "carPack", "car2", "car3", "6", "2", "3", "4", "5" })
			Host.SendMessage (gm, "BuySuccessed1", product);
		InAppManager.TestRestore ("megapack");
		Fresh ();
		var game = Progress.game;
		Assert.Equal (500 + 5000 + 6000 + 15100 + 36500 + 100000, game.currency);
		// Cars 2 and 3 are owned, car 3 ends up active, fuel becomes infinite, megapack is
		// recorded and the sign-in's id is kept.
		Assert.True (game.boughtCars [2] && game.boughtCars [3] && game.isInfinite && Progress.review.atLeastOnePurchase);
		Assert.Equal (3, game.activeCar);
		Assert.Contains ("megapack", Progress.purchases);
		Assert.Equal ("u1", Progress.facebook.fb_id);

		// With progress found, a cloud save is offered once the player reaches Levels.
		Gm.OnStateChange (GameManager.gameState.Menu);
		Host.Frames (2);
		GameCenterWrapper.RaiseAvailableSaveFound ();
		Host.Frame ();
		Assert.False (Logged ("ShowCloudProgress"));
		Gm.OnStateChange (GameManager.gameState.Levels);
		Host.Frame ();
		Assert.True (Logged ("GameCenterWrapper.ShowCloudProgress"));
	}

	[Fact]
	public void MenuLanguageFlagsAndTheIPhoneXShift ()
	{
		// The settings panel is opened from the Menu before the flag is tapped.
		Load ("Menu", 2);
		Host.Tap ("SettingsBtn");
		Host.Frame ();
		// The Russian flag makes language 1 active and language 0 inactive.
		Host.Tap ("Flag_ru");
		var languages = Object.FindObjectOfType<SettingsInspector> ().Localization.Languages;
		Assert.True (languages [1].isActive && !languages [0].isActive);
		// TopPanel stays at zero, unshifted.
		Assert.Equal (Vector3.zero, GameObject.Find ("TopPanel").GetComponent<RectTransform> ().anchoredPosition3D);
	}

	[Fact]
	public void BackKeyQuitsFromMenuAndPausesARace ()
	{
		Load ("Menu", 2);
		Esc ();
		Host.Frames (80);
		Esc ();
		// The first Escape shows a toast. 80 frames later the second press shows another one
		// instead of quitting, and a third press 30 frames after that quits.
		Assert.Equal (2, Host.log.Count (l => l.Contains ("ShowToastNotification")));
		Assert.False (Host.quit);
		Host.Frames (30);
		Esc ();
		Assert.True (Host.quit);

		// An Interface with only a PauseWindow and a disabled InterfaceModel is enough for Escape
		// in Race to pause.
		var ui = new GameObject ("Interface");
		ui.AddComponent<InterfaceView> ().PauseWindow = new GameObject ("PauseWindow");
		ui.AddComponent<InterfaceModel> ().enabled = false;
		Gm.OnStateChange (GameManager.gameState.Race);
		// The quit flag from the first half is reset so the pause is the only effect checked.
		Host.quit = false;
		Esc ();
		Assert.Equal (GameManager.gameState.Pause, Gm.currentState);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void BackKeyClosesTheTopWindowFirstThenGoesBack ()
	{
		// Levels: the settings window, then the gallery's windows, then back to Locations.
		Load ("Menu", 2);
		// Every GameObject field gets its own object named after the field, so each window can be
		// found by name.
		var w = new GameObject ("Windows").AddComponent<GalleryCanvasViewWindows> ();
		foreach (var f in typeof (GalleryCanvasViewWindows).GetFields ().Where (f => f.FieldType == typeof (GameObject)))
			f.SetValue (w, new GameObject (f.Name));
		w.ToDoAnimator = new GameObject ("ToDo").AddComponent<Animator> ();
		Host.Tap ("SettingsBtn");
		Gm.OnStateChange (GameManager.gameState.Levels);
		// The first Escape closes settings and leaves fb_ConnectionSuccess open. Ten more presses
		// close the rest without leaving the scene, and the next one starts the Preloader towards
		// Locations.
		Esc ();
		Assert.False (Active ("SettingsView"));
		Assert.True (Active ("fb_ConnectionSuccess"));
		for (int i = 0; i < 10; i++)
			Esc ();
		Assert.Equal ("Menu", Application.loadedLevelName);
		Esc ();
		Assert.Equal ("Preloader", Application.loadedLevelName);
		Assert.Equal ("Locations", Gm.nextScene);

		// Shop with an empty tank: the fortune wheel, the fuel window Play opened, the tutorial
		// (seen for good), then CarSelect.
		Progress.game.fuel = 0;
		Load ("Shop", 2);
		var fortune = new GameObject ("Fortune").AddComponent<Fortune> ();
		fortune.btnClose = fortune.gameObject.AddComponent<Button> ();
		Host.Tap ("Play");
		Esc ();
		Assert.False (Active ("Fortune"));
		Esc ();
		Assert.False (Active ("FuelPanel"));
		Esc ();
		Assert.False (Active ("Tutorial"));
		// Closing the tutorial stores it as seen.
		Assert.Equal (1, Progress.tutorial.p_tutorShop);
		Esc ();
		Assert.Equal ("CarSelect", Gm.nextScene);
		// After 100 frames CarSelect is loaded. LockedWindow is then switched on through
		// Transform.Find, which reaches an inactive child that GameObject.Find would not.
		Host.Frames (100);

		// CarSelect: the locked-car window, then Levels.
		GameObject.Find ("Canvas").transform.Find ("LockedWindow").gameObject.SetActive (true);
		Esc ();
		Assert.False (Active ("LockedWindow"));
		Esc ();
		Assert.Equal ("Levels", Gm.nextScene);

		// nextScene is emptied, so the value checked after Escape in the Finish state must come
		// from that press.
		Gm.nextScene = "";
		Gm.OnStateChange (GameManager.gameState.Finish);
		Esc ();
		Assert.Equal ("Levels", Gm.nextScene);
	}
}
