using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Records a run (each step: position, tilt and wheel turns) and saves it in PlayerPrefs under
/// its id; a ghost car plays a saved run back. Enabled set before Init marks a ghost car (see
/// Car2DController); disabling stops the recording or the playback.
/// </summary>
[System.Serializable]
public class Car2DGhostModuleBase : Car2DModuleBase
{
	List<Transform> wheels;
	string id;
	bool recording;
	List<string> frames = new List<string>();
	string[] play;
	int index;

	/// <summary>
	/// The first commit passes eight more settings after the id (1, 1, 1, 1, 0, null, -1, -1);
	/// what they set is unknown and they are not used.
	/// </summary>
	public void Init(List<Transform> wheels, Transform car, string id, params object[] settings)
	{
		this.wheels = wheels;
		this.car = car.gameObject;
		this.id = id;
	}

	public void StartRecording()
	{
		frames.Clear();
		recording = true;
		Enabled = true;
	}

	public void SaveRecord()
	{
		PlayerPrefs.SetString(id, string.Join(";", frames));
		PlayerPrefs.Save();
	}

	public void StartPlay()
	{
		play = PlayerPrefs.GetString(id).Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
		index = 0;
		recording = false;
		Enabled = true;
	}

	protected override void Step()
	{
		Transform t = car.transform;
		if (recording)
		{
			string frame = F(t.position.x) + " " + F(t.position.y) + " " + F(t.eulerAngles.z);
			foreach (Transform wheel in wheels)
				frame += " " + F(wheel.eulerAngles.z);
			frames.Add(frame);
		}
		else if (play != null && index < play.Length)
		{
			string[] v = play[index++].Split(' ');
			t.position = new Vector3(F(v[0]), F(v[1]), t.position.z);
			t.eulerAngles = new Vector3(0, 0, F(v[2]));
			for (int i = 0; i < wheels.Count && i + 3 < v.Length; i++)
				wheels[i].eulerAngles = new Vector3(0, 0, F(v[i + 3]));
		}
	}

	static string F(float value)
	{
		return value.ToString(CultureInfo.InvariantCulture);
	}

	static float F(string value)
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}
}
