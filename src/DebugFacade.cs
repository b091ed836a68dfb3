using UnityEngine;

namespace Lorvizo.DebugModule
{
	/// <summary>
	/// Debug switch of the game's debug module: on only in a debug build.
	/// </summary>
	public static class DebugFacade
	{
		public static bool isDebug
		{
			get { return Debug.isDebugBuild; }
		}
	}
}
