using UnityEngine;

/// <summary>
/// Offered when the player's car dies the first time. Either answer uses up the revive, so the
/// next death ends the race.
/// </summary>
public class ReviveWindow : MonoBehaviour
{
	public void StartWindow()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Revives only after a watched video; without one the window stays, for NoThanks.
	/// </summary>
	public void OnReviveClick()
	{
		GameManager.instance.ShowSpilVideo(true, watched =>
		{
			if (watched)
			{
				gameObject.SetActive(false);
				RaceManager.instance.TakeRevive = true;
				RaceManager.instance.StartCoroutine(RaceManager.instance.show());
			}
		});
	}

	public void OnDeclineClick()
	{
		gameObject.SetActive(false);
		RaceManager.instance.TakeRevive = true;
		RaceManager.instance.OnDie();
	}
}
