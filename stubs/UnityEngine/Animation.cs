// Stand-in for Unity's Animator, Animation and AnimationCurve: nothing is animated; what was set or
// played is kept so code and tests can read it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string lastTrigger;
		public string lastPlayed;
		Dictionary<int, bool> bools = new Dictionary<int, bool>();

		// a stable hash (string.GetHashCode changes between runs)
		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name)
				hash = unchecked(hash * 31 + c);
			return hash;
		}

		public void SetTrigger(string name)
		{
			lastTrigger = name;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			bools[id] = value;
		}

		public bool GetBool(string name)
		{
			return GetBool(StringToHash(name));
		}

		public bool GetBool(int id)
		{
			bool value;
			bools.TryGetValue(id, out value);
			return value;
		}

		public void Play(string stateName)
		{
			lastPlayed = stateName;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public bool Play()
		{
			isPlaying = true;
			return true;
		}

		public bool Play(string animation)
		{
			isPlaying = true;
			return true;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// linear between keys, flat outside them; with no keys the curve is y = t
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return time;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			}
			return keys[keys.Length - 1].value;
		}
	}
}
