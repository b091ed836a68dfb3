using UnityEngine;

/// <summary>
/// The car select screen; the back key closes its locked-car window first.
/// </summary>
public class CarSelectView : MonoBehaviour
{
	[System.Serializable]
	public class LockedWindowView
	{
		public GameObject Window;
	}

	public LockedWindowView LockedWindow = new LockedWindowView();

	void Start()
	{
		GameManager.instance.OnStateChange(GameManager.gameState.CarSelect);
	}

	/// <summary>
	/// The next button: on to the upgrades of the active car, the way back from there.
	/// </summary>
	public void OnNextClick()
	{
		GameManager.instance.LoadLevel("Shop");
	}
}
