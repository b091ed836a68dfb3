// Base of every test: a fresh engine, an empty save in a folder of its own, the player's scenes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected GameTest ()
	{
		string dir = Path.Combine (Path.GetTempPath (), "game-tests-" + Guid.NewGuid ().ToString ("N"));
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", dir);
		// no request leaves the machine: the promo-config server answers from this empty folder (404)
		Environment.SetEnvironmentVariable ("WWW_FOLDER", dir);
		Fresh ();
		Scenes.Install ();
	}

	// Drops everything in memory (engine and game statics) and reads the save back from disk.
	protected static void Fresh ()
	{
		Host.Reset ();
		typeof (ProgressBase<ProgressManager>).GetField ("p_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue (null, null);
		// the ad SDK's events outlive the wrappers a test made
		foreach (var e in typeof (IronSourceEvents).GetFields (System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
			e.SetValue (null, null);
	}

	protected static ProgressManager Progress { get { return ProgressManager.instance; } }

	protected static bool Logged (string text) { return Host.log.Any (l => l.Contains (text)); }

	protected static void Load (string scene, int frames = 1)
	{
		Host.LoadScene (scene);
		Host.Frames (frames);
	}

	public void Dispose ()
	{
		Directory.Delete (Application.persistentDataPath, true);
	}
}
