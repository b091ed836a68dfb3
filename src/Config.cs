using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads the XML data files in Resources (e.g. "LevelData", "ShopPricesCar0") once and keeps them.
/// </summary>
public static class Config
{
	static Dictionary<string, object> loaded = new Dictionary<string, object>();

	public static T Load<T>(string name)
	{
		object data;
		if (!loaded.TryGetValue(name, out data))
		{
			data = new XmlSerializer(typeof(T)).Deserialize(new StringReader(((TextAsset)Resources.Load(name)).text));
			loaded[name] = data;
		}
		return (T)data;
	}
}
