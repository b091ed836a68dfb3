/*
 * Groups reward counts and fallback price strings into four nested sections whose values are XML
 * attributes; readers reach them through the static instance.
 */
using System.Xml.Serialization;

/// <summary>
/// Rewards and fallback prices, from Resources/PriceConfig.xml.
/// </summary>
public class PriceConfig
{
	/// <summary>
	/// Each read calls Config.Load again, so keep the result when reading several values.
	/// </summary>
	public static PriceConfig instance
	{
		get { return Config.Load<PriceConfig>("PriceConfig"); }
	}

	public class Facebook
	{
		[XmlAttribute] public int FirstLoginReward;
	}

	public class Currency
	{
		[XmlAttribute] public int coinsPack4, coinsPack5;
		[XmlAttribute] public string coinsPack5DefaultPrice;
	}

	public class LevelsGallery
	{
		[XmlAttribute] public int location1BossCups, location2BossCups, location3BossCups, location4BossCups;
		[XmlAttribute] public string openAllDefaultPrice;
	}

	public class Energy
	{
		[XmlAttribute] public string fuelPack5Unlimit;
	}

	public Facebook facebook;
	public Currency currency;
	public LevelsGallery levelsGallery;
	public Energy energy;
}
