using UnityEngine;
using System.Collections;
using SerializableClasses;

/// <summary>
/// The race HUD's logic, on the CanvasHUD prefab root beside its InterfaceView: the briefing,
/// the countdown, pause, the clock of Time missions, the labels and the results.
/// </summary>
public class InterfaceModel : MonoBehaviour
{
	public static InterfaceModel instance;
	public InterfaceView view;

	GameManager.gameState pausedState;

	void Awake()
	{
		instance = this;
		view = GetComponent<InterfaceView>();
	}

	// RaceManager raises its events without null checks, so these subscribe before the race.
	void Start()
	{
		RaceManager race = RaceManager.instance;
		race.onShowResult += ShowResult;
		race.OnMissionProgressUpdate += UpdateMission;
		race.OnPositionProgressUpdate += UpdatePosition;
		race.UpdateCoinLabelEvent += UpdateCoins;
		race.OnShowBonusMessage += ShowBonusMessage;

		UpdateCoins(race.coins);
		UpdateMission();
		UpdatePosition();

		view.ToDoWindow.SetActive(true);
		GameManager.instance.OnStateChange(GameManager.gameState.ToDoList);
	}

	// The clock of Time missions runs while racing with the car alive; at 0 the race is lost.
	void Update()
	{
		RaceManager race = RaceManager.instance;
		if (GameManager.instance.currentState != GameManager.gameState.Race
			|| race.levelData.mission != LevelData.Mission.Time || !race.car.gameObject.activeSelf)
			return;

		race.totalTime -= Time.deltaTime;
		if (race.totalTime <= 0)
		{
			race.totalTime = 0;
			race.carController.Enabled = false;
			race.OnLose();
			race.StartCoroutine(race.showPausedResult());
		}
		UpdateMission();
	}

	/// <summary>
	/// Starts the race from the briefing, or resumes from pause.
	/// </summary>
	public void OnButtonStartClick()
	{
		if (GameManager.instance.currentState == GameManager.gameState.Pause)
		{
			view.PauseWindow.SetActive(false);
			GameManager.instance.OnStateChange(pausedState);
		}
		else if (GameManager.instance.currentState == GameManager.gameState.ToDoList)
		{
			view.ToDoWindow.SetActive(false);
			StartCoroutine(Counting());
		}
	}

	IEnumerator Counting()
	{
		GameManager.instance.OnStateChange(GameManager.gameState.StartCounting);
		for (int i = 3; i > 0; i--)
		{
			view.bonusMessageLabel.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		view.bonusMessageLabel.text = "GO!";
		// RaceManager's waitForStart starts the race on this state.
		GameManager.instance.OnStateChange(GameManager.gameState.Race);
	}

	public void OnButtonPauseClick()
	{
		GameManager.gameState state = GameManager.instance.currentState;
		if (state != GameManager.gameState.Race && state != GameManager.gameState.StartCounting)
			return;

		pausedState = state;
		view.PauseWindow.SetActive(true);
		GameManager.instance.OnStateChange(GameManager.gameState.Pause);
	}

	// Leaves the race (pause and result windows).
	public void OnButtonLevelsClick()
	{
		GameManager.instance.LoadLevel("Levels");
	}

	/// <summary>
	/// Credits a finished race: the level complete, its star when the mission is met, its cup for
	/// first place, the coins, the next level opened on a first completion (the tournament's own next
	/// level in pack 5); then saves. A lost race (death, or a Time mission run out) credits nothing.
	/// </summary>
	public void CalculateResult()
	{
		RaceManager race = RaceManager.instance;
		if (!race.isFinished)
			return;

		ProgressManager progress = ProgressManager.instance;
		var level = progress.levels.Pack().Level();
		bool firstTime = !level.isComplete;
		level.isComplete = true;
		// A Time mission is met by finishing before the clock runs out.
		if (race.levelData.mission == LevelData.Mission.Time || MissionProgress() >= race.levelData.target)
			level.isMissionWin = true;
		if (race.position == 1)
			level.isFirstPlace = true;
		// A first place in the tournament (pack 5) wins it (GalleryCanvasView's Defender preview).
		if (race.position == 1 && progress.levels.active_pack == 5)
			PlayerPrefs.SetInt("TournamentWon", 1);
		progress.game.currency += race.coins;
		if (firstTime && progress.levels.active_pack != 5)
			progress.OpenNextLevel();
		else if (firstTime && progress.levels.active_level < 12)
			progress.levels.Pack().Level(progress.levels.active_level + 1).isOpen = true;
		ProgressManager.SaveAll();
	}

	// Coins, kills or flips so far; the seconds left on Time missions.
	float MissionProgress()
	{
		RaceManager race = RaceManager.instance;
		switch (race.levelData.mission)
		{
			case LevelData.Mission.Coins: return race.coins;
			case LevelData.Mission.Kills: return race.enemiesKilled;
			case LevelData.Mission.Flips: return race.flipsCount;
		}
		return race.totalTime;
	}

	void UpdateCoins(int coins)
	{
		view.coinsLabel.text = coins.ToString();
	}

	void UpdateMission()
	{
		RaceManager race = RaceManager.instance;
		if (race.levelData.mission == LevelData.Mission.Time)
			view.missionLabel.text = MissionProgress().ToString("0");
		else
			view.missionLabel.text = MissionProgress() + "/" + race.levelData.target;
	}

	void UpdatePosition()
	{
		view.placeLabel.text = RaceManager.instance.position + "/" + RaceManager.instance.totalCars;
	}

	void ShowBonusMessage(string msg, InterfaceView.AnimStyle animStyle)
	{
		view.bonusMessageLabel.text = msg;
	}

	void ShowResult()
	{
		RaceManager race = RaceManager.instance;
		view.ResultWindow.SetActive(true);
		view.resultLabel.text = race.isFinished
			? "Place " + race.position + "/" + race.totalCars + ", coins " + race.coins
			: "Race lost";
		Debug.Log("Result: " + view.resultLabel.text);
	}
}
