// The host program: does the Unity player's part around the scripts. It builds and loads the first
// scene ("MainPreloader", or the one named as the first argument), runs frames, and reads input
// lines from standard input (see README.md), printing the log and each scene load.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main (string[] args)
	{
		Run (args);
		// Unity writes PlayerPrefs when the application quits.
		PlayerPrefs.Save ();
		return 0;
	}

	static void Run (string[] args)
	{
		Host.echo = true;
		Scenes.Install ();
		Host.LoadScene (args.Length > 0 ? args [0] : "MainPreloader");
		Host.Frames (args.Length > 1 ? int.Parse (args [1]) : 300);
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			string[] w = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w [0].StartsWith ("#"))
				continue;
			string arg = w.Length > 1 ? w [1] : "";
			Console.WriteLine ("> " + line.Trim ());
			switch (w [0]) {
			case "key":
				Host.PressKey (Enum.Parse<KeyCode> (arg));
				break;
			case "hold":
				Host.HoldKey (Enum.Parse<KeyCode> (arg), true);
				break;
			case "release":
				Host.HoldKey (Enum.Parse<KeyCode> (arg), false);
				break;
			case "axis":
				string[] a = arg.Split (' ');
				Host.SetAxis (a [0], float.Parse (a [1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "tap":
				if (!Host.Tap (arg))
					Console.WriteLine ("(nothing named \"" + arg + "\" to tap; trying it as a GUI button next frame)");
				break;
			case "down":
			case "up":
				if (!Host.Press (arg, w [0] == "down"))
					Console.WriteLine ("(no \"" + arg + "\" to press)");
				break;
			case "trigger":
				// what the physics engine would send: `trigger Finish Car` (the second object's collider enters the first)
				string[] t = arg.Split (' ');
				GameObject target = GameObject.Find (t [0]), other = GameObject.Find (t [1]);
				if (target == null || other == null)
					Console.WriteLine ("(no such objects)");
				else
					Host.SendMessage (target, "OnTriggerEnter2D", other.GetComponentInChildren<Collider2D> ());
				break;
			case "collide":
				// what the physics engine would send when an object hits something: `collide Car 60` (at 60 units a second)
				string[] h = arg.Split (' ');
				GameObject hit = GameObject.Find (h [0]);
				Collision2D crash = new Collision2D { relativeVelocity = new Vector2 (float.Parse (h [1], System.Globalization.CultureInfo.InvariantCulture), 0) };
				if (hit == null)
					Console.WriteLine ("(no such object)");
				else
					foreach (Transform part in hit.GetComponentsInChildren<Transform> ())
						Host.SendMessage (part.gameObject, "OnCollisionEnter2D", crash);
				break;
			case "click":
				string[] p = arg.Split (' ');
				Host.Click (new Vector3 (float.Parse (p [0]), float.Parse (p [1])));
				break;
			case "pause":
				// what the device sends when the game leaves (on) and comes back (off)
				Host.Send ("OnApplicationPause", arg == "on");
				break;
			case "look":
				// what the screen shows now (no frame runs): the active UI texts, then what OnGUI drew last frame
				foreach (Text text in GameObject.FindObjectsOfType<Text> ())
					Console.WriteLine ((text.transform.parent != null ? text.transform.parent.name + "/" : "") + text.name + ": " + text.text);
				foreach (string label in GUI.labels)
					Console.WriteLine ("GUI: " + label);
				continue;
			case "wait":
				Host.Frames (int.Parse (arg) - 1);
				break;
			case "quit":
				return;
			default:
				Console.WriteLine ("(unknown command; see README.md)");
				continue;
			}
			Host.Frame ();
		}
	}
}
