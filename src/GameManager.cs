/*
 * Keeps the game's current and previous state in a lazily created singleton that survives scene
 * loads. OnStateChange is the central step: it records the previous state, switches music, sounds
 * and pause for the new state, saves progress, and pushes a Game Center save when leaving the shop
 * or finish screen. Start wires the Escape handler, screen sleep, and the Facebook, Game Center
 * and in-app purchase callbacks. Rewarded video requests go through AdvertWrapper, and purchase
 * results are written into ProgressManager by BuySuccessed1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : GameManagerBase
{
	public enum gameState
	{
		None,
		MainPreloader,
		Menu,
		Levels,
		CarSelect,
		Shop,
		ToDoList,
		Pause,
		Race,
		StartCounting,
		Finish,
		PrevState
	};



	#region singleton
	private static GameManager _game;
	/// <summary>
	/// Creates a new GameObject carrying the manager on first access and marks it
	/// DontDestroyOnLoad, so later scenes reuse the same instance.
	/// </summary>
	public static GameManager instance 
	{
		get 
		{ 
			if(_game==null)
			{
				GameObject go=new GameObject("_gameManager");
				_game=go.AddComponent<GameManager>();
				GameObject.DontDestroyOnLoad(go);
			}
			return _game; 
		}
		private set
		{
			_game = value;
		}
	}

	#endregion

	public gameState currentState;
	[SerializeField]
	gameState p_previousState;
	/// <summary>
	/// Set for five frames after the application regains focus.
	/// </summary>
	bool isResumed;

	public gameState previousState{get{ return p_previousState; }}

	void OnGUI()
	{
		if (isResumed)
		{
			// The empty button spans from (-100,-100) to 1.2 times the screen size; on a 1920x1080
			// screen it reaches 2204x1196 and so covers the whole screen for those frames.
			GUI.Button(new Rect(-100,-100,Screen.width*1.2f,Screen.height*1.2f),string.Empty);
		}
	}

	public void OnStateChange (gameState gs)
	{
		// The old state is recorded on every call, including for PrevState, which then recurses
		// into OnStateChange and so runs the save steps below twice.
		p_previousState = currentState;
		currentState = gs;
		switch (gs) 
		{
		case gameState.Menu:
			if (!Audio.isBackgroundMusicPlaying)
			{
				Audio.PlayBackgroundMusic("music_interface");
			}
			break;
		case gameState.Levels:
			if (!Audio.isBackgroundMusicPlaying)
			{
				Audio.PlayBackgroundMusic("music_interface");
			}
			break;
		case gameState.Shop:
			if (!Audio.isBackgroundMusicPlaying)
			{
				Audio.PlayBackgroundMusic("music_interface");
			}
			break;
		case gameState.ToDoList:
			Audio.StopBackgroundMusic();	
			break;
		case gameState.Pause:
			Audio.PauseBackgroundMusic ();
			Audio.Pause();
			// TogglePause is passed true for Pause and false for Race and StartCounting.
			TogglePause(true);
			break;
		case gameState.Race:
			TogglePause(false);
			// Entering a race from any state other than Pause restarts the gameplay track; coming
			// from Pause resumes the track only if it is not already playing and resumes the
			// sounds.
			if (p_previousState != gameState.Pause)
			{
				Audio.PlayBackgroundMusic("music_gameplay");
			}
			else
			{
				if (!Audio.isBackgroundMusicPlaying)
				{
					Audio.ResumeBackgroundMusic();
				}
				Audio.Resume();
			}
			break;
		case gameState.StartCounting:
			TogglePause(false);
			break;
		case gameState.Finish:
			Audio.StopBackgroundMusic();
			Audio.Stop();
			Audio.Play("game_finish_intro");
			break;
		case gameState.PrevState:
			if (p_previousState != gs)
			{
				OnStateChange(p_previousState);
			}
			break;
		case gameState.CarSelect:
			break;
		default:
			Debug.Log("wtf??!");
			break;
		}
		// Progress is saved on every state change; the cloud save runs only when the state just
		// left was Shop or Finish.
		ProgressManager.SaveAll ();
		if (previousState == gameState.Shop || previousState == gameState.Finish)
		{
			GameCenterWrapper.SaveGameSave();
		}
	}

	/// <summary>
	/// The pause is deferred by one second of unscaled time on the singleton, while ResumeAudio
	/// acts at once, so a resume within that second is followed by the delayed pause.
	/// </summary>
	public static void PauseAudio()
	{
		System.Action call = delegate {
			Audio.PauseBackgroundMusic();
			Audio.Pause();	
		};
		instance.StartCoroutine(instance.waitAndCall(1,call));
	}

	public static void ResumeAudio()
	{
			Audio.ResumeBackgroundMusic();
			Audio.Resume();	
	}

	/// <summary>
	/// If t is 0 or less the action runs at once without yielding; otherwise it runs after t
	/// seconds of unscaled time, unaffected by timeScale.
	/// </summary>
	public IEnumerator waitAndCall(float t, System.Action call)
	{
		while (t > 0)
		{
			yield return null;	
			t -= Time.unscaledDeltaTime;
		}
		call();
	}

	public void MoreGames (){
	}

	public int RandomMusic(){
		// The integer overload of Random.Range excludes its upper bound, so this yields 1 to 5.
		return Random.Range (1, 5 + 1);
	}

	public override void LoadLevel(string nextScene, bool showPrealoader = true)
	{
		Debug.Log ("GameManager.LoadLevel");
		base.LoadLevel (nextScene, showPrealoader);
	}
	
	void Start()
	{
		// Set before any scene load passes through the base LoadLevel.
		preloaderSceneName = "Preloader";
		gameObject.AddComponent<EscQuitGame>();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		FBManager.OnLogged += OnFBLoggedIn;

		GameCenterWrapper.Init();
		StartCoroutine(WaitAndConnectToGameCenter());

		InAppManager.OnPurchaseSkuOrderDate += OnPurchaseSkuOrderDate;
		InAppManager.OnRestoreSkuOrderDate += OnRestoreSkuOrderDate;
		InAppManager.OnPurchaseError += OnPurchaseError;
	}

	IEnumerator WaitAndConnectToGameCenter()
	{
		// Waits one frame before reading foundProgress; the cloud-save-found handler is subscribed
		// only when local progress exists.
		yield return null;
		if (ProgressManager.instance.game.foundProgress)
		{
			GameCenterWrapper.OnAvailableSaveFound += OnAvailableSaveFound;
		}
		yield return new WaitForSeconds(1f);
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == false)
		{
			// Returning from background cancels every scheduled local notification.
			NotificationsWrapper.ClearAll();
		}
	}

	void OnApplicationFocus(bool focusStatus)
	{
		if (focusStatus)
		{
			StartCoroutine(IResumeApp());
		}
	}

	IEnumerator IResumeApp()
	{
		isResumed = true;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		isResumed = false;
	}

	void OnAvailableSaveFound()
	{
		StartCoroutine(ILoadCloudSave());
		
	}

	IEnumerator ILoadCloudSave()
	{
		// Polls each frame until the Levels screen is active, so the cloud progress prompt never
		// appears over another screen.
		while (instance.currentState != gameState.Levels){ yield return null; }
		GameCenterWrapper.ShowCloudProgress();
	} 
	

	void Spil_OnFyberDissmissed ()
	{
		// Stopping the pending checkNoVideo timer keeps its no-video fallback from firing after
		// the ad flow has moved on.
		if (iCheckVideo != null)
		{
			StopCoroutine(iCheckVideo);
			iCheckVideo = null;
		}
	}
	
	void Spil_OnFyberClosed ()
	{
		if (iCheckVideo != null)
		{
			StopCoroutine(iCheckVideo);
			iCheckVideo = null;
		}
	}
	
	void Spil_OnNoVideo ()
	{
		if (iCheckVideo != null)
		{
			StopCoroutine(iCheckVideo);
			iCheckVideo = null;
		}
		// Runs the no-video fallback at once instead of waiting for the timer.
		if (pShowNoVideoWindow)
		{
			NoVideoAvailable.Show();
		}
		if (pOnNoVideoAction != null)
		{
			pOnNoVideoAction();
		}
	}
	
	void Spil_OnVideoReward (string currencyName, string currencyId, int reward)
	{
		Spil_OnFyberClosed();
	}
	
	void Spil_OnAdOpened ()
	{
		if (iCheckVideo != null)
		{
			StopCoroutine(iCheckVideo);
			iCheckVideo = null;
		}
	}
	
	/// <summary>
	/// These three fields are shared by checkNoVideo and the ad handlers above; checkNoVideo resets
	/// all of them when it finishes.
	/// </summary>
	bool pShowNoVideoWindow;
	System.Action pOnNoVideoAction;
	System.Collections.IEnumerator iCheckVideo;
	
	public void ShowSpilVideo(bool showNoVideo, System.Action<bool> onVideoSuccess = null)
	{

		// The last lambda, handed to AdvertWrapper, restores timeScale to 1, shows the no-video
		// window and reports false to onVideoSuccess when one was given.
		AdvertWrapper.instance.ShowSpilVideo(showNoVideo
		                                     , "Default"
		                                     ,onVideoSuccess
		                                     ,()=>{

			Time.timeScale = 1;
			NoVideoAvailable.Show();
			if (onVideoSuccess != null)
			{
				onVideoSuccess(false);
			}
		});
	}

	
	IEnumerator checkNoVideo()
	{
		// After 2 seconds of unscaled time the fallback runs unless one of the ad handlers stopped
		// this coroutine first.
		float dt = 2;
		while (dt > 0)
		{
			dt -= Time.unscaledDeltaTime;
			yield return null;
		}
		if (pShowNoVideoWindow)
		{
			NoVideoAvailable.Show();
		}
		if (pOnNoVideoAction != null)
		{
			pOnNoVideoAction();
		}
		pShowNoVideoWindow = false;
		pOnNoVideoAction = null;
		iCheckVideo = null;
	}

	void SpilVideoIsNotAvailable()
	{
	}	

	void OnPurchaseSkuOrderDate(string sku, string order, string date)
	{

	}

	void OnRestoreSkuOrderDate(string sku, string order, string date)
	{
		// The SKU is added to the purchase set and progress is saved whether or not the SKU was
		// already present.
		if (ProgressManager.instance.purchases.Add(sku))
		{
		}
		ProgressManager.SaveAll ();
	}

	void OnPurchaseError(string error,string sku)
	{
	}

	void OnFBLoggedIn(bool isLogged)
	{
		// The reward is granted only while the stored fb_id is empty: it stores the user id, sets
		// the free spin to 1, resets energy and adds FirstLoginReward to the currency.
		if (isLogged && string.IsNullOrEmpty(ProgressManager.instance.facebook.fb_id))
		{
			ProgressManager.instance.facebook.p_fb_id = FBManager.UserId;
			ProgressManager.instance.facebook.p_fb_freeSpin = 1;
			GameEnergyLogic.Reset();
			ProgressManager.instance.game.currency += PriceConfig.instance.facebook.FirstLoginReward;
		}
	}
	
	/// <summary>
	/// Each product string is checked independently and grants its own items; currency packs add
	/// fixed amounts, for example "3" adds 15100, after which the shop stats are refreshed and the
	/// game progress saved.
	/// </summary>
	public void BuySuccessed1(string str) 
	{
		if(str.Equals ("carPack"))
		{
			// The car pack unlocks car slots 2 and 3 together and adds coinsPack4 coins.
			ProgressManager.instance.game.boughtCars [2] = true;
			ProgressManager.instance.game.boughtCars [3] = true;
			ProgressManager.instance.game.currency+=PriceConfig.instance.currency.coinsPack4;
			ProgressManager.instance.Save(ProgressManager.SaveType.Game);


			// The review data is read, changed and written back through the review property rather
			// than changed in place.
			ProgressManager.Review _Review = ProgressManager.instance.review;
			_Review.atLeastOnePurchase = true;
			ProgressManager.instance.review = _Review;	

		}

		if(str.Equals ("car3"))
		{
			Audio.PlayAsync("shop_purchase");
			string[] carNames = {"predator", "alien", "dragon", "defender"};

			ProgressManager.instance.game.boughtCars [3] = true;
			ProgressManager.instance.game.activeCar = 3;
			ProgressManager.instance.Save(ProgressManager.SaveType.Game);


			ProgressManager.Review _Review = ProgressManager.instance.review;
			_Review.atLeastOnePurchase = true;
			ProgressManager.instance.review = _Review;	
		}
		
		if(str.Equals ("car2"))
		{

			Audio.PlayAsync("shop_purchase");
			string[] carNames = {"predator", "alien", "dragon", "defender"};

			ProgressManager.instance.game.boughtCars [2] = true;
			ProgressManager.instance.game.activeCar = 2;
			ProgressManager.instance.Save(ProgressManager.SaveType.Game);

			ProgressManager.Review _Review = ProgressManager.instance.review;
			_Review.atLeastOnePurchase = true;
			ProgressManager.instance.review = _Review;	

		}

		if (str.Equals("6"))
		{
			// Product "6" sets the isInfinite flag and saves right away.
			ProgressManager.instance.game.isInfinite = true;
			ProgressManager.instance.Save(ProgressManager.SaveType.Game);
		}
		
		if(str.Equals ("2"))
		{
			ProgressManager.instance.game.currency+=6000;
		}
		
		if(str.Equals ("3")) 
		{ 
			ProgressManager.instance.game.currency+=15100;
		}
		
		if(str.Equals ("4")) 
		{
			ProgressManager.instance.game.currency+=36500;
		}
		
		if(str.Equals ("5")) 
		{
			ProgressManager.instance.game.currency+=100000;
		}


		FindObjectOfType<UIShopView>().RefreshStats();
		ProgressManager.instance.Save(ProgressManager.SaveType.Game); 
	}
}
