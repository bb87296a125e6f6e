using UnityEngine;

/// <summary>
/// The game's saved values, kept in the engine's PlayerPrefs.
/// </summary>
public class MyPlayerPrefs {
	static public int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	static public void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
}
