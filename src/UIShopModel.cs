/*
 * Shop screen logic for the active car. Start loads that car's price tables and its upgrade record
 * into CarInfo, then hands off to a view subclass through the virtual InitView, ShowCoinsPanel,
 * ShowEarnStarsWindow and RefreshStats hooks. Coins live in ProgressManager. Each purchase method
 * checks the next price against the balance; if it is affordable, the method deducts the coins,
 * records the upgrade, saves through RefreshStats, plays a sound and logs an analytics event. If
 * it is not affordable, the method opens the coins panel instead. The play button spends fuel or
 * waits for a watched video, then resolves the level scene name from LevelData and loads it.
 */
using UnityEngine;
using System.Collections;

public class UIShopModel : MonoBehaviour
{
    /// <summary>
    /// Groups the active car's upgrade record, its price tables and its display name, which is
    /// taken from the price data.
    /// </summary>
    public class CarInfoPanel
    {
        public ProgressManager.CarUpgrades CarUpgrades;
        public SerializableClasses.ShopData PriceData;
        public string Name = string.Empty;
    }

    int _totalStars;
    /// <summary>
    /// The getter rebuilds the count on every read by resetting _totalStars, so a value given to
    /// the setter lasts only until the next read. It counts won missions in packs 1 to 4 and starts
    /// each pack at level index 1. For example, a pack whose _level.Length is 6 adds at most 5
    /// stars, from indices 1 to 5.
    /// </summary>
    public int TotalStars
    {
        get
        {
            _totalStars = 0;
            for (int j = 1; j <= 4; j++)
            {
                for (int i = 1; i < ProgressManager.instance.levels.Pack(j)._level.Length; i++)
                {
                    _totalStars += ProgressManager.instance.levels.Pack(j).Level(i).isMissionWin ? 1 : 0;
                }
            }
            return _totalStars;
        }
        set { _totalStars = value; }
    }

    /// <summary>
    /// Reads and writes the currency in ProgressManager directly. A deduction made here stays in
    /// memory until RefreshStats saves the Game data.
    /// </summary>
    public int TotalCoins
    {
        get
        {
            return ProgressManager.instance.game.currency;
        }
        set
        {
            ProgressManager.instance.game.currency = value;
        }
    }

    public int CurrentCar
    {
        get
        {
            return ProgressManager.instance.game.activeCar;
        }
    }

    public CarInfoPanel CarInfo = new CarInfoPanel();

    /// <summary>
    /// AutoInit must run before InitView so that the view can read CarInfo and the prices.
    /// </summary>
    void Start()
    {
        AutoInit();
        InitView();

        GameManager.instance.OnStateChange(GameManager.gameState.Shop);
    }

    void AutoInit()
    {
        // The resource name ends with the car index, so car 2 loads "ShopPricesCar2".
        CarInfo.PriceData = Config.Load<SerializableClasses.ShopData>("ShopPricesCar" + CurrentCar);
        CarInfo.CarUpgrades = ProgressManager.instance.cars[CurrentCar];

        // This name is the label sent with every upgrade analytics event.
        CarInfo.Name = CarInfo.PriceData.CarName;
    }

    /// <summary>
    /// InitView, ShowCoinsPanel and ShowEarnStarsWindow do nothing here; a subclass supplies their
    /// behaviour.
    /// </summary>
    public virtual void InitView()
    {

    }

    /// <summary>
    /// Failed purchases pass true; OnPlayBtnClick passes false when there is not enough fuel.
    /// </summary>
    public virtual void ShowCoinsPanel(bool isCoins = false)
    {

    }
    public virtual void ShowEarnStarsWindow(int stars)
    {

    }

    /// <summary>
    /// Returns to "Levels" only when the game is in tournament mode and a level has been selected;
    /// in every other case it goes to "CarSelect".
    /// </summary>
    public void Back()
    {
        if (ProgressManager.instance.levels.isTurnire && ProgressManager.instance.game.activeLevelSelected)
            GameManager.instance.LoadLevel("Levels");
        else
            GameManager.instance.LoadLevel("CarSelect");
    }

    /// <summary>
    /// Maps car indices 0 to 4 to fixed names; any other index gives an empty string.
    /// </summary>
    string ActiveCarName
    {
        get
        {
            switch (ProgressManager.instance.game.activeCar)
            {
                case 0:
                    return "monstro";

                case 1:
                    return "predator";

                case 2:
                    return "alien";

                case 3:
                    return "dragon";

                case 4:
                    return "defender";

                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Sets the PlayerPrefs flag once. Later calls see the nonzero value and return at once. The
    /// key is read and written with the same spelling.
    /// </summary>
    void SendFirstUpgrade()
    {
        if (PlayerPrefs.GetInt("fisrtUpgrade", 0) != 0)
            return;

        PlayerPrefs.SetInt("fisrtUpgrade", 1);
        PlayerPrefs.Save();
    }

    #region Engine

    /// <summary>
    /// The next level's price is at index engineActLev + 1, and the Length check keeps that index
    /// in range. For example, with 5 prices and engineActLev 3 it checks Engine[4]. At level 4 the
    /// check is 5 &gt; 5, which fails, so a maxed engine gives false.
    /// </summary>
    public bool CanEngineUpgrade()
    {
        if (CarInfo.PriceData.Engine.Length > CarInfo.CarUpgrades.engineActLev + 1 && CarInfo.PriceData.Engine[CarInfo.CarUpgrades.engineActLev + 1] <= TotalCoins)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Coins are deducted before engineActLev is incremented because the price index uses the old
	/// level; swapping the two lines would charge the price of the level after the one bought.
	/// </summary>
	public bool EngineUpgrade()
	{
		if (CarInfo.PriceData.Engine.Length > CarInfo.CarUpgrades.engineActLev + 1 && CarInfo.PriceData.Engine[CarInfo.CarUpgrades.engineActLev + 1] <= TotalCoins)
		{
			TotalCoins -= CarInfo.PriceData.Engine[CarInfo.CarUpgrades.engineActLev + 1];
			CarInfo.CarUpgrades.engineActLev++;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "engine", -1);
			return true;
		}
		else
		if (CarInfo.PriceData.Engine.Length > CarInfo.CarUpgrades.engineActLev + 1 && CarInfo.PriceData.Engine[CarInfo.CarUpgrades.engineActLev + 1] > TotalCoins)
		{
			// Reached only when a next level exists but costs more than the balance. At max level
			// nothing is shown and the method returns false.
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}

    #endregion

    #region Armor
    /// <summary>
    /// Same scheme as the engine, using the Armor table and armorActLev.
    /// </summary>
    public bool CanHealthUpgrade()
    {
        if (CarInfo.PriceData.Armor.Length > CarInfo.CarUpgrades.armorActLev + 1 && CarInfo.PriceData.Armor[CarInfo.CarUpgrades.armorActLev + 1] <= TotalCoins)
        {
            return true;
        }

        return false;
    }

	public bool HealthUpgrade()
	{
		if (CarInfo.PriceData.Armor.Length > CarInfo.CarUpgrades.armorActLev + 1 && CarInfo.PriceData.Armor[CarInfo.CarUpgrades.armorActLev + 1] <= TotalCoins)
		{
			TotalCoins -= CarInfo.PriceData.Armor[CarInfo.CarUpgrades.armorActLev + 1];
			CarInfo.CarUpgrades.armorActLev++;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "armor", -1);
			return true;
		}
		else
		if (CarInfo.PriceData.Armor.Length > CarInfo.CarUpgrades.armorActLev + 1 && CarInfo.PriceData.Armor[CarInfo.CarUpgrades.armorActLev + 1] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}
    #endregion

    #region Absorbers
    /// <summary>
    /// Same scheme, indexed by boughtAbsorbers, the count of absorbers already bought.
    /// </summary>
    public bool CanAbsorbUpgrade()
    {
        if (CarInfo.PriceData.Absorbers.Length > CarInfo.CarUpgrades.boughtAbsorbers + 1 && CarInfo.PriceData.Absorbers[CarInfo.CarUpgrades.boughtAbsorbers + 1] <= TotalCoins)
        {
            return true;
        }
        return false;
    }

	public bool AbsorbUpgrade()
	{
		if (CarInfo.PriceData.Absorbers.Length > CarInfo.CarUpgrades.boughtAbsorbers + 1 && CarInfo.PriceData.Absorbers[CarInfo.CarUpgrades.boughtAbsorbers + 1] <= TotalCoins)
		{
			TotalCoins -= CarInfo.PriceData.Absorbers[CarInfo.CarUpgrades.boughtAbsorbers + 1];
			CarInfo.CarUpgrades.boughtAbsorbers++;
			// Equips the newly bought absorber by making the active index equal to the new count.
			CarInfo.CarUpgrades.activeAbsorber = CarInfo.CarUpgrades.boughtAbsorbers;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "absorbers", -1);
			return true;
		}
		else
		if (CarInfo.PriceData.Absorbers.Length > CarInfo.CarUpgrades.boughtAbsorbers + 1 && CarInfo.PriceData.Absorbers[CarInfo.CarUpgrades.boughtAbsorbers + 1] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}
    #endregion

    #region Nitro
    /// <summary>
    /// Same scheme as the engine, using the Nitro table and nitroActLev.
    /// </summary>
    public bool CanNitroUpgrade()
    {
        if (CarInfo.PriceData.Nitro.Length > CarInfo.CarUpgrades.nitroActLev + 1 && CarInfo.PriceData.Nitro[CarInfo.CarUpgrades.nitroActLev + 1] <= TotalCoins)
        {
            return true;
        }
        return false;
    }

	public bool NitroUpgrade()
	{
		if (CarInfo.PriceData.Nitro.Length > CarInfo.CarUpgrades.nitroActLev + 1 && CarInfo.PriceData.Nitro[CarInfo.CarUpgrades.nitroActLev + 1] <= TotalCoins)
		{
			TotalCoins -= CarInfo.PriceData.Nitro[CarInfo.CarUpgrades.nitroActLev + 1];
			CarInfo.CarUpgrades.nitroActLev++;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "nitro", -1);
			return true;
		}
		else
		if (CarInfo.PriceData.Nitro.Length > CarInfo.CarUpgrades.nitroActLev + 1 && CarInfo.PriceData.Nitro[CarInfo.CarUpgrades.nitroActLev + 1] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}
    #endregion

    #region Wheels
    /// <summary>
    /// Same scheme as the absorbers; a purchase also equips the new wheel through activeWheel.
    /// </summary>
    public bool CanWheelsUpgrade()
    {
        if (CarInfo.PriceData.Wheels.Length > CarInfo.CarUpgrades.boughtWheels + 1 && CarInfo.PriceData.Wheels[CarInfo.CarUpgrades.boughtWheels + 1] <= TotalCoins)
        {
            return true;
        }
        return false;
    }

	public bool WheelsUpgrade()
	{
		if (CarInfo.PriceData.Wheels.Length > CarInfo.CarUpgrades.boughtWheels + 1 && CarInfo.PriceData.Wheels[CarInfo.CarUpgrades.boughtWheels + 1] <= TotalCoins)
		{
			TotalCoins -= CarInfo.PriceData.Wheels[CarInfo.CarUpgrades.boughtWheels + 1];
			CarInfo.CarUpgrades.boughtWheels++;
			CarInfo.CarUpgrades.activeWheel = CarInfo.CarUpgrades.boughtWheels;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "wheels", -1);
			return true;
		}
		else
		if (CarInfo.PriceData.Wheels.Length > CarInfo.CarUpgrades.boughtWheels + 1 && CarInfo.PriceData.Wheels[CarInfo.CarUpgrades.boughtWheels + 1] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}
    #endregion

    #region Rockets
    /// <summary>
    /// Uses the Weapons price table and boughtWeapons; a purchase sets activeWeapon to the new
    /// count.
    /// </summary>
    public bool CanRocketsUpgrade()
    {
        Debug.Log("CanRocketsUpgrade");
        if (CarInfo.PriceData.Weapons.Length > CarInfo.CarUpgrades.boughtWeapons + 1 && CarInfo.PriceData.Weapons[CarInfo.CarUpgrades.boughtWeapons + 1] <= TotalCoins)
        {
            return true;
        }
        return false;
    }

	public bool RocketsUpgrade()
	{
        Debug.Log("RocketsUpgrade");
		if (CarInfo.PriceData.Weapons.Length > CarInfo.CarUpgrades.boughtWeapons + 1 && CarInfo.PriceData.Weapons[CarInfo.CarUpgrades.boughtWeapons + 1] <= TotalCoins)
		{
			TotalCoins -= CarInfo.PriceData.Weapons[CarInfo.CarUpgrades.boughtWeapons + 1];
			CarInfo.CarUpgrades.boughtWeapons++;
			CarInfo.CarUpgrades.activeWeapon = CarInfo.CarUpgrades.boughtWeapons;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "rocket", -1);
			return true;
		}
		else
		if (CarInfo.PriceData.Weapons.Length > CarInfo.CarUpgrades.boughtWeapons + 1 && CarInfo.PriceData.Weapons[CarInfo.CarUpgrades.boughtWeapons + 1] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}
    #endregion

    #region Ram
    /// <summary>
    /// Here num indexes Ram1 directly. This check does not read ramSkiner, so its result depends
    /// only on the price and the balance.
    /// </summary>
    public bool CanRamUpgrade(int num)
    {
        if (CarInfo.PriceData.Ram1.Length > num && CarInfo.PriceData.Ram1[num] <= TotalCoins)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// A value of 1 in ramSkiner marks a ram as owned. For an owned ram the first branch fails, and
	/// the second plays a click and returns true without charging.
	/// </summary>
	public bool RamUpgrade(int num)
	{
		if (CarInfo.PriceData.Ram1.Length > num && CarInfo.PriceData.Ram1[num] <= TotalCoins && CarInfo.CarUpgrades.ramSkiner[num] != 1)
		{
			TotalCoins -= CarInfo.PriceData.Ram1[num];
			CarInfo.CarUpgrades.ramSkiner[num] = 1;
			RefreshStats();
			Audio.PlayAsync("shop_upgrade");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "ram", -1);
			return true;
		}
		else
		if (CarInfo.CarUpgrades.ramSkiner[num] == 1)
		{
			Audio.PlayAsync("btn_push");
			return true;
		}
		else
		if (CarInfo.PriceData.Ram1.Length > num && CarInfo.PriceData.Ram1[num] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}
    #endregion

    #region Decals
    /// <summary>
    /// Also returns false for a decal that is already in boughtDecals.
    /// </summary>
    public bool CanDecalUpgrade(int num)
    {
        if (CarInfo.PriceData.Decals.Length > num && CarInfo.PriceData.Decals[num] <= TotalCoins && !CarInfo.CarUpgrades.boughtDecals[num])
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Buying a decal also makes it active. Choosing an owned decal re-selects it for free and
	/// saves. Both cases return true.
	/// </summary>
	public bool DecalUpgrade(int num)
	{
		if (CarInfo.PriceData.Decals.Length > num && CarInfo.PriceData.Decals[num] <= TotalCoins && !CarInfo.CarUpgrades.boughtDecals[num])
		{
			TotalCoins -= CarInfo.PriceData.Decals[num];
			CarInfo.CarUpgrades.boughtDecals[num] = true;
			CarInfo.CarUpgrades.activeDecal = num;
			RefreshStats();
			Audio.PlayAsync("shop_painting");
            SendFirstUpgrade();
			AnalyticsManager.LogEvent("Upgrade", CarInfo.Name, "stickers", -1);
			return true;
		}
		else
		if (CarInfo.CarUpgrades.boughtDecals[num])
		{
			// Re-selecting an owned decal needs RefreshStats so that the new activeDecal is saved.
			CarInfo.CarUpgrades.activeDecal = num;
			Audio.PlayAsync("shop_painting");
			RefreshStats();
			return true;
		}
		else
		if (CarInfo.PriceData.Decals.Length > num && CarInfo.PriceData.Decals[num] > TotalCoins)
		{
			ShowCoinsPanel(true);
			Audio.PlayAsync("btn_push");
		}

		return false;
	}

    #endregion

    /// <summary>
    /// Saves the upgrade and game data. The purchase methods rely on this call to persist both the
    /// coin deduction and the new level, so an override that does not call base skips these saves.
    /// </summary>
    public virtual void RefreshStats()
    {
        ProgressManager.instance.Save(ProgressManager.SaveType.CarUpgrades);
        ProgressManager.instance.Save(ProgressManager.SaveType.Game);
    }

    public void OnPlayBtnClick()
    {
        // In pack 5, until the stars are collected, the race starts only through the video
        // callback OnRaceVideo and skips the fuel check and fuel charge below.
        if (ProgressManager.instance.levels.active_pack == 5 && !ProgressManager.instance.game.spiel.isStarsCollected)
        {
            GameManager.instance.ShowSpilVideo(false, OnRaceVideo);
            return;
        }

        // Without enough fuel, the coins panel opens in its non-coins mode and no race starts.
        if (!GameEnergyLogic.instance.isEnoughForRace)
        {
            ShowCoinsPanel(false);
            Audio.Play("no_oil_to_start");
            return;
        }


        // The fuel is charged before RefreshStats so that the save includes the charge.
        GameEnergyLogic.instance.GetFuelForRace();

        RefreshStats();
        StartCoroutine(StartRace());
    }

    /// <summary>
    /// The race starts only when the video was watched; otherwise nothing happens.
    /// </summary>
    private void OnRaceVideo(bool watched)
    {
        if (watched)
        {
            RefreshStats();
            StartCoroutine(StartRace());
        }
    }

    IEnumerator StartRace()
    {
        // Short pause before the engine sound and the scene load.
        yield return Utilities.WaitForRealSeconds(0.5f);

        Audio.Play("car_gas");

        byte pack = ProgressManager.instance.levels.active_pack;
        byte number = ProgressManager.instance.levels.active_level;

        // When the shop was entered from the menu, the stored active pack and level are replaced
        // with the values from SetActiveLastAvailable, with 0 raised to 1, and written back to
        // ProgressManager.
        if (GameManager.instance.previousState == GameManager.gameState.Menu)
        {
            ProgressManager.Levels levels = ProgressManager.instance.levels;
            ProgressManager.instance.levels.SetActiveLastAvailable(out pack, out number);

            levels.active_pack = pack;
            levels.active_level = number;

            if (levels.active_level == 0)
                levels.active_level = 1;

            if (levels.active_pack == 0)
                levels.active_pack = 1;

            ProgressManager.instance.levels = levels;
        }

        // The LevelData lookup subtracts 1 from each value to get zero-based indices, so 0 must
        // become 1; otherwise the index would be -1.
        if (number == 0)
            number = 1;

        if (pack == 0)
            pack = 1;

        // For example, pack 2 and number 3 read packs[1].levels[2].baseLevel, giving a scene name
        // of "2_" followed by that base level.
        string level = pack + "_" + Config.Load<SerializableClasses.GameData>("LevelData").packs[pack - 1].levels[number - 1].baseLevel;

        // Saves again just before the scene load, so any change to the active pack and level from
        // the menu path is also stored.
        ProgressManager.instance.Save(ProgressManager.SaveType.CarUpgrades);
        ProgressManager.instance.Save(ProgressManager.SaveType.Game);
        GameManager.instance.LoadLevel(level, true);
    }

    /// <summary>
    /// Adds the upgrade counters over cars 0 to 4. Car 0 counts in full. Car 1 counts only if
    /// bought, minus 2 for each of wheels, weapons and absorbers. Car 4 counts only if bought,
    /// minus 4 on all six counters. Cars 2 and 3 add nothing. For example, car 1 with 3 wheels, 2
    /// weapons, 2 absorbers and engine 1 adds 1 + 0 + 0 + 1 = 2.
    /// </summary>
    protected void CheckUpgradesAchievements()
    {
        int total = 0;

        for (int i = 0; i < 5; i++)
        {
            ProgressManager.CarUpgrades carUpgrades = ProgressManager.instance.cars[i];

            if (i == 0)
            {
                total += carUpgrades.boughtWheels;
                total += carUpgrades.boughtWeapons;
                total += carUpgrades.boughtAbsorbers;
                total += carUpgrades.engineActLev;
                total += carUpgrades.armorActLev;
                total += carUpgrades.nitroActLev;
            }
            else if (i == 1 && ProgressManager.instance.game.boughtCars[1])
            {
                total += carUpgrades.boughtWheels - 2;
                total += carUpgrades.boughtWeapons - 2;
                total += carUpgrades.boughtAbsorbers - 2;
                total += carUpgrades.engineActLev;
                total += carUpgrades.armorActLev;
                total += carUpgrades.nitroActLev;
            }
            else if (i == 4 && ProgressManager.instance.game.boughtCars[4])
            {
                total += carUpgrades.boughtWheels - 4;
                total += carUpgrades.boughtWeapons - 4;
                total += carUpgrades.boughtAbsorbers - 4;
                total += carUpgrades.engineActLev - 4;
                total += carUpgrades.armorActLev - 4;
                total += carUpgrades.nitroActLev - 4;
            }
        }

        // The same total goes to all three mechanic achievements.
        GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.TRAINE_MECHANIC, total);
        GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.JUNIOR_MECHANIC, total);
        GameCenterWrapper.AchievementUpdate(GameCenterWrapper.AchievementType.SENIOR_MECHANIC, total);
    }
}
