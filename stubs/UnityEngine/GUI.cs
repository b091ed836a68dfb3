// Stand-in for Unity's immediate-mode GUI: nothing is drawn; the host reads the labels and text
// fields drawn and taps a button.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		// set by the host for one frame, cleared after the OnGUI phase
		public static string tapped;
		// every button label and text field's text drawn this frame, cleared by the host each frame
		public static List<string> labels = new List<string>();

		public static bool Button(Rect position, string text)
		{
			labels.Add(text);
			return tapped == text;
		}

		public static string TextField(Rect position, string text)
		{
			labels.Add(text);
			return text;
		}
	}
}
