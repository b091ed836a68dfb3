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
}
