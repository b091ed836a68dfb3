/// <summary>
/// Tells the player that no video ad can be shown now.
/// </summary>
public static class NoVideoAvailable
{
	public static void Show()
	{
		RateUs.ShowToastNotification("No video available. Please try again later.");
	}
}
