using UnityEngine;
using UnityEngine.UI;
using SerializableClasses;

/// <summary>
/// The level gallery's windows: totals, briefing, buy-pack offer, congratulations, tournament and
/// sign-in panels.
/// </summary>
public class GalleryCanvasViewWindows : MonoBehaviour, ILevelsWindowsView
{
	public GameObject fb_ConnectionSuccess, fb_ConnectionFailed, fb_beatFriend;
	public GameObject NoCupsPanel, BuyPackPanel, TurnireOpenedWindow, CongratsPanel;
	public GameObject fbNewObj, fbNewObjConnected;

	[Header("totals")]
	public Text CupsText;
	public Text StarsText;

	[Header("buy pack")]
	public Text BuyPackPrice;
	public Button BuyPackBtn;

	[Header("briefing")]
	public Animator ToDoAnimator;
	public Text ToDoText;
	public Button ToDoPlayBtn;
	public Button ToDoCloseBtn;

	ILevelsController controller;

	public void Init(ILevelsController cont)
	{
		controller = cont;
		BuyPackBtn.onClick.AddListener(OnBuyPackClick);
		ToDoPlayBtn.onClick.AddListener(() => GameManager.instance.LoadLevel("Shop"));
		ToDoCloseBtn.onClick.AddListener(CloseToDoList);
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
	void OnBuyPackClick()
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
}
