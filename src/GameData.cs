using System.Xml.Serialization;

namespace SerializableClasses
{
	/// <summary>
	/// Resources/LevelData.xml: packs[pack - 1].levels[level - 1].
	/// </summary>
	public class GameData
	{
		[XmlArrayItem("pack")]
		public PackData[] packs;
	}
}
