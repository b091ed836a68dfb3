// Race scenes "<pack>_<baseLevel>" and the race prefabs.
using UnityEngine;

public static partial class Scenes
{
	static void Race (int pack, int baseLevel)
	{
	}
}
