using System.Collections.Generic;
using UnityEngine;

namespace Lorvizo.DebugModule.DebugWindows
{
	/// <summary>
	/// Debug windows of buttons drawn with GUI.Button. Each Show(title, buttons) makes a window and
	/// returns its id; one window is on screen at a time. A tapped button closes the window, then runs
	/// its action; Show(id, true) brings the window back.
	/// </summary>
	public class ModalWindow : MonoBehaviour
	{
		class Window
		{
			public string title;
			public ButtonInfo[] buttons;
			public int lines = 1;
		}

		static ModalWindow _instance;

		public static ModalWindow instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject("_modalWindow");
					_instance = go.AddComponent<ModalWindow>();
					DontDestroyOnLoad(go);
				}
				return _instance;
			}
		}

		List<Window> windows = new List<Window>();
		int shownId = -1;

		public int Show(string title, params ButtonInfo[] buttons)
		{
			Window window = new Window();
			window.title = title;
			window.buttons = buttons;
			windows.Add(window);
			Show(windows.Count - 1, true);
			return windows.Count - 1;
		}

		public void Show(int id, bool show)
		{
			if (show)
			{
				shownId = id;
				Debug.Log("ModalWindow: " + windows[id].title);
			}
			else if (shownId == id)
			{
				shownId = -1;
			}
		}

		public bool HasWindow(int id)
		{
			return id >= 0 && id < windows.Count;
		}

		public void SetDialogLinesCount(int id, int lines)
		{
			windows[id].lines = lines;
		}

		void OnGUI()
		{
			if (shownId < 0)
				return;

			// The buttons fill the screen in `lines` rows.
			Window window = windows[shownId];
			int perLine = (window.buttons.Length + window.lines - 1) / window.lines;
			float width = (float)Screen.width / perLine;
			float height = (float)Screen.height / window.lines;
			for (int i = 0; i < window.buttons.Length; i++)
			{
				Rect rect = new Rect(i % perLine * width, i / perLine * height, width, height);
				if (GUI.Button(rect, window.buttons[i].label))
				{
					shownId = -1;
					window.buttons[i].onClick();
					return;
				}
			}
		}
	}
}
