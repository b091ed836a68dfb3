/*
 * Runs a rotating limited offer on the map. A compact button advertises one of three offers
 * (megapack, gold or unlimited fuel) and opens a full window with purchase buttons for all three.
 * Each OnEnable rebinds the listeners and fills in the prices. It also drops offers already owned
 * from the paired gos and gosImages lists and advances the saved forLimited counter to pick the
 * offer shown. Purchases go through InAppManager, or through a confirmation modal in debug mode.
 * They then apply rewards, save, and rerun OnEnable through Wait so the display reflects what
 * remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Lorvizo.DebugModule;
using Lorvizo.DebugModule.DebugWindows;


public class LimitOfferForMAp : MonoBehaviour {
	
	[Header("window")]
	public OffObjAfterAnim OOAA;
	public GameObject fullWindow;
	public Button btn1;
	public Button btn2;
	public Button btn3;
	public Text coins1;
	public Text coins2;
	public Button close;
	public Text price1;
	public Text price2;
	public Text price3;
	
	[Space(10f)]
	[Header("button")]
	public GameObject Global;
	public List<GameObject> gos = new List<GameObject>();
	public List<GameObject> gosImages = new List<GameObject>();
	public Button btn1Imges;
	public Button btn1BuyImges;
	public GameObject icocoin;
	public Text textcoin;
	public GameObject icofuel;
	public GameObject icofuelinf;
	public Text priceGlobal;
	private int shownOffer;
	
	void OnEnable()
	{
		// The compact button appears only once pack 1 level 4 is open; it is hidden again further
		// down if no offers remain.
		if (ProgressManager.instance.levels.Pack (1).Level (4).isOpen)
		{
			Global.SetActive (true);
		} else
		{
			Global.SetActive (false);
		}
		
		foreach (var item in gosImages)
		{
			item.SetActive (false);
		}
		foreach (var item in gos)
		{
			item.SetActive (false);
		}
		// Removing before adding keeps a single listener per button, because OnEnable runs again
		// on every enable and after every purchase.
		btn1Imges.onClick.RemoveListener (Open);
		btn1Imges.onClick.AddListener (Open);
		btn1BuyImges.onClick.RemoveListener (BUYGLOBAL);
		btn1BuyImges.onClick.AddListener (BUYGLOBAL);
		
		
		
		btn1.onClick.RemoveListener (buypack);
		btn1.onClick.AddListener (buypack);
		btn2.onClick.RemoveListener (buyMoney);
		btn2.onClick.AddListener (buyMoney);
		btn3.onClick.RemoveListener (buyInf);
		btn3.onClick.AddListener (buyInf);
		close.onClick.RemoveListener (Close);
		close.onClick.AddListener (Close);
		
		// The ?? fallback applies only when GetPrice returns null; an empty string is displayed as
		// it is.
		price1.text = InAppManager.instance.GetPrice (InAppSettings.Purchases.Megapack) ?? "$8.00BuyLimitOfferForMap";
		coins1.text = PriceConfig.instance.currency.coinsPack4.ToString ();
		
		price2.text = InAppManager.instance.GetPrice (InAppSettings.Purchases.Moneytier4) ?? PriceConfig.instance.currency.coinsPack5DefaultPrice;
		coins2.text = PriceConfig.instance.currency.coinsPack5.ToString ();
		
		price3.text = InAppManager.instance.GetPrice (InAppSettings.Purchases.UnlimitedFuel) ?? PriceConfig.instance.energy.fuelPack5Unlimit.ToString ();
		
		// gos and gosImages are parallel lists matched by index, so an owned offer is removed from
		// both together. Because they are fields, the removals persist across later OnEnable
		// calls.
		if (ProgressManager.instance.game.isInfinite)
		{
			for (int i = 0; i < gos.Count; i++)
			{
				if (gosImages [i].name == "fuel")
				{
					gosImages.Remove (gosImages [i]);
					gos.Remove (gos [i]);
				}
			}
		}
		
		if (ProgressManager.instance.game.buy3gold)
		{
			for (int i = 0; i < gos.Count; i++)
			{
				if (gosImages [i].name == "gold")
				{
					gosImages.Remove (gosImages [i]);
					gos.Remove (gos [i]);
				}
			}
		}
		// Owning car 2 or car 3 counts as owning the megapack, since MEGAPACK grants both.
		if (ProgressManager.instance.game.boughtCars [2] || ProgressManager.instance.game.boughtCars [3])
		{
			for (int i = 0; i < gos.Count; i++)
			{
				if (gosImages [i].name == "pack")
				{
					gosImages.Remove (gosImages [i]);
					gos.Remove (gos [i]);
				}
			}
		}
		
		if (gosImages.Count == 0)
		{
			Global.SetActive (false);
		} else
		{
			foreach (var item in gosImages)
			{
				item.SetActive (false);
			}
			foreach (var item in gos)
			{
				item.SetActive (true);
			}
			// forLimited rotates through the remaining offers. With 3 offers, stored values 0, 1
			// and 2 show offers 0, 1 and 2, and a stored 3 wraps back to 0. The incremented value
			// is saved at once, so the next opening shows the next offer.
			if (ProgressManager.instance.game.forLimited >= gosImages.Count)
			{
				ProgressManager.instance.game.forLimited = 0;
			}
			shownOffer = ProgressManager.instance.game.forLimited;
			ProgressManager.instance.game.forLimited++;
			ProgressManager.SaveAll ();
			// Only indexes 0 to 2 are handled, one per offer kind.
			if (shownOffer == 0)
			{
				gosImages [shownOffer].SetActive (true);
				SetButtonOffer (0);
			} else if (shownOffer == 1)
			{
				gosImages [shownOffer].SetActive (true);
				SetButtonOffer (1);
			} else if (shownOffer == 2)
			{
				gosImages [shownOffer].SetActive (true);
				SetButtonOffer (2);
			}
		}
	}
	
	/// <summary>
	/// Sets the icon, amount and price on the compact button to match the offer at that index.
	/// </summary>
	void SetButtonOffer(int offer = 0)
	{
		gosImages [offer].SetActive (true);
		if (gosImages [shownOffer].name.Contains ("pack"))
		{
			icofuel.SetActive (false);
			icofuelinf.SetActive (false);
			icocoin.SetActive (true);
			textcoin.gameObject.SetActive (true);
			textcoin.text = PriceConfig.instance.currency.coinsPack4.ToString ();
			priceGlobal.text = price1.text;
			
			
		} else if (gosImages [offer].name.Contains ("gold"))
		{
			icofuel.SetActive (false);
			icofuelinf.SetActive (false);
			icocoin.SetActive (true);
			textcoin.gameObject.SetActive (true);
			textcoin.text = PriceConfig.instance.currency.coinsPack5.ToString ();
			priceGlobal.text = price2.text;
			
		} else if (gosImages [offer].name.Contains ("fuel"))
		{
			// The fuel offer shows both fuel icons and hides the coin icon and amount.
			icofuel.SetActive (true);
			icofuelinf.SetActive (true);
			icocoin.SetActive (false);
			textcoin.gameObject.SetActive (false);
			priceGlobal.text = price3.text;
		}
	}
	
	void buypack()
	{
		Debug.Log("BUY MEGAPACK...buypack");

		// In debug mode a modal confirmation replaces the store purchase and grants the reward
		// directly.
		if (DebugFacade.isDebug) {
			ModalWindow.instance.Show("Debug buy MEGAPACK ", new ButtonInfo("Buy", delegate 
				{
					MEGAPACK();
				})
			);
			return;
		}
		
		InAppManager.instance.Purchase(InAppSettings.Purchases.Megapack, delegate {
			MEGAPACK();
		});
	}
	
	private void MEGAPACK()
	{
		// Grants cars 2 and 3 plus coinsPack4 coins; owning these cars removes the pack offer on
		// the next OnEnable.
		ProgressManager.instance.game.boughtCars [2] = true;
		ProgressManager.instance.game.boughtCars [3] = true;
		ProgressManager.instance.game.currency += PriceConfig.instance.currency.coinsPack4;
		ProgressManager.instance.Save (ProgressManager.SaveType.Game);
		AnalyticsManager.LogEvent ("premium shop", "megapack", Utilities.LastAvailableLevelGlobalString (), -1);
		ProgressManager.Review review = ProgressManager.instance.review;
		review.atLeastOnePurchase = true;
		ProgressManager.instance.review = review;
		StartCoroutine (Wait ());
	}
	
	IEnumerator Wait()
	{
		// If the full window is open, its close animation plays and a one second wait passes
		// before the refresh. Otherwise the refresh runs at once.
		if (fullWindow.activeSelf)
		{
			OOAA.Deativator ("Popup_window_close");
			yield return new WaitForSeconds (1f);
			OnEnable ();
		} else
		{
			OnEnable ();
		}
	}
	
	void buyInf()
	{
		if (DebugFacade.isDebug) {
			ModalWindow.instance.Show("Debug buy inf ", new ButtonInfo("Buy", delegate 
				{
					ProgressManager.instance.game.isInfinite = true;
					ProgressManager.Review review2 = ProgressManager.instance.review;
					review2.atLeastOnePurchase = true;
					ProgressManager.instance.review = review2;
					ProgressManager.instance.Save (ProgressManager.SaveType.Game);
					// Setting isInfinite makes the next OnEnable drop the fuel offer.
					StartCoroutine (Wait ());
				})
			);
			return;
		}
		
		InAppManager.instance.Purchase(InAppSettings.Purchases.UnlimitedFuel, delegate {
			ProgressManager.instance.game.isInfinite = true;
			ProgressManager.Review review2 = ProgressManager.instance.review;
			review2.atLeastOnePurchase = true;
			ProgressManager.instance.review = review2;
			ProgressManager.instance.Save (ProgressManager.SaveType.Game);
			StartCoroutine (Wait ());
		});
	}
	
	void buyMoney()
	{
		if (DebugFacade.isDebug) {
			ModalWindow.instance.Show("Debug buy money ", new ButtonInfo("Buy", delegate 
				{
					ProgressManager.instance.game.currency += PriceConfig.instance.currency.coinsPack5;
					
					ProgressManager.Review review2 = ProgressManager.instance.review;
					// buy3gold marks the gold offer as bought, so the next OnEnable removes it.
					ProgressManager.instance.game.buy3gold = true;
					review2.atLeastOnePurchase = true;
					ProgressManager.instance.review = review2;
					ProgressManager.instance.Save (ProgressManager.SaveType.Game);
					StartCoroutine (Wait ());
				})
			);
			return;
		}
		
		InAppManager.instance.Purchase(InAppSettings.Purchases.Moneytier4, delegate {
			ProgressManager.instance.game.currency += PriceConfig.instance.currency.coinsPack5;
			
			ProgressManager.Review review2 = ProgressManager.instance.review;
			ProgressManager.instance.game.buy3gold = true;
			review2.atLeastOnePurchase = true;
			ProgressManager.instance.review = review2;
			ProgressManager.instance.Save (ProgressManager.SaveType.Game);
			StartCoroutine (Wait ());
		});
	}
	
	void BUYGLOBAL()
	{
		// The compact button buys whichever offer OnEnable chose, using the same index into
		// gosImages.
		if (shownOffer == 0)
		{
			BuyOffer (0);
		} else if (shownOffer == 1)
		{
			BuyOffer (1);
		} else if (shownOffer == 2)
		{
			BuyOffer (2);
		}
	}
	
	void BuyOffer(int offer = 0)
	{
		// Offers are identified by a substring of the image object's name, so those names must
		// contain pack, gold or fuel.
		if (gosImages [offer].name.Contains ("pack"))
		{
			buypack ();
		} else if (gosImages [offer].name.Contains ("gold"))
		{
			buyMoney ();
		} else if (gosImages [offer].name.Contains ("fuel"))
		{
			buyInf ();
		}
	}
	
	void Open()
	{
		fullWindow.SetActive (true);
	}
	
	void Close()
	{
		// Closing goes through OffObjAfterAnim with the popup close animation rather than
		// deactivating the window directly.
		OOAA.Deativator ("Popup_window_close");
	}
}
