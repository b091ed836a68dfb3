using System.Xml.Serialization;

namespace SerializableClasses
{
	/// <summary>
	/// One race: its mission and target, the rivals ("id_difficulty" per rival, comma separated,
	/// prefab "Car_Enemy_<pack>_<id>"), their spacing, the scenery difficulty and the scene
	/// "<pack>_<baseLevel>".
	/// </summary>
	public class LevelData
	{
		public enum Mission { Coins, Kills, Flips, Time }

		[XmlAttribute] public Mission mission;
		[XmlAttribute] public float target;
		[XmlAttribute] public string enemies;
		[XmlAttribute] public float enemies_delta;
		[XmlAttribute] public int difficulty;
		[XmlAttribute] public int baseLevel;
	}
}
