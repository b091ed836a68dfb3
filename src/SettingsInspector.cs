using UnityEngine;

/// <summary>
/// The settings window.
/// </summary>
public class SettingsInspector : MonoBehaviour
{
	public GameObject SettingsView;
	public TestLocalizationScript Localization;

	public void OnBackBtnClick()
	{
		Audio.PlayAsync("btn_push");
		SettingsView.SetActive(false);
	}

	/// <summary>
	/// Marks the language with this code as the only active one (SetLanguageButton passes its flag
	/// sprite's name).
	/// </summary>
	public void OnLanguageChanged(string code)
	{
		foreach (Language item in Localization.Languages)
		{
			item.isActive = item.Code == code;
		}
	}
}
