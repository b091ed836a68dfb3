// The level gallery: Levels, and its additive scenes LevelsViewCanvas (the scroll view with the cells
// and car previews) and LevelsViewCanvasWindows (the windows, the briefing and the limited offer).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Levels builds the gallery's base scene. The Alpha image is black and goes to
	/// LevelGalleryModel, and Back calls its OnBackClick. The settings window is a Panel, so it
	/// starts hidden until the Settings button activates it.
	/// </summary>
	static void Levels ()
	{
		Transform canvas = Go ("Canvas", ui: true).transform;
		var model = Go ("LevelGalleryModel").Add<LevelGalleryModel> ();
		model.alpha = Go ("Alpha", canvas, ui: true).Add<Image> (i => i.color = Color.black);
		Btn ("Back", canvas, model.OnBackClick);
		GameObject view = Panel ("SettingsView", canvas);
		var settings = Go ("SettingsInspector").Add<SettingsInspector> (s => {
			s.SettingsView = view;
			s.Localization = ScriptableObject.CreateInstance<TestLocalizationScript> ();
		});
		Btn ("Settings", canvas, () => view.SetActive (true));
		Btn ("SettingsBack", view.transform, settings.OnBackBtnClick);
		// Two languages are added, with "en" the active one; each flag's sprite is named after its
		// code, the same pairing Menu builds.
		foreach (string code in new[] { "en", "ru" }) {
			settings.Localization.Languages.Add (new Language { Code = code, isActive = code == "en" });
			var flag = Go ("Flag_" + code, view.transform, ui: true).Add<Image> (i => i.sprite = new Sprite { name = code });
			flag.gameObject.Add<SetLanguageButton> ();
		}
	}

	/// <summary>
	/// LevelsViewCanvas puts 6 packs of 12 levels (72 cells) under Content, then the two car
	/// previews, then GalleryCanvasView on Content itself.
	/// </summary>
	static void LevelsViewCanvas ()
	{
		Transform canvas = Go ("ViewCanvas", ui: true).transform;
		GameObject scroll = Go ("ScrollView", canvas, ui: true);
		scroll.Add<ScrollRect> ();
		Transform content = Go ("Content", scroll.transform, ui: true).transform;
		for (int p = 1; p <= 6; p++)
			for (int l = 1; l <= 12; l++) {
				// Cells are named Level1_1 to Level6_12. For example, pack 2, level 7 lands at x =
				// -1000 + (6 % 4) * 200 = -600 and y = -(6 / 4) * 200 = -200; the integer division
				// puts it in the second row.
				GameObject cell = Go ("Level" + p + "_" + l, content, ui: true);
				// Packs side by side, 4 x 3 cells each; cell [1,5] at -2000 and [5,5] at 2000 (see
				// GalleryCanvasView.GetLevelIconPosition).
				cell.transform.localPosition = new Vector3 ((p - 3) * 1000 + (l - 1) % 4 * 200, -(l - 1) / 4 * 200);
				// The lambda captures these copies rather than p and l, because each for loop has
				// one variable shared by all its iterations.
				int pack = p, level = l;
				cell.Add<CellContainer> (c => {
					c.Pack = pack;
					c.Level = level;
					// The Button goes on the cell's own object. Locked starts shown, while Active,
					// Complete, Star and Cup start hidden.
					c.Btn = cell.Add<Button> ();
					c.ActiveFrame = Go ("Active", cell.transform, false, ui: true);
					c.Locked = Go ("Locked", cell.transform, ui: true);
					c.Complete = Go ("Complete", cell.transform, false, ui: true);
					c.Star = Go ("Star", cell.transform, false, ui: true);
					c.Cup = Go ("Cup", cell.transform, false, ui: true);
					// The cast holds because Go with ui: true creates the object with a
					// RectTransform.
					c.AnimatedObjects.Add ((RectTransform)cell.transform);
				});
			}
		// The previews are children of Content, so they move with the cells when the view scrolls.
		Transform predator = Go ("PredatorPreview", content, ui: true).transform;
		Transform defender = Go ("DefenderPreview", content, ui: true).transform;
		content.gameObject.Add<GalleryCanvasView> (v => {
			// The icon curve rises from 1 at time 0 to 1.2 at time 1.
			v.IconAnimCurve = new AnimationCurve (new Keyframe (0, 1), new Keyframe (1, 1.2f));
			v.previewPredatorLocked = Go ("PredatorLocked", predator, ui: true);
			// Each preview starts with its locked image shown and its unlocked button hidden.
			v.previewPredatorUnLocked = Btn ("PredatorUnlocked", predator, active: false).gameObject;
			v.previewDefenderLocked = Go ("DefenderLocked", defender, ui: true);
			v.previewDefenderUnLocked = Btn ("DefenderUnlocked", defender, active: false).gameObject;
		});
	}

	/// <summary>
	/// LevelsViewCanvasWindows builds every window as a Panel, so all of them start hidden.
	/// BuyPack, TurnireOpened and Congrats each get a close button that only deactivates their own
	/// panel.
	/// </summary>
	static void LevelsViewCanvasWindows ()
	{
		Transform canvas = Go ("WindowsCanvas", ui: true).transform;
		var win = Go ("Windows", canvas, ui: true).Add<GalleryCanvasViewWindows> ();
		Transform w = win.transform;
		win.CupsText = Label ("Cups", w);
		win.StarsText = Label ("Stars", w);
		win.fb_ConnectionSuccess = Panel ("fb_ConnectionSuccess", w);
		win.fb_ConnectionFailed = Panel ("fb_ConnectionFailed", w);
		win.fb_beatFriend = Panel ("fb_beatFriend", w);
		win.NoCupsPanel = Panel ("NoCupsPanel", w);
		win.fbNewObj = Panel ("fbNewObj", w);
		win.fbNewObjConnected = Panel ("fbNewObjConnected", w);
		win.BuyPackPanel = Panel ("BuyPackPanel", w);
		// The price label lives inside the buy panel, so it is visible only while that panel is
		// open.
		win.BuyPackPrice = Label ("BuyPackPrice", win.BuyPackPanel.transform);
		Btn ("BuyPack", win.BuyPackPanel.transform, win.OnBuyPackClick);
		Btn ("BuyPackClose", win.BuyPackPanel.transform, () => win.BuyPackPanel.SetActive (false));
		win.TurnireOpenedWindow = Panel ("TurnireOpenedWindow", w);
		Btn ("TurnireOpenedClose", win.TurnireOpenedWindow.transform, () => win.TurnireOpenedWindow.SetActive (false));
		win.CongratsPanel = Panel ("CongratsPanel", w);
		Btn ("CongratsClose", win.CongratsPanel.transform, () => win.CongratsPanel.SetActive (false));

		// the briefing, tinted by the kind of level
		GameObject todo = Panel ("ToDoList", w);
		win.ToDoAnimator = todo.Add<Animator> ();
		win.ToDoText = Label ("ToDoText", todo.transform);
		Btn ("ToDoPlay", todo.transform, win.OnPlayClick);
		Btn ("ToDoClose", todo.transform, win.CloseToDoList);
		// ForLevel is a blue at half alpha (0.5); the other three colors are opaque.
		todo.Add<ChangeColorForBriffWindow> (c => {
			c.ForLevel = new Color (0.2f, 0.6f, 1f, 0.5f);
			c.ForArena = new Color (1f, 0.5f, 0f);
			c.ForBoses = Color.red;
			c.ForChelendg = Color.yellow;
		});
		// The header and the frame each get an Image and a trigger, as children of the briefing
		// panel.
		foreach (string part in new[] { "ToDoHeader", "ToDoFrame" })
			Go (part, todo.transform, ui: true).Add<Image> ().gameObject.Add<ChangeColorForBriffWindowTrigger> ();

		// the limited offer: a small button showing one offer, and the full window with all three
		GameObject full = Panel ("LimitOfferWindow", canvas);
		full.Add<Animator> ();
		Transform f = full.transform;
		Transform g = Go ("LimitOfferButton", canvas, ui: true).transform;
		// f is the full window, with the three buy buttons, the coin and price labels and the
		// close button. g is the small button, with the single-offer images, the coin and fuel
		// icons and its own price.
		Go ("LimitOfferForMAp", canvas).Add<LimitOfferForMAp> (o => {
			// OffObjAfterAnim goes on the full window, on the same object as its Animator.
			o.OOAA = full.Add<OffObjAfterAnim> ();
			o.fullWindow = full;
			o.btn1 = Btn ("BuyMegapack", f);
			o.btn2 = Btn ("BuyGold", f);
			o.btn3 = Btn ("BuyFuel", f);
			o.coins1 = Label ("Coins1", f);
			o.coins2 = Label ("Coins2", f);
			o.close = Btn ("LimitOfferClose", f);
			o.price1 = Label ("Price1", f);
			o.price2 = Label ("Price2", f);
			o.price3 = Label ("Price3", f);
			o.Global = g.gameObject;
			// the offers go by these names: "pack", "gold", "fuel"
			foreach (string offer in new[] { "pack", "gold", "fuel" }) {
				// Each offer adds one hidden entry under the full window and one under the small
				// button, in the same order. In both lists, index 0 is pack, 1 is gold and 2 is
				// fuel.
				o.gos.Add (Go ("Offer_" + offer, f, false, ui: true));
				o.gosImages.Add (Go (offer, g, false, ui: true));
			}
			o.btn1Imges = Btn ("LimitOfferOpen", g);
			o.btn1BuyImges = Btn ("LimitOfferBuy", g);
			o.icocoin = Go ("icocoin", g, ui: true);
			o.textcoin = Label ("textcoin", g);
			o.icofuel = Go ("icofuel", g, ui: true);
			o.icofuelinf = Go ("icofuelinf", g, ui: true);
			o.priceGlobal = Label ("priceGlobal", g);
		});
	}
}
