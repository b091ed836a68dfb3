using UnityEngine;

/// <summary>
/// The shop window the back key closes (the coins or the fuel panel, set by UIShopView).
/// </summary>
public class ShopWindowView : MonoBehaviour
{
	public GameObject MainPanel;

	public void HideMainPanel()
	{
		MainPanel.SetActive(false);
	}
}
