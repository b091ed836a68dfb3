/*
 * Builds an on-screen debug menu of cheat buttons on top of the shared ModalWindow. Create makes a
 * single "_cheats" GameObject holding this component and opens the main window; the "Levels"
 * button opens a second window built by ShowInApps. Each window's ID is kept in a field so later
 * calls re-show it instead of building it again. Most buttons change saved progress or currency
 * through ProgressBase<ProgressManager>.instance, then reload the current scene through
 * GameManager when that scene is one that shows the change. OnDestroy clears the static instance,
 * so the next Create adds a new component.
 */
using UnityEngine;
using Lorvizo.DebugModule.DebugWindows;
using System;

/// <summary>
/// Class for displaying debug options during gameplay
/// </summary>
public class GameCheats : MonoBehaviour
{
    /* Window IDs */
    private int cheatsWindowID = -1;
    /// <summary>
    /// Like cheatsWindowID, this is -1 until its window is first built; ShowInApps then stores the
    /// ID returned by modal.Show.
    /// </summary>
    private int cheatsLevelWindowID = -1;

    private ModalWindow _modal;

    /// <summary>
    /// The one live GameCheats that Create reuses; OnDestroy resets it to null.
    /// </summary>
    private static GameCheats pInstance = null;

    public ModalWindow modal
    {
        get
        {
            // Fetched lazily from ModalWindow.instance and cached. While the fetched value is
            // null, it is fetched again on the next access.
            if (_modal == null)
            {
                _modal = Lorvizo.DebugModule.DebugWindows.ModalWindow.instance;
            }

            return _modal;
        }
    }

    public static void Create()
    {
        if (pInstance == null)
        {
            // The component gets its own new GameObject named "_cheats", so it does not depend on
            // any object in the scene.
            pInstance = new GameObject("_cheats").AddComponent<GameCheats>();
        }

        pInstance.Show();
    }

    private void OnDestroy()
    {
        pInstance = null;
    }

    public void Show()
    {
        
        // The window is built once and cached by ID; a second call re-shows it. The energy toggle
        // updates its own label when tapped.
        if (modal.HasWindow(cheatsWindowID))
        {
            modal.Show(cheatsWindowID, true);
            return;
        }

        ButtonInfo energyButton = null;
        cheatsWindowID = modal.Show(
            "Some game cheats",
            new ButtonInfo(
                "Add 1 Day",
                () => {
                    // Moves the last daily-bonus collection time back to one day before now. The
                    // Menu scene is reloaded so it reads the new time.
                    DailyBonus.lastCollectedDB = DateTime.Now.AddDays(-1);
                    if (Application.loadedLevelName.Equals("Menu"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),
             new ButtonInfo(
                "Email",
                () => {
                    SendMail.EmailUs("Mad Truck Challenge/Suggestion", string.Empty);
                }),
            new ButtonInfo(
                "Defender",
                () =>
                {
                    // The bounds give i = 1 to 9, so levels 1 through 9 of pack 5 are marked as
                    // mission wins.
                    for (int i = 1; i < 10; i++)
                    {
                        ProgressBase<ProgressManager>.instance.levels.Pack(5).Level(i).isMissionWin = true;
                    }
                }),

            new ButtonInfo(
                "cloud",
                () =>
                {
                    GameCenterWrapper.ShowCloudProgress();
                }),
            new ButtonInfo(
                "Levels",
                () =>
                {
                    ShowInApps();
                }),

            new ButtonInfo(
                "carTransforms.IndexOf(car)",
                () =>
                {
                    // Logs where the player's car sits in RaceManager's list of car transforms. It
                    // reads RaceManager.instance without a null check, so it is meant to be used
                    // during a race.
                    UnityEngine.Debug.Log("carTransforms.IndexOf(car) ==> " + RaceManager.instance.carTransforms.IndexOf(RaceManager.instance.car));
                }),
            //1 star - isWin
            //2 star(cup) - isFirstPlace
            //3 star - isMissionWin

            new ButtonInfo(
                "Add all start",
                () =>
                {
                    // Visits packs 1 to 6 and levels 1 to 9 in each, 54 entries in all. Only
                    // levels not yet marked as mission wins are opened, completed and marked, and
                    // k counts how many were changed.
                    ProgressManager.Levels lvl = ProgressBase<ProgressManager>.instance.levels;
                    int k = 0;
                    for (byte i = 1; i <= 6; i++)
                    {
                        for (byte j = 1; j <= 9; j++)
                        {
                            if (!lvl.Pack(i).Level(j).isMissionWin)
                            {
                                lvl.Pack(i).Level(j).isOpen = true;
                                lvl.Pack(i).Level(j).isComplete = true;
                                lvl.Pack(i).Level(j).isMissionWin = true;
                                k++;
                            }
                            if (k >= 72)
                            {
                                // The levels object is assigned back to the manager before the
                                // reload, so the reloaded Levels or Garage scene sees the new
                                // flags.
                                ProgressBase<ProgressManager>.instance.levels = lvl;
                                if (Application.loadedLevelName.Equals("Levels") || Application.loadedLevelName.Equals("Garage"))
                                    GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                                return;
                            }
                        }
                    }
                    // When the loops finish without the early exit, the levels are written back
                    // here and the Levels or Garage scene is reloaded the same way.
                    ProgressBase<ProgressManager>.instance.levels = lvl;
                    if (Application.loadedLevelName.Equals("Levels") || Application.loadedLevelName.Equals("Garage"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),

            new ButtonInfo(
                "Add all cups",
                () =>
                {
                    // Works the same way as "Add all start", but over isFirstPlace, the cup flag,
                    // instead of isMissionWin.
                    ProgressManager.Levels lvl = ProgressBase<ProgressManager>.instance.levels;
                    int k = 0;
                    for (byte i = 1; i <= 6; i++)
                    {
                        for (byte j = 1; j <= 9; j++)
                        {
                            if (!lvl.Pack(i).Level(j).isFirstPlace)
                            {
                                lvl.Pack(i).Level(j).isOpen = true;
                                lvl.Pack(i).Level(j).isComplete = true;
                                lvl.Pack(i).Level(j).isFirstPlace = true;
                                k++;
                            }
                            if (k >= 72)
                            {
                                ProgressBase<ProgressManager>.instance.levels = lvl;
                                if (Application.loadedLevelName.Equals("Levels") || Application.loadedLevelName.Equals("Garage"))
                                    GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                                return;
                            }
                        }
                    }
                    ProgressBase<ProgressManager>.instance.levels = lvl;
                    if (Application.loadedLevelName.Equals("Levels") || Application.loadedLevelName.Equals("Garage"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),
            new ButtonInfo(
                "5k coins",
                () =>
                {
                    // Adds 5000 to the currency. Only the Shop scene is reloaded to refresh the
                    // shown balance.
                    ProgressBase<ProgressManager>.instance.game.currency += 5000;
                    if (Application.loadedLevelName.Equals("Shop"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),
            new ButtonInfo(
                "50k coins",
                () =>
                {
                    ProgressBase<ProgressManager>.instance.game.currency += 50000;
                    
                    if (Application.loadedLevelName.Equals("Shop"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),

            energyButton = new ButtonInfo(
                GameEnergyLogic.instance.isDebug?"Energy Off":"Energy On",
                () => {
                    // The label follows the state, so the cached window shows the next action.
                    GameEnergyLogic.instance.isDebug = !GameEnergyLogic.instance.isDebug;                    
                    // energyButton is captured by the lambda. It is assigned while the argument
                    // list is evaluated, before any tap can run this code, so it is not null here.
                    energyButton.label = GameEnergyLogic.instance.isDebug?"Energy Off":"Energy On";
                }),
             new ButtonInfo(
                "Race Finish",
                () =>
                {
                    // Needs both a "CarMain" object and a "Finish" object in the scene; if either
                    // is missing, the button does nothing.
                    GameObject car = GameObject.FindGameObjectWithTag("CarMain");
                    GameObject levelsEndPoint = GameObject.FindGameObjectWithTag("Finish");
                    if (car != null && levelsEndPoint != null)
                    {
                        ProgressManager.Levels lvl = ProgressBase<ProgressManager>.instance.levels;
                        
                        // Sets all four progress flags on the level returned by Pack().Level(),
                        // then stores the levels back on the manager.
                        lvl.Pack().Level().isComplete = true;
                        lvl.Pack().Level().isFirstPlace = true;
                        lvl.Pack().Level().isMissionWin = true;
                        lvl.Pack().Level().isOpen = true;
                        ProgressBase<ProgressManager>.instance.levels = lvl;
                        // Puts the car 2 units above the finish point, so it is placed there
                        // rather than driven there.
                        car.transform.position = levelsEndPoint.transform.position + Vector3.up*2f;
                    }
                }),
            new ButtonInfo(
                "RateApp",
                () =>
                {
                    // The "Rated" preference is written and saved before RateUs.RateApp(1) is
                    // called, so the value is on disk when the rating flow starts.
                    PlayerPrefs.SetInt("Rated", -5);
                    PlayerPrefs.Save();
                    RateUs.RateApp(1);
                }),
                new ButtonInfo(
                "Connection Success",
                () =>
                {
                    MenuView menu = MonoBehaviour.FindObjectOfType<MenuView>();
                    GalleryCanvasViewWindows gallery = MonoBehaviour.FindObjectOfType<GalleryCanvasViewWindows>();
                    if (gallery != null){
                       
                        // The gallery window is looked up by type on each tap. If no
                        // GalleryCanvasViewWindows exists, no panel is shown.
                        gallery.fb_ConnectionSuccess.SetActive(true);
                    }                    
                }),
                new ButtonInfo(
                "Connection Fail",
                () =>
                {
                    MenuView menu = MonoBehaviour.FindObjectOfType<MenuView>();
                    GalleryCanvasViewWindows gallery = MonoBehaviour.FindObjectOfType<GalleryCanvasViewWindows>();
                    if (gallery != null){
                       
                        // Shows the gallery's failed-connection panel, looked up the same way as
                        // for "Connection Success".
                        gallery.fb_ConnectionFailed.SetActive(true);
                    }
                }),
                new ButtonInfo(
                "Beat Friend",
                () =>
                {
                   
                    GalleryCanvasViewWindows gallery = MonoBehaviour.FindObjectOfType<GalleryCanvasViewWindows>();
                    if (gallery != null)
                    {

                        // Shows the gallery's "beat friend" panel when a GalleryCanvasViewWindows
                        // exists in the scene.
                        gallery.fb_beatFriend.SetActive(true);
                    }
                }),
                new ButtonInfo(
                "Leaderboard",
                () =>
                {
                    GameCenterWrapper.LeaderboardUIShow();
                }),
            new ButtonInfo(
                "Achievements",
                () =>
                {
                    GameCenterWrapper.AchievementsShow();
                }),
            new ButtonInfo(
                "leadersKill",
                () =>
                {
                    // Sends a fixed score of 1000 to the kills leaderboard through
                    // GameCenterWrapper.
                    GameCenterWrapper.LeaderboardKillsSubmit(1000);
                }),
            new ButtonInfo(
                "leadersHight",
                () =>
                {
                    // Sends a fixed score of 1000 to the high-score leaderboard.
                    GameCenterWrapper.LeaderboardHighscoreSubmit(1000);
                }),
             new ButtonInfo(
                "Local Notification in 10sec",
                () =>
                {
                    // The fourth argument, 10, matches the "in 10sec" label. The other arguments
                    // are passed through as given.
                    NotificationsWrapper.ScheduleLocalNotification(3, "Test Local", "Test local notification", 10, true, 0);
                }),

             new ButtonInfo(
                "ShowFyber",
                () =>
                {
                    // Asks GameManager to play a video ad, passing true and no callback.
                    GameManager.instance.ShowSpilVideo(true, null);
                }),
             new ButtonInfo(
                "show adcolony",
                () =>
                {
                    // The lambda given to PlayAdVideo only logs "no video".
                    AdColonyWrapper.instance.PlayAdVideo(()=>{
                        Debug.Log("no video");
                    });
                }),
            new ButtonInfo(
                "show adcolony inter",
                () =>
                {

                    // Same as above for the interstitial call: its lambda only logs "no video".
                    AdColonyWrapper.instance.PlayAdInter(() =>
                    {
                        Debug.Log("no video");
                    });
                })
        );
        // Runs only on the first build, right after the new ID is stored, because
        // SetDialogLinesCount needs that ID. Re-shows return earlier and keep the layout already
        // set. This window uses 2 lines and the levels window uses 1.
        modal.SetDialogLinesCount(cheatsWindowID, 2);
    }

    private void ShowInApps()
    {
        // Follows the same build-once, show-again pattern as Show, with its own window ID.
        if (modal.HasWindow(cheatsLevelWindowID))
        {
            modal.Show(cheatsLevelWindowID, true);
            return;
        }

        cheatsLevelWindowID = modal.Show(
            "Open Level:",

            new ButtonInfo(
                "Next",
                () =>
                {
                    // Opens one more level. Only the Levels scene is reloaded to show the change.
                    ProgressBase<ProgressManager>.instance.OpenNextLevel();
                    if (Application.loadedLevelName.Equals("Levels"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),
             new ButtonInfo(
                "Next 5",
                () =>
                {
                    // "Next 5" calls OpenNextLevel five times in a row, then reloads the Levels
                    // scene once at the end.
                    ProgressBase<ProgressManager>.instance.OpenNextLevel();
                    ProgressBase<ProgressManager>.instance.OpenNextLevel();
                    ProgressBase<ProgressManager>.instance.OpenNextLevel();
                    ProgressBase<ProgressManager>.instance.OpenNextLevel();
                    ProgressBase<ProgressManager>.instance.OpenNextLevel();
                    if (Application.loadedLevelName.Equals("Levels"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                }),
            new ButtonInfo(
                "All",
                () =>
                {
                    // Opens every level through the progress manager, then reloads the Levels
                    // scene if it is the one loaded.
                    ProgressBase<ProgressManager>.instance.OpenAllLevels();
                    if (Application.loadedLevelName.Equals("Levels"))
                        GameManager.instance.LoadLevel(Application.loadedLevelName, true);
                })
        );
        modal.SetDialogLinesCount(cheatsLevelWindowID, 1);
    }
}
