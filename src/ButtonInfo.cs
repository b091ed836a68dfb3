using System;

namespace Lorvizo.DebugModule.DebugWindows
{
	/// <summary>
	/// One button of a ModalWindow: its label and what a tap on it runs.
	/// </summary>
	public class ButtonInfo
	{
		public string label;
		public Action onClick;

		public ButtonInfo(string label, Action onClick)
		{
			this.label = label;
			this.onClick = onClick;
		}
	}
}
