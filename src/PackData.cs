/*
 * One pack's levels, read from XML with each entry named level.
 */
using System.Xml.Serialization;

namespace SerializableClasses
{
	public class PackData
	{
		[XmlArrayItem("level")]
		public LevelData[] levels;
	}
}
