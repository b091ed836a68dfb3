// Stand-in for Unity's LayerMask: the project's layer table, fixed here.
namespace UnityEngine
{
	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				case "Car": return 8;
				default: return -1;
			}
		}
	}
}
