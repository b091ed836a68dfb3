/*
 * Runs one race scene. On Start it loads the active level's data, requests the race sounds and
 * sets up pools, then spawns the HUD, the player car, an optional ghost car and AI enemies, and
 * sets up the camera, parallax and object activator. It then waits until the game state reaches
 * Race before it releases the player. During the race, other components call in to report coins,
 * kills, flips, boosts, added time and AI deaths; it keeps the counters, raises events the
 * interface listens to, and updates lifetime statistics and achievements. Both finishing and dying
 * add the race counters to the active daily, weekly or monthly challenge, then start a coroutine
 * that shows the result and freezes time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ES2Types;
using SerializableClasses;
using Lorvizo.DebugModule;

/// <summary>
/// Контроллер?
/// </summary>
public class RaceManager : RaceManagerBase
{
    /// <summary>
    /// Delegate types for the events declared below. This class raises those events as race
    /// counters and state change, and subscribers receive them.
    /// </summary>
    public delegate void UpdateCoinLabel(int cost);
    public delegate void ShowResult();
    public delegate void UpdateMissionProgress();
    public delegate void UpdatePositionProgress();

    public delegate void ShowToDoList();

    public delegate void ShowBonusMessage(string msg, InterfaceView.AnimStyle animStyle);
    public delegate void EnemyKilled();

    public delegate void ShowTutorialD(TutorialType type);
    [HideInInspector]
    public Car2DController carController;
    [HideInInspector]
    Car2DController ghostController;
    [HideInInspector]
    public Transform start;

    RectTransform RTHUD;
    Camera CamHud;

    //INSTANCES

    private static RaceManager _instance;
    /// <summary>
    /// Finds the scene's RaceManager on first access and caches it. OnDestroy clears the cache, so
    /// a reloaded scene finds its new instance instead of keeping a destroyed one.
    /// </summary>
    public static RaceManager instance
    {
        get
        {
            if (_instance == null)
                _instance = (RaceManager)FindObjectOfType(typeof(RaceManager));

            return _instance;
        }
    }
    void OnDestroy()
    {
        _instance = null;
    }

    //EVENTS

    public event ShowResult onShowResult;
    public event ShowToDoList onShowToDoList;
    public event UpdateMissionProgress OnMissionProgressUpdate;
    public event UpdatePositionProgress OnPositionProgressUpdate;
    public event UpdateCoinLabel UpdateCoinLabelEvent;
    public event ShowBonusMessage OnShowBonusMessage;
    public event ShowTutorialD onShowTutorial;
    //PROPERTIES

    int _coins;
    /// <summary>
    /// Coins collected in this race. AddBoost raises it through OnCoinsAdd, and OnFinish or OnDie
    /// add it to an active coin challenge.
    /// </summary>
    public int coins
    {
        get { return _coins; }
        set { _coins = value; }
    }

    int _enemiesKilled;
    public int enemiesKilled
    {
        get { return _enemiesKilled; }
        set { _enemiesKilled = value; }
    }

    int _enemiesRammed;
    public int enemiesRammed
    {
        get { return _enemiesRammed; }
        set { _enemiesRammed = value; }
    }

    int _obstaclesCrashed;
    public int obstaclesCrashed
    {
        get { return _obstaclesCrashed; }
        set { _obstaclesCrashed = value; }
    }

    float _totalTime;		//Для миссий на "время"
    /// <summary>
    /// For Time missions, Start seeds this with levelData.target, and OnTimeAdd adds seconds to it
    /// afterwards.
    /// </summary>
    public float totalTime
    {
        get { return _totalTime; }
        set { _totalTime = value; }
    }

    int _flipsCount;
    /// <summary>
    /// Rises by exactly one per OnFlipAdd call, whatever the flip direction.
    /// </summary>
    public int flipsCount
    {
        get { return _flipsCount; }
        set { _flipsCount = value; }
    }

    /// <summary>
    /// Set to true by OnFinish once the camera stops following.
    /// </summary>
    public bool isFinished = false;

    LevelData _levelData;
    public LevelData levelData
    {
        get { return _levelData; }
        set { _levelData = value; }
    }

    #region Унаследованные методы

    /// <summary>
    /// Transform of the ghost car created by SpawnGhost. It stays inactive until StartRace turns it
    /// on.
    /// </summary>
    public Transform ghost;
    /// <summary>
    /// Chooses OnDie's branch: false hides the car and opens the revive window, true ends the race
    /// and shows the result.
    /// </summary>
    public bool TakeRevive = false;
    /// <summary>
    /// Time is frozen here so nothing simulates while Start spawns the level; Start sets timeScale
    /// back to 1 once all objects exist.
    /// </summary>
    void Awake()
    {
        Time.timeScale = 0;
        if (DebugFacade.isDebug){
            CreateDebugEventSystem();
        }
    }

    /// <summary>
    /// In debug mode an EventSystem with standalone and touch input modules is built from code.
    /// </summary>
    void CreateDebugEventSystem(){
        GameObject eventSystem = new GameObject("EventSystem");
        eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
        eventSystem.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
        eventSystem.AddComponent<UnityEngine.EventSystems.TouchInputModule>();
    }

    void Start()
    {
        byte activePack = ProgressManager.instance.levels.active_pack;
        byte activeLevel = ProgressManager.instance.levels.active_level;

        // active_pack and active_level are 1-based, hence the minus one: pack 1, level 3 reads
        // packs[0].levels[2]. A value of 0 gives index -1 and throws.
        _levelData = Config.Load<GameData>("LevelData").packs[activePack - 1].levels[activeLevel - 1];

        // Every sound the race uses is requested here during setup, while time is still frozen.
        Audio.PlayAsync("bns_money");
        Audio.PlayAsync("bns_health");
        Audio.PlayAsync("bns_nitro");
        Audio.PlayAsync("bns_ammo");
        Audio.PlayAsync("crash_car1");
        Audio.PlayAsync("col_carscar1");
        Audio.PlayAsync("col_metal");
        Audio.PlayAsync("col_stone");
        Audio.PlayAsync("col_wood");
        Audio.PlayAsync("crash_barrel");
        Audio.PlayAsync("crash_bones");
        Audio.PlayAsync("crash_box");
        Audio.PlayAsync("crash_box2");
        Audio.PlayAsync("crash_brick");
        Audio.PlayAsync("crash_car2");
        Audio.PlayAsync("crash_car3");
        Audio.PlayAsync("crash_coffin");
        Audio.PlayAsync("crash_glass");
        Audio.PlayAsync("crash_ice");
        Audio.PlayAsync("crash_ice2");
        Audio.PlayAsync("crash_stone");
        Audio.PlayAsync("crash_wood");
        Audio.PlayAsync("game_egg");
        Audio.PlayAsync("car_damage");
        Audio.PlayAsync("game_gate");
        Audio.PlayAsync("exp_volcano");

        Audio.PlayAsync("game_start2");
        Audio.PlayAsync("music_gameplay");
        Audio.PlayAsync("music_interface");

        if (levelData.mission == LevelData.Mission.Time)
        {
            totalTime = levelData.target;
        }

        //Preloads

        Pool.Init();
        // The shadow filters are set before StartShadows is called.
        ShadowPool.DisableHighObjects(10f);
        ShadowPool.DisableSizeLess(0.05f);
        ShadowPool.StartShadows();

        // The HUD must exist before SpawnPlayer and SpawnEnemies run, because both read RTHUD and
        // CamHud to set up the position markers.
        SpawnGUI();

        // Requires a GameObject tagged Start in the scene; without one, this line throws.
        start = GameObject.FindGameObjectWithTag("Start").transform;

        carController = SpawnPlayer(start);

        //If pack = 5 init later
        if (ProgressManager.instance.levels.active_pack != 5)
            carController.Init();

        // Player death is routed to OnDie. The engine is braked so the car stays put until
        // StartRace releases the brake.
        carController.HealthModule.OnDieEvent += OnDie;
        carController.EngineModule.Break(true);

        if (ProgressManager.instance.settings.isGhost)
            ghostController = SpawnGhost();
       

        List<Transform> enemies = new List<Transform>();

        // An empty enemies string skips spawning and leaves the list empty.
        if (levelData.enemies.Length > 0)
            enemies = SpawnEnemies();

        Transform finish = GameObject.FindGameObjectWithTag("Finish").transform;

        // Init is given the player, finish and enemy transforms; the steps after it read car and
        // carTransforms.
        Init(carController.transform, finish, enemies.ToArray());
        SpawnCamera();

        InitObjectsActivator();

        SpawnParallax(activePack);

        // Every entry of carTransforms gets a shadow except the finish transform.
        foreach (Transform t in carTransforms)
        {
            if (t != this.finish)
                ShadowPool.Add(t);
        }

        Camera.main.gameObject.AddComponent<AIMove>();

        // Time is unfrozen only after everything is spawned; the race itself still waits in
        // waitForStart.
        Time.timeScale = 1;

        StartCoroutine("waitForStart");

        position = totalCars;

        // In the tutorial the turbo barrel is emptied and the weapon barrel is set to 200, each
        // followed by one Turbo or Fire call and an Increase of zero.
        if (TutorialInterface.isTutorial)
        {
            carController.TurboModule.barrel.Value = 0;
            carController.Turbo();
            carController.TurboModule.Increase(0);
            carController.WeaponModule.barrel.Value = 200;
            carController.Fire();
            carController.WeaponModule.Increase(0, false);
        }
        SpawnStartCollider(start.transform);
    }

    /// <summary>
    /// Places a 5 by 50 BoxCollider2D, centred on its object, 20 units left of the start point.
    /// </summary>
    private void SpawnStartCollider(Transform start)
    {
        GameObject collider = new GameObject("_startCollider");
        collider.transform.position = start.position + Vector3.left * 20;
        BoxCollider2D box = collider.AddComponent<BoxCollider2D>();
        box.size = new Vector2(5, 50);
        box.offset = Vector2.zero;
    }

    /// <summary>
    /// levelData.enemies is a comma-separated list of codes read by character position: index 0
    /// picks the prefab and index 2 is the difficulty digit. For pack 2 and code "3_2", the prefab
    /// is Car_Enemy_2_3 and the difficulty is 1. A code shorter than three characters, or a
    /// non-digit at index 2, throws.
    /// </summary>
    public List<Transform> SpawnEnemies()
    {
        List<Transform> enemiesT = new List<Transform>();
        string[] enemies = levelData.enemies.Split(',');
        GameObject start = GameObject.FindGameObjectWithTag("Start");

        int activePack = ProgressManager.instance.levels.active_pack;

        for(int i = 0; i < enemies.Length; i++)
        {
            string enemyName = "Car_Enemy_" + string.Format("{0}_{1}", activePack, enemies[i][0]);

            GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>(enemyName));
            GameObject numberPos = (GameObject)Instantiate(Resources.Load<GameObject>("NumberCarPosition"));
            numberPos.transform.SetParent(InterfaceModel.instance.view.FORNUMBER.transform);
            NumberCarPosition ncp = numberPos.GetComponent<NumberCarPosition>();

            int diff = int.Parse(enemies[i][2].ToString()) - 1;

            go.GetComponent<Car2DAIController>().Init();
            // The same zero-based difficulty is passed for all three parameters.
            go.GetComponent<Car2DAIController>().Difficuld(diff, diff, diff);
            go.GetComponent<Car2DAIController>().HealthLabel();
            // Enemies get layer depths 10, 20, 30 and so on, in list order.
            go.GetComponent<Car2DAIController>().SkinerModule.Render.SetLayerDepth(go.transform, (i+1) * 10);
            // Enemies start 100 units above the start point, 25 units ahead in a tournament or 10
            // otherwise, then spaced by enemies_delta. With a delta of 15 outside a tournament,
            // the third enemy (i = 2) sits 40 units ahead.
            go.transform.position = start.transform.position + new Vector3((ProgressManager.instance.levels.isTurnire? 25 : 10) + i * levelData.enemies_delta, 100);
            go.transform.rotation = Quaternion.identity;
            go.SetActive(true);

            // Each enemy's marker tracks it using the HUD canvas and camera cached by SpawnGUI.
            ncp._canvas = RTHUD;
            ncp._camera = CamHud;
            ncp.target = go.transform;
            enemiesT.Add(go.transform);
        }

        return enemiesT;
    }

    /// <summary>
    /// Started by name from Start. It checks once per physics step until GameManager reports Race,
    /// then calls StartRace once.
    /// </summary>
    IEnumerator waitForStart()
    {
        while (GameManager.instance.currentState != GameManager.gameState.Race)
        {
            yield return new WaitForFixedUpdate();
        }

        StartRace();
    }

    /// <summary>
    /// With TakeRevive true, the player is taken out of carTransforms, the race counters go into
    /// the active challenge and the result sequence starts. With TakeRevive false, the car is
    /// hidden and the revive window opens.
    /// </summary>
    public void OnDie()
    {
        if (TakeRevive)
        {
            carTransforms.Remove(car);
            // Only one challenge period is credited, checked in the order daily, weekly, monthly,
            // and within it only the first mission type set among coin, flip and kill. There is no
            // cup case here, unlike in OnFinish.
            if (ProgressManager.instance.settings.chalengesStart)
            {

                if (ProgressManager.instance.settings.StartDailt)
                {
                    if (ProgressManager.instance.settings.StartMissionsCoin)
                    {
                        // forDailyStart picks which entry of dailyChal is credited.
                        ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].collectedCoins += coins;
                    }
                    else if (ProgressManager.instance.settings.StartMissionsFlips)
                    {
                        ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].makeFlip += flipsCount;
                    }
                    else if (ProgressManager.instance.settings.StartMissionsKils)
                    {
                        ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].killEnemy += enemiesKilled;
                    }
                }
                else if (ProgressManager.instance.settings.StartWeek)
                {
                    if (ProgressManager.instance.settings.StartMissionsCoin)
                    {
                        ProgressManager.instance.settings.weekChal.collectedCoins += coins;
                    }
                    else if (ProgressManager.instance.settings.StartMissionsFlips)
                    {
                        ProgressManager.instance.settings.weekChal.makeFlip += flipsCount;
                    }
                    else if (ProgressManager.instance.settings.StartMissionsKils)
                    {
                        ProgressManager.instance.settings.weekChal.killEnemy += enemiesKilled;
                    }
                }
                else if (ProgressManager.instance.settings.StartMonth)
                {
                    if (ProgressManager.instance.settings.StartMissionsCoin)
                    {
                        ProgressManager.instance.settings.monthChal.collectedCoins += coins;
                    }
                    else if (ProgressManager.instance.settings.StartMissionsFlips)
                    {
                        ProgressManager.instance.settings.monthChal.makeFlip += flipsCount;
                    }
                    else if (ProgressManager.instance.settings.StartMissionsKils)
                    {
                        ProgressManager.instance.settings.monthChal.killEnemy += enemiesKilled;
                    }
                }
            }
            StartCoroutine("showPausedResult");		//Paused
        }
        else
        {
            car.gameObject.SetActive(false);
            InterfaceModel.instance.view.ReviveForUi.StartWindow();
        }
    }

    /// <summary>
    /// Revive coroutine. It waits one frame, then moves the hidden car 10 units right and 10 up,
    /// levels it, reactivates it and refills health. Max and current health are set both before and
    /// after HealthModule.Init; then an element entry is appended and ElementHealth[0] is set to
    /// maxHp. Turbo gains 50 and the weapon gains 1.
    /// </summary>
    public IEnumerator show()
    {
        yield return 0;
        carController.transform.position = new Vector3(carController.transform.position.x + 10, carController.transform.position.y + 10, carController.transform.position.z);
        carController.transform.rotation = Quaternion.identity;
        carController.transform.gameObject.SetActive(true);

        carController.HealthModule.MaxValue = carController.maxHp;
        carController.HealthModule.Value = carController.maxHp;
        carController.HealthModule.Init(carController.SkinerModule.BodySkin.CheckBodyDetail, carController.BodyObjects());

        carController.HealthModule.MaxValue = carController.maxHp;
        carController.HealthModule.Value = carController.maxHp;
        carController.TurboModule.Increase(50);

        carController.HealthModule.ElementHealth.Add(new Car2DHealthModuleBase.ElementInfo());
        carController.HealthModule.ElementHealth[0].Value = carController.maxHp;
        carController.HealthModule.ElementHealth[0].MaxValue = carController.maxHp;
        carController.WeaponModule.Increase(1,false);

        AnalyticsManager.LogEvent("video", "ads_watched", "revive");
    }

    /// <summary>
    /// Switches the game to Finish and calculates the result at once, then submits the score when
    /// logged in. It shows the result after 2 seconds and freezes time 1 second later.
    /// WaitForSeconds runs on scaled time, so the freeze has to be the last step or the waits would
    /// never end.
    /// </summary>
    public IEnumerator showPausedResult()
    {
        GameManager.instance.OnStateChange(GameManager.gameState.Finish);

        InterfaceModel.instance.CalculateResult();

        if (FBManager.isLogged)
        {
            FBManager.SubmitScore(FBManager.GetLastAvailableScore());
        }

        yield return new WaitForSeconds(2);
        // Invoked without a null check, so a listener must be attached to onShowResult by this
        // point.
        onShowResult();

        yield return new WaitForSeconds(1);

        Time.timeScale = 0;
    }

    #endregion

    #region Заспавнить

    /// <summary>
    /// The HUD is placed at x = -2000, away from the level. RTHUD and CamHud are cached for the
    /// position markers. A label pool of 20 is parented to the HUD at its origin and at unit scale.
    /// </summary>
    public void SpawnGUI()
    {
        GameObject hud = (GameObject)Instantiate(Resources.Load<GameObject>("CanvasHUD"), new Vector3(-2000, 0, 0), Quaternion.identity);
        hud.SetActive(true);

        RTHUD = hud.GetComponent<RectTransform>();
        CamHud = hud.GetComponentInChildren<Camera>();

        GameObject label = LabelPool.Init(20);
        label.transform.parent = hud.transform;
        label.transform.localScale = Vector3.one;
        label.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Reuses a CarFollow already on the main camera or adds one, points it at car, starts
    /// following and sets ZoomOnSpeed to 11.
    /// </summary>
    public void SpawnCamera()
    {
        CarFollow cameraF = null;

        if (Camera.main.gameObject.GetComponent<CarFollow>() != null)
            cameraF = Camera.main.gameObject.GetComponent<CarFollow>();
        else
            cameraF = Camera.main.gameObject.AddComponent<CarFollow>();

        cameraF.car = car;
        cameraF.StartFollow();
        cameraF.zoom.ZoomOnSpeed = 11;

    }

    /// <summary>
    /// Start passes the active pack here, so the parallax set follows the pack; the default of 1
    /// applies only when the method is called without an argument.
    /// </summary>
    public void SpawnParallax(int location = 1)
    {
        ParallaxSystem.Create(Camera.main.transform, location);
    }

    /// <summary>
    /// Instantiates Car_Player_ plus activeCar, 3 units above the spawn point. It forwards
    /// CarObserver flip events to the car's OnFlip and adds a position marker as the enemies get.
    /// Init is not called here; Start calls it for every pack except 5.
    /// </summary>
    public Car2DController SpawnPlayer(Transform spawnPoint)
    {
        GameObject player = (GameObject)Instantiate(Resources.Load<GameObject>("Car_Player_" + ProgressManager.instance.game.activeCar));
        player.transform.position = spawnPoint.position + new Vector3(0, 3, 0);
        player.AddComponent<CarObserver>().OnFlipevent += player.GetComponent<Car2DController>().OnFlip;
        player.SetActive(true);
        GameObject numberPos = (GameObject)Instantiate(Resources.Load<GameObject>("NumberCarPosition"));
        numberPos.transform.SetParent(InterfaceModel.instance.view.FORNUMBER.transform);
        NumberCarPosition ncp = numberPos.GetComponent<NumberCarPosition>();
        ncp._canvas = RTHUD;
        ncp._camera = CamHud;
        ncp.target = player.transform;

        return player.GetComponent<Car2DController>();
    }

    /// <summary>
    /// The ghost is initialised with its ghost module enabled, drawn with ghost alpha, placed 3
    /// units above the start like the player, and left inactive until StartRace.
    /// </summary>
    public Car2DController SpawnGhost()
    {
        GameObject start = GameObject.FindGameObjectWithTag("Start");
        
        bool ghost_create = false;
        Car2DController ghostCar = null;
        // Ghost data is stored under keys like "pack_level_num" for num 0 to 4. Key "2_5_1" builds
        // the ghost from Car_Player_1. The first match wins, and null is returned when none
        // exists.
        for (int num = 0; num < 5; num++)
        {
            if (PlayerPrefs.HasKey(ProgressManager.instance.levels.active_pack + "_" + ProgressManager.instance.levels.active_level + "_" + num) && !ghost_create)
            {
                GameObject ghost = (GameObject)Instantiate(Resources.Load<GameObject>("Car_Player_" + num));
                ghost.name = "Ghost";
                ghostCar = ghost.GetComponent<Car2DController>();
                ghostCar.GhostModule.Enabled = true;
                ghostCar.Init();
                ghostCar.SkinerModule.Render.GhostAlpha(ghost.transform);
                this.ghost = ghostCar.gameObject.transform;
                ghost.gameObject.SetActive(false);
                this.ghost.position = start.transform.position + new Vector3(0, 3, 0);
                ghost_create = true;
            }
        }
        return ghostCar;
    }
    #endregion
    #region RaceManager

    /// <summary>
    /// Called once from waitForStart. It clears loseBoss, releases the brake, starts the player's
    /// ghost recording, activates and plays the ghost if one was spawned, and enables control last.
    /// </summary>
    public override void StartRace()
    {
        Debug.Log("RaceManager.StartRace");

        ShowBanner("RaceManager");

        base.StartRace();
        ProgressManager.instance.game.loseBoss = false;
        carController.EngineModule.Break(false);
        carController.GhostModule.StartRecording();

        if (ghostController != null)
        {
            ghost.gameObject.SetActive(true);
            ghostController.GhostModule.StartPlay();
        }

        carController.Enabled = true;
    }

    /// <summary>
    /// Turns simulation off and back on for each wheel body in turn, one frame per step, so a car
    /// with two wheels takes four frames.
    /// </summary>
    IEnumerator fixWheels()
    {
        List<Rigidbody2D> wheels = carController.WheelsRigitbodies();

        foreach (Rigidbody2D body in wheels)
        {
            body.simulated = false;
            yield return 0;
            body.simulated = true;
            yield return 0;
        }
    }

    /// <summary>
    /// Stops the camera, marks the race finished, resets losePodryad to 0 and credits the active
    /// challenge. It then disables player control and starts the result sequence.
    /// </summary>
    public override void OnFinish()
    {
        base.OnFinish();

        Debug.Log("RaceManager.OnFinish");

        ShowBanner("insertAds"); 

        CarFollow cameraF = Camera.main.gameObject.GetComponent<CarFollow>();
        cameraF.StopFollow();
        isFinished = true;

        ProgressManager.instance.game.losePodryad = 0;

        // Uses the same selection order as OnDie, with an added cup mission that counts one per
        // finish.
        if (ProgressManager.instance.settings.chalengesStart)
        {
            if (ProgressManager.instance.settings.StartDailt)
            {
                if (ProgressManager.instance.settings.StartMissionsCoin)
                {
                    ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].collectedCoins += coins;
                }
                else if (ProgressManager.instance.settings.StartMissionsCups)
                {
                    ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].collectedCup += 1;
                }
                else if (ProgressManager.instance.settings.StartMissionsFlips)
                {
                    ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].makeFlip += flipsCount;
                }
                else if (ProgressManager.instance.settings.StartMissionsKils)
                {
                    ProgressManager.instance.settings.dailyChal[ProgressManager.instance.settings.forDailyStart].killEnemy += enemiesKilled;
                }
            }
            else if (ProgressManager.instance.settings.StartWeek)
            {
                if (ProgressManager.instance.settings.StartMissionsCoin)
                {
                    ProgressManager.instance.settings.weekChal.collectedCoins += coins;
                }
                else if (ProgressManager.instance.settings.StartMissionsCups)
                {
                    ProgressManager.instance.settings.weekChal.collectedCup += 1;
                }
                else if (ProgressManager.instance.settings.StartMissionsFlips)
                {
                    ProgressManager.instance.settings.weekChal.makeFlip += flipsCount;
                }
                else if (ProgressManager.instance.settings.StartMissionsKils)
                {
                    ProgressManager.instance.settings.weekChal.killEnemy += enemiesKilled;
                }
            }
            else if (ProgressManager.instance.settings.StartMonth)
            {
                if (ProgressManager.instance.settings.StartMissionsCoin)
                {
                    ProgressManager.instance.settings.monthChal.collectedCoins += coins;
                }
                else if (ProgressManager.instance.settings.StartMissionsCups)
                {
                    ProgressManager.instance.settings.monthChal.collectedCup += 1;
                }
                else if (ProgressManager.instance.settings.StartMissionsFlips)
                {
                    ProgressManager.instance.settings.monthChal.makeFlip += flipsCount;
                }
                else if (ProgressManager.instance.settings.StartMissionsKils)
                {
                    ProgressManager.instance.settings.monthChal.killEnemy += enemiesKilled;

                }
            }
        }

        // Control is turned off before the delayed result screen appears.
        car.gameObject.GetComponent<Car2DController>().Enabled = false;
        StartCoroutine("showPausedResult");		//Paused
    }

    /// <summary>
    /// Difficulty 1 deactivates objects tagged medium and hard, 2 deactivates only hard ones, and
    /// any other value keeps all of them.
    /// </summary>
    void InitObjectsActivator()
    {
        ObjectsActivator activator = ObjectsActivator.Create(Camera.main.gameObject.transform, 3);

        switch (levelData.difficulty)
        {
            case 1:
                activator.DeactivateObjectsWithTag("Objects_Medium");
                activator.DeactivateObjectsWithTag("Objects_Hard");
                break;
            case 2:
                activator.DeactivateObjectsWithTag("Objects_Hard");
                break;
        }

        // Every hill moves to the Ground sorting layer; hills without an EdgeCollider2D are drawn
        // one order higher.
        EasyHill2DNode[] fastHills = FindObjectsOfType<EasyHill2DNode>();

        foreach (EasyHill2DNode hill in fastHills)
        {
            hill.gameObject.GetComponent<Renderer>().sortingLayerName = "Ground";
            if (hill.gameObject.GetComponent<EdgeCollider2D>() == null)
            {
                hill.gameObject.GetComponent<Renderer>().sortingOrder += 1;
            }
        }

        // Object types are registered with the activator before StartActivation runs.
        activator.SetObjects<ObjectActor>();
        activator.SetObjects<Boosts>();
        activator.SetObjects<ObjectGroup>();
        activator.SetObjects<EasyHill2DNode>();
        activator.SetUntaggedSprites();

        activator.StartActivation();
    }

    /// <summary>
    /// Raises both the mission and position events after the base update; neither is null-checked.
    /// </summary>
    public override void OnPositionChanged()
    {
        base.OnPositionChanged();
        OnMissionProgressUpdate();
        OnPositionProgressUpdate();
    }

    public override void OnLose()
    {

        Debug.Log("RaceManager.OnLose");

        ShowBanner("insertAds");

        base.OnLose();
    }

    /// <summary>
    /// Sets rather than adds: count is the new total, which is why AddBoost passes _coins + cost.
    /// During a challenge the total still changes, but the label and mission events are skipped.
    /// </summary>
    public void OnCoinsAdd(int count)
    {

        Debug.Log("RaceManager.OnCoinAdd");

        _coins = count;

        if(!ProgressManager.instance.settings.chalengesStart)
        {
            UpdateCoinLabelEvent(_coins);
            OnMissionProgressUpdate();
        }
    }

    public event EnemyKilled onEnemyKilledEvent;

    /// <summary>
    /// Raises the mission update, the "Kill" message and the optional onEnemyKilledEvent. It then
    /// increments lifetime totalKills and submits it to the kills leaderboard.
    /// </summary>
    public void OnEnemyKill()
    {
        _enemiesKilled++;
        OnMissionProgressUpdate();
        OnShowBonusMessage("Kill", InterfaceView.AnimStyle.BonusMessageAnim2);

        if (onEnemyKilledEvent != null)
            onEnemyKilledEvent();

        ProgressManager.instance.game.statistics.totalKills++;
        GameCenterWrapper.LeaderboardKillsSubmit(ProgressManager.instance.game.statistics.totalKills);
    }

    /// <summary>
    /// Drops the dead AI from the ranking list and recomputes the player's place with PlaceOf.
    /// </summary>
    public void OnAIDie(Transform t)
    {
        carTransforms.Remove(t);
        position = PlaceOf(car);
        OnPositionProgressUpdate();
    }

    public void OnTimeAdd(float seconds)
    {
        _totalTime += seconds;
        OnMissionProgressUpdate();
    }

    /// <summary>
    /// A dir above zero awards NitroForFrontFlip and zero or below awards NitroForBackFlip, dropped
    /// at the car's position. Lifetime flipsDone feeds two achievements.
    /// </summary>
    public void OnFlipAdd(int dir)
    {
        _flipsCount += 1;
        BoostsPool.AddBoost(Boosts.enBoost.Nitro, (dir > 0) ? CarObserver.NitroForFrontFlip : CarObserver.NitroForBackFlip, true, car.position);
        OnMissionProgressUpdate();
        OnShowBonusMessage("Flip", InterfaceView.AnimStyle.BonusMessageAnim);

        ProgressManager.instance.game.statistics.flipsDone++;
        GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.FLIPPER, ProgressManager.instance.game.statistics.flipsDone);
        GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.ACE, ProgressManager.instance.game.statistics.flipsDone);
    }

    /// <summary>
    /// Applies a picked-up boost by type; any other type changes nothing, but the pickup is still
    /// consumed. A null _transform means there is no world pickup: nothing is deactivated, the
    /// rocket effect is skipped and WeaponModule.Increase gets true.
    /// </summary>
    public void AddBoost(Boosts.enBoost _type, float _cost, Transform _transform)
    {
        switch (_type)
        {
            case Boosts.enBoost.Coin:
                // The cost is truncated to an int, so a cost of 2.7 adds 2 coins.
                OnCoinsAdd(_coins + (int)_cost);
                Audio.PlayAsync("bns_money", 0.4f);
                break;
            case Boosts.enBoost.Health:
                carController.HealthModule.IncreaseHealth(_cost);
                Audio.PlayAsync("bns_health", 0.4f);           
                if (car != null) Pool.Animate(Pool.Explosion.exp3, car);
                break;
            case Boosts.enBoost.Nitro:
                carController.TurboModule.Increase(_cost);
                Audio.PlayAsync("bns_nitro", 0.4f);                
                if (car != null) Pool.Animate(Pool.Explosion.exp2, car);
                break;
            case Boosts.enBoost.Rocket:
                carController.WeaponModule.Increase(_cost, _transform == null);
                Audio.PlayAsync("bns_ammo", 0.4f);                
                if (car != null && _transform != null) Pool.Animate(Pool.Explosion.exp4, car);
                break;
        }

        // The pickup is reported to the activator first, then hidden.
        if (_transform != null)
        {
            ObjectsActivator.activator.DestroyedTransform(_transform);
            _transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts as a kill for missions but leaves lifetime totalKills unchanged. Packs 1 to 5 each
    /// update their own achievement; any other pack updates none.
    /// </summary>
    public void OnBossKilled()
    {
        _enemiesKilled += 1;
        OnMissionProgressUpdate();
        OnShowBonusMessage(" Boss killed", InterfaceView.AnimStyle.BonusMessageAnim2);
        switch (ProgressManager.instance.levels.active_pack)
        { 
            case 1:
                GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.STRONGMAN, 1);
                break;
        case 2:
                GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.VALIANT, 1);
                break;
        case 3:
                GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.UNSTOPPABLE, 1);
                break;
        case 4:
                GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.DECUMAN, 1);
                break;
        case 5:
                GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.JUGGERNAUT, 1);
                break;
        }
    }

    /// <summary>
    /// Freezes time only when a listener exists; otherwise the call does nothing.
    /// </summary>
    public void ShowTutorial(TutorialType type_t)
    {
        if (onShowTutorial != null)
        {
            Time.timeScale = 0;
            onShowTutorial(type_t);
        }
    }

    /// <summary>
    /// Calls the static showVideo method of an Android Java class, passing the ad type; the using
    /// block disposes the class reference afterwards.
    /// </summary>
    public void ShowBanner(string adsType)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.ting.MyUnityActivity"))
        {
            jc.CallStatic("showVideo", adsType);
        }
    }

    #endregion

}
