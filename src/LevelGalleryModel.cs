/*
 * Drives the level selection screen for 6 packs of 12 levels, using progress read from
 * ProgressManager. On enable it loads the additive canvas scene; Start then finds the window and
 * level views, wires them to this controller and fills the counters and level icons. It may also
 * show the daily bonus before fading in. Clicks arrive through ILevelsController.OnLevelClick and
 * go to GoToLevel. That method offers a purchase for locked levels, loads the first level
 * directly, or records the active pack and level and opens the level's task window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using SerializableClasses;

public class LevelGalleryModel : MonoBehaviour, ILevelsController {

	private ILevelsView view;
    [HideInInspector]
	public ILevelsWindowsView windowsView;

	public Image alpha;

    /// <summary>
    /// The constructor publishes the instance through the static levelGalleryModel field, so other
    /// code reaches the most recently constructed model.
    /// </summary>
    public LevelGalleryModel() {
        levelGalleryModel = this;
    }

    private void OnEnable() {
        // Multi-touch stays off while this screen is enabled and is restored in OnDisable.
        Input.multiTouchEnabled = false;
        Application.LoadLevelAdditive("LevelsViewCanvas");
    }

    private void OnDisable() {
        Input.multiTouchEnabled = true;
    }

    public static LevelGalleryModel levelGalleryModel;
    public static RaceManager raceManager;

#pragma warning disable 168
    /// <summary>
    /// Start runs as a coroutine. One frame is yielded after the additive load so the loaded
    /// scene's objects exist before FindObjectOfType searches for them.
    /// </summary>
    private IEnumerator Start() {
        GameManager.instance.OnStateChange(GameManager.gameState.Levels);
        // Level 1 of pack 1 is always marked open, so a fresh profile has a playable level.
        ProgressManager.instance.levels.Pack(1).Level(1).isOpen = true;

        Application.LoadLevelAdditive("LevelsViewCanvasWindows");

        yield return 0;

        GameObject windowsGameObject = FindObjectOfType<GalleryCanvasViewWindows>().gameObject;
        windowsView = (ILevelsWindowsView)windowsGameObject.GetComponent(typeof(ILevelsWindowsView));
        windowsView.Init(this);

        // The denominator 72 is 6 packs times 12 levels, the same range that totalCups and
        // totalStars sum over.
        windowsView.SetCupsStar(totalCups + "/72", totalStars + "/72");

        GalleryCanvasView glView = FindObjectOfType<GalleryCanvasView>();
        glView.model = this;
        GameObject viewGameObject = glView.gameObject;
        view = (ILevelsView)viewGameObject.GetComponent(typeof(ILevelsView));

        view.Init(this);
        view.AutoScroll(ProgressManager.instance.levels.active_pack, ProgressManager.instance.levels.active_level);

        RefreshLevelsIcon();
        // Every open but uncompleted level is marked active; RefreshLevelsIcon repeats this same
        // pass.
        for (byte p = 1; p <= 6; p++) {
            for (byte l = 1; l <= 12; l++) {
                if (ProgressManager.instance.levels.Pack(p).Level(l).isOpen && !ProgressManager.instance.levels.Pack(p).Level(l).isComplete) {
                    view.SetActiveLevel(p, l);
                }
            }
        }

        if (DailyBonus.isAvailable()) {
            // Half a second of unscaled time is counted down, so the delay still ends when
            // timeScale is 0, before the daily bonus window shows.
            float waitTime = 0.5f;
            while (waitTime > 0f) {
                waitTime -= Time.unscaledDeltaTime;
                yield return 0;
            }
            DailyBonusCanvasModel.Show();
        }

        StartCoroutine(ShowLevels());
    }
#pragma warning restore 168

#pragma warning disable 168
    /// <summary>
    /// Calls checkPay on an Android Java class, saves game progress and sets the review purchase
    /// flag. It then fades the overlay from black to clear over one unscaled second.
    /// </summary>
    public IEnumerator ShowLevels() {
		Debug.Log ("LevelGalleryModel.ShowLevels");

		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.ting.MyActivity");
		cls_UnityPlayer.CallStatic("checkPay", "check_pay");

		// Сохраним на всякий случай.
		ProgressManager.instance.Save(ProgressManager.SaveType.Game);

			// The Review value is read into a local, changed, then assigned back to the review
			// property.
			ProgressManager.Review review = ProgressManager.instance.review;
			review.atLeastOnePurchase = true;
			ProgressManager.instance.review = review;

		float fadeTime = 0f;
		while (fadeTime < 1f) {
			fadeTime += Time.unscaledDeltaTime;
			// Lerp clamps its factor to 1, so the last frame lands fully clear even when fadeTime
			// overshoots.
			alpha.color = Color.Lerp(Color.black, Color.clear, fadeTime);
			yield return null;
		}
	}
#pragma warning restore 168

	void ILevelsController.OnLevelClick(int pack, int level){
		Debug.Log ("LevelGalleryModel.OnLevelClick");
		GoToLevel(pack, level);
	}

	public void OnBackClick() {
        Audio.PlayAsync("btn_push");
        GameManager.instance.LoadLevel("Locations", true);
	}

	/// <summary>
	/// Counts levels with a first place over all 72 levels; totalStars below does the same for
	/// mission wins.
	/// </summary>
	int totalCups
    {
		get {
			int cups = 0;
			for (int p = 1; p <= 6; p++) {
				for (int l = 1; l <= 12; l++) {
					cups += ProgressManager.instance.levels.Pack(p).Level(l).isFirstPlace ? 1 : 0;
				}
			}
			return cups;
		}
	}

	int totalStars
    {
		get {
			int stars = 0;
			for (int p = 1; p <= 6; p++) {
				for (int l = 1; l <= 12; l++) {
					stars += ProgressManager.instance.levels.Pack(p).Level(l).isMissionWin ? 1 : 0;
				}
			}
			return stars;
		}
	}

	/// <summary>
	/// Returns the configured boss cup requirement for packs 1 to 4, and 0 for any other pack.
	/// </summary>
	int needCupsWithBoss(int pack){
		switch(pack){
		case 1:
			return PriceConfig.instance.levelsGallery.location1BossCups;
		case 2:
			return PriceConfig.instance.levelsGallery.location2BossCups;
		case 3:
			return PriceConfig.instance.levelsGallery.location3BossCups;
		case 4:
			return PriceConfig.instance.levelsGallery.location4BossCups;
		}
		return 0;
	}

	private void GoToLevel(int pack, int level) {
        Debug.Log("LevelGalleryModel.GoToLevel");
        ProgressManager.Levels levels = ProgressManager.instance.levels;
			
		// In the shown code only pack 5 runs assign car 4, so the player's own car is stored in
		// RealActiveCar before it can be replaced.
		if (ProgressManager.instance.game.activeCar != 4) {
			ProgressManager.instance.game.RealActiveCar = ProgressManager.instance.game.activeCar;
		}

		// An open pack 5 level with car 4 not owned starts a tournament run with car 4 and sets
		// the active pack and level. Any other click clears the tournament flag and restores the
		// stored car.
		if (pack == 5 && levels.Pack(5).Level (level).isOpen && !ProgressManager.instance.game.boughtCars[4]) {
            Audio.PlayAsync("btn_push");
            ProgressManager.instance.game.activeCar = 4;
			ProgressManager.instance.levels.active_level = (byte)level;
			ProgressManager.instance.levels.isTurnire = true;
			ProgressManager.instance.levels.active_pack = 5;
		} else {
			ProgressManager.instance.levels.isTurnire = false;
			ProgressManager.instance.game.activeCar = ProgressManager.instance.game.RealActiveCar;
		}

		// A locked level opens the purchase window with the store price. The configured default
		// price is used when the store returns null or empty.
		if (!levels.Pack (pack).Level (level).isOpen) {
			Audio.PlayAsync("access_denied");
			string price = InAppManager.instance.GetPrice(InAppSettings.Purchases.OpenAllLevelsAnd);
			price = string.IsNullOrEmpty(price) ? PriceConfig.instance.levelsGallery.openAllDefaultPrice : price;
            windowsView.ShowBuyPack(price);
		} else {
            Audio.PlayAsync("btn_push");
            // Clicking pack 1 level 1 while level 2 is still locked skips the task window. It
            // loads the scene named "1_" plus the baseLevel of the first LevelData entry.
            if (pack == 1 && level == 1 && !levels.Pack(1).Level(2).isOpen) {
			//если открываент первый уровень первой пачки, которая еще не пройдена, то нужно добавить глабальные цели
			//global + baseLevel уровня
			string levelName = "1_" + Config.Load<GameData>("LevelData").packs[0].levels[0].baseLevel;
			GameManager.instance.LoadLevel(levelName, true);
		    } else {
			// Pack and level are 1-based, so the LevelData lookup subtracts one; for example, pack
			// 2 level 3 reads packs[1].levels[2].
			levels.active_pack = (byte)pack;
			levels.active_level = (byte)level;
			ProgressManager.instance.levels = levels;
                GalleryCanvasViewWindows win = FindObjectOfType<GalleryCanvasViewWindows>();
                if(win != null) {
			        win.ShowToDo(Config.Load<GameData>("LevelData").packs[pack - 1].levels[level - 1]);
                }
            }
		}
	}

	/// <summary>
	/// Simulates a click on pack 5 level 1 through the view.
	/// </summary>
	public void ForNemezis(){
		view.OnLevelClick(5, 1);
	}

	public void RefreshLevelsIcon() {
        Debug.Log("LevelGalleryModel.RefreshLevelsIcon");
        for (byte p = 1; p <= 6; p++) {
			for (byte l = 1; l <= 12; l++) {
				bool isOpen = ProgressManager.instance.levels.Pack(p).Level(l).isOpen;
				bool isPlayed = ProgressManager.instance.levels.Pack(p).Level(l).isComplete;
				bool isMissionWon = ProgressManager.instance.levels.Pack(p).Level(l).isMissionWin;
				bool isFirstPlace = ProgressManager.instance.levels.Pack(p).Level(l).isFirstPlace;

				// Completing pack 5 level 9 grants car 4 once; BonusCarAdded stops later refreshes
				// from granting it and saving again.
				if(p == 5 && l == 9 && isPlayed && !ProgressManager.instance.game.BonusCarAdded){
					ProgressManager.instance.game.boughtCars[4] = true;
					ProgressManager.instance.game.BonusCarAdded = true;
					ProgressManager.instance.Save(ProgressManager.SaveType.Game);
				}
				// The view takes a locked flag, so isOpen is passed inverted.
				view.SetLevelState(p, l, !isOpen, isPlayed, isMissionWon, isFirstPlace);
				if(ProgressManager.instance.levels.Pack(p).Level(l).isOpen && !ProgressManager.instance.levels.Pack(p).Level(l).isComplete){
					view.SetActiveLevel(p, l);
				}
			}
		}
	}

	/// <summary>
	/// Unlocks every level, logs the purchase, redraws the icons and shows the congratulation
	/// window; MyOpenAll exposes this publicly.
	/// </summary>
	void OpenAll() {
		ProgressManager.instance.OpenAllLevels();
		AnalyticsManager.LogEvent("premium shop", "levels", Utilities.LastAvailableLevelGlobalString(), -1);
		RefreshLevelsIcon();
		windowsView.ShowCongrats();
	}
		
	public void MyOpenAll(){
		OpenAll();
	}
}
