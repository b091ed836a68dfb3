using UnityEngine;
using UnityEngine.UI;
using SerializableClasses;

/// <summary>
/// The level gallery's windows: totals, briefing, buy-pack offer, congratulations, tournament and
/// sign-in panels. The buttons are wired in the inspector.
/// </summary>
public class GalleryCanvasViewWindows : MonoBehaviour, ILevelsWindowsView
{
	public GameObject fb_ConnectionSuccess, fb_ConnectionFailed, fb_beatFriend;
	public GameObject NoCupsPanel, BuyPackPanel, TurnireOpenedWindow, CongratsPanel;
	public GameObject fbNewObj, fbNewObjConnected;

	public Text CupsText;
	public Text StarsText;
	public Text BuyPackPrice;

	[Header("briefing")]
	public Animator ToDoAnimator;
	public Text ToDoText;

	ILevelsController controller;

	public void Init(ILevelsController cont)
	{
		controller = cont;
	}

	public void SetCupsStar(string cups, string stars)
	{
		CupsText.text = cups;
		StarsText.text = stars;
	}

	public void ShowBuyPack(string price)
	{
		BuyPackPrice.text = price;
		BuyPackPanel.SetActive(true);
	}

	/// <summary>
	/// Goes to the store; only a successful purchase opens all levels.
	/// </summary>
	public void OnBuyPackClick()
	{
		Audio.PlayAsync("btn_push");
		InAppManager.instance.Purchase(InAppSettings.Purchases.OpenAllLevelsAnd, delegate
		{
			BuyPackPanel.SetActive(false);
			((LevelGalleryModel)controller).MyOpenAll();
		});
	}

	public void ShowCongrats()
	{
		CongratsPanel.SetActive(true);
	}

	public void ShowTurnireOpened()
	{
		TurnireOpenedWindow.SetActive(true);
	}

	/// <summary>
	/// Shows the briefing of the chosen level (already made the active one).
	/// </summary>
	public void ShowToDo(LevelData level)
	{
		ToDoText.text = level.mission + ": " + level.target;
		ToDoAnimator.gameObject.SetActive(true);
	}

	public void CloseToDoList()
	{
		ToDoAnimator.gameObject.SetActive(false);
	}

	/// <summary>
	/// The briefing's play button: the tournament is driven in its own car, so it goes straight to
	/// the upgrades; other levels first choose a car.
	/// </summary>
	public void OnPlayClick()
	{
		Audio.PlayAsync("btn_push");
		ProgressManager.instance.game.activeLevelSelected = true;
		GameManager.instance.LoadLevel(ProgressManager.instance.levels.isTurnire ? "Shop" : "CarSelect");
	}
}
