using UnityEngine;

/// <summary>
/// The coins shop window.
/// </summary>
public class ShopWindowView : MonoBehaviour
{
	public GameObject MainPanel;

	public void HideMainPanel()
	{
		MainPanel.SetActive(false);
	}
}
