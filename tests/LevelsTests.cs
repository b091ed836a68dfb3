// The level gallery (Levels with LevelsViewCanvas and LevelsViewCanvasWindows), its briefing colours
// and the limited offer.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelsTests : GameTest
{
	/// <summary>
	/// These are found again on each use, so after a reload they reach the new scene's objects.
	/// </summary>
	static GalleryCanvasViewWindows Win { get { return UnityEngine.Object.FindObjectOfType<GalleryCanvasViewWindows> (); } }
	static LimitOfferForMAp Offer { get { return UnityEngine.Object.FindObjectOfType<LimitOfferForMAp> (); } }
	static GameObject Cell (string name) { return GameObject.Find (name); }
	static bool On (string cell, string part) { return Cell (cell).transform.Find (part).gameObject.activeSelf; }

	static void Tap (string name, int frames = 1)
	{
		Assert.True (Host.Tap (name), name);
		Host.Frames (frames);
	}

	/// <summary>
	/// Opens the pack and the listed levels of it in the save held in memory.
	/// </summary>
	static void Open (int pack, params int[] levels)
	{
		Progress.levels.Pack (pack).isOpen = true;
		foreach (int l in levels)
			Progress.levels.Pack (pack).Level (l).isOpen = true;
	}

	[Fact]
	public void GalleryShowsTheSaveAndGoesBack ()
	{
		Open (1, 1, 2, 3, 4);
		Open (2, 5);
		Progress.levels.Pack (1).Level (1).isComplete = Progress.levels.Pack (1).Level (2).isComplete = Progress.levels.Pack (1).Level (3).isComplete = true;
		Progress.levels.Pack (1).Level (1).isFirstPlace = true;
		Progress.levels.Pack (1).Level (2).isMissionWin = Progress.levels.Pack (1).Level (3).isMissionWin = true;
		Progress.levels.active_level = 4;
		Progress.game.lastCollectedDB = DateTime.Now;
		// The save is written and memory is dropped, so the gallery below is built from what was
		// read back.
		ProgressManager.SaveAll ();
		Fresh ();
		Load ("Levels", 3);
		// One first place and two mission wins give 1/72 cups and 2/72 stars. 1_1 shows its cup
		// but no star, since only 1_2 and 1_3 won their missions.
		Assert.Equal ("1/72", Win.CupsText.text);
		Assert.Equal ("2/72", Win.StarsText.text);
		Assert.True (On ("Level1_1", "Complete") && On ("Level1_1", "Cup") && !On ("Level1_1", "Star") && !On ("Level1_1", "Locked"));
		Assert.True (On ("Level1_2", "Star") && !On ("Level1_2", "Cup"));
		// The active level 1_4 and level 2_5 of the other open pack are both marked Active; the
		// locked 2_6 is not.
		Assert.True (On ("Level1_4", "Active") && On ("Level2_5", "Active") && !On ("Level1_3", "Active"));
		Assert.True (On ("Level2_6", "Locked") && !On ("Level2_6", "Active"));
		Assert.Equal (0.15f, UnityEngine.Object.FindObjectOfType<ScrollRect> ().horizontalNormalizedPosition, 3);
		Image alpha = UnityEngine.Object.FindObjectOfType<LevelGalleryModel> ().alpha;
		// Twenty frames on, the overlay is half faded and only the active cell 1_4 is scaled. By
		// 80 frames the overlay is fully clear.
		Host.Frames (20);
		Assert.True (alpha.color.a > 0.3f && alpha.color.a < 1f);
		Assert.NotEqual (1f, Cell ("Level1_4").transform.localScale.x);
		Assert.Equal (1f, Cell ("Level1_3").transform.localScale.x);
		Host.Frames (60);
		Assert.Equal (0f, alpha.color.a);

		Tap ("Back", 100);
		Assert.Equal ("Locations", Application.loadedLevelName);
	}

	[Fact]
	public void NewPlayersFirstLevelGoesStraightToItsRace ()
	{
		Load ("Levels", 3);
		// A new player's tap on 1_1 goes through the Preloader into race 1_1.
		Tap ("Level1_1", 100);
		Assert.Equal ("1_1", Application.loadedLevelName);
		Assert.True (Logged ("[scene] Preloader"));
	}

	[Fact]
	public void LockedLevelOffersThePackAndOnlyAPaidPurchaseOpensAll ()
	{
		Load ("Levels", 3);
		// A locked level plays the denied sound and offers the pack at $2.99. Tapping buy only
		// starts an unpaid purchase, which opens nothing.
		Tap ("Level2_1");
		Assert.True (Logged ("Audio: access_denied"));
		Assert.True (Win.BuyPackPanel.activeSelf);
		Assert.Equal ("$2.99", Win.BuyPackPrice.text);
		Tap ("BuyPack");
		Assert.True (Logged ("Purchase OpenAllLevelsAnd: unpaid"));
		Assert.False (Progress.levels.Pack (2).Level (1).isOpen);
		Assert.False (Win.CongratsPanel.activeSelf);

		// Only the completed purchase opens every level up to 6_12. It also unlocks the 2_1 cell
		// and swaps the buy panel for the congratulations.
		InAppManager.TestPurchaseSuccess ();
		Assert.True (Progress.levels.Pack (6).Level (12).isOpen);
		Assert.False (On ("Level2_1", "Locked"));
		Assert.True (Win.CongratsPanel.activeSelf && !Win.BuyPackPanel.activeSelf);
	}

	// The briefing shows the tapped level; its colours follow the kind of level and change with it.
	[Fact]
	public void BriefingShowsTheLevelInItsColours ()
	{
		Open (1, 1, 2, 3, 9, 10);
		Load ("Levels", 3);
		// Ten frames let the briefing open. Its header is red for this kill level, orange for 1_10
		// and blue for the flips level 1_3.
		Tap ("Level1_9", 10);
		Assert.True (Win.ToDoAnimator.gameObject.activeSelf);
		Assert.Equal ("Kills: 1", Win.ToDoText.text);
		Assert.Equal (9, Progress.levels.active_level);
		Image header = GameObject.Find ("ToDoHeader").GetComponent<Image> ();
		Assert.Equal (Color.red, header.color);
		Tap ("Level1_10");
		Assert.Equal (new Color (1f, 0.5f, 0f), header.color);
		Tap ("Level1_3");
		Assert.Equal (new Color (0.2f, 0.6f, 1f, 1f), header.color);
		Assert.Equal ("Flips: 3", Win.ToDoText.text);
		Tap ("ToDoClose");
		Assert.False (Win.ToDoAnimator.gameObject.activeSelf);
	}

	[Fact]
	public void PackProgressOpensTheTournamentGivesTheBonusCarAndShowsPreviews ()
	{
		// With this save and a tournament win, loading the gallery opens 5_1 and shows the
		// tournament window. It also makes pack 5 active, scrolls to the end and adds bonus car 4.
		Open (2, 1, 2, 3, 4, 9);
		Open (5, 9);
		Progress.levels.Pack (2).Level (3).isComplete = Progress.levels.Pack (5).Level (9).isComplete = true;
		Progress.levels.Pack (2).Level (9).isMissionWin = true;
		PlayerPrefs.SetInt ("TournamentWon", 1);
		Load ("Levels", 3);
		Assert.True (Progress.levels.Pack (5).Level (1).isOpen && Progress.game.TurnireShowed);
		Assert.True (Win.TurnireOpenedWindow.activeSelf);
		Assert.Equal (5, Progress.levels.active_pack);
		Assert.Equal (1f, UnityEngine.Object.FindObjectOfType<ScrollRect> ().horizontalNormalizedPosition);
		Assert.True (Progress.game.boughtCars [4] && Progress.game.BonusCarAdded);
		Assert.Null (GameObject.Find ("PredatorLocked"));
		Assert.NotNull (GameObject.Find ("DefenderUnlocked"));

		// The second load doesn't show the tournament window again, and car 4's preview is gone
		// because the car is owned. Tapping the Predator preview records the click and goes to
		// CarSelect.
		Load ("Levels", 3);
		Assert.False (Win.TurnireOpenedWindow.activeSelf);
		Assert.Null (GameObject.Find ("DefenderPreview")); // car 4 is owned now
		Tap ("PredatorUnlocked", 100);
		Assert.Equal (1, PlayerPrefs.GetInt ("levels_predator_clicked"));
		Assert.Equal ("CarSelect", Application.loadedLevelName);
		// Taking car 4 back is not undone by the next load, because the bonus car was already
		// given.
		Progress.game.boughtCars [4] = false;
		Load ("Levels", 3);
		Assert.False (Progress.game.boughtCars [4]);
		Assert.Null (GameObject.Find ("PredatorPreview"));
	}

	[Fact]
	public void LimitedOfferRotatesDropsBoughtOffersAndSellsOnlyThroughTheStore ()
	{
		Load ("Levels", 3);
		// A new save gets no offer; once 1_4 is open and saved, the offer shows.
		Assert.False (Offer.Global.activeSelf);

		Open (1, 4);
		ProgressManager.SaveAll ();
		Fresh ();
		Load ("Levels", 3);
		Assert.True (Offer.Global.activeSelf);
		Assert.Equal ("gold", Offer.gosImages.Find (g => g.activeSelf).name); // the hidden one rotated too
		Assert.Equal ("$1.99", Offer.priceGlobal.text);
		Assert.Equal ("$8.00BuyLimitOfferForMap", Offer.price1.text);
		// Each fresh load rotates the offer: gold at $1.99, then fuel at $3.99.
		Fresh ();
		Load ("Levels", 3);
		Assert.Equal ("fuel", Offer.gosImages.Find (g => g.activeSelf).name);
		Assert.Equal ("$3.99", Offer.priceGlobal.text);

		Tap ("LimitOfferOpen");
		// The megapack stays unpaid until the purchase completes. Then cars 2 and 3 are owned, the
		// window closes within 70 frames and the pack offer leaves the rotation.
		Tap ("BuyMegapack");
		Assert.True (Logged ("Purchase Megapack: unpaid"));
		Assert.False (Progress.game.boughtCars [2]);
		InAppManager.TestPurchaseSuccess ();
		Assert.True (Progress.game.boughtCars [2] && Progress.game.boughtCars [3]);
		Host.Frames (70);
		Assert.False (Offer.fullWindow.activeSelf);
		Assert.DoesNotContain (Offer.gosImages, g => g.name == "pack");

		Tap ("LimitOfferOpen");
		// Closing plays the close animation and hides the window within 70 frames.
		Tap ("LimitOfferClose", 70);
		Assert.Equal ("Popup_window_close", Offer.fullWindow.GetComponent<Animator> ().lastPlayed);
		Assert.False (Offer.fullWindow.activeSelf);
	}
}
