// Scenes of start-up and the menus: MainPreloader, Comix, Menu, Locations, Preloader, CarSelect.
// No EscQuitGame here: GameManager adds its own, and a second one would act twice on one press.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// MainPreloader adds VideoConfig_Loader and a Fade object with an Animator. Its child image
	/// goes to MainPreloaderScript, and LoginFB is wired to the script.
	/// </summary>
	static void MainPreloader ()
	{
		GameObject canvas = Go ("Canvas", ui: true);
		Go ("VideoConfig_Loader").Add<VideoConfig_Loader> ();
		GameObject fade = Go ("Fade", canvas.transform, ui: true);
		fade.Add<Animator> ();
		// Color.clear makes the fade image start fully transparent.
		Image image = Go ("FadeImage", fade.transform, ui: true).Add<Image> (i => i.color = Color.clear);
		var script = Go ("MainPreloaderScript").Add<MainPreloaderScript> (s => s.image = image);
		Btn ("LoginFB", canvas.transform, script.LoginFB);
	}

	// Stands in for the comic: its Continue starts the race tutorial on the first level.
	static void Comix ()
	{
		Btn ("Continue", Go ("Canvas", ui: true).transform, () => {
			// The flag is set before LoadLevel, so it is already true when "1_1" loads. That name
			// matches the race pattern and builds Race(1, 1).
			TutorialInterface.isTutorial = true;
			GameManager.instance.LoadLevel ("1_1");
		});
	}

	static void Menu ()
	{
		Transform canvas = Go ("Canvas", ui: true).transform;
		var model = Go ("MenuModel").Add<MenuModel> ();
		// MenuModel and MenuView share one object and point at each other: menuView comes from
		// Add's return, and v.model is set in the fill.
		model.menuView = model.gameObject.Add<MenuView> (v => v.model = model);
		Btn ("Play", canvas, model.OnButtonPlayClick);
		Btn ("Shop", canvas, model.OnButtonShopClick);
		Btn ("DailyBonus", canvas, model.ShowDailyBonus);
		// The top panel's ScalerForIPhoneX is given an offset of (0, -60).
		Go ("TopPanel", canvas, ui: true).Add<ScalerForIPhoneX> (s => s.position = new Vector3 (0, -60));
		// The settings window with its language flags (a flag sprite is named after its language).
		var settings = Go ("Settings").Add<SettingsInspector> (s => {
			// The panel is made inside the fill, so settings.SettingsView already exists when the
			// buttons below read it; as a Panel it starts hidden.
			s.SettingsView = Panel ("SettingsView", canvas);
			s.Localization = ScriptableObject.CreateInstance<TestLocalizationScript> ();
		});
		Btn ("SettingsBtn", canvas, () => settings.SettingsView.SetActive (true));
		Btn ("SettingsBack", settings.SettingsView.transform, settings.OnBackBtnClick);
		foreach (string code in new[] { "en", "ru" }) {
			settings.Localization.Languages.Add (new Language { Code = code, isActive = code == "en" });
			GameObject flag = Go ("Flag_" + code, settings.SettingsView.transform, ui: true);
			flag.Add<Image> (i => i.sprite = new Sprite { name = code });
			flag.Add<SetLanguageButton> ();
		}
	}

	/// <summary>
	/// Each of the six locations gets Open and Closed shown, Compleated hidden with an Animator,
	/// the Stars, Cups and Progress labels, and a button named Location&lt;i&gt;Btn.
	/// </summary>
	static void Locations ()
	{
		Transform canvas = Go ("Canvas", ui: true).transform;
		var view = Go ("LocationsSelectView").Add<LocationsSelectView> (v => {
			v.OpenColor = Color.white;
			v.ClosedColor = Color.gray;
		});
		for (int i = 1; i <= 6; i++) {
			Transform loc = Go ("Location" + i, canvas, ui: true).transform;
			var lv = new LocationsSelectView.LocationView {
				Open = Go ("Open", loc, ui: true),
				Closed = Go ("Closed", loc, ui: true),
				CompleatedAnimator = Go ("Compleated", loc, false, ui: true).Add<Animator> (),
				Starstext = Label ("Stars", loc),
				CupText = Label ("Cups", loc),
				ProgressText = Label ("Progress", loc),
				Btn = Btn ("Location" + i + "Btn", loc)
			};
			// Only the Picture image and the Stars text go into the colored lists; the Cups and
			// Progress texts stay out.
			lv.ColoredImages.Add (Go ("Picture", loc, ui: true).Add<Image> ());
			lv.ColoredTexts.Add (lv.Starstext);
			view.LocationsView.Add (lv);
		}
	}

	static void Preloader ()
	{
		Transform canvas = Go ("Canvas", ui: true).transform;
		var p = Go ("Preloader").Add<Preloader> ();
		// All six pack texts start hidden.
		p.egyptText = Go ("egyptText", canvas, false, ui: true);
		p.pompeiText = Go ("pompeiText", canvas, false, ui: true);
		p.antarcticaText = Go ("antarcticaText", canvas, false, ui: true);
		p.transilvaniaText = Go ("transilvaniaText", canvas, false, ui: true);
		p.nemesisText = Go ("nemesisText", canvas, false, ui: true);
		p.necropolisText = Go ("necropolisText", canvas, false, ui: true);
		// The level label starts with the text "Level *".
		p.levelLabel = Label ("LevelLabel", canvas, "Level *");
		p.PackLabelAnim = Go ("PackLabel", canvas, ui: true).Add<Animation> ();
		// carsSprites gets a new six-slot array for Car1 to Car6, all hidden. p.dots is filled in
		// place at indices 0 to 2.
		p.carsSprites = new GameObject[6];
		for (int i = 0; i < 6; i++)
			p.carsSprites [i] = Go ("Car" + (i + 1), canvas, false, ui: true);
		for (int i = 0; i < 3; i++)
			p.dots [i] = Go ("Dot" + (i + 1), canvas, false, ui: true);
	}

	static void CarSelect ()
	{
		Transform canvas = Go ("Canvas", ui: true).transform;
		var view = Go ("CarSelectView").Add<CarSelectView> ();
		// The locked window starts hidden, and Next is wired to OnNextClick.
		view.LockedWindow.Window = Go ("LockedWindow", canvas, false, ui: true);
		Btn ("Next", canvas, view.OnNextClick);
	}
}
