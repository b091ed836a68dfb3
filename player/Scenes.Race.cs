// Race scenes "<pack>_<baseLevel>" and the race prefabs (CanvasHUD, NumberCarPosition, effects).
// RaceManager spawns the cars and the HUD; the scene holds the track, the touch controls and Pool.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Race builds the start, a finish, the camera, RaceManager and Pool, then the track objects
	/// and the touch controls.
	/// </summary>
	static void Race (int pack, int baseLevel)
	{
		Go ("Start", tag: "Start");
		Transform finish = Go ("Finish", tag: "Finish").transform;
		// The finish sits at x = 200, past the last pickup at x = 180.
		finish.position = new Vector3 (200, 0);
		Go ("Main Camera", tag: "MainCamera").Add<Camera> ();
		Go ("RaceManager").Add<RaceManager> ();
		Go ("Pool").Add<Pool> ();

		// The track: hills, pickups every 15 units, scenery by difficulty.
		for (int i = 0; i < 2; i++) {
			// Each hill gets EasyHill2DNode and a sprite; only Hill0 gets an EdgeCollider2D.
			GameObject hill = Go ("Hill" + i);
			hill.Add<EasyHill2DNode> ();
			hill.Add<SpriteRenderer> ();
			if (i == 0)
				hill.Add<EdgeCollider2D> ();
		}
		// There are twelve pickups in a fixed order; the index i picks both the type and the
		// position.
		Boosts.enBoost[] types = { Boosts.enBoost.Coin, Boosts.enBoost.Nitro, Boosts.enBoost.Rocket, Boosts.enBoost.Health, Boosts.enBoost.Coin, Boosts.enBoost.Coin,
			Boosts.enBoost.Rocket, Boosts.enBoost.Coin, Boosts.enBoost.Rocket, Boosts.enBoost.Coin, Boosts.enBoost.Nitro, Boosts.enBoost.Coin };
		for (int i = 0; i < types.Length; i++) {
			// The name joins the type and the index, for example CoinBoost0 and NitroBoost1; the
			// index keeps repeated types unique.
			GameObject boost = Go (types [i] + "Boost" + i);
			// x = 15 + 15 * i puts the first pickup at 15 and the twelfth at 180, all at height 1.
			boost.transform.position = new Vector3 (15 + 15 * i, 1);
			boost.Add<Boosts> (b => {
				// Add runs this lambda at once, during the same iteration, so types[i] is still
				// this pickup's type.
				b.type = types [i];
				// Cost is 5 for Coin and 2 for Rocket; anything else, here Nitro and Health, gets
				// 40.
				b.cost = types [i] == Boosts.enBoost.Coin ? 5 : types [i] == Boosts.enBoost.Rocket ? 2 : 40;
			});
			boost.Add<SpriteRenderer> ();
			// A trigger collider lets objects pass through while still reporting the overlap.
			boost.Add<CircleCollider2D> (c => c.isTrigger = true);
		}
		Go ("Crate", tag: "Objects_Medium").Add<ObjectActor> ().transform.position = new Vector3 (50, 1);
		Go ("Rocks", tag: "Objects_Hard").Add<ObjectGroup> ().transform.position = new Vector3 (90, 1);
		// The chain goes back to the Stone object through .gameObject, so the Shadow (size 1) and
		// the position x = 30 apply to Stone.
		Go ("Stone").Add<ObjectActor> ().gameObject.Add<Shadow> (s => s.size = 1).transform.position = new Vector3 (30, 1);
		GameObject mine = Go ("Mine");
		mine.transform.position = new Vector3 (40, 1);
		mine.Add<BoxCollider2D> (c => c.isTrigger = true);
		// Blast is created inside the fill, as a child of the mine, and is set as the explosion's
		// ParticleObj.
		mine.Add<Explosion> (e => e.ParticleObj = Go ("Blast", mine.transform));
		GameObject debris = Go ("Debris");
		debris.transform.position = new Vector3 (5, 1);
		Go ("Shard", debris.transform).Add<SpriteRenderer> ();
		debris.Add<DisableOnInvisible> (d => d.rends = new Renderer [0]);	// the inspector's empty array
		Go ("EasterEgg").Add<EventGameObjectOff> ();
		// The flag's PositionRecovery is pointed at the Finish transform built above.
		Go ("FinishFlag").Add<PositionRecovery> (p => p.Obj = finish);

		// Touch controls: one layout shown; the other layouts' buttons are hidden.
		Transform canvas = Go ("Controls", ui: true).transform;
		ControllsMessenger cm = Go ("ControllsMessenger").Add<ControllsMessenger> ();
		// Slot 0 of each array is the shown layout. Turbo and Rocket fill four slots, and Left and
		// Right three; all buttons of one kind share a single name.
		for (int i = 0; i < 4; i++) {
			cm.buttonsTurbo [i] = Go ("Turbo", canvas, i == 0, ui: true).Add<IGUIControllsButton> ();
			cm.buttonsRocket [i] = Go ("Rocket", canvas, i == 0, ui: true).Add<IGUIControllsButton> ();
		}
		for (int i = 0; i < 3; i++) {
			cm.rotateLeft [i] = Go ("Left", canvas, i == 0, ui: true).Add<IGUIControllsButton> ();
			cm.rotateRight [i] = Go ("Right", canvas, i == 0, ui: true).Add<IGUIControllsButton> ();
		}
	}

	/// <summary>
	/// InterfaceModel is added first so the buttons wired inside InterfaceView's fill can point at
	/// its handlers.
	/// </summary>
	static GameObject Prefab_CanvasHUD ()
	{
		GameObject hud = Go ("CanvasHUD", ui: true);
		Transform t = hud.transform;
		InterfaceModel model = hud.Add<InterfaceModel> ();
		Go ("HUDCamera", t).Add<Camera> ();
		hud.Add<InterfaceView> (v => {
			v.FORNUMBER = Go ("FORNUMBER", t, ui: true);
			v.ToDoWindow = Panel ("ToDoWindow", t, true);
			Btn ("Start", v.ToDoWindow.transform, model.OnButtonStartClick);
			v.ReviveForUi = Panel ("ReviveForUi", t).Add<ReviveWindow> ();
			Btn ("Revive", v.ReviveForUi.transform, v.ReviveForUi.OnReviveClick);
			Btn ("NoThanks", v.ReviveForUi.transform, v.ReviveForUi.OnDeclineClick);
			Label ("ReviveCaption", v.ReviveForUi.transform, "Revive?");
			v.PauseWindow = Panel ("PauseWindow", t);
			// Resume uses the same handler as Start, and Continue below uses the same one as
			// Levels.
			Btn ("Resume", v.PauseWindow.transform, model.OnButtonStartClick);
			Btn ("Levels", v.PauseWindow.transform, model.OnButtonLevelsClick);
			v.ResultWindow = Panel ("ResultWindow", t);
			Btn ("Continue", v.ResultWindow.transform, model.OnButtonLevelsClick);
			v.resultLabel = Label ("resultLabel", v.ResultWindow.transform);
			v.coinsLabel = Label ("coinsLabel", t);
			v.missionLabel = Label ("missionLabel", t);
			v.placeLabel = Label ("placeLabel", t);
			v.bonusMessageLabel = Label ("bonusMessageLabel", t);
		});
		Btn ("Pause", t, model.OnButtonPauseClick);
		return hud;
	}

	static GameObject Prefab_NumberCarPosition ()
	{
		GameObject marker = Go ("NumberCarPosition", ui: true);
		// The Text goes on the marker's own object, and that object is the label.
		marker.Add<NumberCarPosition> (n => n.label = marker.Add<Text> ());
		return marker;
	}

	// Effects Pool spawns by name: particles, the rocket's smoke puff ("effect3_2") and dirt.
	static GameObject Effect (string name)
	{
		GameObject effect = Go (name);
		effect.Add<tk2dSprite> ();
		return effect;
	}

	static GameObject Prefab_CarExplodion () { return Effect ("CarExplodion"); }
	static GameObject Prefab_TurboParticle () { return Effect ("TurboParticle"); }
	static GameObject Prefab_HealthParticle () { return Effect ("HealthParticle"); }
	static GameObject Prefab_RocketParticle () { return Effect ("RocketParticle"); }
	/// <summary>
	/// Prefab_effect(3, 2) names its effect "effect3_2". Prefab in Scenes.cs splits such a name
	/// into "effect", 3 and 2 to find this method and its arguments.
	/// </summary>
	static GameObject Prefab_effect (int a, int b) { return Effect ("effect" + a + "_" + b); }
	/// <summary>
	/// For n = 1 the name is "dirt_01". Prefab parses the "01" group back to 1, so the round trip
	/// gives the same name.
	/// </summary>
	static GameObject Prefab_dirt (int n) { return Effect ("dirt_0" + n); }
}
