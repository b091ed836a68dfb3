using System.Xml.Serialization;

namespace SerializableClasses
{
	/// <summary>
	/// Resources/ShopPricesCarN.xml: prices by level (index 0 is the starting level) or by item.
	/// </summary>
	public class ShopData
	{
		[XmlAttribute] public string CarName;
		[XmlAttribute] public int[] Engine, Armor, Absorbers, Nitro, Wheels, Weapons, Ram1, Decals;
	}
}
