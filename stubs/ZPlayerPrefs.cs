// Replacement for the ZPlayerPrefs library (PlayerPrefs kept encrypted with a password and salt),
// which can't be had here: only the members UserPrefs calls, stored as they are through the
// engine stand-in's PlayerPrefs.
using UnityEngine;

public static class ZPlayerPrefs {
	/// <summary>
	/// The library keys its encryption here; this replacement stores plain values.
	/// </summary>
	public static void Initialize(string password, string salt) { }

	public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
	public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);
	public static void DeleteAll() => PlayerPrefs.DeleteAll();
	public static void Save() => PlayerPrefs.Save();

	public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
	public static string GetString(string key) => PlayerPrefs.GetString(key);
	public static string GetString(string key, string defaultValue) => PlayerPrefs.GetString(key, defaultValue);

	public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
	public static int GetInt(string key) => PlayerPrefs.GetInt(key);
	public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);

	public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
	public static float GetFloat(string key) => PlayerPrefs.GetFloat(key);
	public static float GetFloat(string key, float defaultValue) => PlayerPrefs.GetFloat(key, defaultValue);
}
