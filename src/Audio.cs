using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Background music and sound effects by clip name, on AudioSources of one "Audio" object that
/// survives scene loads: one source for the music, one per effect. The switches come from the
/// settings; while off, nothing new plays.
/// </summary>
public static class Audio
{
	static GameObject p_go;
	static AudioSource p_music;
	static Dictionary<string, AudioSource> p_effects = new Dictionary<string, AudioSource>();
	static bool p_soundEnabled = true, p_musicEnabled = true;

	static void Create()
	{
		if (p_go != null)
			return;
		p_go = new GameObject("Audio");
		GameObject.DontDestroyOnLoad(p_go);
		p_music = p_go.AddComponent<AudioSource>();
		p_music.loop = true;
		p_effects.Clear();
	}

	static AudioSource music
	{
		get { Create(); return p_music; }
	}

	static Dictionary<string, AudioSource> effects
	{
		get { Create(); return p_effects; }
	}

	// Art is not shipped: a clip is a blank placeholder named after the sound.
	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	public static bool soundEnabled
	{
		set
		{
			p_soundEnabled = value;
			if (!value)
				Stop();
		}
	}

	public static bool musicEnabled
	{
		set
		{
			p_musicEnabled = value;
			if (!value)
				StopBackgroundMusic();
		}
	}

	public static bool isBackgroundMusicPlaying
	{
		get { return music.isPlaying; }
	}

	public static void PlayBackgroundMusic(string name)
	{
		if (!p_musicEnabled)
			return;
		if (music.clip == null || music.clip.name != name)
			music.clip = Clip(name);
		music.Play();
		Debug.Log("Audio: music " + name);
	}

	public static void StopBackgroundMusic()
	{
		music.Stop();
	}

	public static void PauseBackgroundMusic()
	{
		music.Pause();
	}

	public static void ResumeBackgroundMusic()
	{
		if (p_musicEnabled)
			music.UnPause();
	}

	public static void Play(string name)
	{
		PlayAsync(name, 1f);
	}

	public static void PlayAsync(string name, float volume = 1f)
	{
		if (!p_soundEnabled)
			return;
		AudioSource source;
		if (!effects.TryGetValue(name, out source))
		{
			source = p_go.AddComponent<AudioSource>();
			source.clip = Clip(name);
			p_effects[name] = source;
		}
		source.volume = volume;
		source.Play();
		Debug.Log("Audio: " + name);
	}

	public static bool IsSoundPlaying(string name)
	{
		AudioSource source;
		return effects.TryGetValue(name, out source) && source.isPlaying;
	}

	public static void Pause()
	{
		foreach (AudioSource source in effects.Values)
			source.Pause();
	}

	public static void Resume()
	{
		if (!p_soundEnabled)
			return;
		foreach (AudioSource source in effects.Values)
			source.UnPause();
	}

	public static void Stop()
	{
		foreach (AudioSource source in effects.Values)
			source.Stop();
	}
}
