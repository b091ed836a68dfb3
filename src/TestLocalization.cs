/*
 * Holds a serializable list of languages, each with a code string and an active flag, as a
 * ScriptableObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestLocalizationScript : ScriptableObject
{
	public List<Language> Languages= new List<Language>();
}

[System.Serializable]
public class Language
{
	public string Code;
	public bool isActive;
}
