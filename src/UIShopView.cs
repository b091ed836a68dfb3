using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop screen drawn over UIShopModel: totals, the coins and fuel panels, the first-visit
/// tutorial.
/// </summary>
public class UIShopView : UIShopModel
{
	public GameObject TutorialGO;
	public GameObject CoinsPanel, FuelPanel, EarnStarsWindow;
	public ShopWindowView ShopWindow;
	public Text CoinsText, StarsText, CarNameText, EarnStarsText;

	public override void InitView()
	{
		CarNameText.text = CarInfo.Name;
		CoinsText.text = TotalCoins.ToString();
		StarsText.text = TotalStars.ToString();
		TutorialGO.SetActive(ProgressManager.instance.tutorial.p_tutorShop == 0);
	}

	/// <summary>
	/// true opens the coins panel, false the fuel panel; the one open is the shop window the back
	/// key closes.
	/// </summary>
	public override void ShowCoinsPanel(bool isCoins = false)
	{
		ShopWindow.MainPanel = isCoins ? CoinsPanel : FuelPanel;
		ShopWindow.MainPanel.SetActive(true);
	}

	public override void ShowEarnStarsWindow(int stars)
	{
		EarnStarsText.text = stars.ToString();
		EarnStarsWindow.SetActive(true);
	}

	/// <summary>
	/// Saves (base), shows the new balance and updates the mechanic achievements.
	/// </summary>
	public override void RefreshStats()
	{
		base.RefreshStats();
		CoinsText.text = TotalCoins.ToString();
		CheckUpgradesAchievements();
	}
}
