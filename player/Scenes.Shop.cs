// The Shop scene: the upgrade screen (UIShopView) with its buttons, the coins and fuel panels.
// No EscQuitGame here: GameManager adds its own, and a second one would act twice on one press.
using UnityEngine;

public static partial class Scenes
{
	static void Shop ()
	{
		Transform canvas = Go ("Canvas", ui: true).transform;
		GameObject coins = Panel ("CoinsPanel", canvas), fuel = Panel ("FuelPanel", canvas);
		Btn ("CoinsClose", coins.transform, () => coins.SetActive (false));
		Btn ("FuelClose", fuel.transform, () => fuel.SetActive (false));
		// The shop window the back key closes: the coins or fuel panel, whichever was opened last.
		var window = Go ("ShopWindow", canvas, ui: true).Add<ShopWindowView> (w => w.MainPanel = coins);
		GameObject earn = Panel ("EarnStarsWindow", canvas);
		var shop = Go ("UIShopView").Add<UIShopView> (v => {
			v.TutorialGO = Panel ("Tutorial", canvas);
			v.CoinsPanel = coins;
			v.FuelPanel = fuel;
			v.ShopWindow = window;
			v.EarnStarsWindow = earn;
			v.CoinsText = Label ("Coins", canvas);
			v.StarsText = Label ("Stars", canvas);
			v.CarNameText = Label ("CarName", canvas);
			v.EarnStarsText = Label ("EarnStars", earn.transform);
		});
		// The upgrade handlers return whether they bought; the buttons ignore it.
		Btn ("Engine", canvas, () => shop.EngineUpgrade ());
		Btn ("Armor", canvas, () => shop.HealthUpgrade ());
		Btn ("Absorbers", canvas, () => shop.AbsorbUpgrade ());
		Btn ("Nitro", canvas, () => shop.NitroUpgrade ());
		Btn ("Wheels", canvas, () => shop.WheelsUpgrade ());
		Btn ("Rockets", canvas, () => shop.RocketsUpgrade ());
		for (int i = 0; i < 3; i++) {
			int n = i;
			Btn ("Ram" + n, canvas, () => shop.RamUpgrade (n));
		}
		for (int i = 0; i < 4; i++) {
			int n = i;
			Btn ("Decal" + n, canvas, () => shop.DecalUpgrade (n));
		}
		Btn ("Play", canvas, shop.OnPlayBtnClick);
		Btn ("Back", canvas, shop.Back);
	}
}
