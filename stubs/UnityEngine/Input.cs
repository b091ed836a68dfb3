// Stand-in for Unity's Input: keys, axes and the mouse are set by the host (Host.PressKey,
// Host.HoldKey, Host.SetAxis, Host.Click); a press counts as "down" for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl, LeftAlt,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;

		/// <summary>
		/// An axis name with no value set gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis (string name) { return axes.TryGetValue (name, out float v) ? v : 0f; }
		public static bool GetKey (KeyCode key) { return held.Contains (key) || down.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return down.Contains (KeyCode.Mouse0 + button); }

		internal static void Press (KeyCode key) { down.Add (key); }
		internal static void Hold (KeyCode key, bool d)
		{
			if (d && held.Add (key))
				down.Add (key);
			if (!d)
				held.Remove (key);
		}
		internal static void EndFrame ()
		{
			down.Clear ();
		}
		internal static void Reset ()
		{
			EndFrame ();
			held.Clear ();
			axes.Clear ();
			mousePosition = Vector3.zero;
		}
	}
}
