/*
 * Handles the Escape key for each game screen, branching each frame on GameManager's current
 * state. On menu-like screens the Check helpers close the topmost open popup, each returning true
 * when it closed one, and only when none did is a parent scene loaded. During a race or countdown
 * the press opens the pause menu. In the main menu a second press within 1.2 seconds quits the
 * application. The helpers look views up with FindObjectOfType, so they act on whatever instances
 * the loaded scene holds.
 */
using UnityEngine;
using System.Collections;

public class EscQuitGame : MonoBehaviour 
{
	/// <summary>
	/// True only during the confirmation window that escapeTrueForSeconds opens after the first
	/// Escape press in the menu; a press while it is true quits.
	/// </summary>
	bool isEscape;

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch (GameManager.instance.currentState) 
			{
			case GameManager.gameState.MainPreloader:
				// The result is not checked here, so this state never loads another scene.
				CheckMainPreloader();
				break;
			case GameManager.gameState.Menu:
				Escape();
				break;
			case GameManager.gameState.Levels:
				// One press closes at most one popup; the scene change to Locations happens only
				// when every check in CheckLevels returns false.
				if (!CheckLevels())
				{	
					GameManager.instance.LoadLevel("Locations");
				}
				break;
			case GameManager.gameState.Shop:
				if (!CheckShop())
				{
					// With active_pack equal to 5, leaving the shop returns to Levels instead of
					// CarSelect.
					if (ProgressManager.instance.levels.active_pack == 5)
					{
						GameManager.instance.LoadLevel("Levels");
					}
					else
					{
						GameManager.instance.LoadLevel("CarSelect");
					}
				}
				break;
			case GameManager.gameState.Finish:
				// Only the shop popup is checked on the finish screen before going back to Levels.
				if (!CheckShopWindow())
				{
					GameManager.instance.LoadLevel("Levels");
				}
				break;
			case GameManager.gameState.CarSelect:
				if (!CheckCarSelect())
				{
					GameManager.instance.LoadLevel("Levels");
				}
				break;
			case GameManager.gameState.Race:
			case GameManager.gameState.StartCounting:
				InterfaceModel.instance.OnButtonPauseClick();
				break;
			// Escape is ignored while paused, so a second press does not leave the pause.
			case GameManager.gameState.Pause:
				break;
			case GameManager.gameState.ToDoList:
				// On the to-do list, Escape acts like the start button.
				InterfaceModel.instance.OnButtonStartClick();
				break;
			}
		}

	}

	bool CheckMainPreloader()
	{
		MainPreloaderScript fade = FindObjectOfType<MainPreloaderScript>();
		if (fade != null)
		{
		}
		return false;
	}

	bool CheckLevels () 
	{
		SettingsInspector settings = FindObjectOfType<SettingsInspector>();
		// Settings are checked first, so an open settings view closes before the fortune, shop or
		// any gallery popup.
		if (settings != null && settings.SettingsView.activeSelf)
		{
			
			settings.OnBackBtnClick();
			return true;
		}
		if (CheckFortune())
		{
				return true;	
		}
		GalleryCanvasViewWindows window = FindObjectOfType<GalleryCanvasViewWindows>();
		if (window != null)
		{
			if (CheckShopWindow())
			{
				return true;	
			}

			// The gallery popups are tested in this fixed order and each hit returns at once, so
			// with two popups open it takes two presses to close both.
			if (window.fb_beatFriend.activeSelf)
			{
				window.fb_beatFriend.SetActive(false);
				return true;
			}

			if (window.fb_ConnectionFailed.activeSelf)
			{
				window.fb_ConnectionFailed.SetActive(false);
				return true;
			}

			if (window.fb_ConnectionSuccess.activeSelf)
			{
				window.fb_ConnectionSuccess.SetActive(false);
				return true;
			}

			if (window.NoCupsPanel.activeSelf)
			{
				window.NoCupsPanel.SetActive(false);
				return true;
			}

			if (window.BuyPackPanel.activeSelf)
			{
				window.BuyPackPanel.SetActive(false);
				return true;
			}

			if (window.TurnireOpenedWindow.activeSelf)
			{
				window.TurnireOpenedWindow.SetActive(false);
				return true;
			}

			if (window.CongratsPanel.activeSelf)
			{
				window.CongratsPanel.SetActive(false);
				return true;
			}
			
			if (window.fbNewObj.activeSelf)
			{
				window.fbNewObj.SetActive(false);
				return true;
			}
			
			if (window.fbNewObjConnected.activeSelf)
			{
				window.fbNewObjConnected.SetActive(false);
				return true;
			}

			if (window.ToDoAnimator.gameObject.activeSelf)
			{
				// The to-do list is detected through its animator's object and closed through
				// CloseToDoList rather than by deactivating it directly.
				window.CloseToDoList();
				return true;
			}
		}
		return false;
	}

	bool CheckCarSelect()
	{
		if (CheckFortune())
		{
			return true;	
		}
		if (CheckShopWindow())
		{
			return true;	
		}
		CarSelectView window = FindObjectOfType<CarSelectView>();
		if (window != null)
		{
			if (window.LockedWindow.Window.activeSelf)
			{
				window.LockedWindow.Window.SetActive(false);
				return true;
			}
		}
		return false;
	}

	bool CheckShop () 
	{
		if (CheckFortune())
		{
			return true;	
		}
		if (CheckShopWindow())
		{
			return true;	
		}
		UIShopView shop = FindObjectOfType<UIShopView>();
		if (shop != null)
		{
			// Dismissing the shop tutorial with Escape sets p_tutorShop to 1 and saves before
			// hiding it.
			if (shop.TutorialGO.activeSelf)
			{
				ProgressManager.instance.tutorial.p_tutorShop = 1;
				ProgressManager.SaveAll();
				
				shop.TutorialGO.SetActive(false);
				return true;
			}
		}
		return false;
	}



	bool CheckShopWindow()
	{
		ShopWindowView wnd = FindObjectOfType<ShopWindowView>();
		if (wnd != null)
		{
			// Only an active MainPanel counts as open; the view object may exist in the scene
			// while the panel is hidden.
			if (wnd.MainPanel.activeSelf)
			{
				wnd.HideMainPanel();
				return true;
			}

		}
		return false;
	}
	
	bool CheckFortune ()
	{
		Fortune wnd = FindObjectOfType<Fortune>();
		if (wnd != null)
		{
			if (wnd.gameObject.activeSelf)
			{
				// Invoking the close button's onClick runs every listener attached to that button,
				// just as a tap would.
				wnd.btnClose.onClick.Invoke();
				return true;
			}
		}
		return false;
	}

	void Escape () 
	{
		 
		if (isEscape)
		{
			Application.Quit();
		}
		else
		{
			// The first press only arms the quit; a press within the window takes the
			// Application.Quit branch, so the coroutine is not restarted.
			StartCoroutine(escapeTrueForSeconds(1.2f));
		}
	}

	IEnumerator escapeTrueForSeconds(float delay)
	{
		isEscape = true;
		RateUs.ShowToastNotification("Are you sure you want to quit the game?");
		// Unscaled time keeps the countdown running while timeScale is 0; with delay 1.2 at 60
		// frames per second the loop lasts about 72 frames.
		while ((delay -= Time.unscaledDeltaTime) > 0)
		{
			yield return null;
		}
		isEscape = false;
	}
}
