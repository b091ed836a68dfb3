/*
 * Runs homing rockets and their smoke puffs, and maps the Explosion and Scraps enums to the prefab
 * names used to spawn objects from the inherited pool. Each frame, Update calls RocketChecker and
 * then SmokeChecker. RocketChecker ages and steers rockets, stores each one's heading and per-step
 * move, and spawns smoke. A coroutine started in Start applies those stored values once per
 * physics step. The private scratch fields at the end of the class are shared by RocketChecker and
 * RocketsUpdate, and both overwrite them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public class Pool : PoolBase
{
    /// <summary>
    /// Cached singleton, filled on first access to instance.
    /// </summary>
    private static Pool _instance = null;

    /// <summary>
    /// Rockets currently in flight. RocketChecker removes a rocket once it is inactive or its
    /// lifeTime runs out, while RocketsUpdate only moves active ones.
    /// </summary>
    public List<FlyingRocket> rockets = new List<FlyingRocket>();
    /// <summary>
    /// rotation is the steered heading and pos the per-step move. Both are set in RocketChecker and
    /// applied in RocketsUpdate.
    /// </summary>
    public class FlyingRocket
    {
        public Transform transform;
        public Transform transformTarget;
        public float lifeTime;
        public float angularSpeed;
        public float speed;

        public Quaternion rotation;
        public Vector3 pos;

        /// <summary>
        /// rotation starts from the transform's current rotation so the first Slerp begins from the
        /// real heading, and lifeTime defaults to 2 seconds.
        /// </summary>
        public FlyingRocket(Transform _t, Transform _e, float _angSpeed, float _speed, float _lifeTime = 2f)
        {
            transform = _t;
            transformTarget = _e;
            angularSpeed = _angSpeed;
            speed = _speed;
            lifeTime = _lifeTime;

            rotation = transform.rotation;
        }
    }
    /// <summary>
    /// Loops forever. On every fixed step it adds pos to each active rocket's position and copies
    /// in the heading computed by RocketChecker. A rocket whose target is not null and whose name
    /// lacks "Car_Player" has that target replaced with the weapon module's current Target.
    /// </summary>
    IEnumerator RocketsUpdate () {
        Debug.Log ("RocketsUpdate");
        while(true) {
            for (int i = 0; i < rockets.Count; i++) {

                rocket = rockets[i];

                if ( rocket.transform.gameObject.activeSelf ) {

                    rocket.transform.position += rocket.pos;
                    rocket.transform.rotation = rocket.rotation;

                    if (rocket.transformTarget != null && !rocket.transformTarget.name.Contains ("Car_Player")) {
                        rocket.transformTarget = RaceManager.instance.carController.WeaponModule.Target;
                    }
                }
            }
            // Waiting for the fixed update makes the move happen once per physics step, which
            // matches the Time.fixedDeltaTime that RocketChecker builds into pos.
            yield return new WaitForFixedUpdate();
        }
    }

    public void ShowBanner()
    {
        using (var ad = new AndroidJavaClass("com.ting.MyUnityActivity"))
        {
            ad.CallStatic("showVideo", "RocketsUpdate");
        }
    }

    /// <summary>
    /// Started once, so only one movement loop runs for this component.
    /// </summary>
    void Start () {
        StartCoroutine (RocketsUpdate ());
    }


    /// <summary>
    /// The first get searches the scene with FindObjectOfType and calls LoadPool, so a Pool must
    /// exist in the scene before first access. The setter replaces the cache without calling
    /// LoadPool.
    /// </summary>
    public static Pool instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (Pool) FindObjectOfType(typeof(Pool));
                _instance.LoadPool();
            }
            return _instance;

        }
        set
        {
            _instance = value;
        }
    }


    /// <summary>
    /// RocketChecker runs first, so smoke puffs it adds this frame are already faded and grown once
    /// by SmokeChecker in the same frame.
    /// </summary>
    void Update()
    {
        RocketChecker();
        SmokeChecker();
    }

    private static string _defaultLayer = "Particles";

    public static string defaultLayer
    {
        get
        {
            return _defaultLayer;
        }
        set
        {
            _defaultLayer = value;
        }
    }

    public static void Init()
    {
    }

//все эффекты для анимации
    public enum Explosion
    {
        none,
        exp1,
        exp2,
        exp3,
        exp4,
        smoke_03,
        skull,
        vulcano,
        expl1,
        expl2,
        expl3,
        expl4,
        expl5,
        expl6,
        expl7,
        exp8,
        exp9
    }
    // извлекаем имя префаба

    public static string name(Explosion exp)
    {
        // Returns the prefab name for an explosion, so exp1 gives "CarExplodion". For none and any
        // value not listed, it logs and returns null.
        switch (exp)
        {
            case Explosion.exp1: return "CarExplodion";
            case Explosion.exp2: return "TurboParticle";
            case Explosion.exp3: return "HealthParticle";
            case Explosion.exp4: return "RocketParticle";
            case Explosion.smoke_03: return "Smoke_03";
            case Explosion.skull: return "Skull";
            case Explosion.vulcano: return "GroundExplosion";
            case Explosion.exp8: return "Explosion_08";
            case Explosion.expl1: return "Explosion_01";
            case Explosion.expl2: return "Explosion_02";
            case Explosion.expl3: return "Explosion_03";
            case Explosion.expl4: return "Explosion_04";
            case Explosion.expl5: return "Explosion_05";
            case Explosion.expl6: return "Explosion_06";
            case Explosion.expl7: return "Explosion_07";
            case Explosion.exp9: return "Explosion_09";
        }

        Debug.Log("invalid name!");
        return null;
    }


    /// <summary>
    /// The values are set explicitly, so each member keeps its number whatever order the members
    /// are declared in.
    /// </summary>
    public enum Scraps
    {
        none    = 0,
        w1_brick = 101,
        w1_vase1 = 102,
        w1_vase2 = 103,
        w1_wheel = 104,
        w2_box1 = 201,
        w2_box2 = 202,
        w2_stone = 203,
        w3_barrel_blue = 301,
        w3_barrel_green = 302,
        w3_barrel_brown = 303,
        w3_icicle = 304,
        w3_snow = 305,
        w4_coffin1 = 401,
        w4_coffin2 = 402,
        w4_coffin3 = 403,
        w4_stone = 404,
        scrap1 = 405,
        scrap2 = 406,
        scrap3 = 407,
        scrap4 = 408,
        scrap5 = 409,
        scrap6 = 410,
        scrap7 = 411,
        scrap8 = 412,
        w4_egg = 413,
        body = 414,
        xu3 = 417,
        xu4 = 418,
        scrap9 = 450,
        scrap10 = 451,
        CFX_GasLeak = 452,
        w6_mill = 453,

        enemyTurbo1 = 501,
        enemyTurbo1Boss = 502,
        enemyTurbo2 = 503,
        enemyTurbo2Boss = 504,
        enemyTurbo3 = 505,
        enemyTurbo3Boss = 506,
        enemyTurbo4 = 507,
        enemyTurbo4Boss = 508,
        enemyTurbo5 = 509
    }

    /// <summary>
    /// One smoke puff left behind a rocket, aged and faded by SmokeChecker.
    /// </summary>
    public class RocketSmoke{
        public Transform smoke;
        public tk2dSprite sprite;
        public float lifeTime = 0.5f;


        public RocketSmoke(Transform _s)
        {
            smoke = _s;
            // The color and scale are reset because a reused object would otherwise keep the alpha
            // and scale that SmokeChecker left on it.
            sprite = smoke.gameObject.GetComponent<tk2dSprite>();
            sprite.color = new Color(1,1,1,1);
            sprite.scale = new Vector3(1,1,1);
        }
    }
    /// <summary>
    /// Smoke puffs still alive. SmokeChecker removes each one when its lifeTime reaches zero.
    /// </summary>
    public List<RocketSmoke> lst = new List<RocketSmoke>();

    /// <summary>
    /// Returns the pooled object name for a scrap, so scrap4 gives "effect3_2", the name
    /// RocketChecker spawns as smoke. For none and any value not listed, it logs and returns null.
    /// </summary>
    public static string name(Scraps scrap)
    {
        switch (scrap)
        {
            case Scraps.w1_brick: return "world1_scrap_brick";
            case Scraps.w1_vase1: return "world1_scrap_vase1";
            case Scraps.w1_vase2: return "world1_scrap_vase2";
            case Scraps.w1_wheel: return "world1_scrap_wheel";
            case Scraps.w2_box1: return "world2_scrap_box1";
            case Scraps.w2_box2: return "world2_scrap_box2";
            case Scraps.w2_stone: return "world2_scrap_stone";
            case Scraps.w3_barrel_blue: return "world3_scrap_barrel_blue";
            case Scraps.w3_barrel_green: return "world3_scrap_barrel_green";
            case Scraps.w3_barrel_brown: return "world3_scrap_barrel_brown";
            case Scraps.w3_icicle: return "world3_scrap_icicle";
            case Scraps.w3_snow: return "world3_scrap_snow";
            case Scraps.w4_coffin1: return "world4_scrap_coffin1";
            case Scraps.w4_coffin2: return "world4_scrap_coffin2";
            case Scraps.w4_coffin3: return "world4_scrap_coffin3";
            case Scraps.w4_stone: return "world4_scrap_stone";
            case Scraps.scrap1: return "dirt_01";
            case Scraps.scrap2: return "effect1_4";
            case Scraps.scrap3: return "Spark";
            case Scraps.scrap4: return "effect3_2";
            case Scraps.scrap5: return "Sprite0";
            case Scraps.scrap6: return "playrturbo";
            case Scraps.scrap7: return "enemyturbo";
            case Scraps.scrap8: return "dragonturbo";
            case Scraps.w4_egg: return "world4_scrap_egg";
            case Scraps.body: return "world4_scrap_body";
            case Scraps.xu3: return "world2_scrap_box5";
            case Scraps.xu4: return "world2_scrap_box6";


            case Scraps.enemyTurbo1: return "enemyturbo_loc_1_enemy";
            case Scraps.enemyTurbo1Boss: return "enemyturbo_loc_1_enemy_boss";

            case Scraps.enemyTurbo2: return "enemyturbo_loc_2_enemy";
            case Scraps.enemyTurbo2Boss: return "enemyturbo_loc_2_enemy_boss";

            case Scraps.enemyTurbo3: return "enemyturbo_loc_3_enemy";
            case Scraps.enemyTurbo3Boss: return "enemyturbo_loc_3_enemy_boss";

            case Scraps.enemyTurbo4: return "enemyturbo_loc_4_enemy";
            case Scraps.enemyTurbo4Boss: return "enemyturbo_loc_4_enemy_boss";

            case Scraps.enemyTurbo5: return "enemyturbo_loc_5_enemy";


            case Scraps.scrap9: return "world2_scrap_box3";
            case Scraps.scrap10: return "world2_scrap_box4";
            case Scraps.CFX_GasLeak: return "CFX_GasLeak";
            case Scraps.w6_mill: return "world6_scrap_mill";

        }
        Debug.Log("invalid name!");
        return null;
    }


	//спавнит объект в position
	public static GameObject Animate(Explosion exp, Vector3 position, string layer = null)
	{
	    // Looks up the prefab name and spawns it through the singleton, which loads the pool on
	    // first use.
	    return instance.spawnAtPoint(name(exp), position);
	}


	//спавнит объект на transform
	public static GameObject Animate(Explosion exp, Transform transform, string layer = null)
	{
	    return instance.spawnAtPoint(name(exp), transform);
	}

	//спавнит мусор в startposition
	public static GameObject Scrap(Scraps scrap, Vector2 startPosition, float angle, float force, float lifeTime, bool rotate = true, float gravity = 0.1f, string layer = null){
	    // Takes a pooled object by name and hands it to ScrapCommonLogic, which moves it and
	    // returns it.
	    GameObject go = instance.GetObject(name(scrap));
	    return ScrapCommonLogic.instance.animateScrap(go, startPosition, angle, force, lifeTime, rotate, gravity);
	}

    public static void ScrapDirt(Scraps scrap, Vector2 startPosition, float angle, float force, float lifeTime, bool rotate = true, float gravity = 0.1f, string layer = null){
        // This always spawns dirt_01 with a 2 second life and no rotation, whatever scrap is.
        // lifeTime only controls the fade in DirtMove.
        GameObject go = Scrap(Scraps.scrap1, startPosition, angle, force, 2f, false, gravity);
        // The coroutine is started on the singleton because a static method has no component of
        // its own to run it on.
        instance.StartCoroutine(instance.DirtMove(go, lifeTime));
    }
    /// <summary>
    /// Sets the dirt's scale to 2.5 and tints it by the active level pack. Packs 1 to 4 get fixed
    /// colors, and any other pack keeps the sprite's current color. It then fades and grows the
    /// dirt each frame until lifeTime seconds of real time have passed.
    /// </summary>
    IEnumerator DirtMove(GameObject dirt, float lifeTime)
    {
        if (dirt != null)
        {
            float scale = 2.5f;

            tk2dSprite sprite = dirt.GetComponent<tk2dSprite>();
            sprite.scale = new Vector2(scale, scale);

            Color color = sprite.color;
            switch (ProgressManager.instance.levels.active_pack)
            {
                case 1:
                    color = new Color(214 / 255f, 116 / 255f, 75 / 255f, 1);
                    break;
                case 2:
                    color = new Color(130 / 255f, 2 / 255f, 2 / 255f, 1);
                    break;
                case 3:
                    color = new Color(1, 1, 1, 1);
                    break;
                case 4:
                    color = new Color(46f / 255f, 112f / 255f, 79f / 255f, 1);
                    break;
            }
            sprite.color = color;
            float lastTime = Time.realtimeSinceStartup;
            while (true)
            {
                // While the game is paused, deltaTime is 0 and the frame is skipped. Real time
                // keeps counting, though, so paused time still adds to the elapsed value.
                if (Time.deltaTime == 0f)
                {
                    yield return null;
                    continue;
                }
                // lastTime is never updated, so the step uses the total time elapsed, not the
                // frame time, and each frame's change grows. With lifeTime 1, after 0.5 s each
                // frame takes 0.025 off alpha and adds about 0.167 to scale.
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a - (Time.realtimeSinceStartup - lastTime) / lifeTime / 20f);
                scale += (Time.realtimeSinceStartup - lastTime) / lifeTime / 3f;
                sprite.scale = new Vector3(scale, scale, scale);
                yield return null;

                if (Time.realtimeSinceStartup - lastTime >= lifeTime)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each frame it lowers every puff's lifeTime by deltaTime, multiplies alpha by 0.95 and adds
    /// 0.15 to x and y scale. At 60 fps a 0.5 s puff lasts about 30 frames and ends near alpha 0.21
    /// and scale 5.5. At zero the puff is deactivated and removed.
    /// </summary>
    public void SmokeChecker()
    {
        int count = lst.Count;
        if (count < 1) return;

        for (int i = 0; i < count; i++)
        {
            // count was taken before any removals, so this stops the loop once i passes the
            // shrunken list. After a removal, i-- keeps the index on the element that moved into
            // the freed slot.
            if (i > lst.Count - 1) return;
            RocketSmoke r = lst[i];

            r.lifeTime -= Time.deltaTime;
            r.sprite.color = new Color(1, 1, 1, r.sprite.color.a * 0.95f);
            r.sprite.scale += new Vector3(0.15f,0.15f,0);
            if ( r.lifeTime <= 0 ) {
                r.smoke.gameObject.SetActive(false);
                lst.Remove(r);
                i--;
            }
        }
    }

    /// <summary>
    /// Goes through each rocket once per frame. Inactive rockets are dropped. Expired ones play a
    /// sound, spawn exp1 at their position, are removed and are deactivated. Live ones pick a
    /// target, steer, set their next move and leave one smoke puff.
    /// </summary>
    public void RocketChecker()
    {
        int count = rockets.Count;
        if (count < 1) return;

        for (int i = 0; i < count; i++)
        {
            if (i > rockets.Count - 1) return;

            rocket = rockets[i];
            if (rocket.transform.gameObject.activeSelf)
            {
                rocket.lifeTime -= Time.deltaTime;
                if(rocket.lifeTime <= 0)
                {
					Audio.Play("car_explosion");
                    Pool.Animate(Explosion.exp1, rocket.transform.position);
					this.rockets.Remove(rocket);
					i--;

					rocket.transform.gameObject.SetActive(false);
                } else {
                    // A missing target is taken from the weapon module. It can still be null,
                    // which the aim below handles.
                    if (rocket.transformTarget == null)
                    {
                        rocket.transformTarget = RaceManager.instance.carController.WeaponModule.Target;
                    }

                    // With no active target, the rocket aims at its own position plus farPos, a step
                    // along its heading, and flies on.
                    farPos = rocket.transform.right;
                    vectorToTarget = (rocket.transformTarget != null && rocket.transformTarget.gameObject.activeSelf
                        ? rocket.transformTarget.position
                        : (rocket.transform.position + farPos)) - rocket.transform.position;

                    // Turns a fraction Time.deltaTime * angularSpeed of the way toward the angle
                    // of vectorToTarget about the z axis. A target straight above gives 90°, and
                    // with angularSpeed 5 and deltaTime 0.02 the rocket turns 10% of the remaining
                    // angle.
                    rocket.rotation = Quaternion.Slerp(rocket.rotation, Quaternion.AngleAxis(
                        Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg, Vector3.forward),
                        Time.deltaTime * rocket.angularSpeed);
                    // The factor 2 / lifeTime speeds the rocket up as it ages: at lifeTime 2 the
                    // factor is 1, and at 0.5 it is 4. RocketsUpdate applies the result once per
                    // fixed step.
                    rocket.pos = rocket.transform.right * rocket.speed * Time.fixedDeltaTime * (2f / rocket.lifeTime);


                    // Spawns one smoke puff per frame, offset by up to 0.4 units on x and y. If
                    // the pool returns null, no puff is spawned.
                    part = GetObject(name(Pool.Scraps.scrap4));
                    if (part != null){
                        smokeRand.x = UnityEngine.Random.Range(0.4f, -0.4f);
                        smokeRand.y = UnityEngine.Random.Range(0.4f, -0.4f);

                        part.transform.position = rocket.transform.position + smokeRand;
                        part.SetActive(true);
                        lst.Add(new RocketSmoke(part.transform));
                    }
                }
            }
            else
            {
                this.rockets.Remove(rocket);
                i--;
                continue;
            }
        }
    }

    /// <summary>
    /// Scratch values shared by RocketChecker and RocketsUpdate. Each holds whatever the last call
    /// wrote until the next call overwrites it.
    /// </summary>
    private Vector3 vectorToTarget;
    private FlyingRocket rocket;
    private GameObject part;
    private Vector3 farPos;
    private Vector3 smokeRand;
}
